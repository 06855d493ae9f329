using System;
using Boo.Lang.Runtime;
using UnityEngine;

/// <summary>
/// Drives the main menu as a small page state machine. The static activePage picks which page
/// UpdatePage shows: 1 and 2 are intro pages, 3 is the main page, 5 is options and 6 is credits.
/// The intro pages advance on a timer or a tap. The options page edits two eight-step volume
/// settings kept in PlayerPrefs. Start queues one-off update notes, which a popup shows one at a
/// time once the main page appears.
/// </summary>
[Serializable]
public class fc_ui_menu_main : MonoBehaviour
{
    /// <summary>
    /// Static, so the current page is shared by every instance and survives the component being
    /// disabled and re-enabled; it starts at 0, and the first IncrementPage moves it to 1.
    /// </summary>
    [NonSerialized]
    public static int activePage;
    /// <summary>
    /// Static flag set once the intro has been started, so later OnEnable calls redraw the current
    /// page instead of restarting the intro.
    /// </summary>
    [NonSerialized]
    public static bool introShown;
    /// <summary>
    /// Game time after which LateUpdate advances an intro page; IncrementPage sets it to the
    /// current time plus timeOut.
    /// </summary>
    private float switchTime;
    /// <summary>
    /// Seconds each intro page stays up before LateUpdate moves on, unless a tap advances it first.
    /// </summary>
    public float timeOut = 2f;
    public GameObject page01IntroGO;
    public GameObject page02IntroGO;
    public GameObject page02IntroTegraGO;
    public GameObject page03MainGO;
    public GameObject page03MainIconsGO;
    public fc_ui_sprite_control page03IconBGScript;
    public GameObject page03TextPlay;
    public GameObject page03TextStore;
    public GameObject page03TextStoreDisabled;
    public GameObject page03TextLeaderboards;
    public GameObject page03TextOptions;
    public GameObject page03MainIconsShadows;
    public GameObject page04LeaderboardGO;
    public GameObject page05OptionsGO;
    public fc_ui_sprite_control page05OptionBGScript;
    public Animation page05OptionsWaveTopAnim;
    public Animation page05OptionsWaveBottomAnim;
    public GameObject page05OptionsInfoGroupGO;
    public GameObject page05OptionsBGM01;
    public GameObject page05OptionsBGM02;
    public GameObject page05OptionsBGM03;
    public GameObject page05OptionsBGM04;
    public GameObject page05OptionsBGM05;
    public GameObject page05OptionsBGM06;
    public GameObject page05OptionsBGM07;
    public GameObject page05OptionsBGM08;
    public GameObject page05OptionsSFX01;
    public GameObject page05OptionsSFX02;
    public GameObject page05OptionsSFX03;
    public GameObject page05OptionsSFX04;
    public GameObject page05OptionsSFX05;
    public GameObject page05OptionsSFX06;
    public GameObject page05OptionsSFX07;
    public GameObject page05OptionsSFX08;
    public GameObject page05Options_ResetButton;
    public GameObject page05Options_UnlockButton;
    public GameObject page06Loading;
    public GameObject page07CreditsGO;
    public string id;
    public string userName;
    public EZScreenPlacement greePlacementCopyright;
    public Camera gameCamera;
    public GameObject stringPopupGO;
    public GameObject stringPopupBG;
    public GameObject stringPopupClose;
    public SpriteText stringTextNote;
    public SpriteText stringTextVersion;
    /// <summary>
    /// FIFO queue of note strings filled by notePush; noteShow displays element 0 and removes it
    /// after each wait, so notes appear in the order they were pushed.
    /// </summary>
    internal UnityScript.Lang.Array stringTextArray = ((UnityScript.Lang.Array)(new UnityScript.Lang.Array()));
    /// <summary>
    /// Seconds the current note has been on screen. Update advances it only while it is above zero,
    /// so it sits idle at 0 until WaitForNote seeds it, and WaitForNote puts it back to 0 when the
    /// wait ends.
    /// </summary>
    internal float currentNoteWaitTime;
    /// <summary>
    /// Set by noteDismiss to end the current note's wait early; noteShow clears it before each
    /// note, so one dismissal skips only one note.
    /// </summary>
    public bool noteCancel;
    public virtual void Awake()
    {
        // Awake runs before OnEnable and Start on this object, so this flag is cleared before any
        // page is drawn.
        global::global.greeActive = false;
    }
    
    /// <summary>
    /// Advances the note timer once per frame; this is what eventually ends the loop in
    /// WaitForNote.
    /// </summary>
    public virtual void Update()
    {
        if (!(currentNoteWaitTime <= 0))
        {
            currentNoteWaitTime += UnityEngine.Time.deltaTime;
        }
    }
    
