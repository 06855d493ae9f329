/*
 * Runs the game scene's central loop as a single MonoBehaviour that other scripts reach through
 * the static Instance and InstanceScript fields. Awake places the camera, reads saved settings,
 * sets layer collisions and finds both characters, then starts InitialStageIntro, which plays the
 * intro and loads the first stage additively. Each frame, Update starts UpdatePlayerInput, which
 * turns mouse or touch input into raycasts that steer the two characters, collect pickups and
 * charge supers, and then calls UpdateStage, which starts or tears down the loaded stage. The
 * super charge is split between StartSuper, which waits on superStatus, and UpdatePlayerInput,
 * which advances it from hold time. Fort, audio, kill-combo and stage-doctor helpers round out the
 * class.
 */
using System;
using UnityEngine;
using System.Runtime.CompilerServices;
using System.Collections;
using Boo.Lang.Runtime;
using Boo.Lang;

[Serializable]
public class fc_mainloop : MonoBehaviour
{
	public bool debugFPS;
	public GameObject debugFPSGO;
	/// <summary>
	/// Static, so it outlives the component across scene loads; Awake and UnPauseGame reset it to
	/// false, and PauseGame and StageFailed set it.
	/// </summary>
	[NonSerialized]
	public static bool pauseGame;
	public GameObject characterSelectionUIGO01;
	public GameObject characterSelectionUIGO02;
	public GameObject characterSelectionUIGO03;
	private bool readyToStart;
	internal GameObject currentStage;
	internal fc_stage currentStageScript;
	internal bool stageFailedActive;
	/// <summary>
	/// Set to LOADING and then COMPLETE by LoadFirstStage and LoadNextStage; SetReadyToStart waits
	/// for COMPLETE and then sets it back to NULL.
	/// </summary>
	internal loadState loadingNextStage = loadState.NULL;
	/// <summary>
	/// Copied from the stage's CheckTouch every frame while a stage exists; when it is false, input
	/// is used only to advance waiting stages.
	/// </summary>
	private bool allowTouch;
	/// <summary>
	/// Snapshot of Input.touches for the current frame; touchCount can be one higher than its
	/// length because an emulated mouse touch is added after the real touches.
	/// </summary>
	private Touch[] touches;
	private uint touchCount;
	private bool allowMouseInput;
	private Vector2 mouseTouchPos;
	/// <summary>
	/// Starts as Ended, so the mouse emulation in UpdatePlayerInput only reports a touch after a
	/// button press.
	/// </summary>
	private TouchPhase mouseTouchPhase = TouchPhase.Ended;
	/// <summary>
	/// Either 0 or 1, the number of emulated mouse touches added to touchCount this frame.
	/// </summary>
	private uint numMouseTouches;
	[NonSerialized]
	public static GameObject Instance;
	[NonSerialized]
	public static fc_mainloop InstanceScript;
	/// <summary>
	/// Each mask is one bit: 256 is 1 &lt;&lt; 8 and 2048 is 1 &lt;&lt; 11, and 4096, 16384, 524288
	/// and 1048576 are bits 12, 14, 19 and 20.
	/// </summary>
	[NonSerialized]
	public static int HIT_LAYER_MASK_ENEMY = 256;
	[NonSerialized]
	public static int HIT_LAYER_MASK_CHARACTER = 2048;
	[NonSerialized]
	public static int HIT_LAYER_MASK_PICKUP = 4096;
	[NonSerialized]
	public static int HIT_LAYER_MASK_GROUND = 16384;
	[NonSerialized]
	public static int HIT_LAYER_MASK_ENEMYBLOCKER = 524288;
	[NonSerialized]
	public static int HIT_LAYER_MASK_ENEMYSKIPGROUND = 1048576;
	/// <summary>
	/// Union of the six single-layer masks, used for the raycast of a normal tap; when character 2
	/// is being dragged, the raycast uses only the ground mask.
	/// </summary>
	[NonSerialized]
	public static int HIT_LAYER_MASK_ALLMAIN = fc_mainloop.HIT_LAYER_MASK_ENEMY | fc_mainloop.HIT_LAYER_MASK_ENEMYBLOCKER | fc_mainloop.HIT_LAYER_MASK_CHARACTER | fc_mainloop.HIT_LAYER_MASK_PICKUP | fc_mainloop.HIT_LAYER_MASK_GROUND | fc_mainloop.HIT_LAYER_MASK_ENEMYSKIPGROUND;
	/// <summary>
	/// Awake sets this to 0.32 when hard mode is on, either from the saved "hardmode" pref or
	/// testingHardMode, and to 1 otherwise.
	/// </summary>
	public float MASTER_DAMAGE_ENEMIES = 1f;
	internal GameObject selectedCharacter;
	public GameObject character1;
	public GameObject character2;
	internal fc_character character1Script;
	internal fc_character character2Script;
	public GameObject[] fortpieces;
	private RaycastHit hit;
	private GameObject target;
	public Camera gameCamera;
	public string firstStage;
	public bool testOverridePlayerPrefs;
	public bool testingHardMode;
	public fc_ui UIScriptManager;
	internal fc_pickupManager pickupManager;
	public fc_audiomanager audioManager;
	internal fc_statTracker statTracker;
	public GameObject gameOverMenuGO;
	public GameObject cameraBackgroundGO;
	[NonSerialized]
	public static bool gameOver;
	public levelLoadType levelType;
	internal bool tegraActive;
	public string tegraSceneLayer;
	/// <summary>
	/// Moves from READY through PRECHARGE and CHARGING to ACTIVE while character 1 is held;
	/// CancelSuper and SuperCompleted put it back to READY.
	/// </summary>
	internal superState superStatus = superState.OFF;
	internal bool superAvailable;
	/// <summary>
	/// Loaded from "supercharges_quantity" in Awake and RefreshSupers, forced to 0 in training, and
	/// decremented in StartSuper when a super launches.
	/// </summary>
	internal int superCharges;
	public GameObject lightningFX;
	internal bool lightiningOn;
	public GameObject[] bonusSpawnStart;
	public GameObject[] bonusSpawnEnd;
	public GameObject bonusEnemy;
	/// <summary>
	/// Allows one bonus enemy at a time; MultiKillActivate sets it and SetReadyToStart clears it.
	/// </summary>
	internal bool bonusEnemyActive;
	internal bool hardModeActive;
	public bool lockInGameUI;
	public bool popupMenuOn;
	internal GameObject targetUIHoldingGO;
	internal GameObject targetUI01GO;
	internal GameObject targetUI02GO;
	internal GameObject uiCamera;
	/// <summary>
	/// Saved in Awake so PlayDoctorStageIntro can return the doctor there after it moves it to a
	/// random location.
	/// </summary>
	internal Vector3 stageDocInitPos;
	public GameObject stageDoctor;
	public fc_audioclip stageDocSound;
	public string stageDoctorAnimPeak = "watching_ga";
	public string stageDoctorAnimIdle = "watching";
	public GameObject[] stageDocRandomLocations;
	public fc_strings strings;
	public Transform[] previewPositions;
	public GameObject previewStageNum;
	public GameObject previewStageFX;
	/// <summary>
	/// True selects the two-character tap scheme, in which taps go to character 1 and a press on
	/// character 2 arms a ground drag; false uses selectedCharacter.
	/// </summary>
	private bool tapSplit2 = true;
	/// <summary>
	/// Set when a press begins on character 2 or its UI slot; while it is set, raycasts hit only
	/// ground, and a release on ground or on nothing clears it.
	/// </summary>
	private bool character2ClickDown;
	/// <summary>
	/// Only a placeholder, because Awake replaces it with 10% or 5% of the screen height.
	/// </summary>
	private float screenYoffset = (float)Screen.height;
	private Vector2 offsetTouch = new Vector2(0f, 0f);
	/// <summary>
	/// Set after a press or release collects a pickup; it blocks the enemy and ground actions until
	/// the next release clears it.
	/// </summary>
	private bool pickingUpCoins;
	private float currentSuperCheckTime;
	/// <summary>
	/// Seconds of hold before PRECHARGE becomes CHARGING; CHARGING becomes ACTIVE once the hold
	/// exceeds superPreChargeTime plus superChargeTime, 0.35 + 1.65 = 2.0 seconds.
	/// </summary>
	private float superPreChargeTime = 0.35f;
	private float superChargeTime = 1.65f;
	/// <summary>
	/// Set when a touch was used to advance a waiting stage, so that the matching release is
	/// swallowed and is not treated as a tap.
	/// </summary>
	private bool waitingForTouchRelease;
	/// <summary>
	/// GlobalTouchDetectedMoving shifts the raycast up by screenYoffset; the Handle flag remembers
	/// that the current gesture moved, so a release after a drag keeps the shift.
	/// </summary>
	private bool GlobalTouchDetectedMoving;
	private bool GlobalTouchDetectedMovingHandle;
	/// <summary>
	/// MultiKillCount measures each kill against lastKillTime; killCount runs 1 to 5 and
	/// BONUSTIMEOUT is the largest gap in seconds that keeps a chain going.
	/// </summary>
	internal float lastKillTime;
	internal int killCount = 1;
	internal float BONUSTIMEOUT = 2f;

