/*
 * Runs one stage of a wave-based battle. Awake gathers the main-loop components, sizes the stage
 * progress bar from the total enemy count and builds stageTag. StartStage is the driving
 * coroutine: it plays the intro UI, then StageLogic runs each Wave through SpawnWave, which starts
 * SpawnWaveSlot and SpawnFormationPosition coroutines to instantiate enemies. SetStageComplete
 * sets cancelStage, and every loop polls that flag to end early. After the waves it waits for
 * pickups, runs the virtual Custom* hooks, stores the best time in PlayerPrefs, plays the fanfare,
 * shows the stage-over screen, cleans up and may load the next stage.
 */
using System;
using Boo.Lang;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;

[Serializable]
public class fc_stage : MonoBehaviour
{
	/// <summary>
	/// Awake swaps this for its hard variant when hard mode is on, and the final value forms the
	/// start of stageTag.
	/// </summary>
	public location locationType;

	/// <summary>
	/// BOSS hides the progress bar and NULL skips the intro UI. The enum's integer value is shown
	/// as the stage number in the preview and compared with the stored progression.
	/// </summary>
	public locationProgression myStage;

	/// <summary>
	/// When true, StartStage skips the StageStart_On UI coroutine.
	/// </summary>
	public bool useCustomStageStart;

	public GameObject spawnRotationTarget;

	/// <summary>
	/// Seconds used as the time to beat when no best time is stored yet. Hard mode adds 45.
	/// </summary>
	public int bonusTimeCap = 100;

	public int specialStageBonus;

	/// <summary>
	/// Name of a coroutine on this component, started by name in Start. Empty means none.
	/// </summary>
	public string functionStageStart;

	/// <summary>
	/// Coroutine name started by name at the very end of StartStage.
	/// </summary>
	public string functionCleanup;

	/// <summary>
	/// Loaded only when the stage earned its completion bonuses.
	/// </summary>
	public string nextStage;

	/// <summary>
	/// Suppresses both StageStartInGameHudOn calls, in StageLogic and in SpawnWave.
	/// </summary>
	public bool customHUDIntro;

	public Wave[] Waves;

	/// <summary>
	/// Used for random spawns when a slot has no position overrides. Its length also bounds the
	/// random start index of a formation.
	/// </summary>
	public GameObject[] AllSpawnPoints;

	private GameObject groundGO;

	/// <summary>
	/// Set at the end of StartStage or by SetComplete, and read through IsComplete.
	/// </summary>
	protected bool stageComplete;

	/// <summary>
	/// True only from the point a wave with slots starts spawning until the next message, target
	/// clear or stage end. Callers read it through CheckTouch.
	/// </summary>
	protected bool allowTouch;

	protected GameObject mainloop;

	protected fc_mainloop mainloopScript;

	protected fc_statTracker statTracker;

	protected fc_oneshotmanager oneshotManager;

	protected bool stageSuccess;

	/// <summary>
	/// Set only by SetStageComplete. Every wave, slot, spawn and delay loop checks it to stop
	/// early.
	/// </summary>
	internal bool cancelStage;

	/// <summary>
	/// True while a long wave message is counting down. StopWaiting clears it, which cuts the
	/// message short.
	/// </summary>
	protected bool isWaiting;

	/// <summary>
	/// When the previous wave had no slots, showing a new message skips InGameWeaponSlots_Off.
	/// </summary>
	private bool lastWaveEmpty;

	protected fc_ui UIScriptManagerScript;

	/// <summary>
	/// Location ID plus stage name. It prefixes the "_bestTime" preference key and is sent with the
	/// analytics event.
	/// </summary>
	internal string stageTag;

	private fc_progressBar stageProgressBar;

	private bool bShowStageProgressBar;

	/// <summary>
	/// Fraction of the bar added per instantiated enemy, equal to 1 divided by the total enemy
	/// count.
	/// </summary>
	private float progressPerSpawn;

	/// <summary>
	/// Shared timer for cancelableDelay. Update only advances it while it is positive.
	/// </summary>
	internal float currentStageWaitTime;

	/// <summary>
	/// True when the first wave shows a timed message. The in-game HUD is then turned on after that
	/// message instead of at stage start.
	/// </summary>
	internal bool introMessage;

	public GameObject[] stagePreview;

	/// <summary>
	/// Fixed at six slots, so at most six preview objects can be tracked.
	/// </summary>
	internal GameObject[] previewObjects = new GameObject[6];

	internal SpriteText previewText;

	/// <summary>
	/// Together with stagePreviewSpawnsComplete, this lets ClearStagePreview wait until
	/// SetupStagePreview has finished.
	/// </summary>
	internal bool waitingForStagePreview;

	internal bool stagePreviewSpawnsComplete;