    /// <summary>
    /// Waits until the note timer reaches waitTime seconds or the note is dismissed. Adding one
    /// frame's deltaTime first lifts the timer above zero so Update starts counting. For waitTime
    /// 10 at 60 frames per second, the wait lasts about 600 frames.
    /// </summary>
    public virtual System.Collections.IEnumerator WaitForNote(float waitTime)
    {
        currentNoteWaitTime += UnityEngine.Time.deltaTime;
        while (!(waitTime <= currentNoteWaitTime) && !noteCancel) yield return null;
        // Back to 0 so Update stops counting and the next note starts from a fresh timer.
        currentNoteWaitTime = 0;
    }
    
    /// <summary>
    /// The stored counter "updatedPrefs_notes" records the highest note group already handled. Each
    /// block below runs only while the counter is below its number. It pushes its note unless this
    /// is a first launch, then raises the counter, so each group is queued at most once for a given
    /// stored counter.
    /// </summary>
    public virtual void Start()
    {
        bool firstLaunch = false;
        // A missing key reads as 0, so a "startedNewGame" value of 0 or 1 counts as a first
        // launch: no notes are queued, but the counter is still raised to 3.
        if (UnityEngine.PlayerPrefs.GetInt("startedNewGame") <= 1)
        {
            firstLaunch = true;
        }
        // Example: a stored 1 skips the first block, queues the ammo note and the third note, then
        // saves 3; a stored 3 skips all three blocks and queues nothing.
        int updatedPrefs = UnityEngine.PlayerPrefs.GetInt("updatedPrefs_notes");
        if (updatedPrefs < 1)
        {
            if (!firstLaunch)
            {
                int goldRefund = UnityEngine.PlayerPrefs.GetInt("goldRefund1");
                // The refund amount is built into the note text; a zero or missing "goldRefund1"
                // selects the shorter note.
                if (goldRefund > 0)
                {
                    notePush("Unlocked: Super Shot\nUnlocked: Spread Shot\n" + goldRefund.ToString() + "G refunded\nStrategy tips added");
                }
                else
                {
                    notePush("Unlocked: Super Shot\nUnlocked: Spreadgun\nStrategy tips added");
                }
            }
            updatedPrefs = 1;
        }
        if (updatedPrefs < 2)
        {
            if (!firstLaunch)
            {
                notePush("Ammo costs reduced\n  30% to 50%");
            }
            updatedPrefs = 2;
        }
        if (updatedPrefs < 3)
        {
            if (!firstLaunch)
            {
                bool tegraDevice = false;
                // Same device test as the page 2 branch of UpdatePage: an exact match on either
                // device name, or any run in the editor, selects the longer note.
                if (UnityEngine.SystemInfo.graphicsDeviceName == "NVIDIA Tegra" || UnityEngine.SystemInfo.graphicsDeviceName == "NVIDIA Tegra 3" || UnityEngine.Application.isEditor)
                {
                    tegraDevice = true;
                }
                if (tegraDevice)
                {
                    notePush("Gree removed\n2 skins Added\nRobo-Tegra skin unlocked");
                }
                else
                {
                    notePush("Gree removed\n2 skins Added");
                }
            }
            updatedPrefs = 3;
        }
        // Written once after all blocks, so the saved counter covers every group handled in this
        // call.
        global::global.SetAllPrefs("updatedPrefs_notes", updatedPrefs);
    }
    
    /// <summary>
    /// Runs on every enable. It hides the loading page both by renderer and by deactivating it,
    /// then either begins the intro or redraws the page held in the static activePage.
    /// </summary>
    public virtual void OnEnable()
    {
        page06Loading.renderer.enabled = false;
        page06Loading.active = false;
        Intro();
    }
    
    public virtual void Intro()
    {
        // The first call in the process moves activePage from 0 to 1 and arms the intro timer;
        // later calls only rerun UpdatePage for the current page.
        if (!introShown)
        {
            IncrementPage();
            introShown = true;
        }
        else
        {
            StartCoroutine_Auto(UpdatePage());
        }
    }
    