	public virtual void DebugCall()
	{
		@global.DebugLog("You pressed the button", (int)debugLog.MAINLOOP);
	}

	public virtual void Awake()
	{
		// The landscape and portrait branches both choose one of the same two fixed camera
		// positions. In portrait the aspect itself is tested against 0.6; in landscape it is
		// height/width. Example: 1920x1080 gives 1080/1920 = 0.5625, which is at most 0.6, so the
		// first position is used; 1024x768 gives 0.75, so the second is used.
		UnityEngine.Debug.Log(RuntimeServices.op_Addition("Aspect Ratio is ", gameCamera.aspect));
		if (!(gameCamera.aspect >= 1f))
		{
			if (!(gameCamera.aspect > 0.6f))
			{
				gameCamera.gameObject.transform.position = new Vector3(221.4004f, 322.1556f, 49.34207f);
			}
			else
			{
				gameCamera.gameObject.transform.position = new Vector3(169.2767f, 297.9435f, 49.87892f);
			}
		}
		else if (!((float)gameCamera.pixelHeight / (float)gameCamera.pixelWidth > 0.6f))
		{
			gameCamera.gameObject.transform.position = new Vector3(221.4004f, 322.1556f, 49.34207f);
		}
		else
		{
			gameCamera.gameObject.transform.position = new Vector3(169.2767f, 297.9435f, 49.87892f);
		}
		// Training mode from prefs overrides the inspector level type, except for the store.
		if (PlayerPrefs.GetInt("trainingMode") != 0 && levelType != levelLoadType.STORE)
		{
			levelType = levelLoadType.TRAINING;
		}
		// A second instance only logs a warning and then replaces the static references, so the
		// newest Awake wins.
		if ((UnityEngine.Object)fc_mainloop.Instance)
		{
			UnityEngine.Debug.LogWarning("fc_mainloop spawned twice?");
		}
		fc_mainloop.Instance = gameObject;
		fc_mainloop.InstanceScript = this;
		allowMouseInput = Application.isEditor || Application.isWebPlayer || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXDashboardPlayer;
		// These statics survive scene reloads, so they are cleared for each new session.
		fc_mainloop.gameOver = false;
		fc_mainloop.pauseGame = false;
		// Layer numbers here match the mask bits above (8, 11, 12, 14, 20), so objects on those
		// layer pairs pass through each other.
		Physics.IgnoreLayerCollision(8, 8, true);
		Physics.IgnoreLayerCollision(12, 12, true);
		Physics.IgnoreLayerCollision(8, 12, true);
		Physics.IgnoreLayerCollision(12, 8, true);
		Physics.IgnoreLayerCollision(8, 11, true);
		Physics.IgnoreLayerCollision(17, 8, true);
		Physics.IgnoreLayerCollision(20, 8, true);
		Physics.IgnoreLayerCollision(8, 20, true);
		Physics.IgnoreLayerCollision(20, 14, true);
		Physics.IgnoreLayerCollision(14, 20, true);
		pickupManager = transform.GetComponent(typeof(fc_pickupManager)) as fc_pickupManager;
		statTracker = gameObject.GetComponent(typeof(fc_statTracker)) as fc_statTracker;
		targetUIHoldingGO = GameObject.Find("targetUIHoldingGO");
		targetUI01GO = GameObject.Find("er_01");
		targetUI02GO = GameObject.Find("er_02");
		uiCamera = GameObject.Find("Camera UI");
		if (character1 == null)
		{
			character1 = GameObject.Find("boy_1");
		}
		if (character2 == null)
		{
			character2 = GameObject.Find("boy_2");
		}
		// With tapSplit2 on, which is the default, no character starts selected because taps are
		// routed directly to a character.
		if (!tapSplit2)
		{
			selectedCharacter = character1;
		}
		else
		{
			selectedCharacter = null;
		}
		// Both characters must exist and carry fc_character by this point, because their scripts
		// are read right away with no null check.
		character1Script = (fc_character)character1.GetComponent("fc_character");
		character2Script = (fc_character)character2.GetComponent("fc_character");
		if (character2Script.tutorialMode)
		{
			character2.SetActiveRecursively(false);
			UIScriptManager.player2HudActive = false;
			UIScriptManager.InGameWeaponSlots_Update();
		}
		if (character1Script.tutorialMode)
		{
			character1.SetActiveRecursively(false);
			UIScriptManager.player1HudActive = false;
			UIScriptManager.InGameWeaponSlots_Update();
		}
		// Test mode wipes all prefs and keeps the inspector's firstStage. SetInitialPlayerPrefs
		// runs after the wipe, so defaults are written again before the test gold grant.
		if (!testOverridePlayerPrefs)
		{
			firstStage = PlayerPrefs.GetString("stageToLoad");
		}
		else
		{
			PlayerPrefs.DeleteAll();
		}
		@global.SetInitialPlayerPrefs();
		if (testOverridePlayerPrefs)
		{
			@global.SetAllPrefs("total_gold", 500000);
		}
		// The coroutine runs synchronously up to its first yield, so BuildPanel_Off and
		// lockInGameUI take effect during Awake.
		StartCoroutine(InitialStageIntro());
		if (debugFPS)
		{
			debugFPSGO.active = true;
		}
		if (PlayerPrefs.GetInt("hardmode") != 0 || testingHardMode)
		{
			MASTER_DAMAGE_ENEMIES = 0.32f;
			hardModeActive = true;
		}
		else
		{
			MASTER_DAMAGE_ENEMIES = 1f;
		}
		if (UsingTegra())
		{
			LoadTegraAssets();
		}
		// Heights up to 1000 get 10% and taller screens get 5%. Example: 800 gives 80 pixels, 1000
		// gives 100 and 1080 gives 54.
		if (Screen.height <= 500)
		{
			screenYoffset = (float)Screen.height * 0.1f;
		}
		else if (Screen.height > 500 && Screen.height <= 1000)
		{
			screenYoffset = (float)Screen.height * 0.1f;
		}
		else if (Screen.height > 1000)
		{
			screenYoffset = (float)Screen.height * 0.05f;
		}
		if (stageDoctor != null)
		{
			stageDocInitPos = stageDoctor.transform.position;
		}
		superCharges = PlayerPrefs.GetInt("supercharges_quantity");
	}