	public virtual void Awake()
	{
		// Requires an object tagged MainLoop carrying these components, plus
		// fc_mainloop.InstanceScript. Everything later depends on these references.
		mainloop = GameObject.FindWithTag("MainLoop");
		statTracker = (fc_statTracker)mainloop.GetComponent("fc_statTracker");
		mainloopScript = (fc_mainloop)mainloop.GetComponent("fc_mainloop");
		oneshotManager = (fc_oneshotmanager)mainloop.GetComponent("fc_oneshotmanager");
		groundGO = GameObject.Find("GroundCollision");
		stageProgressBar = fc_mainloop.InstanceScript.UIScriptManager.stageProgressBar;
		bShowStageProgressBar = stageProgressBar != null && myStage != locationProgression.BOSS && fc_mainloop.InstanceScript.levelType != levelLoadType.TRAINING;
		if (stageProgressBar)
		{
			stageProgressBar.hide();
			stageProgressBar.clearMarkers();
			stageProgressBar.val = 0f;
		}
		// Sums enemies over all waves. The enemy index where each message wave begins is recorded
		// as a bar marker, up to three of them.
		uint totalEnemies = 0u;
		int[] markerPositions = new int[3];
		uint markerCount = 0u;
		foreach (Wave wave in Waves)
		{
			if (bShowStageProgressBar && (wave.DefendYourFort || wave.AnEnemyApproaches))
			{
				// A fourth or later message wave gets no marker, but its enemies still count
				// toward the total.
				if (markerCount > 2u)
				{
					Debug.LogWarning("Found more than 3 waves with messages! Only markering the first 3.");
				}
				else
				{
					// The index is taken before this wave's enemies are added, so the marker sits
					// where the wave starts. Example: waves of 10, 5 (DefendYourFort) and 5
					// (AnEnemyApproaches) give markers at 10 and 15 out of 20.
					markerPositions[(int)markerCount] = (int)totalEnemies;
					markerCount++;
				}
			}
			totalEnemies += (uint)wave.GetTotalEnemies();
		}
		progressPerSpawn = 1f / totalEnemies;
		for (uint markerIndex = 0u; markerIndex < markerCount; markerIndex++)
		{
			// Marker slots are numbered from 1 and placed as a percentage. The example above gives
			// 50% and 75%, and progressPerSpawn is 0.05.
			stageProgressBar.setMarker((int)(markerIndex + 1), (float)markerPositions[(int)markerIndex] / totalEnemies * 100f);
		}
		// Hard mode comes from the stored preference or from the main loop's testing flag.
		// Locations without a case in the switch keep their type.
		if ((PlayerPrefs.GetInt("hardmode") != 0) || mainloopScript.testingHardMode)
		{
			switch (locationType)
			{
			case location.JUNGLE:
				locationType = location.JUNGLE_HARD;
				break;
			case location.ROBOT:
				locationType = location.ROBOT_HARD;
				break;
			case location.MONSTER:
				locationType = location.MONSTER_HARD;
				break;
			}
		}
		// Built after the hard-mode swap, so hard stages keep their own best-time keys.
		stageTag = global.GetLocationID(locationType) + myStage.ToString();
	}

	public virtual void Update()
	{
		// cancelableDelay seeds the timer with one frame's deltaTime. From then on this keeps
		// adding frame time until that coroutine resets it to zero.
		if (!(currentStageWaitTime <= 0f))
		{
			currentStageWaitTime += Time.deltaTime;
		}
	}

	/// <summary>
	/// Waits until the shared timer reaches delayTime or the stage is cancelled, then resets the
	/// timer. Example: a 2 s delay starts at about 0.016 and ends on the first frame the timer is
	/// at least 2. SpawnWave yields on each call, so the calls never overlap.
	/// </summary>
	public virtual IEnumerator cancelableDelay(float delayTime)
	{
		currentStageWaitTime += Time.deltaTime;
		while (!((delayTime <= currentStageWaitTime) || cancelStage))
		{
			yield return null;
		}
		currentStageWaitTime = 0f;
	}

	public virtual void Start()
	{
		// StartCoroutine with a string looks up a coroutine method of that name on this component.
		if (!string.IsNullOrEmpty(functionStageStart))
		{
			StartCoroutine(functionStageStart);
		}
	}

	public virtual bool IsWaiting()
	{
		return isWaiting;
	}

	/// <summary>
	/// Ends the skippable part of a wave message in SpawnWave on its next frame, which also cancels
	/// the wave string.
	/// </summary>
	public virtual void StopWaiting()
	{
		isWaiting = false;
	}

	public virtual bool IsComplete()
	{
		return stageComplete;
	}

	public virtual void SetComplete()
	{
		stageComplete = true;
	}

	public virtual bool CheckTouch()
	{
		return allowTouch;
	}

