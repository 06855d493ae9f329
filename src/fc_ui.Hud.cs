/*
 * Drives the in-game HUD part of fc_ui: leaving the stage-over screen (either to the next stage or
 * back to the main menu), the shared splash text for powerups, stage starts and score bonuses, a
 * pointer arrow that can be aimed at HUD slots, store buttons or the two characters, the
 * super-attack slot indicator, and the left/right arrows that page through four store scroll
 * lists. Three coroutines write the same splash text. The hudBonusMessageOverride flag lets a
 * score-bonus message stay visible while powerup coroutines finish or powerups are switched off.
 * Arrow visibility set by ArrowsShowHide gates ArrowsScrollRight and ArrowsScrollLeft. Those two
 * save each list's snapped index to PlayerPrefs, and ArrowsScrollListInit reads it back. The
 * IEnumerator methods are coroutines and only run when passed to StartCoroutine.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

public partial class fc_ui : MonoBehaviour
{
    /// <summary>
    /// Coroutine for the stage-over continue action. It sends the player to the main menu through
    /// the loading scene when no next stage is queued; otherwise it returns both characters from
    /// their fanfare and opens the build panel.
    /// </summary>
    public virtual IEnumerator AdvanceToNextStage()
    {
        // continueButtonLock blocks repeat presses while this coroutine is suspended at its yield,
        // so a second tap cannot start the character returns twice.
        if (!continueButtonLock)
        {
            continueButtonLock = true;
            // A loadingNextStage of NULL means no further stage is set up. The target scene name
            // is left in PlayerPrefs under "sceneToLoad" for the loading scene to read.
            if (mainloopScript.loadingNextStage == loadState.NULL)
            {
                PlayerPrefs.SetString("sceneToLoad", "ui_mainMenu");
                Application.LoadLevel("ui_loading");
            }
            else
            {
                StageOverScreen_Off();
                // The music script may be missing at this point, so a new one is fetched before
                // UnDuckVolume is started on it; calling it on a null reference would throw.
                if (mainloopScript.audioManager.musicScript == null)
                {
                    mainloopScript.audioManager.GetNewMusicScript();
                }
                mainloopScript.audioManager.musicScript.StartCoroutine_Auto(mainloopScript.audioManager.musicScript.UnDuckVolume());
                mainloopScript.character1Script.StartCoroutine_Auto(mainloopScript.character1Script.ReturnFromFanfare());
                // Character 1's return runs alongside character 2's, but only character 2's
                // coroutine is awaited. This assumes both finish at about the same time before the
                // stage preview starts.
                yield return mainloopScript.character2Script.StartCoroutine_Auto(mainloopScript.character2Script.ReturnFromFanfare());
                // The stage preview and the build panel are started without waiting, so the lock
                // below is released while they are still running.
                mainloopScript.currentStageScript.StartCoroutine_Auto(mainloopScript.currentStageScript.SetupStagePreview());
                StartCoroutine_Auto(BuildPanel_On());
            }
            // The lock is cleared on both paths, including after LoadLevel has been requested.
            continueButtonLock = false;
        }
    }
    /// <summary>
    /// SetActiveRecursively turns on each button's whole child hierarchy, not just the root object.
    /// </summary>
    public virtual void EquipButtonsOn()
    {
        equipButtonLeftGO.SetActiveRecursively(true);
        equipButtonRightGO.SetActiveRecursively(true);
    }
    public virtual void EquipButtonsOff()
    {
        equipButtonLeftGO.SetActiveRecursively(false);
        equipButtonRightGO.SetActiveRecursively(false);
    }
    /// <summary>
    /// Shows the HUD icon for the given powerup and plays the splash text once with its name. The
    /// text is hidden afterwards unless a score bonus message has taken over the splash in the
    /// meantime. Any PowerupType outside the three cases still shows the splash, with whatever text
    /// it last held.
    /// </summary>
    public virtual IEnumerator HudPowerup_On(PowerupType intPup)
    {
        switch (intPup)
        {
            case PowerupType.ATTACKBOOST:
                hudPowerupAttackGO.gameObject.renderer.enabled = true;
                hudPowerupSplashSpriteText.Text = "Attack Boost";
                break;
            case PowerupType.COINBOOST:
                hudPowerupCoinBoostGO.gameObject.renderer.enabled = true;
                hudPowerupSplashSpriteText.Text = "Coin Boost";
                break;
            case PowerupType.COOLDOWNBOOST:
                hudPowerupCooldownGO.gameObject.renderer.enabled = true;
                hudPowerupSplashSpriteText.Text = "Cooldown Boost";
                break;
        }
        // The splash text renderer is enabled after the switch, so it appears for every powerup
        // type.
        hudPowerupSplashSpriteText.gameObject.renderer.enabled = true;
        // Setting the clip time to 0 and playing it with WrapMode.Once restarts the scale-up from
        // the beginning, even if an earlier splash is still mid-play.
        hudPowerupSplashSpriteGO.animation["ui_powerup_text_scaleup"].time = 0;
        hudPowerupSplashSpriteGO.animation.wrapMode = WrapMode.Once;
        hudPowerupSplashSpriteGO.animation.Play();
        hudPowerupSplashSpriteControl.KickoffSpriteAnimations();
        // Waiting for the scale-up clip to end is what keeps the text on screen for the length of
        // the animation before it is hidden.
        yield return StartCoroutine_Auto(WaitForAnimation(hudPowerupSplashSpriteGO, "ui_powerup_text_scaleup"));
        // StageScoreBonus_On sets this flag, so a powerup splash that ends during a score message
        // does not hide that message.
        if (!hudBonusMessageOverride)
        {
            HudPowerupText_Off();
        }
    }
    /// <summary>
    /// Two-step stage intro on the splash text: first "Stage N" or "Boss Stage" held still for one
    /// second, then "Start!" played through the scale-up animation with the pickup sound.
    /// </summary>
    public virtual IEnumerator StageStart_On(int stageNum)
    {
        // Stages 1 to 20 show their number, for example 7 gives "Stage 7", and 21 shows "Boss
        // Stage". Any other value leaves the splash text as it was.
        if (stageNum > 0 && stageNum < 21)
        {
            hudPowerupSplashSpriteText.Text = "Stage " + stageNum.ToString();
        }
        else if (stageNum == 21)
        {
            hudPowerupSplashSpriteText.Text = "Boss Stage";
        }
        hudPowerupSplashSpriteText.gameObject.renderer.enabled = true;
        // The end colour passed to the sprite control is opaque white here and transparent white
        // for "Start!" below, so only the second text is given a see-through end colour.
        hudPowerupSplashSpriteControl.endColorTxt01 = new Color(1,1,1,1);
        hudPowerupSplashSpriteControl.KickoffSpriteAnimations();
        // Rewind, Play, Sample and Stop together pose the text at the first frame of the scale-up
        // clip without letting it animate during the one-second hold.
        hudPowerupSplashSpriteGO.animation.Rewind("ui_powerup_text_scaleup");
        hudPowerupSplashSpriteGO.animation.Play("ui_powerup_text_scaleup");
        hudPowerupSplashSpriteGO.animation.Sample();
        hudPowerupSplashSpriteGO.animation.Stop("ui_powerup_text_scaleup");
        yield return new WaitForSeconds(1f);
        hudPowerupSplashSpriteText.Text = "Start!";
        // This is set before KickoffSpriteAnimations below, so the transparent end colour applies
        // to the "Start!" animation.
        hudPowerupSplashSpriteControl.endColorTxt01 = new Color(1,1,1,0);
        hudPowerupSplashSpriteGO.animation["ui_powerup_text_scaleup"].time = 0;
        hudPowerupSplashSpriteGO.animation.wrapMode = WrapMode.Once;
        hudPowerupSplashSpriteGO.animation.Play();
        hudPowerupSplashSpriteControl.KickoffSpriteAnimations();
        // The sound is delayed 0.45 seconds into the scale-up so it plays partway through the
        // animation rather than at its start.
        yield return new WaitForSeconds(0.45f);
        mainloopScript.PlayPickupSound(pickupSound.POWERUP_DROPPED);
        yield return StartCoroutine_Auto(WaitForAnimation(hudPowerupSplashSpriteGO, "ui_powerup_text_scaleup"));
        HudPowerupText_Off();
    }
    /// <summary>
    /// Shows "Score +N" on the splash text, for example 250 gives "Score +250", and plays it
    /// through once with the pickup sound. While it runs, it holds hudBonusMessageOverride so
    /// powerup code leaves the text alone.
    /// </summary>
    public virtual IEnumerator StageScoreBonus_On(int scoreBonus)
    {
        // The flag is raised before anything is shown, so a HudPowerup_On or HudPowerup_Off that
        // finishes during this message cannot hide it.
        hudBonusMessageOverride = true;
        // Any sprite animation already running on the splash is stopped before it is restarted
        // with the new end colour.
        hudPowerupSplashSpriteControl.StopSpriteAnimations();
        hudPowerupSplashSpriteText.gameObject.renderer.enabled = true;
        hudPowerupSplashSpriteControl.endColorTxt01 = new Color(1,1,1,0);
        hudPowerupSplashSpriteText.Text = "Score +" + scoreBonus.ToString();
        hudPowerupSplashSpriteGO.animation["ui_powerup_text_scaleup"].time = 0;
        hudPowerupSplashSpriteGO.animation.wrapMode = WrapMode.Once;
        hudPowerupSplashSpriteGO.animation.Play();
        hudPowerupSplashSpriteControl.KickoffSpriteAnimations();
        yield return new WaitForSeconds(0.45f);
        mainloopScript.PlayPickupSound(pickupSound.POWERUP_DROPPED);
        yield return StartCoroutine_Auto(WaitForAnimation(hudPowerupSplashSpriteGO, "ui_powerup_text_scaleup"));
        HudPowerupText_Off();
        // The override is released only after the text has been hidden, which hands the splash
        // back to the powerup code.
        hudBonusMessageOverride = false;
    }
    /// <summary>
    /// Hides the HUD icon of an expired powerup. It also hides the splash text unless a score bonus
    /// message currently owns it.
    /// </summary>
    public virtual void HudPowerup_Off(PowerupType intPup)
    {
        switch (intPup)
        {
            case PowerupType.ATTACKBOOST:
                hudPowerupAttackGO.gameObject.renderer.enabled = false;
                break;
            case PowerupType.COINBOOST:
                hudPowerupCoinBoostGO.gameObject.renderer.enabled = false;
                break;
            case PowerupType.COOLDOWNBOOST:
                hudPowerupCooldownGO.gameObject.renderer.enabled = false;
                break;
        }
        if (!hudBonusMessageOverride)
        {
            HudPowerupText_Off();
        }
    }
    /// <summary>
    /// Disables only the renderer of the splash object, so its animation and text component keep
    /// their state for the next splash.
    /// </summary>
    public virtual void HudPowerupText_Off()
    {
        hudPowerupSplashSpriteGO.renderer.enabled = false;
    }
    public virtual void HudArrow_Off()
    {
        arrowPointerGO.SetActiveRecursively(false);
    }
    /// <summary>
    /// Handles a tap on the pointer arrow. In training, when the arrow points at player 1, the
    /// arrow and its selection are kept. In every other case the arrow is hidden and the selection
    /// is reset to NULL.
    /// </summary>
    public virtual void HudArrow_OnClick()
    {
        // This condition is repeated after the switch, so the hide step and the reset step both
        // skip only the case of training with HUDPLAYER1 selected.
        if (mainloopScript.levelType != levelLoadType.TRAINING || arrowSelectedType != arrowPointerEnum.HUDPLAYER1)
        {
            HudArrow_Off();
        }
        switch (arrowSelectedType)
        {
            case arrowPointerEnum.HUDPLAY:
                break;
            case arrowPointerEnum.HUDSUPER:
                break;
            case arrowPointerEnum.HUDPLAYER1:
                break;
            case arrowPointerEnum.HUDPLAYER1SLOT1:
                break;
            case arrowPointerEnum.HUDPLAYER1SLOT2:
                break;
            case arrowPointerEnum.HUDPLAYER2:
                break;
            case arrowPointerEnum.HUDPLAYER2SLOT1:
                break;
            case arrowPointerEnum.HUDPLAYER2SLOT2:
                break;
            case arrowPointerEnum.STOREPLAYER1:
                break;
            case arrowPointerEnum.STOREPLAYER2:
                break;
            case arrowPointerEnum.STOREPOWERUPS:
                break;
            case arrowPointerEnum.STORESKINS:
                break;
            case arrowPointerEnum.STOREGETGOLD:
                break;
            case arrowPointerEnum.PLAYFIELD:
                break;
        }
        if (mainloopScript.levelType != levelLoadType.TRAINING || arrowSelectedType != arrowPointerEnum.HUDPLAYER1)
        {
            arrowSelectedType = arrowPointerEnum.NULL;
        }
    }
    /// <summary>
    /// Shows the pointer arrow at one of the targets named by arrowPosition and records that target
    /// in arrowSelectedType. It then scales the tap graphic by touchScale. Fixed targets copy
    /// position and rotation from entries 1 to 13 of arrowPointerHPGO. The two player targets
    /// follow the live character on screen, and PLAYFIELD uses a fixed point on the screen.
    /// </summary>
    public virtual void HudArrow_On(arrowPointerEnum arrowPosition, float touchScale)
    {
        arrowPointerGO.SetActiveRecursively(true);
        Vector3 pointerPos;
        switch (arrowPosition)
        {
            case arrowPointerEnum.HUDPLAY:
                // Each fixed target first takes the marker's world position, then forces z to 1.
                // This keeps the arrow at the same depth in front of the UI camera whatever the
                // marker's depth.
                arrowPointerGO.transform.position = arrowPointerHPGO[1].transform.position;
                pointerPos = arrowPointerGO.transform.position;
                pointerPos.z = 1;
                arrowPointerGO.transform.position = pointerPos;
                arrowPointerGO.transform.rotation = arrowPointerHPGO[1].transform.rotation;
                arrowSelectedType = arrowPointerEnum.HUDPLAY;
                break;
            case arrowPointerEnum.HUDSUPER:
                arrowPointerGO.transform.position = arrowPointerHPGO[2].transform.position;
                pointerPos = arrowPointerGO.transform.position;
                pointerPos.z = 1;
                arrowPointerGO.transform.position = pointerPos;
                arrowPointerGO.transform.rotation = arrowPointerHPGO[2].transform.rotation;
                arrowSelectedType = arrowPointerEnum.HUDSUPER;
                break;
            case arrowPointerEnum.HUDPLAYER1:
                // Converts the top of player 1 into UI space: the character's position is raised
                // by the height of the root renderer's bounds, projected to the screen by the main
                // camera, and then unprojected by the UI camera. This way the arrow sits over the
                // character's head wherever the main camera is.
                arrowPointerGO.transform.position = GameObject.Find("Camera UI").camera.ScreenToWorldPoint(GameObject.Find("Camera Main").camera.WorldToScreenPoint(GameObject.Find("boy_1").transform.position + Vector3.up * GameObject.Find("BOY1:Root_M").renderer.bounds.size.y));
                pointerPos = arrowPointerGO.transform.position;
                pointerPos.z = 1;
                arrowPointerGO.transform.position = pointerPos;
                // Only the rotation comes from marker 3; its position is not used for this target.
                arrowPointerGO.transform.rotation = arrowPointerHPGO[3].transform.rotation;
                arrowSelectedType = arrowPointerEnum.HUDPLAYER1;
                break;
            case arrowPointerEnum.HUDPLAYER1SLOT1:
                arrowPointerGO.transform.position = arrowPointerHPGO[4].transform.position;
                pointerPos = arrowPointerGO.transform.position;
                pointerPos.z = 1;
                arrowPointerGO.transform.position = pointerPos;
                arrowPointerGO.transform.rotation = arrowPointerHPGO[4].transform.rotation;
                arrowSelectedType = arrowPointerEnum.HUDPLAYER1SLOT1;
                break;
            case arrowPointerEnum.HUDPLAYER1SLOT2:
                arrowPointerGO.transform.position = arrowPointerHPGO[5].transform.position;
                pointerPos = arrowPointerGO.transform.position;
                pointerPos.z = 1;
                arrowPointerGO.transform.position = pointerPos;
                arrowPointerGO.transform.rotation = arrowPointerHPGO[5].transform.rotation;
                arrowSelectedType = arrowPointerEnum.HUDPLAYER1SLOT2;
                break;
            case arrowPointerEnum.HUDPLAYER2:
                // Same projection as for player 1, using the second character and its root
                // renderer; the rotation comes from marker 6.
                arrowPointerGO.transform.position = GameObject.Find("Camera UI").camera.ScreenToWorldPoint(GameObject.Find("Camera Main").camera.WorldToScreenPoint(GameObject.Find("boy_2").transform.position + Vector3.up * GameObject.Find("BOY2:Root_M").renderer.bounds.size.y));
                pointerPos = arrowPointerGO.transform.position;
                pointerPos.z = 1;
                arrowPointerGO.transform.position = pointerPos;
                arrowPointerGO.transform.rotation = arrowPointerHPGO[6].transform.rotation;
                arrowSelectedType = arrowPointerEnum.HUDPLAYER2;
                break;
            case arrowPointerEnum.HUDPLAYER2SLOT1:
                arrowPointerGO.transform.position = arrowPointerHPGO[7].transform.position;
                pointerPos = arrowPointerGO.transform.position;
                pointerPos.z = 1;
                arrowPointerGO.transform.position = pointerPos;
                arrowPointerGO.transform.rotation = arrowPointerHPGO[7].transform.rotation;
                arrowSelectedType = arrowPointerEnum.HUDPLAYER2SLOT1;
                break;
            case arrowPointerEnum.HUDPLAYER2SLOT2:
                arrowPointerGO.transform.position = arrowPointerHPGO[8].transform.position;
                pointerPos = arrowPointerGO.transform.position;
                pointerPos.z = 1;
                arrowPointerGO.transform.position = pointerPos;
                arrowPointerGO.transform.rotation = arrowPointerHPGO[8].transform.rotation;
                arrowSelectedType = arrowPointerEnum.HUDPLAYER2SLOT2;
                break;
            case arrowPointerEnum.STOREPLAYER1:
                arrowPointerGO.transform.position = arrowPointerHPGO[9].transform.position;
                pointerPos = arrowPointerGO.transform.position;
                pointerPos.z = 1;
                arrowPointerGO.transform.position = pointerPos;
                arrowPointerGO.transform.rotation = arrowPointerHPGO[9].transform.rotation;
                arrowSelectedType = arrowPointerEnum.STOREPLAYER1;
                break;
            case arrowPointerEnum.STOREPLAYER2:
                arrowPointerGO.transform.position = arrowPointerHPGO[10].transform.position;
                pointerPos = arrowPointerGO.transform.position;
                pointerPos.z = 1;
                arrowPointerGO.transform.position = pointerPos;
                arrowPointerGO.transform.rotation = arrowPointerHPGO[10].transform.rotation;
                arrowSelectedType = arrowPointerEnum.STOREPLAYER2;
                break;
            case arrowPointerEnum.STOREPOWERUPS:
                arrowPointerGO.transform.position = arrowPointerHPGO[11].transform.position;
                pointerPos = arrowPointerGO.transform.position;
                pointerPos.z = 1;
                arrowPointerGO.transform.position = pointerPos;
                arrowPointerGO.transform.rotation = arrowPointerHPGO[11].transform.rotation;
                arrowSelectedType = arrowPointerEnum.STOREPOWERUPS;
                break;
            case arrowPointerEnum.STORESKINS:
                arrowPointerGO.transform.position = arrowPointerHPGO[12].transform.position;
                pointerPos = arrowPointerGO.transform.position;
                pointerPos.z = 1;
                arrowPointerGO.transform.position = pointerPos;
                arrowPointerGO.transform.rotation = arrowPointerHPGO[12].transform.rotation;
                arrowSelectedType = arrowPointerEnum.STORESKINS;
                break;
            case arrowPointerEnum.STOREGETGOLD:
                arrowPointerGO.transform.position = arrowPointerHPGO[13].transform.position;
                pointerPos = arrowPointerGO.transform.position;
                pointerPos.z = 1;
                arrowPointerGO.transform.position = pointerPos;
                arrowPointerGO.transform.rotation = arrowPointerHPGO[13].transform.rotation;
                arrowSelectedType = arrowPointerEnum.STOREGETGOLD;
                break;
            case arrowPointerEnum.PLAYFIELD:
                // Points at the horizontal centre, three quarters of the way up the screen, at
                // depth 1. For a 1024x768 screen that is screen point (512, 576, 1); Screen.width
                // / 2 is integer division, so an odd width of 1025 also gives 512.
                arrowPointerGO.transform.position = GameObject.Find("Camera UI").camera.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height * 0.75f, 1));
                // This target has no marker of its own and uses the rotation of marker 2, the same
                // as HUDSUPER.
                arrowPointerGO.transform.rotation = arrowPointerHPGO[2].transform.rotation;
                arrowSelectedType = arrowPointerEnum.PLAYFIELD;
                break;
            // An unmatched value is logged and the arrow is switched off again; arrowSelectedType
            // keeps its previous value.
            default:
                global.DebugLog("could not find matching enum for hud arrow", (int)debugLog.HUD);
                arrowPointerGO.SetActiveRecursively(false);
                break;
        }
        // The tap graphic is scaled evenly on all three axes by touchScale, even when the default
        // case has just hidden the arrow.
        arrowPointerTapGO.transform.localScale = new Vector3(touchScale, touchScale, touchScale);
        // Above a scale of 1, the tap graphic is lifted in proportion, for example 1.5 gives a
        // local y of 15. A scale of 1 or less pins local y to 1.
        if (touchScale > 1)
        {
            Vector3 tapPos = arrowPointerTapGO.transform.localPosition;
            tapPos.y = touchScale * 10;
            arrowPointerTapGO.transform.localPosition = tapPos;
        }
        else
        {
            Vector3 tapPos = arrowPointerTapGO.transform.localPosition;
            tapPos.y = 1;
            arrowPointerTapGO.transform.localPosition = tapPos;
        }
    }
    /// <summary>
    /// Shows the super-attack slot and picks its state. With charges left and outside training, it
    /// shows READY when the super is available and USED when it is not. With no charges, or in
    /// training whatever the charge count, it shows OUT.
    /// </summary>
    public virtual void SuperUI_On()
    {
        inGameWeaponSlotSuper.gameObject.active = true;
        inGameWeaponSlotSuperFGGO.gameObject.active = true;
        inGameWeaponSlotSuperText.gameObject.active = true;
        // SuperUI_Update is a coroutine, so it is started rather than called. The three states
        // chosen here finish without yielding.
        if (mainloopScript.superCharges > 0 && mainloopScript.levelType != levelLoadType.TRAINING)
        {
            if (!mainloopScript.superAvailable)
            {
                StartCoroutine_Auto(SuperUI_Update(inGameWeaponSlotSuperEnum.USED));
            }
            else
            {
                StartCoroutine_Auto(SuperUI_Update(inGameWeaponSlotSuperEnum.READY));
            }
        }
        else
        {
            StartCoroutine_Auto(SuperUI_Update(inGameWeaponSlotSuperEnum.OUT));
        }
    }
    /// <summary>
    /// Hides the slot together with all three coloured overlays, so a later SuperUI_On starts from
    /// a clean state before SuperUI_Update picks a colour.
    /// </summary>
    public virtual void SuperUI_Off()
    {
        inGameWeaponSlotSuper.gameObject.active = false;
        inGameWeaponSlotSuperFGGO.gameObject.active = false;
        inGameWeaponSlotSuperText.gameObject.active = false;
        inGameWeaponSlotSuperOrange.gameObject.active = false;
        inGameWeaponSlotSuperGreen.gameObject.active = false;
        inGameWeaponSlotSuperRed.gameObject.active = false;
    }
    /// <summary>
    /// Sets the super slot text and which coloured overlay is active. Green means ready, none means
    /// used, and red means out. FLASH and FLASHOUT blink the red overlay before settling.
    /// </summary>
    public virtual IEnumerator SuperUI_Update(inGameWeaponSlotSuperEnum changeTo)
    {
        switch (changeTo)
        {
            case inGameWeaponSlotSuperEnum.READY:
                inGameWeaponSlotSuperText.Text = "super: ready";
                inGameWeaponSlotSuperGreen.gameObject.active = true;
                inGameWeaponSlotSuperOrange.gameObject.active = false;
                inGameWeaponSlotSuperRed.gameObject.active = false;
                break;
            case inGameWeaponSlotSuperEnum.USED:
                inGameWeaponSlotSuperText.Text = "super: used";
                inGameWeaponSlotSuperGreen.gameObject.active = false;
                inGameWeaponSlotSuperOrange.gameObject.active = false;
                inGameWeaponSlotSuperRed.gameObject.active = false;
                break;
            // FLASH shows red, then toggles it off and on 10 times at 0.05-second steps, about
            // 1.05 seconds in all. It ends with red off, matching the USED look.
            case inGameWeaponSlotSuperEnum.FLASH:
                inGameWeaponSlotSuperText.Text = "super: used";
                inGameWeaponSlotSuperGreen.gameObject.active = false;
                inGameWeaponSlotSuperOrange.gameObject.active = false;
                inGameWeaponSlotSuperRed.gameObject.active = true;
                yield return new WaitForSeconds(0.05f);
                for (int i = 0; i < 10; i++)
                {
                    inGameWeaponSlotSuperRed.gameObject.active = false;
                    yield return new WaitForSeconds(0.05f);
                    inGameWeaponSlotSuperRed.gameObject.active = true;
                    yield return new WaitForSeconds(0.05f);
                }
                inGameWeaponSlotSuperRed.gameObject.active = false;
                break;
            // FLASHOUT blinks like FLASH but stops early when cancelBuildPanelEffects is set. If
            // it runs all 10 rounds, it ends with red on, matching the OUT look.
            case inGameWeaponSlotSuperEnum.FLASHOUT:
                inGameWeaponSlotSuperText.Text = "super: out";
                inGameWeaponSlotSuperGreen.gameObject.active = false;
                inGameWeaponSlotSuperOrange.gameObject.active = false;
                inGameWeaponSlotSuperRed.gameObject.active = true;
                yield return new WaitForSeconds(0.05f);
                for (int j = 0; j < 10; j++)
                {
                    inGameWeaponSlotSuperRed.gameObject.active = false;
                    // The cancel flag is checked before each wait. A cancel right after the red
                    // overlay is switched off leaves it off.
                    if (!cancelBuildPanelEffects)
                    {
                        yield return new WaitForSeconds(0.05f);
                    }
                    else
                    {
                        // This break leaves only the for loop; the break after the loop then ends
                        // the switch.
                        break;
                    }
                    if (!cancelBuildPanelEffects)
                    {
                        inGameWeaponSlotSuperRed.gameObject.active = true;
                        yield return new WaitForSeconds(0.05f);
                    }
                    else
                    {
                        break;
                    }
                }
                break;
            case inGameWeaponSlotSuperEnum.OUT:
                inGameWeaponSlotSuperText.Text = "super: out";
                inGameWeaponSlotSuperRed.gameObject.active = true;
                inGameWeaponSlotSuperGreen.gameObject.active = false;
                inGameWeaponSlotSuperOrange.gameObject.active = false;
                break;
        }
    }
    /// <summary>
    /// Sets which paging arrows are visible for the active store tab (1 to 4), from that tab's
    /// current item index and list size. Any other tab value leaves both arrows as they are.
    /// </summary>
    public virtual void ArrowsShowHide()
    {
        switch (activeTab)
        {
            case 1:
                global.DebugLog(RuntimeServices.op_Addition("01ArrowShowHide activeScrollList01Item ", activeScrollList01Item), (int)debugLog.HUD);
                // The left arrow is hidden at index 0 or 1, so paging left cannot go below index 1
                // through the arrow.
                if (activeScrollList01Item <= 1)
                {
                    arrowLeftGO.gameObject.renderer.enabled = false;
                }
                else
                {
                    arrowLeftGO.gameObject.renderer.enabled = true;
                }
                global.DebugLog(RuntimeServices.op_Addition("02ArrowShowHide activeScrollList01Item ", activeScrollList01Item), (int)debugLog.HUD);
                // The right arrow is hidden from the second-to-last index onwards. For a list of 6
                // items it is hidden at index 4 and 5 and shown up to index 3.
                if (activeScrollList01Item >= scrollList01.Count - 2)
                {
                    arrowRightGO.gameObject.renderer.enabled = false;
                }
                else
                {
                    arrowRightGO.gameObject.renderer.enabled = true;
                }
                break;
            case 2:
                if (activeScrollList02Item <= 1)
                {
                    arrowLeftGO.gameObject.renderer.enabled = false;
                }
                else
                {
                    arrowLeftGO.gameObject.renderer.enabled = true;
                }
                if (activeScrollList02Item >= scrollList02.Count - 2)
                {
                    arrowRightGO.gameObject.renderer.enabled = false;
                }
                else
                {
                    arrowRightGO.gameObject.renderer.enabled = true;
                }
                break;
            case 3:
                if (activeScrollList03Item <= 1)
                {
                    arrowLeftGO.gameObject.renderer.enabled = false;
                }
                else
                {
                    arrowLeftGO.gameObject.renderer.enabled = true;
                }
                if (activeScrollList03Item >= scrollList03.Count - 2)
                {
                    arrowRightGO.gameObject.renderer.enabled = false;
                }
                else
                {
                    arrowRightGO.gameObject.renderer.enabled = true;
                }
                break;
            case 4:
                if (activeScrollList04Item <= 1)
                {
                    arrowLeftGO.gameObject.renderer.enabled = false;
                }
                else
                {
                    arrowLeftGO.gameObject.renderer.enabled = true;
                }
                if (activeScrollList04Item >= scrollList04.Count - 2)
                {
                    arrowRightGO.gameObject.renderer.enabled = false;
                }
                else
                {
                    arrowRightGO.gameObject.renderer.enabled = true;
                }
                break;
        }
    }
    /// <summary>
    /// Pins the two paging arrows to the screen edges and restores the active tab's saved scroll
    /// position. Arrow visibility is not updated here; that is left to ArrowsShowHide.
    /// </summary>
    public virtual void ArrowsScrollListInit()
    {
        GameObject camUIGO = GameObject.Find("Camera UI");
        GameObject camMainGO = GameObject.Find("Camera Main");
        // Each arrow is moved through screen space: only its screen x is replaced, 0 for the left
        // arrow and Screen.width for the right. Its screen height and depth stay as they were.
        Vector3 arrowLeftPos = camUIGO.camera.WorldToScreenPoint(arrowLeftGO.transform.position);
        arrowLeftPos.x = 0;
        arrowLeftGO.transform.position = camUIGO.camera.ScreenToWorldPoint(arrowLeftPos);
        Vector3 arrowRightPos = camUIGO.camera.WorldToScreenPoint(arrowRightGO.transform.position);
        arrowRightPos.x = Screen.width;
        arrowRightGO.transform.position = camUIGO.camera.ScreenToWorldPoint(arrowRightPos);
        switch (activeTab)
        {
            case 1:
                // PlayerPrefs.GetInt returns 0 for a key that has never been saved, so a first
                // visit starts the list at item 0.
                activeScrollList01Item = PlayerPrefs.GetInt("storeMenuScrolllist01Position");
                scrollList01.ScrollToItem(activeScrollList01Item, 1f);
                break;
            case 2:
                activeScrollList02Item = PlayerPrefs.GetInt("storeMenuScrolllist02Position");
                scrollList02.ScrollToItem(activeScrollList02Item, 1f);
                break;
            case 3:
                activeScrollList03Item = PlayerPrefs.GetInt("storeMenuScrolllist03Position");
                scrollList03.ScrollToItem(activeScrollList03Item, 1f);
                break;
            case 4:
                activeScrollList04Item = PlayerPrefs.GetInt("storeMenuScrolllist04Position");
                scrollList04.ScrollToItem(activeScrollList04Item, 1f);
                break;
        }
    }
    /// <summary>
    /// Moves the active tab's list forward by one item. Afterwards it takes the item the list
    /// actually snapped to as the new index, saves it, and refreshes the arrows.
    /// </summary>
    public virtual void ArrowsScrollRight()
    {
        // A hidden right arrow ignores the call, so the bounds kept by ArrowsShowHide also limit
        // how far this method can page.
        if (arrowRightGO.gameObject.renderer.enabled)
        {
            switch (activeTab)
            {
                case 1:
                    activeScrollList01Item++;
                    scrollList01.ScrollToItem(activeScrollList01Item, 1f);
                    // SnappedItem is read straight after the scroll is requested; its Index, not
                    // the incremented counter, becomes the stored position.
                    snappedListItem01 = (UIListItem)scrollList01.SnappedItem;
                    // If nothing has snapped, the incremented index is kept in memory but is not
                    // saved, and the arrows are not refreshed.
                    if (snappedListItem01)
                    {
                        activeScrollList01Item = snappedListItem01.Index;
                        PlayerPrefs.SetInt("storeMenuScrolllist01Position", activeScrollList01Item);
                        ArrowsShowHide();
                    }
                    break;
                case 2:
                    activeScrollList02Item++;
                    scrollList02.ScrollToItem(activeScrollList02Item, 1f);
                    snappedListItem02 = (UIListItem)scrollList02.SnappedItem;
                    if (snappedListItem02)
                    {
                        activeScrollList02Item = snappedListItem02.Index;
                        PlayerPrefs.SetInt("storeMenuScrolllist02Position", activeScrollList02Item);
                        ArrowsShowHide();
                    }
                    break;
                case 3:
                    activeScrollList03Item++;
                    scrollList03.ScrollToItem(activeScrollList03Item, 1f);
                    snappedListItem03 = (UIListItem)scrollList03.SnappedItem;
                    if (snappedListItem03)
                    {
                        activeScrollList03Item = snappedListItem03.Index;
                        PlayerPrefs.SetInt("storeMenuScrolllist03Position", activeScrollList03Item);
                        ArrowsShowHide();
                    }
                    break;
                case 4:
                    activeScrollList04Item++;
                    scrollList04.ScrollToItem(activeScrollList04Item, 1f);
                    snappedListItem04 = (UIListItem)scrollList04.SnappedItem;
                    if (snappedListItem04)
                    {
                        activeScrollList04Item = snappedListItem04.Index;
                        PlayerPrefs.SetInt("storeMenuScrolllist04Position", activeScrollList04Item);
                        ArrowsShowHide();
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Mirror of ArrowsScrollRight: steps the active tab's list back by one item, adopts the
    /// snapped item's index, saves it and refreshes the arrows, but only while the left arrow is
    /// visible.
    /// </summary>
    public virtual void ArrowsScrollLeft()
    {
        if (arrowLeftGO.gameObject.renderer.enabled)
        {
            switch (activeTab)
            {
                case 1:
                    activeScrollList01Item--;
                    scrollList01.ScrollToItem(activeScrollList01Item, 1f);
                    snappedListItem01 = (UIListItem)scrollList01.SnappedItem;
                    if (snappedListItem01)
                    {
                        activeScrollList01Item = snappedListItem01.Index;
                        PlayerPrefs.SetInt("storeMenuScrolllist01Position", activeScrollList01Item);
                        ArrowsShowHide();
                    }
                    break;
                case 2:
                    activeScrollList02Item--;
                    scrollList02.ScrollToItem(activeScrollList02Item, 1f);
                    snappedListItem02 = (UIListItem)scrollList02.SnappedItem;
                    if (snappedListItem02)
                    {
                        activeScrollList02Item = snappedListItem02.Index;
                        PlayerPrefs.SetInt("storeMenuScrolllist02Position", activeScrollList02Item);
                        ArrowsShowHide();
                    }
                    break;
                case 3:
                    activeScrollList03Item--;
                    scrollList03.ScrollToItem(activeScrollList03Item, 1f);
                    snappedListItem03 = (UIListItem)scrollList03.SnappedItem;
                    if (snappedListItem03)
                    {
                        activeScrollList03Item = snappedListItem03.Index;
                        PlayerPrefs.SetInt("storeMenuScrolllist03Position", activeScrollList03Item);
                        ArrowsShowHide();
                    }
                    break;
                case 4:
                    activeScrollList04Item--;
                    scrollList04.ScrollToItem(activeScrollList04Item, 1f);
                    snappedListItem04 = (UIListItem)scrollList04.SnappedItem;
                    if (snappedListItem04)
                    {
                        activeScrollList04Item = snappedListItem04.Index;
                        PlayerPrefs.SetInt("storeMenuScrolllist04Position", activeScrollList04Item);
                        ArrowsShowHide();
                    }
                    break;
            }
        }
    }
}