	/// <summary>
	/// Holds the in-game UI locked during the character intro, then splits by level type. Other
	/// modes show the build panel with the UI manager hidden until the default weapons are
	/// equipped. Training unlocks the UI and adds fixed weapons. Every mode except the store loads
	/// the first stage, and only training starts SetReadyToStart here.
	/// </summary>
	public virtual IEnumerator InitialStageIntro()
	{
		lockInGameUI = true;
		UIScriptManager.BuildPanel_Off();
		yield return new WaitForSeconds(0.35f);
		character1Script.StartCoroutine_Auto(character1Script.animationPlayIntro());
		character2Script.StartCoroutine_Auto(character2Script.animationPlayIntro());
		yield return new WaitForSeconds(0.1f);
		audioManager.PlayKidSound(kidSound.INTRO_STEPS);
		yield return new WaitForSeconds(0.1f);
		audioManager.PlayKidSound(kidSound.INTRO_SLIDE);
		// Waits frame by frame until neither character's intro animation is still playing.
		while (character1Script.animation.IsPlaying(character1Script.animIntro) || character2Script.animation.IsPlaying(character2Script.animIntro))
		{
			yield return null;
		}
		UIScriptManager.PlayButtonSetText(levelType);
		if (levelType != levelLoadType.TRAINING)
		{
			UIScriptManager.UIManagerGO.active = false;
			UIScriptManager.StartCoroutine_Auto(UIScriptManager.BuildPanel_On());
		}
		yield return null;
		if (levelType != levelLoadType.TRAINING)
		{
			yield return UIScriptManager.StartCoroutine_Auto(UIScriptManager.EquipDefaultWeapons());
			UIScriptManager.UIManagerGO.active = true;
		}
		else if (levelType == levelLoadType.TRAINING)
		{
			lockInGameUI = false;
			StartCoroutine_Auto(AddTrainingWeapons());
		}
		if (levelType != levelLoadType.STORE)
		{
			StartCoroutine_Auto(LoadFirstStage(firstStage));
		}
		if (levelType != levelLoadType.TRAINING)
		{
			UIScriptManager.BuildPanel_UpdateGold();
		}
		if (levelType == levelLoadType.TRAINING)
		{
			StartCoroutine_Auto(SetReadyToStart());
		}
	}

	/// <summary>
	/// A new UpdatePlayerInput coroutine starts every frame. Most paths finish within the frame,
	/// but the ground paths that wait for a weapon switch keep running into later frames alongside
	/// newer instances.
	/// </summary>
	public virtual void Update()
	{
		StartCoroutine_Auto(UpdatePlayerInput());
		UpdateStage();
	}

	/// <summary>
	/// Waits for a stage load to finish and then sets readyToStart, which UpdateStage uses on a
	/// later frame to call StartStage once. Setting loadingNextStage back to NULL means a later
	/// call waits for a fresh load. Outside training it also refreshes each character's weapons and
	/// each fort piece's level.
	/// </summary>
	public virtual IEnumerator SetReadyToStart()
	{
		while (loadingNextStage != loadState.COMPLETE)
		{
			yield return null;
		}
		readyToStart = true;
		loadingNextStage = loadState.NULL;
		if (levelType != levelLoadType.TRAINING)
		{
			fc_character characterControl = null;
			if (character1 != null)
			{
				characterControl = character1.GetComponent(typeof(fc_character)) as fc_character;
				characterControl.UpdateWeaponStatus();
			}
			if (character2 != null)
			{
				characterControl = character2.GetComponent(typeof(fc_character)) as fc_character;
				characterControl.UpdateWeaponStatus();
			}
			fc_fortpiece fortscript = null;
			int i = 0;
			GameObject[] array = fortpieces;
			int length = array.Length;
			while (i < length)
			{
				fortscript = array[i].GetComponent(typeof(fc_fortpiece)) as fc_fortpiece;
				fortscript.UpdateFortLevel();
				i++;
			}
		}
		bonusEnemyActive = false;
		pickupManager.UpdatePowerupStatus();
		RefreshSupers();
	}

