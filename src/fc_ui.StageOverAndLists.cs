/*
 * Runs the end-of-stage results screen and the store's list tabs. StageOverScreen_On is a
 * coroutine: it hides the in-game HUD, fills the result texts from statTracker and PlayerPrefs,
 * and records the one-time perfect-fort and special bonuses. It passes the bonus sum to
 * statTracker.StoreStageResults and, on a completed stage, calls StoreLocationStatus_Complete to
 * advance progression and write unlock levels. It then reveals the result rows one at a time while
 * counting up the total gold, and only re-enables the buttons at the end. The tab methods share
 * activeTab and rebuild the list view only when the tab actually changes.
 */
using System.Collections;
using System.Collections.Generic;

public partial class fc_ui:UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Advances the saved progression for a location only when the finished stage is the furthest
    /// one reached, so replaying an earlier stage changes nothing. The branch below then writes the
    /// unlock levels tied to clearing that location.
    /// </summary>
    public virtual void StoreLocationStatus_Complete(location locationType,locationProgression myStage,string stageTag)
    {
        string locationID = @global.GetLocationID(locationType);
        // The stored int is cast straight to the enum, so the saved value must match the enum's
        // numbering.
        locationProgression highestStage = (locationProgression)@global.GetHighestPrefInt(locationID + "_progression");
        if (myStage == highestStage)
        {
            // The increment happens on the local copy, and that copy is what the CLEARED check
            // below tests.
            myStage++;
            @global.SetAllPrefs(locationID + "_progression", (int)myStage);
        }
        // highestStage was read before the increment, so this tests the stored value as it was
        // when the call began. Once the saved progression no longer reads BOSS, replays skip these
        // unlock writes.
        if (myStage == locationProgression.CLEARED && highestStage == locationProgression.BOSS)
        {
            // Each listed location writes 3 to its own level key. MONSTER and JUNGLE also write 2
            // to other location and fort keys, 1 to several weapon and utility keys, and set
            // new_store. ROBOT writes 2 to the hard robot key. Location values without a case
            // write nothing.
            switch (locationType)
            {
                case location.MONSTER:
                    @global.SetAllPrefs(@global.monsterID + "_level", 3);
                    @global.SetAllPrefs(@global.monsterHardID + "_level", 2);
                    @global.SetAllPrefs(@global.jungleID + "_level", 2);
                    @global.SetAllPrefs("fort_jungle_level", 2);
                    @global.SetAllPrefs("weapon_lasergun_level", 1);
                    @global.SetAllPrefs("weapon_freeze_level", 1);
                    @global.SetAllPrefs("utility_turret_level", 1);
                    @global.SetAllPrefs("utility_mine_level", 1);
                    @global.SetAllPrefs("new_store", 1);
                    break;
                case location.JUNGLE:
                    @global.SetAllPrefs(@global.jungleID + "_level", 3);
                    @global.SetAllPrefs(@global.jungleHardID + "_level", 2);
                    @global.SetAllPrefs(@global.robotID + "_level", 2);
                    @global.SetAllPrefs("fort_robot_level", 2);
                    @global.SetAllPrefs("weapon_rocket_level", 1);
                    @global.SetAllPrefs("utility_googrenade_level", 1);
                    @global.SetAllPrefs("new_store", 1);
                    break;
                case location.ROBOT:
                    @global.SetAllPrefs(@global.robotID + "_level", 3);
                    @global.SetAllPrefs(@global.robotHardID + "_level", 2);
                    break;
                case location.JUNGLE_HARD:
                    @global.SetAllPrefs(@global.jungleHardID + "_level", 3);
                    break;
                case location.ROBOT_HARD:
                    @global.SetAllPrefs(@global.robotHardID + "_level", 3);
                    break;
                case location.MONSTER_HARD:
                    @global.SetAllPrefs(@global.monsterHardID + "_level", 3);
                    break;
            }
        }
    }

    /// <summary>
    /// Must run as a coroutine, because it yields across frames and timed waits.
    /// allowCompleteBonuses doubles as the win flag: when false, the title reads Failed, every
    /// bonus is zero, and the Continue button stays hidden.
    /// </summary>
    public virtual System.Collections.IEnumerator StageOverScreen_On(location locationType,locationProgression myStage,int currentTime,int timeToBeat,int fortHealth,int fortMaxHealth,int specialStageBonus,bool allowCompleteBonuses)
    {
        StageOver();
        // Screens narrower than 550 pixels get the results panel at 90% scale; any other width
        // resets it to full size, undoing an earlier shrink.
        if (UnityEngine.Screen.width < 550)
        {
            stageOverGO.transform.localScale = new UnityEngine.Vector3(0.9f, 0.9f, 0.9f);
        }
        else
        {
            stageOverGO.transform.localScale = UnityEngine.Vector3.one;
        }
        soMoveRoot.active = true;
        // Rewinding to time 0, then Play, Sample and Stop, poses the slide-in at its first frame
        // without running it. The slide is actually played further down, after all the texts are
        // filled.
        UnityEngine.Animation slideAnimation = resultSlideAnim.gameObject.animation;
        slideAnimation["ui_menu_result_slidein"].time = 0f;
        slideAnimation.Play("ui_menu_result_slidein");
        slideAnimation.Sample();
        slideAnimation.Stop("ui_menu_result_slidein");
        soBGGO.active = true;
        soDarkGO.active = true;
        sotitleText.gameObject.active = true;
        soPerfectFortWonIconLgBg.gameObject.active = true;
        mainloopScript.PlayUISound(uiSound.MENU_POPUP);
        yield return new UnityEngine.WaitForEndOfFrame();
        // The four result buttons stay hidden from here until the whole tally sequence ends, so
        // none can be pressed mid-animation.
        resultContinueButton.SetActiveRecursively(false);
        resultRetryButton.SetActiveRecursively(false);
        resultExitButton.SetActiveRecursively(false);
        resultLeaderboardButton.SetActiveRecursively(false);
        yield return new UnityEngine.WaitForEndOfFrame();

        // stageTag is the location ID plus the stage enum's name. It prefixes every per-stage
        // PlayerPrefs key read and written below.
        string stageTag = @global.GetLocationID(locationType) + myStage.ToString();
        int stageAsInt = (int)myStage;
        stageJustCompleted = myStage;
        if (allowCompleteBonuses)
        {
            // Only stage numbers 1 to 20 are shown in the title. For example, 5 gives "Stage 5
            // Complete", while 21 or 0 gives "Stage Complete".
            if (stageAsInt < 21 && stageAsInt > 0)
            {
                sotitleText.Text = "Stage " + stageAsInt.ToString() + " Complete";
            }
            else
            {
                sotitleText.Text = "Stage Complete";
            }
            stageSuccess = true;
            mainloopScript.PlayUISound(uiSound.STAGE_WIN);
        }
        else
        {
            if (stageAsInt < 21 && stageAsInt > 0)
            {
                sotitleText.Text = "Stage " + stageAsInt.ToString() + " Failed";
            }
            else
            {
                sotitleText.Text = "Stage Failed";
            }
            stageSuccess = false;
            mainloopScript.PlayUISound(uiSound.STAGE_LOSE);
        }
        // The music script is fetched again if it is missing, so DuckVolume has an object to act
        // on.
        if (mainloopScript.audioManager.musicScript == null)
        {
            mainloopScript.audioManager.GetNewMusicScript();
        }
        mainloopScript.audioManager.musicScript.DuckVolume();

        bool bonusScoreAdded = false;
        // The score bonus applies only to a completed stage equal to the saved progression,
        // meaning the frontier stage. This must be read before StoreLocationStatus_Complete below,
        // which may raise that saved value.
        if (allowCompleteBonuses && stageAsInt == @global.GetHighestPrefInt(@global.GetLocationID(locationType) + "_progression"))
        {
            bonusScoreAdded = true;
        }

        soStageScoreTitleText.Text = "Stage Score";
        int currentScore = statTracker.GetAdjustedScore(bonusScoreAdded);
        // PlayerPrefs.GetInt returns 0 for a missing key, so on a stage's first result any
        // positive score shows as "New Best Score".
        int lastBestScore = UnityEngine.PlayerPrefs.GetInt(stageTag + "highScore");
        if (currentScore > lastBestScore)
        {
            soStageScoreBestText.Text = "New Best Score: " + currentScore.ToString();
        }
        else
        {
            soStageScoreBestText.Text = "Best Score: " + lastBestScore.ToString();
        }
        soStageScoreCurrentText.Text = currentScore.ToString();

        soStageGoldTitleText.Text = "Collected Gold";
        int currentGold = statTracker.GetCurrentGold();
        int lastBestGold = UnityEngine.PlayerPrefs.GetInt(stageTag + "highGold");
        if (currentGold > lastBestGold)
        {
            soStageGoldBestText.Text = "New Best: " + currentGold.ToString();
        }
        else
        {
            soStageGoldBestText.Text = "Best: " + lastBestGold.ToString();
        }
        soStageGoldCurrentText.Text = currentGold.ToString();

        soTimeBonusTitleText.Text = "Time Bonus";
        if (allowCompleteBonuses)
        {
            soTimeBonusTimeText.Text = "Time: " + GetTimeString(currentTime);
        }
        else
        {
            soTimeBonusTimeText.Text = "Time: " + GetTimeString(0);
        }
        soTimeBonusTimeToBeatText.Text = "Record: " + GetTimeString(timeToBeat);
        int timeBonus = 0;
        // The time bonus is paid per unit under the record, and only on completion. For example, a
        // record of 120 and a time of 90 give 30 × BONUS_TIME; equal or slower times give 0.
        if (allowCompleteBonuses && currentTime < timeToBeat)
        {
            timeBonus = (timeToBeat - currentTime) * @global.BONUS_TIME;
        }
        soTimeBonusBonusText.Text = timeBonus.ToString();

        soFortBonusTitleText.Text = "Fort Bonus";
        soFortHealthRemainingText.Text = "Health Remaining: " + fortHealth.ToString();
        int fortBonus = 0;
        if (allowCompleteBonuses && fortHealth > 0)
        {
            // Remaining fort health is scaled by BONUS_FORT_HEALTH and rounded down to an int.
            // Zero health or a failed stage gives 0.
            fortBonus = UnityEngine.Mathf.FloorToInt(fortHealth * @global.BONUS_FORT_HEALTH);
        }
        soFortBonusBonusText.Text = fortBonus.ToString();

        soPerfectFortBonusTitleText.Text = "Perfect Fort Bonus";
        int perfectFortBonus = 0;
        // The icon state has three values. NOTWON means not earned; WON means earned this run;
        // WONOLD means earned on an earlier run. The PlayerPrefs flag is set as soon as the bonus
        // is won, so each stageTag pays the perfect-fort bonus once.
        soPerfectFortWon = soIconType.WONOLD;
        if (UnityEngine.PlayerPrefs.GetInt(stageTag + "_perfectFort") == 0)
        {
            if (fortHealth == fortMaxHealth && allowCompleteBonuses)
            {
                perfectFortBonus = @global.BONUS_FORT_PERFECT;
                UnityEngine.PlayerPrefs.SetInt(stageTag + "_perfectFort", 1);
                soPerfectFortWon = soIconType.WON;
            }
            else
            {
                soPerfectFortWon = soIconType.NOTWON;
            }
        }
        else
        {
            soPerfectFortWon = soIconType.WONOLD;
        }
        if (soPerfectFortWon == soIconType.NOTWON)
        {
            SetIconAlpha(soPerfectFortWonIcon, 0f);
            SetIconAlpha(soPerfectFortWonIconLg, 0f);
        }
        else if (soPerfectFortWon == soIconType.WON)
        {
            SetIconAlpha(soPerfectFortWonIcon, 1f);
            SetIconAlpha(soPerfectFortWonIconLg, 0f);
        }
        else if (soPerfectFortWon == soIconType.WONOLD)
        {
            // For an earlier win, the large star is shown at half alpha and the slide animation is
            // sampled at its final frame.
            soPerfectFortWonIconLg.gameObject.active = true;
            SetIconAlpha(soPerfectFortWonIcon, 0.5f);
            SetIconAlpha(soPerfectFortWonIconLg, 0.5f);
            slideAnimation["ui_menu_result_slidein"].time = slideAnimation["ui_menu_result_slidein"].length;
            slideAnimation.Play("ui_menu_result_slidein");
            slideAnimation.Sample();
            slideAnimation.Stop("ui_menu_result_slidein");
        }
        soPerfectFortBonusBonusText.Text = perfectFortBonus.ToString();

        if (mainloopScript.levelType == levelLoadType.TRAINING)
        {
            soBossBonusTitleText.Text = "Training Complete";
        }
        else
        {
            soBossBonusTitleText.Text = "Boss Bonus";
        }
        // Same once-only pattern as the perfect-fort bonus. specialStageBonus is forced to 0
        // whenever it is not newly earned, so the stored total and the tally below only include it
        // on the run that earns it.
        if (UnityEngine.PlayerPrefs.GetInt(stageTag + "_specialBonus") == 0)
        {
            if (specialStageBonus > 0 && allowCompleteBonuses)
            {
                UnityEngine.PlayerPrefs.SetInt(stageTag + "_specialBonus", 1);
                soBossWon = soIconType.WON;
            }
            else
            {
                specialStageBonus = 0;
                soBossWon = soIconType.NOTWON;
            }
        }
        else
        {
            specialStageBonus = 0;
            soBossWon = soIconType.WONOLD;
        }
        if (soBossWon == soIconType.NOTWON)
        {
            SetIconAlpha(soBossWonIcon, 0f);
        }
        else if (soBossWon == soIconType.WON)
        {
            SetIconAlpha(soBossWonIcon, 1f);
        }
        else if (soBossWon == soIconType.WONOLD)
        {
            SetIconAlpha(soBossWonIcon, 0.5f);
        }
        soBossBonusBonusText.Text = specialStageBonus.ToString();

        soTotalBonusTitleText.Text = "Total Gold";
        // The shown total starts from the gold collected, then each bonus is added to it step by
        // step during the reveal.
        int totalBonus = statTracker.GetCurrentGold();
        soTotalBonusBonusText.Text = totalBonus.ToString();

        // Results are stored before any reveal animation plays, so they are saved even if the
        // coroutine is stopped partway. The bonus argument is the sum of all four bonuses; for
        // example, 30 + 20 + 0 + 0 passes 50.
        statTracker.StoreStageResults(stageTag, timeBonus + fortBonus + perfectFortBonus + specialStageBonus, bonusScoreAdded, GetTimeString(currentTime), allowCompleteBonuses);
        if (allowCompleteBonuses)
        {
            StoreLocationStatus_Complete(locationType, myStage, stageTag);
        }

        // The slide-in plays once, and the coroutine waits for it to finish before revealing any
        // rows.
        slideAnimation["ui_menu_result_slidein"].speed = 1f;
        slideAnimation.wrapMode = UnityEngine.WrapMode.Once;
        slideAnimation.Play();
        yield return StartCoroutine(WaitForAnimation(resultSlideAnim.gameObject, "ui_menu_result_slidein"));

        // Each row follows the same pattern: activate it, wait one frame, start its sprite
        // animations, then pause 0.25 s so the rows appear in sequence.
        result00a.gameObject.SetActiveRecursively(true);
        result00aScore.gameObject.SetActiveRecursively(true);
        yield return new UnityEngine.WaitForEndOfFrame();
        result00a.KickoffSpriteAnimations();
        result00aScore.KickoffSpriteAnimations();
        yield return new UnityEngine.WaitForSeconds(0.25f);

        result00b.gameObject.SetActiveRecursively(true);
        result00bGold.gameObject.SetActiveRecursively(true);
        yield return new UnityEngine.WaitForEndOfFrame();
        result00b.KickoffSpriteAnimations();
        result00bGold.KickoffSpriteAnimations();
        yield return new UnityEngine.WaitForSeconds(0.25f);

        result01.gameObject.SetActiveRecursively(true);
        yield return new UnityEngine.WaitForEndOfFrame();
        result01.KickoffSpriteAnimations();
        yield return new UnityEngine.WaitForSeconds(0.25f);

        result02.gameObject.SetActiveRecursively(true);
        yield return new UnityEngine.WaitForEndOfFrame();
        result02.KickoffSpriteAnimations();
        yield return new UnityEngine.WaitForSeconds(0.25f);

        result03.gameObject.SetActiveRecursively(true);
        yield return new UnityEngine.WaitForEndOfFrame();
        result03.KickoffSpriteAnimations();
        // The perfect-fort icon is reset to alpha 0 before display. Its fade-in is started here,
        // once its row is visible; a NOTWON icon is simply deactivated.
        if (soPerfectFortWon == soIconType.NOTWON)
        {
            SetIconAlpha(soPerfectFortWonIcon, 0f);
            soPerfectFortWonIcon.gameObject.active = false;
        }
        else if (soPerfectFortWon == soIconType.WON)
        {
            FadeIconIn(soPerfectFortWonIcon, 1f);
        }
        else if (soPerfectFortWon == soIconType.WONOLD)
        {
            FadeIconIn(soPerfectFortWonIcon, 0.5f);
        }
        yield return new UnityEngine.WaitForSeconds(0.25f);

        // The boss row appears on stage 21, or on any stage where a special bonus was newly earned
        // this run.
        if (stageAsInt == 21 || specialStageBonus > 0)
        {
            result04.gameObject.SetActiveRecursively(true);
            yield return new UnityEngine.WaitForEndOfFrame();
            result04.KickoffSpriteAnimations();
            if (soBossWon == soIconType.NOTWON)
            {
                SetIconAlpha(soBossWonIcon, 0f);
                soBossWonIcon.gameObject.active = false;
            }
            else if (soBossWon == soIconType.WON)
            {
                FadeIconIn(soBossWonIcon, 1f);
            }
            else if (soBossWon == soIconType.WONOLD)
            {
                FadeIconIn(soBossWonIcon, 0.5f);
            }
            yield return new UnityEngine.WaitForSeconds(0.25f);
        }

        result05.gameObject.SetActiveRecursively(true);
        yield return new UnityEngine.WaitForEndOfFrame();
        result05.KickoffSpriteAnimations();
        yield return new UnityEngine.WaitForSeconds(0.5f);

        // The running total counts up in steps. For example, 100 gold with a time bonus of 30 and
        // a fort bonus of 20 shows 130, then 150. The time step always plays its sound and
        // particles, even when the bonus is 0.
        totalBonus += timeBonus;
        soTotalBonusBonusText.Text = totalBonus.ToString();
        mainloopScript.PlayUISound(uiSound.STAGE_KCHING);
        result01Gold.gameObject.SetActiveRecursively(true);
        yield return new UnityEngine.WaitForEndOfFrame();
        result01Gold.KickoffSpriteAnimations();
        result05Particles.gameObject.SetActiveRecursively(true);
        result05Particles.Play(true);
        yield return new UnityEngine.WaitForSeconds(0.5f);

        totalBonus += fortBonus;
        soTotalBonusBonusText.Text = totalBonus.ToString();
        // For the fort and perfect-fort steps, the sound, sprite animation, particles and
        // half-second wait happen only when that bonus is above zero. The gold row is activated
        // either way.
        if (fortBonus > 0)
        {
            mainloopScript.PlayUISound(uiSound.STAGE_KCHING);
        }
        result02Gold.gameObject.SetActiveRecursively(true);
        yield return new UnityEngine.WaitForEndOfFrame();
        if (fortBonus > 0)
        {
            result02Gold.KickoffSpriteAnimations();
            result05Particles.Play(true);
            yield return new UnityEngine.WaitForSeconds(0.5f);
        }

        totalBonus += perfectFortBonus;
        soTotalBonusBonusText.Text = totalBonus.ToString();
        if (perfectFortBonus > 0)
        {
            mainloopScript.PlayUISound(uiSound.STAGE_KCHING);
        }
        result03Gold.gameObject.SetActiveRecursively(true);
        yield return new UnityEngine.WaitForEndOfFrame();
        if (perfectFortBonus > 0)
        {
            result03Gold.KickoffSpriteAnimations();
            result05Particles.Play(true);
            yield return new UnityEngine.WaitForSeconds(0.5f);
        }

        // After the once-only check above, specialStageBonus is above zero only when it was earned
        // this run, so the total only grows here in that case.
        if (stageAsInt == 21 && specialStageBonus > 0)
        {
            totalBonus += specialStageBonus;
            soTotalBonusBonusText.Text = totalBonus.ToString();
            mainloopScript.PlayUISound(uiSound.STAGE_KCHING);
            result04Gold.gameObject.SetActiveRecursively(true);
            yield return new UnityEngine.WaitForEndOfFrame();
            result04Gold.KickoffSpriteAnimations();
            result05Particles.Play(true);
            yield return new UnityEngine.WaitForSeconds(0.5f);
        }
        else if (specialStageBonus > 0)
        {
            totalBonus += specialStageBonus;
            soTotalBonusBonusText.Text = totalBonus.ToString();
            mainloopScript.PlayUISound(uiSound.STAGE_KCHING);
            result04Gold.gameObject.SetActiveRecursively(true);
            yield return new UnityEngine.WaitForEndOfFrame();
            result04Gold.KickoffSpriteAnimations();
            result05Particles.Play(true);
            yield return new UnityEngine.WaitForSeconds(0.5f);
        }

        // The flying large-star sequence plays only for a perfect fort newly won this run. Earlier
        // wins were already shown as a static half-alpha star.
        if (soPerfectFortWon == soIconType.WON)
        {
            soPerfectFortWonIconLgSP.KickoffSpriteAnimations();
            soPerfectFortWonIconLg.gameObject.active = true;
            SetIconAlpha(soPerfectFortWonIconLg, 0f);
            mainloopScript.PlayUISound(uiSound.STAGE_FLYINGSTAR);
            UnityEngine.Animation perfectFortAnimation = resultPerfectFortAnim.gameObject.animation;
            perfectFortAnimation["ui_menu_result_perfect_fort_large_star"].speed = 1f;
            perfectFortAnimation["ui_menu_result_perfect_fort_large_star"].time = 0f;
            perfectFortAnimation.wrapMode = UnityEngine.WrapMode.Once;
            perfectFortAnimation.Play();
            // The flying-star sound is stopped only after the star animation has finished, and
            // then the impact and perfect sounds start.
            yield return StartCoroutine(WaitForAnimation(resultPerfectFortAnim.gameObject, "ui_menu_result_perfect_fort_large_star"));
            mainloopScript.StopUISound(uiSound.STAGE_FLYINGSTAR);
            mainloopScript.PlayUISound(uiSound.STAGE_STARIMPACT);
            mainloopScript.PlayUISound(uiSound.STAGE_PERFECT);
            resultPerfectStarParticles.gameObject.SetActiveRecursively(true);
            resultPerfectStarParticles.Play(true);
            yield return new UnityEngine.WaitForSeconds(0.5f);
            mainloopScript.audioManager.PlayKidSound(kidSound.STAGE_PERFECT);
        }

        // Continue appears only after a win; Retry, Exit and Leaderboard appear after any result.
        if (stageSuccess)
        {
            resultContinueButton.SetActiveRecursively(true);
        }
        resultRetryButton.SetActiveRecursively(true);
        resultExitButton.SetActiveRecursively(true);
        resultLeaderboardButton.SetActiveRecursively(true);
    }

    /// <summary>
    /// Color is a struct, so it is copied out, its alpha is edited, and it is assigned back. Only
    /// the alpha value changes.
    /// </summary>
    private static void SetIconAlpha(SpriteRoot icon, float alpha)
    {
        UnityEngine.Color color = icon.Color;
        color.a = alpha;
        icon.Color = color;
    }

    /// <summary>
    /// The icon is activated, then faded from fully transparent white up to targetAlpha over 0.5 s,
    /// linearly, with no delay.
    /// </summary>
    private static void FadeIconIn(SpriteRoot icon, float targetAlpha)
    {
        icon.gameObject.active = true;
        FadeSprite.Do(icon, EZAnimation.ANIM_MODE.FromTo, new UnityEngine.Color(1f, 1f, 1f, 0f), new UnityEngine.Color(1f, 1f, 1f, targetAlpha), new EZAnimation.Interpolator(EZAnimation.linear), 0.5f, 0f, null, null);
    }

    public virtual void StageOverScreen_Off()
    {
        stageOverGO.SetActiveRecursively(false);
    }

    public virtual void InGameMenuButton_On()
    {
        menuButtonGO.SetActiveRecursively(true);
    }

    public virtual void InGameMenuButton_Off()
    {
        menuButtonGO.SetActiveRecursively(false);
    }

    /// <summary>
    /// Hides the weapon slots and the menu button; this is the first step of the results screen.
    /// </summary>
    public virtual void StageOver()
    {
        InGameWeaponSlots_Off();
        InGameMenuButton_Off();
    }

    /// <summary>
    /// With showNow false, the play button appears only when at least one of the two P1 weapon
    /// flags and at least one of the two P2 weapon flags are set. This method never hides the
    /// button.
    /// </summary>
    public virtual void PlayButtonOn_On(bool showNow)
    {
        if (!showNow)
        {
            if (weaponDroppedInP101 || weaponDroppedInP102)
            {
                if (weaponDroppedInP201 || weaponDroppedInP202)
                {
                    playGameGO.SetActiveRecursively(true);
                }
            }
        }
        else
        {
            playGameGO.SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// GAME shows the play button immediately and STORE hides it; any other level type leaves it
    /// unchanged.
    /// </summary>
    public virtual void PlayButtonSetText(levelLoadType levelType)
    {
        if (levelType == levelLoadType.GAME)
        {
            PlayButtonOn_On(true);
        }
        else
        {
            if (levelType == levelLoadType.STORE)
            {
                PlayButtonOn_Off();
            }
        }
    }

    public virtual void PlayButtonOn_Off()
    {
        playGameGO.SetActiveRecursively(false);
    }

    /// <summary>
    /// activeTab uses 1 to 4 for the weapon, defense, powerup and skin lists. Picking the tab that
    /// is already active does nothing. A change plays the tab sound and starts UpdateListView.
    /// </summary>
    public virtual void WeaponList_On()
    {
        if (activeTab != 1)
        {
            activeTab = 1;
            mainloopScript.PlayUISound(uiSound.CHANGE_TAB);
            StartCoroutine(UpdateListView());
        }
    }

    /// <summary>
    /// Each _Off method only deactivates its own scroll list and leaves activeTab unchanged.
    /// </summary>
    public virtual void WeaponList_Off()
    {
        scrollList01.gameObject.SetActiveRecursively(false);
    }

    public virtual void DefenseList_On()
    {
        if (activeTab != 2)
        {
            mainloopScript.PlayUISound(uiSound.CHANGE_TAB);
            activeTab = 2;
            StartCoroutine(UpdateListView());
        }
    }

    public virtual void DefenseList_Off()
    {
        scrollList02.gameObject.SetActiveRecursively(false);
    }

    public virtual void PowerupList_On()
    {
        if (activeTab != 3)
        {
            mainloopScript.PlayUISound(uiSound.CHANGE_TAB);
            activeTab = 3;
            StartCoroutine(UpdateListView());
        }
    }

    public virtual void PowerupList_Off()
    {
        scrollList03.gameObject.SetActiveRecursively(false);
    }

    public virtual void SkinList_On()
    {
        if (activeTab != 4)
        {
            mainloopScript.PlayUISound(uiSound.CHANGE_TAB);
            activeTab = 4;
            StartCoroutine(UpdateListView());
        }
    }

    public virtual void SkinList_Off()
    {
        scrollList04.gameObject.SetActiveRecursively(false);
    }
}