	/// <summary>
	/// Returns true as soon as it finds a Pickup-tagged object whose fc_pickup has not been picked
	/// up. With no pickups it returns false.
	/// </summary>
	public virtual bool CheckForPickups()
	{
		bool result = false;
		fc_pickup pickupScript = null;
		GameObject[] pickups = GameObject.FindGameObjectsWithTag("Pickup");
		foreach (GameObject pickup in pickups)
		{
			pickupScript = (fc_pickup)pickup.GetComponent("fc_pickup");
			if (!pickupScript.bPickedUp)
			{
				result = true;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Debug tally of normal, tough and heavy enemies across every slot of every wave. It is only
	/// called when the debug log state is STAGE.
	/// </summary>
	public virtual void StageInfo()
	{
		int normalCount = 0;
		int toughCount = 0;
		int heavyCount = 0;
		Wave wave = null;
		WaveSlot waveSlot = null;
		for (int i = 0; i < Waves.Length; i++)
		{
			wave = Waves[i];
			for (int j = 0; j < wave.WaveSlots.Length; j++)
			{
				waveSlot = wave.WaveSlots[j];
				normalCount += waveSlot.GetNumberAppearingByType((int)pickupSourceType.MOB);
				toughCount += waveSlot.GetNumberAppearingByType((int)pickupSourceType.TOUGH);
				heavyCount += waveSlot.GetNumberAppearingByType((int)pickupSourceType.HEAVY);
			}
		}
		global.DebugLog("NORMAL ENEMIES: " + normalCount, (int)debugLog.STAGE);
		global.DebugLog("TOUGH ENEMIES: " + toughCount, (int)debugLog.STAGE);
		global.DebugLog("HEAVY ENEMIES: " + heavyCount, (int)debugLog.STAGE);
	}

	public virtual IEnumerator StartStage()
	{
		// Started without waiting. ClearStagePreview blocks on its own flags until the preview has
		// finished spawning.
		StartCoroutine_Auto(ClearStagePreview());
		GameObject UIScriptManagerGameObject = GameObject.FindWithTag("UIScriptManager");
		UIScriptManagerScript = (fc_ui)UIScriptManagerGameObject.GetComponent(typeof(fc_ui));
		oneshotManager.UpdateStatus();
		// Stage start time. The elapsed whole seconds become currentTime later.
		float stageTime = Time.timeSinceLevelLoad;
		if (global.debugLogState == debugLog.STAGE)
		{
			StageInfo();
		}
		// Non-boss, non-NULL stages play the doctor intro on the main loop, then pause one second.
		if ((myStage != locationProgression.BOSS) && (myStage != locationProgression.NULL))
		{
			mainloopScript.StartCoroutine_Auto(mainloopScript.PlayDoctorStageIntro());
			yield return new WaitForSeconds(1f);
		}
		if ((myStage != locationProgression.NULL) && !useCustomStageStart)
		{
			yield return UIScriptManagerScript.StartCoroutine_Auto(UIScriptManagerScript.StageStart_On((int)myStage));
		}
		if (oneshotManager.OneshotsAvailible() && (mainloopScript.levelType != levelLoadType.TRAINING))
		{
			UIScriptManagerScript.StartCoroutine_Auto(UIScriptManagerScript.OneShotPanels_On());
		}
		if (bShowStageProgressBar)
		{
			stageProgressBar.show();
		}
		// Runs all waves. It returns when they are done or when cancelStage breaks the loops.
		yield return StartCoroutine_Auto(StageLogic());
		mainloopScript.UIScriptManager.continueToStage = false;
		// The pre-success hook runs only when the stage was ended successfully through
		// SetStageComplete.
		if (cancelStage && stageSuccess)
		{
			yield return StartCoroutine_Auto(CustomPreSuccess());
		}
		// Outstanding pickups are waited for unless the stage was cancelled as a failure.
		if (cancelStage && stageSuccess || !cancelStage)
		{
			while (CheckForPickups())
			{
				yield return new WaitForSeconds(0.25f);
			}
		}
		allowTouch = false;
		ClearPlayerTargets();
		oneshotManager.Cleanup();
		if (cancelStage)
		{
			if (stageSuccess)
			{
				yield return StartCoroutine_Auto(CustomSuccess());
			}
			else
			{
				yield return StartCoroutine_Auto(CustomFailure());
			}
		}
		bool allowCompleteBonuses = false;
		int currentTime = (int)(Time.timeSinceLevelLoad - stageTime);
		// A stored value of 0 means there is no best time yet. Example: a cap of 100 gives 100, or
		// 145 in hard mode.
		int timeToBeat = PlayerPrefs.GetInt(stageTag + "_bestTime");
		if (timeToBeat == 0)
		{
			if (mainloopScript.hardModeActive)
			{
				timeToBeat = bonusTimeCap + 45;
			}
			else
			{
				timeToBeat = bonusTimeCap;
			}
		}
		int fortHealth = mainloopScript.GetFortHealth();
		int fortMaxHealth = mainloopScript.GetFortMaxHealth();
		if ((cancelStage && stageSuccess) || !cancelStage)
		{
			// Stores the lower of the elapsed time and the time to beat. Example: best 80, run 95
			// keeps 80; run 70 stores 70. The screen still receives the previous time to beat.
			if (currentTime < timeToBeat)
			{
				global.SetAllPrefs(stageTag + "_bestTime", currentTime);
			}
			else
			{
				global.SetAllPrefs(stageTag + "_bestTime", timeToBeat);
			}
			allowCompleteBonuses = true;
		}
		else
		{
			// On failure the fort is reported at 0 health and no bonuses or next stage are
			// granted.
			fortHealth = 0;
			allowCompleteBonuses = false;
		}
		// The fanfare finishes before the stage-over screen starts.
		yield return StartCoroutine_Auto(StageEndFanfare(allowCompleteBonuses));
		UIScriptManagerScript.StartCoroutine_Auto(UIScriptManagerScript.StageOverScreen_On(locationType, myStage, currentTime, timeToBeat, fortHealth, fortMaxHealth, specialStageBonus, allowCompleteBonuses));
		stageComplete = true;
		StandardCleanup();
		// Copied before CueLoadNextStage overwrites lastPlayedStage, so a retry replays the stage
		// just finished.
		PlayerPrefs.SetString("retryStage", PlayerPrefs.GetString("lastPlayedStage"));
		if (!string.IsNullOrEmpty(functionCleanup))
		{
			StartCoroutine(functionCleanup);
		}
		if (!string.IsNullOrEmpty(nextStage) && allowCompleteBonuses)
		{
			CueLoadNextStage(nextStage);
		}
	}

	public virtual IEnumerator StageLogic()
	{
		// Requires at least one wave.
		Wave firstWave = Waves[0];
		if (!string.IsNullOrEmpty(firstWave.WaveMessage) && (firstWave.MessageTime != 0))
		{
			introMessage = true;
		}
		// The HUD comes on immediately unless the first wave has a timed message. In that case
		// SpawnWave turns it on once the message ends.
		if (!introMessage && !customHUDIntro)
		{
			UIScriptManagerScript.StageStartInGameHudOn();
		}
		int i = 0;
		while (i < Waves.Length)
		{
			if (cancelStage)
			{
				break;
			}
			yield return StartCoroutine_Auto(SpawnWave(Waves[i]));
			i++;
		}
	}

	/// <summary>
	/// Counts Enemy-tagged objects whose fc_enemy state is not DYING, so enemies in their death
	/// state do not hold up a wave.
	/// </summary>
	public virtual uint numEnemiesAlive()
	{
		uint count = 0u;
		fc_enemy enemyScript = null;
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		foreach (GameObject enemy in enemies)
		{
			if (enemy != null)
			{
				enemyScript = (fc_enemy)enemy.GetComponent(typeof(fc_enemy));
				if (enemyScript.GetState() != (int)enemyState.DYING)
				{
					count++;
				}
			}
		}
		return count;
	}

	public virtual IEnumerator SpawnWave(Wave currentWave)
	{
		WaveSlot currentWaveSlot = null;
		float waveTime = 0f;
		float minWaveTime = 0f;
		float minSkipTime = 1f;
		// Runs Repeat + 1 times. Example: Repeat 2 gives three passes, with RepeatDelay after the
		// first two only.
		for (uint i = 0u; i <= currentWave.Repeat; i++)
		{
			if (currentWave.AnEnemyApproaches)
			{
				// These assignments write into the Wave itself, so the preset message, time and
				// colour replace any authored ones on every pass.
				currentWave.WaveMessage = fc_mainloop.InstanceScript.strings.AnEnemyApproaches;
				currentWave.MessageTime = 5;
				currentWave.MessageAlertColor = "red";
				mainloopScript.audioManager.PlayUISound(uiSound.STAGE_DEFEND);
			}
			else if (currentWave.DefendYourFort)
			{
				currentWave.WaveMessage = fc_mainloop.InstanceScript.strings.DefendYourFort;
				currentWave.MessageTime = 5;
				currentWave.MessageAlertColor = "red";
				mainloopScript.audioManager.PlayUISound(uiSound.STAGE_DEFEND);
			}
			global.DebugLog(currentWave.WaveMessage, (int)debugLog.STAGE);
			allowTouch = false;
			// Touch is disabled, then one frame passes before the wave's init function starts.
			yield return null;
			if (!string.IsNullOrEmpty(currentWave.functionInit))
			{
				StartCoroutine(currentWave.functionInit);
			}
			if (!string.IsNullOrEmpty(currentWave.WaveMessage) && (currentWave.MessageTime != 0))
			{
				if (!lastWaveEmpty)
				{
					UIScriptManagerScript.InGameWeaponSlots_Off();
				}
				UIScriptManagerScript.DisplayWaveString(currentWave.WaveMessage, currentWave.MessageTime, currentWave.MessageAlertColor, true);
			}
			if (currentWave.MessageTime != 0)
			{
				// A message of one second or less is a plain wait. Longer ones clear targets, give
				// one unskippable second, then wait the rest unless StopWaiting or a cancel cuts
				// it short. Example: 5 s gives 1 s fixed plus up to 4 s skippable.
				if (currentWave.MessageTime <= minSkipTime)
				{
					yield return new WaitForSeconds(currentWave.MessageTime);
				}
				else
				{
					ClearPlayerTargets();
					yield return new WaitForSeconds(minSkipTime);
					waveTime = Time.timeSinceLevelLoad;
					isWaiting = true;
					while (Time.timeSinceLevelLoad < waveTime + (currentWave.MessageTime - minSkipTime))
					{
						if (isWaiting && !cancelStage)
						{
							yield return null;
							continue;
						}
						UIScriptManagerScript.CancelWaveString();
						break;
					}
				}
				isWaiting = false;
			}
			if (cancelStage)
			{
				break;
			}
			if (introMessage && !customHUDIntro)
			{
				introMessage = false;
				UIScriptManagerScript.StageStartInGameHudOn();
			}
			if (currentWave.WaveSlots.Length != 0)
			{
				UIScriptManagerScript.InGameWeaponSlots_On();
				// Weapon cooldowns are reset only when a message time was set, that is, after a
				// pause.
				if (!(currentWave.MessageTime <= 0))
				{
					ResetPlayerCooldowns();
				}
			}
			if (!string.IsNullOrEmpty(currentWave.functionStartWave))
			{
				StartCoroutine(currentWave.functionStartWave);
			}
			if (currentWave.WaveSlots.Length != 0)
			{
				allowTouch = true;
			}
			if (currentWave.WaitForEnemyDeath)
			{
				// Minimum duration of the wave. The time spent in slot delays is subtracted from
				// it later to get the least TimeToDefeat.
				minWaveTime = currentWave.GetMinimumWaveTime();
			}
			float timeSpentYielding = 0f;
			int slotRepeats = 0;
			global.DebugLog("TIME Yeild Start: " + Time.timeSinceLevelLoad, (int)debugLog.STAGE);
			// Decrementing j replays the same slot, including its PreWaveDelay. Example:
			// RepeatWave 2 spawns the slot three times, with RepeatWaveDelay after the first two
			// and PostWaveDelay after the third. Each SpawnWaveSlot runs on its own, so slots
			// overlap.
			for (int j = 0; j < currentWave.WaveSlots.Length && !cancelStage; j++)
			{
				currentWaveSlot = currentWave.WaveSlots[j];
				timeSpentYielding += currentWaveSlot.PreWaveDelay;
				yield return StartCoroutine_Auto(cancelableDelay(currentWaveSlot.PreWaveDelay));
				if (cancelStage)
				{
					break;
				}
				StartCoroutine_Auto(SpawnWaveSlot(currentWaveSlot));
				if (slotRepeats < currentWaveSlot.RepeatWave)
				{
					j--;
					slotRepeats++;
					timeSpentYielding += currentWaveSlot.RepeatWaveDelay;
					yield return StartCoroutine_Auto(cancelableDelay(currentWaveSlot.RepeatWaveDelay));
				}
				else
				{
					slotRepeats = 0;
					timeSpentYielding += currentWaveSlot.PostWaveDelay;
					yield return StartCoroutine_Auto(cancelableDelay(currentWaveSlot.PostWaveDelay));
				}
				global.DebugLog("completed a wave", (int)debugLog.STAGE);
			}
			if (cancelStage)
			{
				break;
			}
			global.DebugLog("TIME Yeild STOP: " + Time.timeSinceLevelLoad, (int)debugLog.STAGE);
			global.DebugLog("TIME Yeild PROJECTED : " + timeSpentYielding, (int)debugLog.STAGE);
			if (currentWave.WaitForEnemyDeath)
			{
				// Raises TimeToDefeat to cover the rest of the minimum time, and this persists on
				// the Wave. Example: a minimum of 30 minus 12 yielded gives 18, so a TimeToDefeat
				// of 10 becomes 18.
				minWaveTime -= timeSpentYielding;
				if (!(currentWave.TimeToDefeat >= minWaveTime))
				{
					currentWave.TimeToDefeat = minWaveTime;
				}
			}
			yield return StartCoroutine_Auto(cancelableDelay(currentWave.TimeToDefeat));
			if (cancelStage)
			{
				break;
			}
			bool delayedSpawnOccured = false;
			if (currentWave.WaitForEnemyDeath)
			{
				// Waits until few enough enemies remain, then allows a 1.5 s grace period and
				// checks again. This catches enemies from spawn coroutines still running. Any wait
				// in the second check sets delayedSpawnOccured, which adds 0.25 s before the
				// pickup wait.
				while ((numEnemiesAlive() > currentWave.EnemiesAllowedToLive) && !cancelStage)
				{
					yield return new WaitForSeconds(0.25f);
				}
				if (!cancelStage)
				{
					yield return new WaitForSeconds(1.5f);
					while ((numEnemiesAlive() > currentWave.EnemiesAllowedToLive) && !cancelStage)
					{
						delayedSpawnOccured = true;
						yield return new WaitForSeconds(0.25f);
					}
				}
			}
			if (currentWave.WaitForPickups && !cancelStage)
			{
				if (delayedSpawnOccured)
				{
					yield return new WaitForSeconds(0.25f);
				}
				while (CheckForPickups() && !cancelStage)
				{
					yield return new WaitForSeconds(0.25f);
				}
			}
			if (cancelStage)
			{
				break;
			}
			if (currentWave.ClearPlayerTargets)
			{
				// Touch is turned off, and one frame passes before targets are cleared.
				allowTouch = false;
				yield return null;
				ClearPlayerTargets();
			}
			if (currentWave.WaveSlots.Length <= 0)
			{
				lastWaveEmpty = true;
			}
			else
			{
				lastWaveEmpty = false;
			}
			if (!string.IsNullOrEmpty(currentWave.functionEndWave))
			{
				StartCoroutine(currentWave.functionEndWave);
			}
			// No delay follows the last pass.
			if (i < currentWave.Repeat)
			{
				yield return StartCoroutine_Auto(cancelableDelay(currentWave.RepeatDelay));
			}
		}
	}

	/// <summary>
	/// Empty hook for subclasses. StartStage waits on it when the stage was ended successfully
	/// through SetStageComplete.
	/// </summary>
	public virtual IEnumerator CustomPreSuccess()
	{
		yield break;
	}

	public virtual IEnumerator CustomSuccess()
	{
		yield break;
	}

	public virtual IEnumerator CustomFailure()
	{
		yield break;
	}

	public virtual void smashableProjectileLanded(GameObject thing)
	{
	}

	/// <summary>
	/// Never clears stageSuccess. Setting cancelStage ends any running wave loops, and StartStage
	/// then takes the success or failure route.
	/// </summary>
	public virtual void SetStageComplete(bool success)
	{
		if (success)
		{
			stageSuccess = true;
		}
		cancelStage = true;
	}

	/// <summary>
	/// Clears each player's target, then the ground's targets. groundGO must have been found in
	/// Awake.
	/// </summary>
	public virtual void ClearPlayerTargets()
	{
		fc_character characterScript = null;
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		foreach (GameObject player in players)
		{
			characterScript = (fc_character)player.GetComponent("fc_character");
			characterScript.ClearTarget();
		}
		fc_ground groundScript = null;
		groundScript = (fc_ground)groundGO.GetComponent("fc_ground");
		groundScript.ClearTargets();
	}

	public virtual GameObject GetFreeSpawnLocation()
	{
		// The int overload of Random.Range excludes the maximum, so every index from 0 to Length -
		// 1 can be picked. Whether the point is occupied is not checked.
		int index = UnityEngine.Random.Range(0, AllSpawnPoints.Length);
		return AllSpawnPoints[index];
	}

	/// <summary>
	/// Returns null for a missing object, or for one without an fc_enemy component, which is also
	/// logged.
	/// </summary>
	public virtual GameObject validateEnemy(GameObject enemy)
	{
		GameObject result;
		if (!enemy)
		{
			result = null;
		}
		else
		{
			fc_enemy enemyScript = (fc_enemy)enemy.GetComponent(typeof(fc_enemy));
			GameObject validEnemy;
			if (enemyScript == null)
			{
				Debug.LogWarning("Non-enemy specified in Enemy slot; ignoring: " + enemy);
				validEnemy = null;
			}
			else
			{
				validEnemy = enemy;
			}
			result = validEnemy;
		}
		return result;
	}

	public virtual IEnumerator SpawnFormationPosition(FormationPosition position, WaveSlot waveSlot, uint startPosition, bool useLockedPositions)
	{
		// The position's own delay is scaled by the slot's FormationTimeScale.
		yield return new WaitForSeconds(position.spawnDelay * waveSlot.FormationTimeScale);
		if (cancelStage)
		{
			yield break;
		}
		uint adjustedSpawnIndex = 0u;
		GameObject spawnPosition = null;
		if (!useLockedPositions)
		{
			// Offsets the pattern index by the start position and zero-pads it to two digits.
			// Example: 3 + 5 finds "spawnposition_08", and 12 finds "spawnposition_12".
			adjustedSpawnIndex = (uint)(position.spawnPosition + (int)startPosition);
			spawnPosition = GameObject.Find("spawnposition_" + ((adjustedSpawnIndex < 10) ? "0" : string.Empty) + adjustedSpawnIndex);
		}
		else if (position.lockedPosition != null)
		{
			spawnPosition = position.lockedPosition;
		}
		GameObject enemy = null;
		// By default the slot's enemy wins over the position's enemy. lockEnemy reverses that
		// order, and the formation's default enemy is the last resort.
		if (!position.lockEnemy)
		{
			enemy = validateEnemy(waveSlot.Enemy);
			if (!enemy)
			{
				enemy = validateEnemy(position.enemy);
			}
		}
		else
		{
			enemy = validateEnemy(position.enemy);
			if (!enemy)
			{
				enemy = validateEnemy(waveSlot.Enemy);
			}
		}
		if (!enemy)
		{
			enemy = validateEnemy(waveSlot.Formation.defaultEnemy);
		}
		if (!enemy)
		{
			Debug.LogWarning("Formation: Undefined enemy");
		}
		else
		{
			if (!spawnPosition)
			{
				if (!useLockedPositions)
				{
					Debug.LogWarning("Formation: Could not find spawn position index " + adjustedSpawnIndex);
				}
				else
				{
					global.DebugLog("Formation: Could not find locked spawn position for " + enemy.name, (int)debugLog.ENEMIES);
				}
			}
			else
			{
				fc_spawnposition positionScript = (fc_spawnposition)spawnPosition.GetComponent("fc_spawnposition");
				// Polls every 0.25 s until the spawn point reports a valid spawn. Cancel is
				// checked only after that.
				while (!positionScript.validSpawn)
				{
					yield return new WaitForSeconds(0.25f);
				}
				if (cancelStage)
				{
					yield break;
				}
				Vector3 spawnOffset = new Vector3(0f, 0f, UnityEngine.Random.Range(-15f, 15f));
				// A random offset of ±15 along z. The yaw is the unsigned angle between this
				// stage's forward and the direction from the spawn point to spawnRotationTarget.
				GameObject clone = (GameObject)UnityEngine.Object.Instantiate(enemy, spawnPosition.transform.position + spawnOffset, Quaternion.Euler(new Vector3(0f, Vector3.Angle(spawnRotationTarget.transform.position - spawnPosition.transform.position, transform.forward), 0f)));
				if (bShowStageProgressBar)
				{
					stageProgressBar.tweenVal(stageProgressBar.val + progressPerSpawn, 0.5f);
				}
				if (positionScript.introAnimation != string.Empty)
				{
					fc_enemy enemyScript = (fc_enemy)clone.GetComponent(typeof(fc_enemy));
					// The intro plays only when the point has an intro animation and the enemy
					// allows overriding. introScript is started by name with the clone as its
					// argument, like ML_LightningIntro.
					if (enemyScript.overrideIntroAnim)
					{
						if (positionScript.customIntroSound > 0)
						{
							enemyScript.customIntroSound = positionScript.customIntroSound;
						}
						enemyScript.SpawnLocationIntro(positionScript.introAnimation);
						if (positionScript.introScript != string.Empty)
						{
							StartCoroutine(positionScript.introScript, clone);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Repeats NumberAppearingMin times, each time followed by SpawnDelay plus an extra frame.
	/// </summary>
	public virtual IEnumerator SpawnWaveSlot(WaveSlot currentWaveSlot)
	{
		int overrideIndex = 0;
		for (int i = 0; i < currentWaveSlot.NumberAppearingMin; i++)
		{
			if (cancelStage)
			{
				break;
			}
			if (currentWaveSlot.Formation != null)
			{
				// Locked formations spawn the whole pattern at its own fixed objects on every
				// repetition.
				if (currentWaveSlot.Formation.useLockedPositions)
				{
					FormationPosition[] spawnPattern = currentWaveSlot.Formation.SpawnPattern;
					int count = spawnPattern.Length;
					for (int j = 0; j < count; j++)
					{
						StartCoroutine_Auto(SpawnFormationPosition(spawnPattern[j], currentWaveSlot, 0u, true));
						yield return null;
					}
				}
				else
				{
					// Start positions cycle through the slot's list. Example: a list of 2 with i =
					// 3 uses entry 1.
					int startPosition = currentWaveSlot.FormationPosition[i % currentWaveSlot.FormationPosition.Length];
					if (startPosition <= 0)
					{
						int formationLength = 0;
						FormationPosition[] pattern = currentWaveSlot.Formation.SpawnPattern;
						int k = 0;
						int patternLength = pattern.Length;
						for (; k < patternLength; k++)
						{
							if (pattern[k].spawnPosition > formationLength)
							{
								formationLength = pattern[k].spawnPosition;
							}
						}
						// A start of 0 or less is randomised so the widest pattern index stays
						// within the spawn points. Example: 12 points and a pattern reaching 4
						// give ceil(8 × r), clamped to 1..8.
						startPosition = Mathf.CeilToInt(((float)AllSpawnPoints.Length - (float)formationLength) * UnityEngine.Random.value);
						if (startPosition < 1)
						{
							startPosition = 1;
						}
					}
					FormationPosition[] spawnPattern = currentWaveSlot.Formation.SpawnPattern;
					int j = 0;
					int count = spawnPattern.Length;
					for (; j < count; j++)
					{
						StartCoroutine_Auto(SpawnFormationPosition(spawnPattern[j], currentWaveSlot, (uint)startPosition, false));
						yield return null;
					}
				}
			}
			else
			{
				GameObject spawnLocation = null;
				// Overrides are used in turn and wrap back to the first. With no overrides, a
				// random spawn point is used.
				if (overrideIndex < currentWaveSlot.PositionOverride.Length)
				{
					spawnLocation = currentWaveSlot.PositionOverride[overrideIndex];
					overrideIndex++;
				}
				else
				{
					overrideIndex = 0;
					if (overrideIndex < currentWaveSlot.PositionOverride.Length)
					{
						spawnLocation = currentWaveSlot.PositionOverride[overrideIndex];
						overrideIndex++;
					}
					else
					{
						spawnLocation = GetFreeSpawnLocation();
					}
				}
				fc_spawnposition positionScript = (fc_spawnposition)spawnLocation.GetComponent("fc_spawnposition");
				while (!positionScript.validSpawn)
				{
					yield return new WaitForSeconds(0.25f);
				}
				if (cancelStage)
				{
					break;
				}
				Vector3 spawnOffset = new Vector3(0f, 0f, UnityEngine.Random.Range(-15f, 15f));
				// Unlike formations, the slot's Enemy is instantiated here without validateEnemy.
				GameObject clone = (GameObject)UnityEngine.Object.Instantiate(currentWaveSlot.Enemy, spawnLocation.transform.position + spawnOffset, Quaternion.Euler(new Vector3(0f, Vector3.Angle(spawnRotationTarget.transform.position - spawnLocation.transform.position, transform.forward), 0f)));
				if (bShowStageProgressBar)
				{
					stageProgressBar.tweenVal(stageProgressBar.val + progressPerSpawn, 0.5f);
				}
				if (positionScript.introAnimation != string.Empty)
				{
					fc_enemy enemyScript = (fc_enemy)clone.GetComponent(typeof(fc_enemy));
					if (enemyScript.overrideIntroAnim)
					{
						if (positionScript.customIntroSound > 0)
						{
							enemyScript.customIntroSound = positionScript.customIntroSound;
						}
						enemyScript.SpawnLocationIntro(positionScript.introAnimation);
						if (positionScript.introScript != string.Empty)
						{
							StartCoroutine(positionScript.introScript, clone);
						}
					}
				}
			}
			yield return new WaitForSeconds(currentWaveSlot.SpawnDelay);
			yield return null;
		}
	}

	/// <summary>
	/// Destroys all projectiles and pickups, cancels player UI cooldowns and resets power-ups.
	/// </summary>
	public virtual void StandardCleanup()
	{
		GameObject[] projectiles = GameObject.FindGameObjectsWithTag("Projectile");
		int projectileCount = projectiles.Length;
		for (int i = 0; i < projectileCount; i++)
		{
			UnityEngine.Object.Destroy(projectiles[i]);
		}
		fc_character characterScript = null;
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		int playerCount = players.Length;
		for (int j = 0; j < playerCount; j++)
		{
			characterScript = (fc_character)players[j].GetComponent("fc_character");
			characterScript.CancelUICoolDowns();
		}
		GameObject[] pickups = GameObject.FindGameObjectsWithTag("Pickup");
		int pickupCount = pickups.Length;
		for (int k = 0; k < pickupCount; k++)
		{
			UnityEngine.Object.Destroy(pickups[k]);
		}
		mainloopScript.pickupManager.ResetPowerups();
	}

	public virtual void CueLoadNextStage(string nextStage)
	{
		// Recorded before loading, so StartStage's retryStage copy must happen first.
		PlayerPrefs.SetString("lastPlayedStage", nextStage);
		mainloopScript.StartCoroutine_Auto(mainloopScript.LoadNextStage(nextStage));
	}

	public virtual void ResetPlayerCooldowns()
	{
		// Only characters whose object is active get their cooldowns reset.
		if (mainloopScript.character1.active)
		{
			mainloopScript.character1Script.ResetWeaponCooldowns();
		}
		if (mainloopScript.character2.active)
		{
			mainloopScript.character2Script.ResetWeaponCooldowns();
		}
	}

	public virtual IEnumerator CustomPreFanfare()
	{
		yield break;
	}

	public virtual IEnumerator StageEndFanfare(bool bStageSuccess)
	{
		// Locks the in-game UI, cancels any super and waits until it is off or ready.
		mainloopScript.lockInGameUI = true;
		mainloopScript.CancelSuper();
		while ((mainloopScript.superStatus != superState.OFF) && (mainloopScript.superStatus != superState.READY))
		{
			yield return null;
		}
		mainloopScript.UIScriptManager.InGameWeaponSlots_Off();
		mainloopScript.UIScriptManager.InGameHUD_Off();
		if (stageProgressBar != null && bShowStageProgressBar)
		{
			stageProgressBar.hideReset();
		}
		// Clears targets every frame until both characters are able to shoot.
		while (!mainloopScript.character1Script.NextShotIsAllowed() || !mainloopScript.character2Script.NextShotIsAllowed())
		{
			ClearPlayerTargets();
			yield return null;
		}
		yield return StartCoroutine_Auto(CustomPreFanfare());
		if (bStageSuccess)
		{
			mainloopScript.audioManager.PlayKidSound(kidSound.STAGE_SUCCESS);
		}
		else
		{
			mainloopScript.audioManager.PlayKidSound(kidSound.STAGE_FAIL);
		}
		string locationID = global.GetLocationID(locationType);
		// The first-clear bonus applies only when this stage equals the highest progression stored
		// for the location. It adds 1000 score and logs an analytics event.
		if (bStageSuccess && ((int)myStage == global.GetHighestPrefInt(locationID + "_progression")))
		{
			statTracker.AddScore(1000);
			mainloopScript.UIScriptManager.StartCoroutine_Auto(mainloopScript.UIScriptManager.StageScoreBonus_On(1000));
			Dictionary<string, string> flurrySystemInfo = new Dictionary<string, string>();
			flurrySystemInfo.Add("StageComplete", stageTag);
			FlurryAndroid.logEvent("StageAdvancementGlobal", flurrySystemInfo, false);
		}
		// With two players both fanfares run together, and only character2's is waited on.
		if (mainloopScript.character2.active)
		{
			mainloopScript.character1Script.StartCoroutine_Auto(mainloopScript.character1Script.PlayFanfare(bStageSuccess));
			yield return mainloopScript.character2Script.StartCoroutine_Auto(mainloopScript.character2Script.PlayFanfare(bStageSuccess));
		}
		else
		{
			yield return mainloopScript.character1Script.StartCoroutine_Auto(mainloopScript.character1Script.PlayFanfare(bStageSuccess));
		}
		mainloopScript.lockInGameUI = false;
	}

	public virtual IEnumerator SetupStagePreview()
	{
		int count = 0;
		waitingForStagePreview = true;
		if (mainloopScript.previewStageNum != null)
		{
			mainloopScript.previewStageNum.SetActiveRecursively(true);
			previewText = (SpriteText)mainloopScript.previewStageNum.GetComponent(typeof(SpriteText));
			int stageNum = (int)myStage;
			// Example: stage 5 shows "05", 15 shows "15", and anything above 20 shows "??".
			if (stageNum < 10)
			{
				previewText.Text = "0" + stageNum;
			}
			else if (stageNum > 20)
			{
				previewText.Text = "??";
			}
			else
			{
				previewText.Text = "" + stageNum;
			}
		}
		fc_env_basic posScript = null;
		Vector3 previewFxOffset = default(Vector3);
		previewFxOffset.y += 60f;
		mainloopScript.PlayUISound(uiSound.PREVIEW_START);
		GameObject[] previewPrefabs = stagePreview;
		int prefabCount = previewPrefabs.Length;
		for (int i = 0; i < prefabCount; i++)
		{
			if (previewPrefabs[i] != null)
			{
				// At most as many objects as there are preview positions are spawned. Null prefabs
				// are skipped without using up a position.
				if (count + 1 <= mainloopScript.previewPositions.Length)
				{
					previewObjects[count] = (GameObject)UnityEngine.Object.Instantiate(previewPrefabs[i], mainloopScript.previewPositions[count].position, Quaternion.Euler(new Vector3(0f, Vector3.Angle(spawnRotationTarget.transform.position - mainloopScript.previewPositions[count].position, transform.forward), 0f)));
				}
				else
				{
					break;
				}
				posScript = (fc_env_basic)previewObjects[count].GetComponent(typeof(fc_env_basic));
				// FX appear 60 units above a position only for objects with fc_env_basic.
				if (mainloopScript.previewStageFX != null && posScript != null)
				{
					UnityEngine.Object.Instantiate(mainloopScript.previewStageFX, mainloopScript.previewPositions[count].position + previewFxOffset, Quaternion.identity);
				}
				count++;
				yield return new WaitForSeconds(0.05f);
			}
		}
		// Setting these flags releases ClearStagePreview.
		stagePreviewSpawnsComplete = true;
		waitingForStagePreview = false;
	}

	public virtual IEnumerator ClearStagePreview()
	{
		while (!stagePreviewSpawnsComplete)
		{
			yield return null;
		}
		while (waitingForStagePreview)
		{
			yield return null;
		}
		if (mainloopScript.previewStageNum != null)
		{
			mainloopScript.previewStageNum.SetActiveRecursively(false);
		}
		fc_env_basic posScript = null;
		Vector3 previewFxOffset = default(Vector3);
		previewFxOffset.y += 60f;
		mainloopScript.PlayUISound(uiSound.PREVIEW_END);
		GameObject[] spawnedPreviews = previewObjects;
		int previewCount = spawnedPreviews.Length;
		// Each spawned preview gets the same raised FX as on entry and is then destroyed.
		for (int i = 0; i < previewCount; i++)
		{
			if (spawnedPreviews[i] != null)
			{
				posScript = (fc_env_basic)spawnedPreviews[i].GetComponent(typeof(fc_env_basic));
				if (mainloopScript.previewStageFX != null && posScript != null)
				{
					UnityEngine.Object.Instantiate(mainloopScript.previewStageFX, spawnedPreviews[i].transform.position + previewFxOffset, Quaternion.identity);
				}
				UnityEngine.Object.Destroy(spawnedPreviews[i]);
			}
		}
	}

	public virtual IEnumerator EnableCharacter2()
	{
		// One frame passes between activation and flagging the HUD as active.
		mainloopScript.character2.SetActiveRecursively(true);
		yield return null;
		mainloopScript.UIScriptManager.player2HudActive = true;
	}

	public virtual IEnumerator EnableCharacter1()
	{
		mainloopScript.character1.SetActiveRecursively(true);
		yield return null;
		mainloopScript.UIScriptManager.player1HudActive = true;
	}

	public virtual void DisableCharacter2()
	{
		// The character is put into tutorial mode, its object is deactivated, its HUD and
		// selection renderer are hidden, and the weapon slots are refreshed.
		mainloopScript.character2Script.tutorialMode = true;
		mainloopScript.character2.SetActiveRecursively(false);
		mainloopScript.UIScriptManager.player2HudActive = false;
		mainloopScript.UIScriptManager.InGameWeaponSlots_Update();
		mainloopScript.characterSelectionUIGO02.renderer.enabled = false;
	}

	public virtual void DisableCharacter1()
	{
		mainloopScript.character1Script.tutorialMode = true;
		mainloopScript.character1.SetActiveRecursively(false);
		mainloopScript.UIScriptManager.player1HudActive = false;
		mainloopScript.UIScriptManager.InGameWeaponSlots_Update();
		mainloopScript.characterSelectionUIGO01.renderer.enabled = false;
	}

	public virtual void LoadToMainMenu()
	{
		// The loading scene reads the target scene name from this preference.
		PlayerPrefs.SetString("sceneToLoad", "ui_mainMenu");
		Application.LoadLevel("ui_loading");
	}

	public virtual void LoadToJungleStageSelect()
	{
		PlayerPrefs.SetString("sceneToLoad", "ui_StageSelect_Jungle");
		Application.LoadLevel("ui_loading");
	}

	/// <summary>
	/// Its signature matches an introScript started with the clone. lightiningOn prevents
	/// overlapping 0.25 s flashes.
	/// </summary>
	public virtual IEnumerator ML_LightningIntro(GameObject clone)
	{
		if (!mainloopScript.lightiningOn && mainloopScript.lightningFX != null)
		{
			mainloopScript.lightiningOn = true;
			mainloopScript.lightningFX.SetActiveRecursively(true);
			yield return new WaitForSeconds(0.25f);
			mainloopScript.lightningFX.SetActiveRecursively(false);
			mainloopScript.lightiningOn = false;
		}
	}
}