	/// <summary>
	/// When no stage is loaded nothing runs, and allowTouch keeps whatever value it last had. A
	/// completed stage with no nextStage is destroyed and the fort is reset.
	/// </summary>
	public virtual void UpdateStage()
	{
		if (currentStageScript != null)
		{
			allowTouch = currentStageScript.CheckTouch();
			if (readyToStart)
			{
				currentStageScript.StartCoroutine_Auto(currentStageScript.StartStage());
				readyToStart = false;
			}
			if (currentStageScript.IsComplete() && string.IsNullOrEmpty(currentStageScript.nextStage))
			{
				DestroyStage();
				ResetFort();
			}
		}
	}

	/// <summary>
	/// The stage scene is loaded additively, and its root is found afterward by the "Stage" tag, so
	/// the scene must contain an object with that tag and that object must carry fc_stage.
	/// </summary>
	public virtual IEnumerator LoadFirstStage(string firstStage)
	{
		loadingNextStage = loadState.LOADING;
		AsyncOperation loading = Application.LoadLevelAdditiveAsync(firstStage);
		yield return loading;
		loadingNextStage = loadState.COMPLETE;
		currentStage = GameObject.FindGameObjectWithTag("Stage");
		currentStageScript = (fc_stage)currentStage.GetComponent("fc_stage");
		yield return null;
		if (levelType != levelLoadType.TRAINING)
		{
			currentStageScript.StartCoroutine_Auto(currentStageScript.SetupStagePreview());
		}
	}

	public virtual IEnumerator LoadNextStage(string stageName)
	{
		// The old stage is destroyed before the load, so the later tag search cannot return the
		// previous stage's root.
		DestroyStage();
		loadingNextStage = loadState.LOADING;
		ResetFort();
		AsyncOperation loading = Application.LoadLevelAdditiveAsync(stageName);
		// The stage name is saved before the load finishes.
		PlayerPrefs.SetString("lastPlayedStage", stageName);
		yield return loading;
		loadingNextStage = loadState.COMPLETE;
		currentStage = GameObject.FindGameObjectWithTag("Stage");
		currentStageScript = (fc_stage)currentStage.GetComponent("fc_stage");
	}

	public virtual void CompleteCurrentStage(bool success)
	{
		if (currentStageScript != null)
		{
			currentStageScript.SetStageComplete(success);
		}
	}

	/// <summary>
	/// Clearing readyToStart prevents a pending start from being applied to the next stage before
	/// SetReadyToStart runs for it.
	/// </summary>
	public virtual void DestroyStage()
	{
		readyToStart = false;
		UnityEngine.Object.Destroy(currentStage);
		currentStage = null;
		currentStageScript = null;
	}