    /// <summary>
    /// Shows the page selected by activePage by toggling each page's GameObject tree. It is a
    /// coroutine because page 3 waits for the end of the frame and page 5 waits for its slide-in
    /// animation. Callers set activePage first and then start it with StartCoroutine_Auto. Values
    /// other than 1, 2, 3, 5 and 6 change nothing.
    /// </summary>
    public virtual System.Collections.IEnumerator UpdatePage()
    {
        if (activePage == 1)
        {
            page01IntroGO.SetActiveRecursively(true);
            page02IntroGO.SetActiveRecursively(false);
            page02IntroTegraGO.SetActiveRecursively(false);
            page03MainGO.SetActiveRecursively(false);
            page05OptionsGO.SetActiveRecursively(false);
            page07CreditsGO.SetActiveRecursively(false);
        }
        else
        {
            if (activePage == 2)
            {
                page01IntroGO.SetActiveRecursively(false);
                // Devices reporting either name, and the editor, get the alternate second intro
                // page; all others get page02IntroGO.
                if (UnityEngine.SystemInfo.graphicsDeviceName == "NVIDIA Tegra 3" || UnityEngine.SystemInfo.graphicsDeviceName == "NVIDIA Tegra" || UnityEngine.Application.isEditor)
                {
                    page02IntroTegraGO.SetActiveRecursively(true);
                }
                else
                {
                    page02IntroGO.SetActiveRecursively(true);
                }
                page03MainGO.SetActiveRecursively(false);
                page05OptionsGO.SetActiveRecursively(false);
                page07CreditsGO.SetActiveRecursively(false);
            }
            else
            {
                if (activePage == 3)
                {
                    page01IntroGO.SetActiveRecursively(false);
                    page02IntroGO.SetActiveRecursively(false);
                    page02IntroTegraGO.SetActiveRecursively(false);
                    page03MainGO.SetActiveRecursively(true);
                    page05OptionsGO.SetActiveRecursively(false);
                    page07CreditsGO.SetActiveRecursively(false);
                    // Reactivates the icons that the options branch turned off after its waves
                    // slid in.
                    page03MainIconsGO.SetActiveRecursively(true);
                    // Hides any popup left from an earlier visit before noteShow runs again.
                    noteHide();
                    // Defers the rest of this branch, including the screen-width check and
                    // starting noteShow, until the end of the frame.
                    yield return new UnityEngine.WaitForEndOfFrame();
                    // Screens under 550 pixels wide get icon scale 0.9. The shadow scale 0.6663832
                    // is 0.9 times the full-size 0.7404258, so icons and shadows shrink by the
                    // same factor.
                    if (UnityEngine.Screen.width < (int)550)
                    {
                        page03MainIconsGO.gameObject.transform.localScale = new UnityEngine.Vector3(0.9f, 0.9f, 0.9f);
                        page03MainIconsShadows.gameObject.transform.localScale = new UnityEngine.Vector3(0.6663832f, 0.6663832f, 0.6663832f);
                    }
                    else
                    {
                        page03MainIconsGO.gameObject.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
                        page03MainIconsShadows.gameObject.transform.localScale = new UnityEngine.Vector3(0.7404258f, 0.7404258f, 0.7404258f);
                    }
                    // Starts the note popup loop; with an empty queue it skips straight to
                    // noteHide.
                    StartCoroutine_Auto(noteShow());
                    page03IconBGScript.KickoffSpriteAnimations();
                    greePlacementCopyright.PositionOnScreen(new UnityEngine.Vector3(0, 20, 40));
                    // Each label's y is set to -410 while its x and z are kept. Vector3 is a
                    // struct, so the position is copied, changed and written back.
                    UnityEngine.Vector3 playTextPosition = page03TextPlay.gameObject.transform.localPosition;
                    playTextPosition.y = -410;
                    page03TextPlay.gameObject.transform.localPosition = playTextPosition;
                    UnityEngine.Vector3 storeTextPosition = page03TextStore.gameObject.transform.localPosition;
                    storeTextPosition.y = -410;
                    page03TextStore.gameObject.transform.localPosition = storeTextPosition;
                    UnityEngine.Vector3 leaderboardsTextPosition = page03TextLeaderboards.gameObject.transform.localPosition;
                    leaderboardsTextPosition.y = -410;
                    page03TextLeaderboards.gameObject.transform.localPosition = leaderboardsTextPosition;
                    UnityEngine.Vector3 optionsTextPosition = page03TextOptions.gameObject.transform.localPosition;
                    optionsTextPosition.y = -410;
                    page03TextOptions.gameObject.transform.localPosition = optionsTextPosition;
                }
                else
                {
                    if (activePage == 5)
                    {
                        page01IntroGO.SetActiveRecursively(false);
                        page02IntroGO.SetActiveRecursively(false);
                        page02IntroTegraGO.SetActiveRecursively(false);
                        page07CreditsGO.SetActiveRecursively(false);
                        // The main page tree is left active here, so it stays visible behind the
                        // waves while they slide in; its icons and labels are turned off only
                        // after the wait below.
                        page05OptionsGO.SetActiveRecursively(true);
                        // When SKIP_TESTING_OPTIONS is set, the unlock and reset buttons are
                        // hidden.
                        if (global::global.SKIP_TESTING_OPTIONS)
                        {
                            page05Options_UnlockButton.SetActiveRecursively(false);
                            page05Options_ResetButton.SetActiveRecursively(false);
                        }
                        // Redraws the bars from the stored level. Exact float comparison works
                        // because SFXUpdate stores these same literals. A missing key reads as 0
                        // and lights one bar. Any other value falls back to step 4 (0.45), which
                        // SFX04 also writes back to PlayerPrefs.
                        float tmpSfx = UnityEngine.PlayerPrefs.GetFloat("Audio_SFX");
                        if (tmpSfx == 0)
                        {
                            SFX01();
                        }
                        else if (tmpSfx == 0.15f)
                        {
                            SFX02();
                        }
                        else if (tmpSfx == 0.3f)
                        {
                            SFX03();
                        }
                        else if (tmpSfx == 0.45f)
                        {
                            SFX04();
                        }
                        else if (tmpSfx == 0.6f)
                        {
                            SFX05();
                        }
                        else if (tmpSfx == 0.75f)
                        {
                            SFX06();
                        }
                        else if (tmpSfx == 0.9f)
                        {
                            SFX07();
                        }
                        else if (tmpSfx == 1f)
                        {
                            SFX08();
                        }
                        else
                        {
                            SFX04();
                        }
                        // Same mapping for music, but an unmatched value falls back to step 8
                        // (1.0). Because BGMUpdate also sets the fc_audioMusic.ActiveInstance
                        // volume, opening this page reapplies the stored music volume.
                        float tmpBgm = UnityEngine.PlayerPrefs.GetFloat("Audio_BGM");
                        if (tmpBgm == 0)
                        {
                            BGM01();
                        }
                        else if (tmpBgm == 0.15f)
                        {
                            BGM02();
                        }
                        else if (tmpBgm == 0.3f)
                        {
                            BGM03();
                        }
                        else if (tmpBgm == 0.45f)
                        {
                            BGM04();
                        }
                        else if (tmpBgm == 0.6f)
                        {
                            BGM05();
                        }
                        else if (tmpBgm == 0.75f)
                        {
                            BGM06();
                        }
                        else if (tmpBgm == 0.9f)
                        {
                            BGM07();
                        }
                        else if (tmpBgm == 1f)
                        {
                            BGM08();
                        }
                        else
                        {
                            BGM08();
                        }
                        // Speed 1 plays the wave clips forward. OnClickExitOptions sets speed -1
                        // on the same states, so the speed must be reset here on every entry.
                        page05OptionsWaveTopAnim["ui_menu_optionscreen_wave_slidein_top"].speed = (float)1;
                        page05OptionsWaveTopAnim.Play("ui_menu_optionscreen_wave_slidein_top");
                        page05OptionsWaveBottomAnim["ui_menu_optionscreen_wave_slidein_bottom"].speed = (float)1;
                        page05OptionsWaveBottomAnim.Play("ui_menu_optionscreen_wave_slidein_bottom");
                        // Only the bottom wave's clip length is awaited before the main page parts
                        // are hidden.
                        yield return new UnityEngine.WaitForSeconds(page05OptionsWaveBottomAnim["ui_menu_optionscreen_wave_slidein_bottom"].length);
                        page03IconBGScript.gameObject.active = false;
                        page03TextPlay.gameObject.active = false;
                        page03TextStore.gameObject.active = false;
                        if (page03TextStoreDisabled.gameObject.active)
                        {
                            page03TextStoreDisabled.gameObject.active = false;
                        }
                        page03TextLeaderboards.gameObject.active = false;
                        page03TextOptions.gameObject.active = false;
                        // Undone by the page 3 branch, which reactivates this icon tree when the
                        // player returns to the main page.
                        page03MainIconsGO.SetActiveRecursively(false);
                    }
                    else
                    {
                        if (activePage == 6)
                        {
                            page01IntroGO.SetActiveRecursively(false);
                            page02IntroGO.SetActiveRecursively(false);
                            page02IntroTegraGO.SetActiveRecursively(false);
                            page03MainGO.SetActiveRecursively(false);
                            page05OptionsGO.SetActiveRecursively(false);
                            page07CreditsGO.SetActiveRecursively(true);
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Shows the credits page; OnExitCredits returns to the options page, which replays the wave
    /// slide-in.
    /// </summary>
    public virtual void OnCLickedCredits()
    {
        activePage = 6;
        StartCoroutine_Auto(UpdatePage());
    }
    
    public virtual void OnExitCredits()
    {
        activePage = 5;
        StartCoroutine_Auto(UpdatePage());
    }
    
    /// <summary>
    /// Moves one page on and arms the auto-advance timer. Example: called at time 5.0 with timeOut
    /// 2 while on page 1, it sets page 2 and switchTime 7.0.
    /// </summary>
    public virtual void IncrementPage()
    {
        activePage += 1;
        switchTime = UnityEngine.Time.time + timeOut;
        StartCoroutine_Auto(UpdatePage());
    }
    
    public virtual void OnClick()
    {
        // Taps skip the intro pages early and rearm the timer through IncrementPage; from page 3
        // on, taps are ignored here.
        if (!(activePage >= 3))
        {
            IncrementPage();
        }
    }

    public virtual void OnClickOptions()
    {
        activePage = 5;
        StartCoroutine_Auto(UpdatePage());
    }
    
    public virtual void OnClickMain()
    {
        activePage = 3;
        StartCoroutine_Auto(UpdatePage());
    }
    
    public virtual void OnClickExitOptions()
    {
        // Plays the options exit. The info group hides at once, and both wave clips run backward
        // from their end. The background sprites reverse, and after the bottom wave's length
        // ReturnToMainAfterWaves switches to page 3.
        page05OptionsInfoGroupGO.SetActiveRecursively(false);
        page05OptionsWaveTopAnim["ui_menu_optionscreen_wave_slidein_top"].speed = (int)-1;
        // With speed -1, the clip must start at its full length to have anything to play backward;
        // from time 0 it would already be at its start.
        page05OptionsWaveTopAnim["ui_menu_optionscreen_wave_slidein_top"].time = page05OptionsWaveTopAnim["ui_menu_optionscreen_wave_slidein_top"].length;
        page05OptionsWaveTopAnim.Play("ui_menu_optionscreen_wave_slidein_top");
        page05OptionsWaveBottomAnim["ui_menu_optionscreen_wave_slidein_bottom"].speed = (int)-1;
        page05OptionsWaveBottomAnim["ui_menu_optionscreen_wave_slidein_bottom"].time = page05OptionsWaveBottomAnim["ui_menu_optionscreen_wave_slidein_bottom"].length;
        page05OptionsWaveBottomAnim.Play("ui_menu_optionscreen_wave_slidein_bottom");
        page05OptionBGScript.ReverseSpriteAnimations();
        StartCoroutine_Auto(ReturnToMainAfterWaves());
    }
    
    /// <summary>
    /// Waits for the reversed bottom wave, then calls OnClickMain, which redraws page 3 and
    /// reactivates the icons and labels hidden when options opened.
    /// </summary>
    public virtual System.Collections.IEnumerator ReturnToMainAfterWaves()
    {
        yield return new UnityEngine.WaitForSeconds(page05OptionsWaveBottomAnim["ui_menu_optionscreen_wave_slidein_bottom"].length);
        OnClickMain();
    }
    
    /// <summary>
    /// Auto-advances the intro while activePage is below 3 and the time set by IncrementPage has
    /// passed. Example: page 1 armed at 5.0 advances after 7.0 to page 2. That page advances after
    /// about 9.0 to page 3, where advancing stops.
    /// </summary>
    public virtual void LateUpdate()
    {
        if (!(UnityEngine.Time.time <= switchTime) && activePage < 3)
        {
            IncrementPage();
        }
    }
    
    /// <summary>
    /// Applies one of eight music volume steps. It stores the step in "Audio_BGM", sets the live
    /// music source volume, and lights bars 1 through buttonInt. Steps 1 to 7 are 0, 0.15 up to
    /// 0.9, and step 8 is 1. Example: buttonInt 4 stores 0.45 and lights four bars. Step 1 is
    /// silence but still lights the first bar. Values outside 1 to 8 change nothing.
    /// </summary>
    public virtual void BGMUpdate(int buttonInt)
    {
        if (buttonInt == (int)1)
        {
            UnityEngine.PlayerPrefs.SetFloat("Audio_BGM", (int)0);
            fc_audioMusic.ActiveInstance.audio.volume = (int)0;
            page05OptionsBGM01.renderer.enabled = true;
            page05OptionsBGM02.renderer.enabled = false;
            page05OptionsBGM03.renderer.enabled = false;
            page05OptionsBGM04.renderer.enabled = false;
            page05OptionsBGM05.renderer.enabled = false;
            page05OptionsBGM06.renderer.enabled = false;
            page05OptionsBGM07.renderer.enabled = false;
            page05OptionsBGM08.renderer.enabled = false;
        }
        else
        {
            if (buttonInt == (int)2)
            {
                UnityEngine.PlayerPrefs.SetFloat("Audio_BGM", (float)0.15f);
                fc_audioMusic.ActiveInstance.audio.volume = (float)0.15f;
                page05OptionsBGM01.renderer.enabled = true;
                page05OptionsBGM02.renderer.enabled = true;
                page05OptionsBGM03.renderer.enabled = false;
                page05OptionsBGM04.renderer.enabled = false;
                page05OptionsBGM05.renderer.enabled = false;
                page05OptionsBGM06.renderer.enabled = false;
                page05OptionsBGM07.renderer.enabled = false;
                page05OptionsBGM08.renderer.enabled = false;
            }
            else
            {
                if (buttonInt == (int)3)
                {
                    UnityEngine.PlayerPrefs.SetFloat("Audio_BGM", (float)0.3f);
                    fc_audioMusic.ActiveInstance.audio.volume = (float)0.3f;
                    page05OptionsBGM01.renderer.enabled = true;
                    page05OptionsBGM02.renderer.enabled = true;
                    page05OptionsBGM03.renderer.enabled = true;
                    page05OptionsBGM04.renderer.enabled = false;
                    page05OptionsBGM05.renderer.enabled = false;
                    page05OptionsBGM06.renderer.enabled = false;
                    page05OptionsBGM07.renderer.enabled = false;
                    page05OptionsBGM08.renderer.enabled = false;
                }
                else
                {
                    if (buttonInt == (int)4)
                    {
                        UnityEngine.PlayerPrefs.SetFloat("Audio_BGM", (float)0.45f);
                        fc_audioMusic.ActiveInstance.audio.volume = (float)0.45f;
                        page05OptionsBGM01.renderer.enabled = true;
                        page05OptionsBGM02.renderer.enabled = true;
                        page05OptionsBGM03.renderer.enabled = true;
                        page05OptionsBGM04.renderer.enabled = true;
                        page05OptionsBGM05.renderer.enabled = false;
                        page05OptionsBGM06.renderer.enabled = false;
                        page05OptionsBGM07.renderer.enabled = false;
                        page05OptionsBGM08.renderer.enabled = false;
                    }
                    else
                    {
                        if (buttonInt == (int)5)
                        {
                            UnityEngine.PlayerPrefs.SetFloat("Audio_BGM", (float)0.6f);
                            fc_audioMusic.ActiveInstance.audio.volume = (float)0.6f;
                            page05OptionsBGM01.renderer.enabled = true;
                            page05OptionsBGM02.renderer.enabled = true;
                            page05OptionsBGM03.renderer.enabled = true;
                            page05OptionsBGM04.renderer.enabled = true;
                            page05OptionsBGM05.renderer.enabled = true;
                            page05OptionsBGM06.renderer.enabled = false;
                            page05OptionsBGM07.renderer.enabled = false;
                            page05OptionsBGM08.renderer.enabled = false;
                        }
                        else
                        {
                            if (buttonInt == (int)6)
                            {
                                UnityEngine.PlayerPrefs.SetFloat("Audio_BGM", (float)0.75f);
                                fc_audioMusic.ActiveInstance.audio.volume = (float)0.75f;
                                page05OptionsBGM01.renderer.enabled = true;
                                page05OptionsBGM02.renderer.enabled = true;
                                page05OptionsBGM03.renderer.enabled = true;
                                page05OptionsBGM04.renderer.enabled = true;
                                page05OptionsBGM05.renderer.enabled = true;
                                page05OptionsBGM06.renderer.enabled = true;
                                page05OptionsBGM07.renderer.enabled = false;
                                page05OptionsBGM08.renderer.enabled = false;
                            }
                            else
                            {
                                if (buttonInt == (int)7)
                                {
                                    UnityEngine.PlayerPrefs.SetFloat("Audio_BGM", (float)0.9f);
                                    fc_audioMusic.ActiveInstance.audio.volume = (float)0.9f;
                                    page05OptionsBGM01.renderer.enabled = true;
                                    page05OptionsBGM02.renderer.enabled = true;
                                    page05OptionsBGM03.renderer.enabled = true;
                                    page05OptionsBGM04.renderer.enabled = true;
                                    page05OptionsBGM05.renderer.enabled = true;
                                    page05OptionsBGM06.renderer.enabled = true;
                                    page05OptionsBGM07.renderer.enabled = true;
                                    page05OptionsBGM08.renderer.enabled = false;
                                }
                                else
                                {
                                    if (buttonInt == (int)8)
                                    {
                                        UnityEngine.PlayerPrefs.SetFloat("Audio_BGM", (int)1);
                                        fc_audioMusic.ActiveInstance.audio.volume = (int)1;
                                        page05OptionsBGM01.renderer.enabled = true;
                                        page05OptionsBGM02.renderer.enabled = true;
                                        page05OptionsBGM03.renderer.enabled = true;
                                        page05OptionsBGM04.renderer.enabled = true;
                                        page05OptionsBGM05.renderer.enabled = true;
                                        page05OptionsBGM06.renderer.enabled = true;
                                        page05OptionsBGM07.renderer.enabled = true;
                                        page05OptionsBGM08.renderer.enabled = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    
    public virtual void BGM01()
    {
        // BGM01 to BGM08 are parameterless entry points for steps 1 to 8; UpdatePage calls them to
        // redraw the stored level.
        BGMUpdate((int)1);
    }
    
    public virtual void BGM02()
    {
        BGMUpdate((int)2);
    }
    
    public virtual void BGM03()
    {
        BGMUpdate((int)3);
    }
    
    public virtual void BGM04()
    {
        BGMUpdate((int)4);
    }
    
    public virtual void BGM05()
    {
        BGMUpdate((int)5);
    }
    
    public virtual void BGM06()
    {
        BGMUpdate((int)6);
    }
    
    public virtual void BGM07()
    {
        BGMUpdate((int)7);
    }
    
    public virtual void BGM08()
    {
        BGMUpdate((int)8);
    }
    
    /// <summary>
    /// Same eight steps and bar lighting as BGMUpdate, stored in "Audio_SFX". It only writes the
    /// preference and the bars; no audio source is changed here.
    /// </summary>
    public virtual void SFXUpdate(int buttonInt)
    {
        if (buttonInt == (int)1)
        {
            UnityEngine.PlayerPrefs.SetFloat("Audio_SFX", (int)0);
            page05OptionsSFX01.renderer.enabled = true;
            page05OptionsSFX02.renderer.enabled = false;
            page05OptionsSFX03.renderer.enabled = false;
            page05OptionsSFX04.renderer.enabled = false;
            page05OptionsSFX05.renderer.enabled = false;
            page05OptionsSFX06.renderer.enabled = false;
            page05OptionsSFX07.renderer.enabled = false;
            page05OptionsSFX08.renderer.enabled = false;
        }
        else
        {
            if (buttonInt == (int)2)
            {
                UnityEngine.PlayerPrefs.SetFloat("Audio_SFX", (float)0.15f);
                page05OptionsSFX01.renderer.enabled = true;
                page05OptionsSFX02.renderer.enabled = true;
                page05OptionsSFX03.renderer.enabled = false;
                page05OptionsSFX04.renderer.enabled = false;
                page05OptionsSFX05.renderer.enabled = false;
                page05OptionsSFX06.renderer.enabled = false;
                page05OptionsSFX07.renderer.enabled = false;
                page05OptionsSFX08.renderer.enabled = false;
            }
            else
            {
                if (buttonInt == (int)3)
                {
                    UnityEngine.PlayerPrefs.SetFloat("Audio_SFX", (float)0.3f);
                    page05OptionsSFX01.renderer.enabled = true;
                    page05OptionsSFX02.renderer.enabled = true;
                    page05OptionsSFX03.renderer.enabled = true;
                    page05OptionsSFX04.renderer.enabled = false;
                    page05OptionsSFX05.renderer.enabled = false;
                    page05OptionsSFX06.renderer.enabled = false;
                    page05OptionsSFX07.renderer.enabled = false;
                    page05OptionsSFX08.renderer.enabled = false;
                }
                else
                {
                    if (buttonInt == (int)4)
                    {
                        UnityEngine.PlayerPrefs.SetFloat("Audio_SFX", (float)0.45f);
                        page05OptionsSFX01.renderer.enabled = true;
                        page05OptionsSFX02.renderer.enabled = true;
                        page05OptionsSFX03.renderer.enabled = true;
                        page05OptionsSFX04.renderer.enabled = true;
                        page05OptionsSFX05.renderer.enabled = false;
                        page05OptionsSFX06.renderer.enabled = false;
                        page05OptionsSFX07.renderer.enabled = false;
                        page05OptionsSFX08.renderer.enabled = false;
                    }
                    else
                    {
                        if (buttonInt == (int)5)
                        {
                            UnityEngine.PlayerPrefs.SetFloat("Audio_SFX", (float)0.6f);
                            page05OptionsSFX01.renderer.enabled = true;
                            page05OptionsSFX02.renderer.enabled = true;
                            page05OptionsSFX03.renderer.enabled = true;
                            page05OptionsSFX04.renderer.enabled = true;
                            page05OptionsSFX05.renderer.enabled = true;
                            page05OptionsSFX06.renderer.enabled = false;
                            page05OptionsSFX07.renderer.enabled = false;
                            page05OptionsSFX08.renderer.enabled = false;
                        }
                        else
                        {
                            if (buttonInt == (int)6)
                            {
                                UnityEngine.PlayerPrefs.SetFloat("Audio_SFX", (float)0.75f);
                                page05OptionsSFX01.renderer.enabled = true;
                                page05OptionsSFX02.renderer.enabled = true;
                                page05OptionsSFX03.renderer.enabled = true;
                                page05OptionsSFX04.renderer.enabled = true;
                                page05OptionsSFX05.renderer.enabled = true;
                                page05OptionsSFX06.renderer.enabled = true;
                                page05OptionsSFX07.renderer.enabled = false;
                                page05OptionsSFX08.renderer.enabled = false;
                            }
                            else
                            {
                                if (buttonInt == (int)7)
                                {
                                    UnityEngine.PlayerPrefs.SetFloat("Audio_SFX", (float)0.9f);
                                    page05OptionsSFX01.renderer.enabled = true;
                                    page05OptionsSFX02.renderer.enabled = true;
                                    page05OptionsSFX03.renderer.enabled = true;
                                    page05OptionsSFX04.renderer.enabled = true;
                                    page05OptionsSFX05.renderer.enabled = true;
                                    page05OptionsSFX06.renderer.enabled = true;
                                    page05OptionsSFX07.renderer.enabled = true;
                                    page05OptionsSFX08.renderer.enabled = false;
                                }
                                else
                                {
                                    if (buttonInt == (int)8)
                                    {
                                        UnityEngine.PlayerPrefs.SetFloat("Audio_SFX", (int)1);
                                        page05OptionsSFX01.renderer.enabled = true;
                                        page05OptionsSFX02.renderer.enabled = true;
                                        page05OptionsSFX03.renderer.enabled = true;
                                        page05OptionsSFX04.renderer.enabled = true;
                                        page05OptionsSFX05.renderer.enabled = true;
                                        page05OptionsSFX06.renderer.enabled = true;
                                        page05OptionsSFX07.renderer.enabled = true;
                                        page05OptionsSFX08.renderer.enabled = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    
    public virtual void SFX01()
    {
        // SFX01 to SFX08 map to steps 1 to 8 of SFXUpdate; UpdatePage calls them to redraw the
        // stored level.
        SFXUpdate((int)1);
    }
    
    public virtual void SFX02()
    {
        SFXUpdate((int)2);
    }
    
    public virtual void SFX03()
    {
        SFXUpdate((int)3);
    }
    
    public virtual void SFX04()
    {
        SFXUpdate((int)4);
    }
    
    public virtual void SFX05()
    {
        SFXUpdate((int)5);
    }
    
    public virtual void SFX06()
    {
        SFXUpdate((int)6);
    }
    
    public virtual void SFX07()
    {
        SFXUpdate((int)7);
    }
    
    public virtual void SFX08()
    {
        SFXUpdate((int)8);
    }
    
    public virtual void UnlockAll()
    {
        // Unlocks through global.UnlockAll, then leaves options with the usual reverse wave
        // animation.
        global::global.UnlockAll();
        OnClickExitOptions();
    }
    
    public virtual void ResetPlayerPrefs()
    {
        // DeleteAll wipes every stored key, including both audio levels and the
        // "updatedPrefs_notes" counter. global.SetInitialPlayerPrefs then writes the starting
        // values before options closes.
        UnityEngine.PlayerPrefs.DeleteAll();
        global::global.SetInitialPlayerPrefs();
        OnClickExitOptions();
    }
    
    public virtual void LaunchOpenfeintLeaderboard()
    {
    }
    
    public virtual void notePush(string note)
    {
        // Only appends; nothing appears until noteShow runs, which UpdatePage starts on page 3.
        stringTextArray.Add(note);
    }
    
    public virtual System.Collections.IEnumerator noteShow()
    {
        // Shows queued notes one at a time until the queue is empty, then hides the popup. Each
        // note stays up to 10 seconds or until noteDismiss. Example: a returning player with
        // counter 1 sees the ammo note, then the third note, then the popup hides.
        while (stringTextArray.length > (int)0)
        {
            noteCancel = false;
            stringPopupBG.renderer.enabled = true;
            stringPopupClose.renderer.enabled = true;
            stringTextVersion.Text = "FC Notes: Version " + global::global.VERSION_NUMBER;
            stringTextVersion.gameObject.renderer.enabled = true;
            // The queue holds untyped elements, so the head is coerced to string before display.
            stringTextNote.Text = ((string)(RuntimeServices.Coerce(stringTextArray[(int)0], typeof(string))));
            stringTextNote.gameObject.renderer.enabled = true;
            UnityEngine.Debug.Log(stringTextArray[(int)0]);
            yield return StartCoroutine_Auto(WaitForNote((int)10));
            // The length is checked again after the wait, so an emptied queue is never indexed.
            if (stringTextArray.length > (int)0)
            {
                stringTextArray.RemoveAt((int)0);
            }
        }
        noteHide();
    }
    
    public virtual void noteDismiss()
    {
        // WaitForNote sees this on its next check and ends, and noteShow moves on to the next
        // note.
        noteCancel = true;
    }
    
    public virtual void noteHide()
    {
        // Only the renderers are turned off and the GameObjects stay active, so noteShow can show
        // the popup again just by re-enabling them.
        stringPopupBG.renderer.enabled = false;
        stringPopupClose.renderer.enabled = false;
        stringTextNote.gameObject.renderer.enabled = false;
        stringTextVersion.gameObject.renderer.enabled = false;
    }
}
