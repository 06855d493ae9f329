/// <summary>
/// Handles menu and end-of-stage buttons that choose the scene and stage to load next. The choice
/// is passed through PlayerPrefs. The store methods write "sceneToLoad" and "stageToLoad", and may
/// also write last-played and last-menu keys. The launch methods then load an intermediate loader
/// scene by name. "sceneToLoad" is the key that fc_ui_load_stored_scene reads. The launch methods
/// check and set fc_all.InstanceScript.lockedForLoading before loading, so a repeated press while
/// that flag is set does nothing. If loadingScreen is not assigned, it is looked up by name after
/// the first frame, and it is shown when a load begins.
/// </summary>
[System.Serializable]
public class fc_ui_loadscene_button : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// When true, the store methods first replace sceneToLoad and stageToLoad with the values
    /// already saved in PlayerPrefs, so the button reuses the last stored choice.
    /// </summary>
    public bool usePreviousLoadedLevel;
    /// <summary>
    /// May hold the placeholder "lastPlayedScene", which StoreSceneToLoad replaces with the saved
    /// last scene. stageToLoad accepts "lastPlayedStage" in the same way.
    /// </summary>
    public string sceneToLoad;
    public string stageToLoad;
    public fc_ui UIScriptManager;
    public UnityEngine.GameObject loadingScreen;
    /// <summary>
    /// StoreMenu saves this under "lastMenu" only when it is non-empty. When a store level is left,
    /// GoBackToStageStoreScene returns to the saved value.
    /// </summary>
    public string lastMenu;
    public fc_ui_loadscene_button()
    {
        sceneToLoad = string.Empty;
        stageToLoad = string.Empty;
        lastMenu = string.Empty;
    }
    public virtual void Awake()
    {
        StartCoroutine_Auto(FindLoadingScreen());
    }
    public virtual System.Collections.IEnumerator FindLoadingScreen()
    {
        // The name lookup runs after the end of the first frame instead of inside Awake itself.
        yield return new UnityEngine.WaitForEndOfFrame();
        if (!loadingScreen)
        {
            loadingScreen = UnityEngine.GameObject.Find("loading_screen");
        }
        // If neither object name is found, loadingScreen stays null and every show step below is
        // skipped.
        if (!loadingScreen)
        {
            loadingScreen = UnityEngine.GameObject.Find("06_loading");
        }
    }
    /// <summary>
    /// On success, training levels and boss stages go back to the level select through ui_loading.
    /// Other successful stages advance through UIScriptManager.AdvanceToNextStage. A failed stage
    /// only plays the sound.
    /// </summary>
    public virtual void StageEnd_Play()
    {
        if (UIScriptManager)
        {
            UIScriptManager.mainloopScript.PlayUISound(uiSound.SELECT);
        }
        if (UIScriptManager.stageSuccess)
        {
            if ((UIScriptManager.mainloopScript.levelType == levelLoadType.TRAINING || UIScriptManager.stageJustCompleted == locationProgression.BOSS))
            {
                if (!fc_all.InstanceScript.lockedForLoading)
                {
                    // Setting the lock before the async load means further presses are ignored
                    // while it runs.
                    fc_all.InstanceScript.lockedForLoading = true;
                    UnityEngine.PlayerPrefs.SetString("sceneToLoad",
                                                      "ui_LevelSelect");
                    // The real target is not loaded directly. ui_loading is loaded, and the
                    // destination travels in the "sceneToLoad" preference set above.
                    UnityEngine.Application.LoadLevelAsync("ui_loading");
                    if (loadingScreen)
                    {
                        loadingScreen.renderer.enabled = true;
                        loadingScreen.active = true;
                    }
                }
                // Returns even when the lock was already held, so a training or boss success never
                // falls through to AdvanceToNextStage.
                return;
            }
        }
        if (UIScriptManager.stageSuccess)
        {
            UIScriptManager.StartCoroutine_Auto(UIScriptManager.AdvanceToNextStage());
            return;
        }
    }
    public virtual void StageEnd_Retry()
    {
        if (UIScriptManager)
        {
            UIScriptManager.mainloopScript.PlayUISound(uiSound.SELECT);
        }
        if (!fc_all.InstanceScript.lockedForLoading)
        {
            fc_all.InstanceScript.lockedForLoading = true;
            // Creates a music script when none exists, so UnDuckVolume has an object to run on.
            if ((UIScriptManager.mainloopScript.audioManager.musicScript == null))
            {
                UIScriptManager.mainloopScript.audioManager.GetNewMusicScript();
            }
            UIScriptManager.mainloopScript.audioManager.musicScript.StartCoroutine_Auto(UIScriptManager.mainloopScript.audioManager.musicScript.UnDuckVolume());
            // Only "stageToLoad" is rewritten, from "retryStage". The "sceneToLoad" preference
            // keeps its earlier value.
            StoreSceneToLoad_Retry();
            UnityEngine.Application.LoadLevelAsync("ui_loading");
            if (loadingScreen)
            {
                loadingScreen.renderer.enabled = true;
                loadingScreen.active = true;
            }
        }
    }
    public virtual void StoreSceneToLoad_Retry()
    {
        if (UIScriptManager)
        {
            UIScriptManager.mainloopScript.PlayUISound(uiSound.SELECT);
        }
        stageToLoad = UnityEngine.PlayerPrefs.GetString("retryStage");
        UnityEngine.PlayerPrefs.SetString("stageToLoad",
                                          stageToLoad);
    }
    /// <summary>
    /// Resolves placeholders, records last-played values and writes the final choice. For example,
    /// if sceneToLoad is "lastPlayedScene" and nothing is saved, it becomes "ga". Likewise, if
    /// stageToLoad is "lastPlayedStage" and nothing is saved, it becomes "ga_s00".
    /// </summary>
    public virtual void StoreSceneToLoad()
    {
        if (UIScriptManager)
        {
            UIScriptManager.mainloopScript.PlayUISound(uiSound.SELECT);
        }
        if (usePreviousLoadedLevel)
        {
            RetriveSceneToLoad();
        }
        if ((sceneToLoad == "lastPlayedScene"))
        {
            sceneToLoad = UnityEngine.PlayerPrefs.GetString("lastPlayedScene");
            // A saved value equal to the placeholder itself is treated as missing, so the
            // placeholder is never written out as a real scene.
            if ((sceneToLoad == string.Empty || sceneToLoad == "lastPlayedScene"))
            {
                sceneToLoad = "ga";
            }
        }
        if ((stageToLoad == "lastPlayedStage"))
        {
            stageToLoad = UnityEngine.PlayerPrefs.GetString("lastPlayedStage");
            if ((stageToLoad == string.Empty || stageToLoad == "lastPlayedStage"))
            {
                stageToLoad = "ga_s00";
            }
        }
        // The main menu is not recorded as last played, so a later "lastPlayedScene" lookup gives
        // the last level instead.
        if ((sceneToLoad != "ui_mainMenu"))
        {
            UnityEngine.PlayerPrefs.SetString("lastPlayedScene",
                                              sceneToLoad);
        }
        // An empty stage keeps the previous last-played stage. The empty value is still written to
        // "stageToLoad" below.
        if ((stageToLoad != string.Empty))
        {
            UnityEngine.PlayerPrefs.SetString("lastPlayedStage",
                                              stageToLoad);
        }
        UnityEngine.PlayerPrefs.SetString("sceneToLoad",
                                          sceneToLoad);
        global.DebugLog("Stored sceneToLoad " + sceneToLoad + " to PlayerPrefs",
                        (int)debugLog.HUD);
        UnityEngine.PlayerPrefs.SetString("stageToLoad",
                                          stageToLoad);
        global.DebugLog("Stored stageToLoad " + stageToLoad + " to PlayerPrefs",
                        (int)debugLog.HUD);
    }
    /// <summary>
    /// Unlike StoreSceneToLoad, this writes the fields as they are, without placeholder resolution
    /// or last-played records. It shows the loading screen but neither takes the lock nor starts a
    /// load.
    /// </summary>
    public virtual void StoreMenu()
    {
        if ((lastMenu != string.Empty))
        {
            UnityEngine.PlayerPrefs.SetString("lastMenu",
                                              lastMenu);
        }
        if (UIScriptManager)
        {
            UIScriptManager.mainloopScript.PlayUISound(uiSound.SELECT);
        }
        if (usePreviousLoadedLevel)
        {
            RetriveSceneToLoad();
        }
        UnityEngine.PlayerPrefs.SetString("sceneToLoad",
                                          sceneToLoad);
        global.DebugLog("Stored sceneToLoad " + sceneToLoad + " to PlayerPrefs",
                        (int)debugLog.HUD);
        UnityEngine.PlayerPrefs.SetString("stageToLoad",
                                          stageToLoad);
        global.DebugLog("Stored stageToLoad " + stageToLoad + " to PlayerPrefs",
                        (int)debugLog.HUD);
        if (loadingScreen)
        {
            loadingScreen.renderer.enabled = true;
            loadingScreen.active = true;
        }
    }
    public virtual void StoreMenuAndLaunch()
    {
        if (!fc_all.InstanceScript.lockedForLoading)
        {
            fc_all.InstanceScript.lockedForLoading = true;
            // GetInt returns 0 for a missing key, so the first call ever takes the else branch.
            // That branch switches on training mode, turns off hard mode, forces stage ga_s00 and
            // uses its own loader scene.
            if ((UnityEngine.PlayerPrefs.GetInt("launchedTraining") != 0))
            {
                // On later calls, the stored menu choice goes through the generic loader.
                StoreMenu();
                UnityEngine.Application.LoadLevelAsync("ui_loading");
            }
            else
            {
                UnityEngine.PlayerPrefs.SetInt("launchedTraining",
                                               1);
                UnityEngine.PlayerPrefs.SetInt("hardmode",
                                               0);
                UnityEngine.PlayerPrefs.SetInt("trainingMode",
                                               1);
                UnityEngine.PlayerPrefs.SetString("sceneToLoad",
                                                  "ga");
                UnityEngine.PlayerPrefs.SetString("stageToLoad",
                                                  "ga_s00");
                UnityEngine.PlayerPrefs.SetString("lastPlayedScene",
                                                  "ga");
                UnityEngine.PlayerPrefs.SetString("lastPlayedStage",
                                                  "ga_s00");
                UnityEngine.Application.LoadLevelAsync("ui_loading_ga_s1");
            }
            if (loadingScreen)
            {
                loadingScreen.renderer.enabled = true;
                loadingScreen.active = true;
            }
        }
    }
    public virtual void GoBackToStageSelect()
    {
        // The lock is checked here and again inside GoBackToStageStoreScene, which is the method
        // that sets it.
        if (!fc_all.InstanceScript.lockedForLoading)
        {
            GoBackToStageStoreScene();
            UnityEngine.Application.LoadLevelAsync("ui_loading");
            if (loadingScreen)
            {
                loadingScreen.renderer.enabled = true;
                loadingScreen.active = true;
            }
        }
    }
    /// <summary>
    /// Chooses the menu to return to. Store levels go to the saved lastMenu, or to the main menu if
    /// none is saved. Training levels, or a missing current stage, go to the main menu. Each
    /// location type, normal or hard, maps to its own stage-select scene; for example, JUNGLE_HARD
    /// gives ui_StageSelect_Jungle_Hard. Any other location goes to the main menu.
    /// </summary>
    public virtual void GoBackToStageStoreScene()
    {
        if (!fc_all.InstanceScript.lockedForLoading)
        {
            fc_all.InstanceScript.lockedForLoading = true;
            if ((fc_mainloop.InstanceScript.levelType == levelLoadType.STORE))
            {
                var storedLastMenu = UnityEngine.PlayerPrefs.GetString("lastMenu");
                if (storedLastMenu != string.Empty)
                {
                    sceneToLoad = storedLastMenu;
                }
                else
                {
                    sceneToLoad = "ui_mainMenu";
                }
            }
            else if ((fc_mainloop.InstanceScript.levelType == levelLoadType.TRAINING || fc_mainloop.InstanceScript.currentStageScript == null))
            {
                sceneToLoad = "ui_mainMenu";
            }
            else if ((fc_mainloop.InstanceScript.currentStageScript.locationType == location.MONSTER))
            {
                sceneToLoad = "ui_StageSelect_Lab";
            }
            else if ((fc_mainloop.InstanceScript.currentStageScript.locationType == location.MONSTER_HARD))
            {
                sceneToLoad = "ui_StageSelect_Lab_Hard";
            }
            else if ((fc_mainloop.InstanceScript.currentStageScript.locationType == location.JUNGLE))
            {
                sceneToLoad = "ui_StageSelect_Jungle";
            }
            else if ((fc_mainloop.InstanceScript.currentStageScript.locationType == location.JUNGLE_HARD))
            {
                sceneToLoad = "ui_StageSelect_Jungle_Hard";
            }
            else if ((fc_mainloop.InstanceScript.currentStageScript.locationType == location.ROBOT))
            {
                sceneToLoad = "ui_StageSelect_Mars";
            }
            else if ((fc_mainloop.InstanceScript.currentStageScript.locationType == location.ROBOT_HARD))
            {
                sceneToLoad = "ui_StageSelect_Mars_Hard";
            }
            else
            {
                sceneToLoad = "ui_mainMenu";
            }
            UnityEngine.PlayerPrefs.SetString("sceneToLoad",
                                              sceneToLoad);
            // stageToLoad is written as this component holds it. This method does not change it.
            UnityEngine.PlayerPrefs.SetString("stageToLoad",
                                              stageToLoad);
        }
    }
    /// <summary>
    /// The stage checks run after StoreSceneToLoad has resolved placeholders. Stages ml_s01, lr_s01
    /// and ga_s01 each get their own loader scene, and every other stage uses ui_loading.
    /// </summary>
    public virtual void StoreSceneAndLaunch()
    {
        if (!fc_all.InstanceScript.lockedForLoading)
        {
            fc_all.InstanceScript.lockedForLoading = true;
            if (UIScriptManager)
            {
                UIScriptManager.mainloopScript.PlayUISound(uiSound.SELECT);
            }
            if (usePreviousLoadedLevel)
            {
                RetriveSceneToLoad();
            }
            StoreSceneToLoad();
            if ((stageToLoad == "ml_s01"))
            {
                UnityEngine.Application.LoadLevelAsync("ui_loading_ml_s1");
            }
            else if ((stageToLoad == "lr_s01"))
            {
                UnityEngine.Application.LoadLevelAsync("ui_loading_lr_s1");
            }
            else if ((stageToLoad == "ga_s01"))
            {
                UnityEngine.Application.LoadLevelAsync("ui_loading_ga_s1");
            }
            else
            {
                UnityEngine.Application.LoadLevelAsync("ui_loading");
            }
            if (loadingScreen)
            {
                loadingScreen.renderer.enabled = true;
                loadingScreen.active = true;
            }
        }
    }
    public virtual void QuickLaunch()
    {
        global.DebugLog("entered QuickLaunch",
                        (int)debugLog.HUD);
        // Uses the same lock and the same first-launch training path as StoreMenuAndLaunch.
        StoreMenuAndLaunch();
    }
    /// <summary>
    /// Copies the stored choice back into the fields. GetString returns an empty string for a
    /// missing key.
    /// </summary>
    public virtual void RetriveSceneToLoad()
    {
        sceneToLoad = UnityEngine.PlayerPrefs.GetString("sceneToLoad");
        stageToLoad = UnityEngine.PlayerPrefs.GetString("stageToLoad");
    }
}