	/// <summary>
	/// Returns true only when a waiting stage was told to stop waiting; UpdatePlayerInput then
	/// consumes that touch instead of acting on it.
	/// </summary>
	public virtual bool AdvanceWaitingStages()
	{
		bool result;
		if (currentStage != null && currentStageScript != null && currentStageScript.IsWaiting())
		{
			currentStageScript.StopWaiting();
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	public virtual void DisableAllControlTypes()
	{
		tapSplit2 = false;
	}

	/// <summary>
	/// Resets the control flags first and then turns tapSplit2 back on.
	/// </summary>
	public virtual void EnableTapSplit2()
	{
		DisableAllControlTypes();
		tapSplit2 = true;
	}

	/// <summary>
	/// An index past the count is logged but still answered. Any index at or beyond the real
	/// touches array returns the emulated mouse touch, so with no real touches, index 0 is the
	/// mouse.
	/// </summary>
	public virtual Vector2 getTouchPosition(int n)
	{
		if ((long)n >= (long)(int)touchCount)
		{
			UnityEngine.Debug.LogError(RuntimeServices.op_Addition("getTouchPosition() called on index out of range: ", n));
		}
		return (n >= UnityScript.Lang.Extensions.get_length(touches)) ? mouseTouchPos : touches[n].position;
	}

	public virtual TouchPhase getTouchPhase(int n)
	{
		if ((long)n >= (long)(int)touchCount)
		{
			UnityEngine.Debug.LogError(RuntimeServices.op_Addition("getTouchPhase() called on index out of range: ", n));
		}
		return (n >= UnityScript.Lang.Extensions.get_length(touches)) ? mouseTouchPhase : touches[n].phase;
	}

	/// <summary>
	/// Handles only the first touch, index 0, each frame. Input is first merged with mouse
	/// emulation, gated by stage state, classified by phase, then raycast, and the hits are sorted
	/// by tag. Priority then runs pickup, then enemy, then ground. Most branches use yield break to
	/// end after their single action.
	/// </summary>
	public virtual IEnumerator UpdatePlayerInput()
	{
		bool touchDetected = false;
		touches = UnityEngine.Input.touches;
		touchCount = (uint)UnityEngine.Input.touchCount;
		if (allowMouseInput)
		{
			// Mouse emulation state machine: a press gives Began, later frames give Moved or
			// Stationary, a release gives Ended for one frame, and the frame after that removes
			// the touch.
			if (numMouseTouches == 0)
			{
				if (UnityEngine.Input.GetMouseButtonDown(0))
				{
					numMouseTouches = 1u;
					mouseTouchPhase = TouchPhase.Began;
				}
			}
			else if (mouseTouchPhase == TouchPhase.Ended)
			{
				numMouseTouches = 0u;
			}
			else if (UnityEngine.Input.GetMouseButtonUp(0))
			{
				mouseTouchPhase = TouchPhase.Ended;
			}
			else if (mouseTouchPos == (Vector2)UnityEngine.Input.mousePosition)
			{
				mouseTouchPhase = TouchPhase.Stationary;
			}
			else
			{
				mouseTouchPhase = TouchPhase.Moved;
			}
			touchCount += numMouseTouches;
			mouseTouchPos = (Vector2)UnityEngine.Input.mousePosition;
		}
		// While touch is disallowed or a popup is open, a touch can only advance a waiting stage,
		// and the flag makes sure its release is ignored.
		if (!allowTouch || popupMenuOn)
		{
			if (touchCount > 0)
			{
				if (getTouchPhase(0) == TouchPhase.Began)
				{
					if (AdvanceWaitingStages())
					{
						waitingForTouchRelease = true;
					}
				}
				else if (
					getTouchPhase(0) == TouchPhase.Ended &&
					waitingForTouchRelease
				)
				{
					waitingForTouchRelease = false;
				}
			}
			yield break;
		}
		if (touchCount > 0)
		{
			if (tapSplit2)
			{
				if (getTouchPhase(0) == TouchPhase.Began)
				{
					GlobalTouchDetectedMoving = false;
					GlobalTouchDetectedMovingHandle = false;
					if (!pickingUpCoins)
					{
						touchDetected = true;
					}
					currentSuperCheckTime = 0f;
				}
				else if (getTouchPhase(0) == TouchPhase.Ended)
				{
					// Only a gesture that never moved clears the moving flag on release, so a
					// drag's final release is still aimed with the offset.
					if (!GlobalTouchDetectedMovingHandle)
					{
						GlobalTouchDetectedMoving = false;
					}
					if (waitingForTouchRelease)
					{
						waitingForTouchRelease = false;
						yield break;
					}
					currentSuperCheckTime = 0f;
					CancelSuper();
					// A release that followed a pickup is used up here to clear pickingUpCoins
					// instead of counting as a tap.
					if (!pickingUpCoins)
					{
						touchDetected = true;
					}
					else
					{
						pickingUpCoins = false;
					}
				}
				else if (getTouchPhase(0) == TouchPhase.Moved)
				{
					touchDetected = true;
					GlobalTouchDetectedMoving = true;
					GlobalTouchDetectedMovingHandle = true;
				}
				else if (getTouchPhase(0) == TouchPhase.Stationary)
				{
					touchDetected = true;
				}
			}
			if (touchDetected)
			{
				if (AdvanceWaitingStages())
				{
					waitingForTouchRelease = true;
					yield break;
				}
				if (waitingForTouchRelease)
				{
					yield break;
				}
				RaycastHit[] allHits = null;
				if (character2ClickDown)
				{
					if (!GlobalTouchDetectedMoving)
					{
						// While moving, the ray is aimed screenYoffset pixels above the finger,
						// which is higher on screen because screen y grows upward.
						allHits = UnityEngine.Physics.RaycastAll(gameCamera.ScreenPointToRay(new Vector3(getTouchPosition(0).x, getTouchPosition(0).y, 0f)), 1200f, fc_mainloop.HIT_LAYER_MASK_GROUND);
					}
					else
					{
						allHits = UnityEngine.Physics.RaycastAll(gameCamera.ScreenPointToRay(new Vector3(getTouchPosition(0).x, getTouchPosition(0).y + screenYoffset, 0f)), 1200f, fc_mainloop.HIT_LAYER_MASK_GROUND);
					}
				}
				else if (!GlobalTouchDetectedMoving)
				{
					allHits = UnityEngine.Physics.RaycastAll(gameCamera.ScreenPointToRay(new Vector3(getTouchPosition(0).x, getTouchPosition(0).y, 0f)), 1200f, fc_mainloop.HIT_LAYER_MASK_ALLMAIN);
				}
				else
				{
					allHits = UnityEngine.Physics.RaycastAll(gameCamera.ScreenPointToRay(new Vector3(getTouchPosition(0).x, getTouchPosition(0).y + screenYoffset, 0f)), 1200f, fc_mainloop.HIT_LAYER_MASK_ALLMAIN);
				}
				if (allHits.Length != 0)
				{
					RaycastHit character = default(RaycastHit);
					RaycastHit characterUI = default(RaycastHit);
					fc_character characterControl = null;
					RaycastHit enemy = default(RaycastHit);
					RaycastHit ground = default(RaycastHit);
					RaycastHit pickup = default(RaycastHit);
					bool groundFound = false;
					bool enemyFound = false;
					bool characterFound = false;
					bool characterUIFound = false;
					bool pickupFound = false;
					int i = 0;
					RaycastHit[] array = allHits;
					int length = array.Length;
					// When several hits share a tag, the later hit in the array overwrites the
					// earlier one, and RaycastAll gives no guaranteed order.
					while (i < length)
					{
						@global.DebugLog("HIT : " + array[i].transform.gameObject.tag + " NAMED : " + array[i].transform.gameObject.name, (int)debugLog.MAINLOOP);
						if (array[i].transform.gameObject.tag == "Ground" || array[i].transform.gameObject.tag == "GroundFort")
						{
							ground = array[i];
							groundFound = true;
							@global.DebugLog("------- raycasted ground--------------", (int)debugLog.MAINLOOP);
						}
						else if (array[i].transform.gameObject.tag == "Enemy")
						{
							enemy = array[i];
							enemyFound = true;
							@global.DebugLog("------- raycasted enemy--------------", (int)debugLog.MAINLOOP);
						}
						else if (array[i].transform.gameObject.tag == "Pickup")
						{
							pickup = array[i];
							pickupFound = true;
							@global.DebugLog("------- raycasted pickup--------------", (int)debugLog.MAINLOOP);
						}
						else if (array[i].transform.gameObject.tag == "Player")
						{
							character = array[i];
							characterFound = true;
							@global.DebugLog("------- raycasted player---------------" + array[i].transform.gameObject.name, (int)debugLog.MAINLOOP);
						}
						else if (array[i].transform.gameObject.tag == "UIWeaponSlot")
						{
							characterUI = array[i];
							characterUIFound = true;
							@global.DebugLog("------- raycasted playerUI------------" + array[i].transform.gameObject.name, (int)debugLog.MAINLOOP);
						}
						else
						{
							@global.DebugLog("------- raycasted else------------" + array[i].transform.gameObject.name, (int)debugLog.MAINLOOP);
						}
						i++;
					}
					if (tapSplit2)
					{
						// In the tap scheme, any frame whose ray misses every player cancels a
						// super in PRECHARGE or CHARGING, so sliding off character 1 stops the
						// charge.
						if (!characterFound)
						{
							CancelSuper();
						}
						if (characterFound)
						{
							if (character.transform.gameObject == character2)
							{
								CancelSuper();
								if (getTouchPhase(0) == TouchPhase.Began && character2.active)
								{
									character2ClickDown = true;
								}
							}
							// The timer only grows on frames when character 1 is under the touch.
							// Example: holding for 0.36 s turns PRECHARGE into CHARGING, and
							// continuing past 2.0 s in total makes it ACTIVE. StartSuper waits on
							// these changes.
							if (superStatus == superState.READY || superStatus == superState.CHARGING || superStatus == superState.PRECHARGE)
							{
								if (character.transform.gameObject == character1)
								{
									if (character1.active)
									{
										// StartSuper runs up to its first yield within this call,
										// so a successful start leaves superStatus at PRECHARGE
										// before the timer check below.
										if (getTouchPhase(0) == TouchPhase.Began && superStatus == superState.READY)
										{
											StartCoroutine_Auto(StartSuper());
										}
										if (superStatus == superState.PRECHARGE || superStatus == superState.CHARGING)
										{
											currentSuperCheckTime += Time.deltaTime;
										}
										if (superStatus == superState.PRECHARGE && !(currentSuperCheckTime <= superPreChargeTime))
										{
											superStatus = superState.CHARGING;
										}
										if (superStatus == superState.CHARGING && !(currentSuperCheckTime <= superChargeTime + superPreChargeTime))
										{
											superStatus = superState.ACTIVE;
										}
									}
								}
							}
						}
						else if (characterUIFound)
						{
							if (getTouchPhase(0) == TouchPhase.Began)
							{
								// Pressing either of these two named character-2 UI slots arms the
								// same ground drag as pressing character 2.
								if (characterUI.transform.gameObject.name == "Character Background C2-01" || characterUI.transform.gameObject.name == "Character Background C2-02")
								{
									character2ClickDown = true;
								}
							}
						}
					}
					else
					{
						UnityEngine.Debug.LogWarning("TAP: No Ground or Enemy detected on touch");
					}
					if (pickupFound)
					{
						GameObject pickupObj = pickup.transform.gameObject;
						fc_pickup targetPickup = (fc_pickup)pickupObj.GetComponent("fc_pickup");
						targetPickup.StartCoroutine_Auto(targetPickup.Pickup());
						@global.DebugLog("picked up " + pickup.transform.name, (int)debugLog.MAINLOOP);
						// A pickup on a press or release ends the frame and blocks enemy and
						// ground actions until the next release. Moved or stationary frames only
						// collect the pickup and go on to the checks below.
						if (getTouchPhase(0) == TouchPhase.Ended || getTouchPhase(0) == TouchPhase.Began)
						{
							pickingUpCoins = true;
							yield break;
						}
					}
					else if (enemyFound && !pickingUpCoins)
					{
						// In the tap scheme, enemies are always targeted by character 1, and only
						// if it is active.
						if (tapSplit2)
						{
							if (character1.active)
							{
								characterControl = (fc_character)character1.GetComponent("fc_character");
								characterControl.CheckCancelSwitch();
								characterControl.CheckTarget(enemy, false);
								yield break;
							}
						}
						else if (selectedCharacter != null)
						{
							characterControl = (fc_character)selectedCharacter.GetComponent("fc_character");
							@global.DebugLog("Enemy Selected : " + enemy.transform.name + ", for character : " + selectedCharacter.name, (int)debugLog.MAINLOOP);
							if (!characterControl.IsSwitching() && characterControl.CheckTarget(enemy, false))
							{
								yield break;
							}
						}
					}
					else
					{
						if (characterFound && !tapSplit2)
						{
							SelectCharacter(character.transform.gameObject);
							yield break;
						}
						if (groundFound && !pickingUpCoins)
						{
							if (tapSplit2)
							{
								@global.DebugLog("-------- entered GROUND: tapSplit2-----------", (int)debugLog.MAINLOOP);
								// During a character-2 drag, each non-release frame calls
								// CheckTarget with true. The release cancels any switch, except on
								// GroundFort, waits frames for it to end, then targets with false
								// and clears weapon targets.
								if (character2ClickDown)
								{
									if (getTouchPhase(0) == TouchPhase.Ended)
									{
										characterControl = (fc_character)character2.GetComponent("fc_character");
										character2ClickDown = false;
										if (characterControl.IsSwitching() && ground.transform.gameObject.tag != "GroundFort")
										{
											characterControl.CheckCancelSwitch();
											while (characterControl.IsSwitching())
											{
												yield return null;
											}
										}
										characterControl.CheckTarget(ground, false);
										characterControl.ClearWeaponTargets();
										yield break;
									}
									characterControl = (fc_character)character2.GetComponent("fc_character");
									characterControl.CheckTarget(ground, true);
									yield break;
								}
								// Character 1 gets the same switch-cancel and wait on non-fort
								// ground, then a final target, on every touch phase.
								if (character1.active)
								{
									characterControl = (fc_character)character1.GetComponent("fc_character");
									if (characterControl.IsSwitching() && ground.transform.gameObject.tag != "GroundFort")
									{
										characterControl.CheckCancelSwitch();
										while (characterControl.IsSwitching())
										{
											yield return null;
										}
									}
									characterControl.CheckTarget(ground, false);
									yield break;
								}
							}
							else if (selectedCharacter != null)
							{
								characterControl = (fc_character)selectedCharacter.GetComponent("fc_character");
								@global.DebugLog("Ground Selected : " + ground.transform.name + ", for character : " + selectedCharacter.name, (int)debugLog.MAINLOOP);
								if (!characterControl.IsSwitching() && characterControl.CheckTarget(ground, false))
								{
									yield break;
								}
							}
						}
					}
				}
				else
				{
					@global.DebugLog("------- raycasted NOTHING ------------", (int)debugLog.MAINLOOP);
					// With nothing hit, a character-2 drag clears its weapon targets each frame,
					// and a release ends the drag.
					if (character2ClickDown)
					{
						fc_character characterControl = (fc_character)character2.GetComponent("fc_character");
						characterControl.ClearWeaponTargets();
						if (getTouchPhase(0) == TouchPhase.Ended)
						{
							character2ClickDown = false;
						}
					}
				}
			}
		}
	}

	public virtual void SelectCharacter(GameObject character)
	{
		if (character.active)
		{
			selectedCharacter = character;
		}
	}

	public virtual void ClearSelectCharacter()
	{
		@global.DebugLog("----------------clear out character selection-------------", (int)debugLog.MAINLOOP);
		selectedCharacter = null;
	}

	/// <summary>
	/// Requires selectedCharacter to be set, because it is dereferenced without a check. Character
	/// number 1 shows the first marker and any other number shows the second.
	/// </summary>
	public virtual void UpdateCharacterSelectionUI()
	{
		fc_character selectedCharacterControl = (fc_character)selectedCharacter.GetComponent("fc_character");
		if (selectedCharacterControl.characterNumber == 1)
		{
			characterSelectionUIGO01.renderer.enabled = true;
			characterSelectionUIGO02.renderer.enabled = false;
		}
		else
		{
			characterSelectionUIGO01.renderer.enabled = false;
			characterSelectionUIGO02.renderer.enabled = true;
		}
	}

	/// <summary>
	/// Timescale 0 freezes scaled time, so Time.deltaTime-driven logic and WaitForSeconds stop
	/// until UnPauseGame.
	/// </summary>
	public static void PauseGame()
	{
		fc_mainloop.pauseGame = true;
		Time.timeScale = 0f;
	}

	public static void UnPauseGame()
	{
		fc_mainloop.pauseGame = false;
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Sets the pause flag without changing Time.timeScale, blocks input, and requires a loaded
	/// stage.
	/// </summary>
	public virtual void StageFailed()
	{
		fc_mainloop.pauseGame = true;
		allowTouch = false;
		currentStageScript.SetStageComplete(false);
	}

	public virtual void StageComplete()
	{
	}

	public virtual void ResetFort()
	{
		fc_fortpiece fortscript = null;
		int i = 0;
		GameObject[] array = fortpieces;
		int length = array.Length;
		while (i < length)
		{
			fortscript = (fc_fortpiece)array[i].GetComponent(typeof(fc_fortpiece));
			fortscript.ResetFortPiece();
			i++;
		}
	}

	public virtual void RefreshFortCollision()
	{
		fc_fortpiece fortscript = null;
		int i = 0;
		GameObject[] array = fortpieces;
		int length = array.Length;
		while (i < length)
		{
			if (array[i].active)
			{
				fortscript = (fc_fortpiece)array[i].GetComponent(typeof(fc_fortpiece));
				fortscript.StartCoroutine_Auto(fortscript.RefreshFortCollision());
			}
			i++;
		}
	}

	/// <summary>
	/// Sums current health over every fort piece, converting to int after each addition; each entry
	/// in fortpieces must carry fc_fortpiece.
	/// </summary>
	public virtual int GetFortHealth()
	{
		int totalHealth = 0;
		fc_fortpiece fortscript = null;
		int i = 0;
		GameObject[] array = fortpieces;
		int length = array.Length;
		while (i < length)
		{
			fortscript = array[i].GetComponent(typeof(fc_fortpiece)) as fc_fortpiece;
			totalHealth = (int)(totalHealth + fortscript.health);
			i++;
		}
		return totalHealth;
	}

	public virtual int GetFortMaxHealth()
	{
		int totalInitialHealth = 0;
		fc_fortpiece fortscript = null;
		int i = 0;
		GameObject[] array = fortpieces;
		int length = array.Length;
		while (i < length)
		{
			fortscript = array[i].GetComponent(typeof(fc_fortpiece)) as fc_fortpiece;
			totalInitialHealth = (int)(totalInitialHealth + fortscript.initialHealth);
			i++;
		}
		return totalInitialHealth;
	}

	/// <summary>
	/// A depth of 55 or less maps to character 1 and anything deeper to character 2. The character
	/// is selected only when its fire type suits the target: TOSS for enemies, LOB for non-enemies.
	/// </summary>
	public virtual void SelectCharacter_ScreenPosition(Vector3 targetPosition, bool isEnemy)
	{
		fc_character characterControl = null;
		if (!(targetPosition.z > 55))
		{
			characterControl = (fc_character)character1.GetComponent(typeof(fc_character));
			if ((characterControl.firetype == weaponFireType.TOSS && isEnemy) || (characterControl.firetype == weaponFireType.LOB && !isEnemy))
			{
				SelectCharacter(character1);
				@global.DebugLog("Selected boy 1", (int)debugLog.MAINLOOP);
			}
		}
		else
		{
			characterControl = (fc_character)character2.GetComponent(typeof(fc_character));
			if ((characterControl.firetype == weaponFireType.TOSS && isEnemy) || (characterControl.firetype == weaponFireType.LOB && !isEnemy))
			{
				SelectCharacter(character2);
				@global.DebugLog("Selected boy 2", (int)debugLog.MAINLOOP);
			}
		}
	}

	public virtual void PlayEnemySound(int soundslot, enemySound soundToPlay)
	{
		if (audioManager != null)
		{
			audioManager.PlayEnemySound(soundslot, soundToPlay);
		}
	}

	public virtual void PlayUISound(uiSound soundToPlay)
	{
		if (audioManager != null)
		{
			audioManager.PlayUISound(soundToPlay);
		}
	}

	public virtual void StopUISound(uiSound soundToStop)
	{
		if (audioManager != null)
		{
			audioManager.StopUISound(soundToStop);
		}
	}

	public virtual void PlayPickupSound(pickupSound soundToPlay)
	{
		if (audioManager != null)
		{
			audioManager.PlayPickupSound(soundToPlay);
		}
	}

	/// <summary>
	/// Waits only for character 2's slot change; character 1's slot coroutine is started without
	/// waiting. Both weapons are set to level 4 and supers are disabled for training.
	/// </summary>
	public virtual IEnumerator AddTrainingWeapons()
	{
		character1Script.AddWeapon("weapon_splashgun", 0);
		character1Script.StartCoroutine_Auto(character1Script.SetWeaponSlot(0));
		character2Script.AddWeapon("utility_grenade", 0);
		yield return character2Script.StartCoroutine_Auto(character2Script.SetWeaponSlot(0));
		character1Script.SetWeaponLevel(0, unlocklevel.OWNED_LEVEL_4);
		character2Script.SetWeaponLevel(0, unlocklevel.OWNED_LEVEL_4);
		superCharges = 0;
	}

	public virtual void OnGUI()
	{
	}

	/// <summary>
	/// Rereads the stored charge count outside training and puts supers back to READY for a new
	/// stage.
	/// </summary>
	public virtual void RefreshSupers()
	{
		if (levelType != levelLoadType.TRAINING)
		{
			superCharges = PlayerPrefs.GetInt("supercharges_quantity");
		}
		else
		{
			superCharges = 0;
		}
		superAvailable = true;
		superStatus = superState.READY;
		character1Script.startedSuper = false;
	}

	/// <summary>
	/// The start requires an available super, at least one charge and a weapon with a super. Each
	/// wait loop ends early if touch is disallowed, which cancels the charge. A charge is spent
	/// only when UpdatePlayerInput has moved the state to ACTIVE. Only the in-memory count is
	/// decremented here.
	/// </summary>
	public virtual IEnumerator StartSuper()
	{
		if (superAvailable && superCharges > 0)
		{
			if (character1Script.WeaponHasSuper())
			{
				superStatus = superState.PRECHARGE;
				while (superStatus == superState.PRECHARGE && allowTouch)
				{
					yield return null;
				}
				if (!allowTouch)
				{
					CancelSuper();
				}
				while (character1Script.IsSwitching() && allowTouch)
				{
					yield return null;
				}
				if (!allowTouch)
				{
					CancelSuper();
				}
				// Any state other than CHARGING here, such as READY after a cancel, ends the
				// coroutine without a launch.
				if (superStatus == superState.CHARGING)
				{
					character1Script.SuperCall_ChargeStart();
					while (superStatus == superState.CHARGING && allowTouch)
					{
						yield return null;
					}
					if (!allowTouch)
					{
						CancelSuper();
					}
					character1Script.StopSuperChargeFx();
					if (superStatus == superState.ACTIVE)
					{
						if (levelType == levelLoadType.TRAINING)
						{
							UIScriptManager.HudArrow_Off();
							UIScriptManager.arrowSelectedType = arrowPointerEnum.NULL;
						}
						character1Script.StartCoroutine_Auto(character1Script.LaunchActiveSuper());
						superCharges--;
					}
				}
			}
		}
		else
		{
			@global.DebugLog("Super Not Availible for charging: " + character1Script.GetActiveWeaponSlot().ToString(), (int)debugLog.SUPERS);
		}
	}

	/// <summary>
	/// Has no effect in READY, OFF or ACTIVE. OFF is only a brief step, because SuperCompleted
	/// leaves the state at READY.
	/// </summary>
	public virtual void CancelSuper()
	{
		if (superStatus == superState.PRECHARGE || superStatus == superState.CHARGING)
		{
			superStatus = superState.OFF;
			character1Script.StopSuperChargeFx();
			character1Script.SuperCall_ChargeCancel();
			character1Script.startedSuper = false;
			SuperCompleted();
		}
	}

	public virtual void SuperCompleted()
	{
		character1Script.SuperCompleted();
		superStatus = superState.READY;
	}

	/// <summary>
	/// Destroys the object once its animation stops; it must have an Animation component.
	/// </summary>
	public virtual IEnumerator RemoveAfterAnim(GameObject animGO)
	{
		while (animGO.animation.isPlaying)
		{
			yield return null;
		}
		UnityEngine.Object.Destroy(animGO);
	}

	/// <summary>
	/// Plain "NVIDIA Tegra" sets tegraActive but returns false. Only Tegra 3 or the editor return
	/// true and cause extra assets to load.
	/// </summary>
	public virtual bool UsingTegra()
	{
		bool result = false;
		if (UnityEngine.SystemInfo.graphicsDeviceName == "NVIDIA Tegra" || UnityEngine.SystemInfo.graphicsDeviceName == "NVIDIA Tegra 3" || Application.isEditor)
		{
			tegraActive = true;
			result = UnityEngine.SystemInfo.graphicsDeviceName == "NVIDIA Tegra 3" || Application.isEditor;
		}
		return result;
	}

	/// <summary>
	/// Starts an additive scene load without waiting for it.
	/// </summary>
	public virtual void LoadTegraAssets()
	{
		if (tegraSceneLayer != string.Empty)
		{
			Application.LoadLevelAdditiveAsync(tegraSceneLayer);
		}
	}

	/// <summary>
	/// A kill counts toward the chain when it comes less than 2 s after the previous kill. Example:
	/// after a long gap a kill returns 1; kills 0.5 s apart then return 2, 3, 4, and the fifth
	/// calls MultiKillActivate, resets the chain and returns 5. lastKillTime is updated on every
	/// call.
	/// </summary>
	public virtual int MultiKillCount()
	{
		int result = 1;
		if (!(Time.time - lastKillTime >= BONUSTIMEOUT))
		{
			killCount++;
			if (killCount > 4)
			{
				MultiKillActivate();
				killCount = 1;
				result = 5;
			}
			else
			{
				result = killCount;
			}
		}
		else
		{
			killCount = 1;
		}
		lastKillTime = Time.time;
		return result;
	}

	public virtual void MultiKillActivate()
	{
		// Spawns at most one bonus enemy, at a random start point and facing a random end point;
		// Random.Range with ints excludes its maximum, so every index is valid.
		if (bonusEnemy != null && bonusSpawnStart.Length > 0 && bonusSpawnEnd.Length > 0 && !bonusEnemyActive)
		{
			bonusEnemyActive = true;
			GameObject randStart = bonusSpawnStart[UnityEngine.Random.Range(0, bonusSpawnStart.Length)];
			GameObject randEnd = bonusSpawnEnd[UnityEngine.Random.Range(0, bonusSpawnEnd.Length)];
			GameObject bonusclone = (GameObject)UnityEngine.Object.Instantiate(bonusEnemy, randStart.transform.position, randStart.transform.rotation);
			fc_enemy_bonus control = bonusclone.GetComponent(typeof(fc_enemy_bonus)) as fc_enemy_bonus;
			control.transform.LookAt(randEnd.transform.position);
			control.SetState((int)enemyState.INTRO);
		}
	}

	/// <summary>
	/// Waits one frame, moves the doctor to a random spawn point if any are set, and plays that
	/// point's intro animation or the default peek along with a random doc sound. Once the
	/// animation ends it goes back to its saved position and loops the idle animation.
	/// </summary>
	public virtual IEnumerator PlayDoctorStageIntro()
	{
		if (stageDoctor != null)
		{
			yield return null;
			fc_spawnposition spawnpos = null;
			if (stageDocRandomLocations.Length > 0)
			{
				int randomPos = UnityEngine.Random.Range(0, stageDocRandomLocations.Length);
				stageDoctor.transform.position = stageDocRandomLocations[randomPos].transform.position;
				spawnpos = stageDocRandomLocations[randomPos].GetComponent(typeof(fc_spawnposition)) as fc_spawnposition;
			}
			string docanim = stageDoctorAnimPeak;
			if (spawnpos != null && spawnpos.introAnimation != string.Empty)
			{
				docanim = spawnpos.introAnimation;
			}
			stageDoctor.animation.Play(docanim);
			if (stageDocSound != null)
			{
				fc_mainloop.InstanceScript.audioManager.PlaySound(stageDocSound.GetSoundPlayerSlot(fc_audioclip.getRandomSlot((UnityScript.Lang.Array)new soundSlots_doc[]
				{
					soundSlots_doc.LAUGH,
					soundSlots_doc.GIGGLE,
					soundSlots_doc.STAGEINTRO1,
					soundSlots_doc.STAGEINTRO2,
					soundSlots_doc.STAGEINTRO3
				})));
			}
			while (stageDoctor.animation.IsPlaying(docanim))
			{
				yield return null;
			}
			stageDoctor.transform.position = stageDocInitPos;
			stageDoctor.animation[stageDoctorAnimIdle].wrapMode = WrapMode.Loop;
			stageDoctor.animation.Play(stageDoctorAnimIdle);
		}
	}
}
