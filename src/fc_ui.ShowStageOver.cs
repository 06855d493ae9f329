/*
 * Builds and plays the end-of-stage results panel as one coroutine. It first poses and clears the
 * panel. It then sets the title, score, gold and time texts, works out the time, fort,
 * perfect-fort and special bonuses, and records one-time flags, best values and completion through
 * PlayerPrefs and the stat tracker before any animation runs. Next it reveals the result rows one
 * after another on short timed waits, adding each bonus to a running gold total. Last, it enables
 * the buttons. Along the way it leaves the fields stageJustCompleted, stageSuccess,
 * soPerfectFortWon and soBossWon set for the rest of the class.
 */
using UnityEngine;
using System.Collections;

public partial class fc_ui : MonoBehaviour
{
    /// <summary>
    /// Must run through StartCoroutine because it yields. When allowCompleteBonuses is false the
    /// title reads Failed, every bonus stays zero, no completion status is stored and the continue
    /// button stays hidden at the end.
    /// </summary>
    public virtual IEnumerator ShowStageOver(location locationType, locationProgression myStage, int currentTime, int timeToBeat, int fortHealth, int fortMaxHealth, int specialStageBonus, bool allowCompleteBonuses)
    {
        Color localC;
        int runningGold;
        StageOver();
        // Screens narrower than 550 pixels get the results panel scaled to 90 percent, and wider
        // ones get full size, so a scale left from an earlier call is always overwritten.
        if (Screen.width < 550)
        {
            this.stageOverGO.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        }
        else
        {
            this.stageOverGO.transform.localScale = new Vector3(1, 1, 1);
        }
        this.soMoveRoot.active = true;
        // Rewinding to time 0, playing, sampling and stopping poses the panel in the slide-in's
        // first frame without running it, so nothing moves before the real playback further down.
        this.resultSlideAnim.gameObject.animation["ui_menu_result_slidein"].time = 0;
        this.resultSlideAnim.gameObject.animation.Play("ui_menu_result_slidein");
        this.resultSlideAnim.gameObject.animation.Sample();
        this.resultSlideAnim.gameObject.animation.Stop("ui_menu_result_slidein");
        this.soBGGO.active = true;
        this.soDarkGO.active = true;
        this.sotitleText.gameObject.active = true;
        this.soPerfectFortWonIconLgBg.gameObject.active = true;
        this.mainloopScript.PlayUISound(uiSound.MENU_POPUP);
        yield return new WaitForEndOfFrame();
        // The four buttons are hidden here, a frame after the panel is switched on, and stay
        // hidden until the whole reveal below has finished.
        this.resultContinueButton.SetActiveRecursively(false);
        this.resultRetryButton.SetActiveRecursively(false);
        this.resultExitButton.SetActiveRecursively(false);
        this.resultLeaderboardButton.SetActiveRecursively(false);
        yield return new WaitForEndOfFrame();
        // This key joins the location ID with the stage enum's name and prefixes every PlayerPrefs
        // key read or written below, such as locKey + "highScore" and locKey + "_perfectFort", so
        // each stage of each location keeps its own records.
        string locKey = global.GetLocationID(locationType) + myStage.ToString();
        int lockedStageNum = (int)myStage;
        this.stageJustCompleted = myStage;
        if (allowCompleteBonuses)
        {
            // Only stage values 1 to 20 put their number in the title, so stage 5 shows "Stage 5
            // Complete", while 0 and 21 or above get the generic wording.
            if ((int)myStage < 21 && (int)myStage > 0)
            {
                this.sotitleText.Text = "Stage " + lockedStageNum.ToString() + " Complete";
            }
            else
            {
                this.sotitleText.Text = "Stage Complete";
            }
            this.stageSuccess = true;
            this.mainloopScript.PlayUISound(uiSound.STAGE_WIN);
        }
        else
        {
            if ((int)myStage < 21 && (int)myStage > 0)
            {
                this.sotitleText.Text = "Stage " + lockedStageNum.ToString() + " Failed";
            }
            else
            {
                this.sotitleText.Text = "Stage Failed";
            }
            this.stageSuccess = false;
            this.mainloopScript.PlayUISound(uiSound.STAGE_LOSE);
        }
        // A missing music script is fetched first so DuckVolume always has something to act on.
        if (this.mainloopScript.audioManager.musicScript == null)
        {
            this.mainloopScript.audioManager.GetNewMusicScript();
        }
        this.mainloopScript.audioManager.musicScript.DuckVolume();
        bool isOnHighestProgression = false;
        // True only for a completed stage whose number equals the highest stored progression for
        // this location; the flag changes the adjusted score and is passed on to
        // StoreStageResults.
        if (allowCompleteBonuses && (int)myStage == global.GetHighestPrefInt(global.GetLocationID(locationType) + "_progression"))
        {
            isOnHighestProgression = true;
        }
        this.soStageScoreTitleText.Text = "Stage Score";
        int totalScore = this.statTracker.GetAdjustedScore(isOnHighestProgression);
        // PlayerPrefs.GetInt gives 0 for a key never saved, so on a first run any score above 0 is
        // shown as a new best; this only picks the label, and the stored best is left to
        // StoreStageResults.
        int prevBestScore = PlayerPrefs.GetInt(locKey + "highScore");
        if (totalScore > prevBestScore)
        {
            this.soStageScoreBestText.Text = "New Best Score: " + totalScore.ToString();
        }
        else
        {
            this.soStageScoreBestText.Text = "Best Score: " + prevBestScore.ToString();
        }
        this.soStageScoreCurrentText.Text = totalScore.ToString();
        this.soStageGoldTitleText.Text = "Collected Gold";
        int totalGold = this.statTracker.GetCurrentGold();
        int prevBestGold = PlayerPrefs.GetInt(locKey + "highGold");
        if (totalGold > prevBestGold)
        {
            this.soStageGoldBestText.Text = "New Best: " + totalGold.ToString();
        }
        else
        {
            this.soStageGoldBestText.Text = "Best: " + prevBestGold.ToString();
        }
        this.soStageGoldCurrentText.Text = totalGold.ToString();
        this.soTimeBonusTitleText.Text = "Time Bonus";
        if (allowCompleteBonuses)
        {
            // A failed stage shows a time of zero instead of the real time.
            this.soTimeBonusTimeText.Text = "Time: " + this.GetTimeString(currentTime);
        }
        else
        {
            this.soTimeBonusTimeText.Text = "Time: " + this.GetTimeString(0);
        }
        this.soTimeBonusTimeToBeatText.Text = "Record: " + this.GetTimeString(timeToBeat);
        int timeBonus = 0;
        // The bonus is the time under the record times BONUS_TIME: with timeToBeat 120 and
        // currentTime 90 it is 30 * BONUS_TIME, while a time equal to or over the record gives 0.
        if (allowCompleteBonuses && currentTime < timeToBeat)
        {
            timeBonus = (timeToBeat - currentTime) * global.BONUS_TIME;
        }
        this.soTimeBonusBonusText.Text = timeBonus.ToString();
        this.soFortBonusTitleText.Text = "Fort Bonus";
        this.soFortHealthRemainingText.Text = "Health Remaining: " + fortHealth.ToString();
        int fortBonus = 0;
        if (allowCompleteBonuses && fortHealth > 0)
        {
            // Health is scaled by BONUS_FORT_HEALTH and floored, so with a factor of 0.5 a health
            // of 7 would give 3.
            fortBonus = Mathf.FloorToInt(fortHealth * global.BONUS_FORT_HEALTH);
        }
        this.soFortBonusBonusText.Text = fortBonus.ToString();
        this.soPerfectFortBonusTitleText.Text = "Perfect Fort Bonus";
        int perfectBonus = 0;
        // Defaults to WONOLD, and every branch below sets it again.
        this.soPerfectFortWon = soIconType.WONOLD;
        // The perfect-fort bonus is paid at most once per stage: a stored 0 means not yet earned,
        // and earning it needs full health on a completed stage and writes 1 at once, so any later
        // run lands in WONOLD with no bonus.
        if (PlayerPrefs.GetInt(locKey + "_perfectFort") == 0)
        {
            if (fortHealth == fortMaxHealth && allowCompleteBonuses)
            {
                perfectBonus = global.BONUS_FORT_PERFECT;
                PlayerPrefs.SetInt(locKey + "_perfectFort", 1);
                this.soPerfectFortWon = soIconType.WON;
            }
            else
            {
                this.soPerfectFortWon = soIconType.NOTWON;
            }
        }
        else
        {
            this.soPerfectFortWon = soIconType.WONOLD;
        }
        // Sets the starting alphas for each state: NOTWON hides both icons; WON shows the small
        // icon but keeps the large one transparent for the star animation at the end; WONOLD shows
        // both at half strength.
        if (this.soPerfectFortWon == soIconType.NOTWON)
        {
            localC = this.soPerfectFortWonIcon.Color;
            localC.a = 0;
            this.soPerfectFortWonIcon.Color = localC;
            localC = this.soPerfectFortWonIconLg.Color;
            localC.a = 0;
            this.soPerfectFortWonIconLg.Color = localC;
        }
        else if (this.soPerfectFortWon == soIconType.WON)
        {
            localC = this.soPerfectFortWonIcon.Color;
            localC.a = 1;
            this.soPerfectFortWonIcon.Color = localC;
            localC = this.soPerfectFortWonIconLg.Color;
            localC.a = 0;
            this.soPerfectFortWonIconLg.Color = localC;
        }
        else if (this.soPerfectFortWon == soIconType.WONOLD)
        {
            this.soPerfectFortWonIconLg.gameObject.active = true;
            localC = this.soPerfectFortWonIcon.Color;
            localC.a = 0.5f;
            this.soPerfectFortWonIcon.Color = localC;
            localC = this.soPerfectFortWonIconLg.Color;
            localC.a = 0.5f;
            this.soPerfectFortWonIconLg.Color = localC;
            // For an earlier win, the slide-in is sampled at its full length, putting the panel
            // briefly in its end pose.
            this.resultSlideAnim.gameObject.animation["ui_menu_result_slidein"].time = this.resultSlideAnim.gameObject.animation["ui_menu_result_slidein"].length;
            this.resultSlideAnim.gameObject.animation.Play("ui_menu_result_slidein");
            this.resultSlideAnim.gameObject.animation.Sample();
            this.resultSlideAnim.gameObject.animation.Stop("ui_menu_result_slidein");
        }
        this.soPerfectFortBonusBonusText.Text = perfectBonus.ToString();
        // Equals here compares the enum values, so training levels label the boss row "Training
        // Complete" instead of "Boss Bonus".
        if (Equals(this.mainloopScript.levelType, levelLoadType.TRAINING))
        {
            this.soBossBonusTitleText.Text = "Training Complete";
        }
        else
        {
            this.soBossBonusTitleText.Text = "Boss Bonus";
        }
        // Works like the perfect-fort flag: the special bonus is paid only the first time it is
        // earned on a completed stage, and in every other case specialStageBonus is zeroed so
        // neither the displayed row nor the stored total includes it.
        if (PlayerPrefs.GetInt(locKey + "_specialBonus") == 0)
        {
            if (specialStageBonus > 0 && allowCompleteBonuses)
            {
                PlayerPrefs.SetInt(locKey + "_specialBonus", 1);
                this.soBossWon = soIconType.WON;
            }
            else
            {
                specialStageBonus = 0;
                this.soBossWon = soIconType.NOTWON;
            }
        }
        else
        {
            specialStageBonus = 0;
            this.soBossWon = soIconType.WONOLD;
        }
        // Boss icon alpha follows the same rule as the perfect-fort icon: hidden, full, or half
        // for a bonus earned earlier.
        if (this.soBossWon == soIconType.NOTWON)
        {
            localC = this.soBossWonIcon.Color;
            localC.a = 0;
            this.soBossWonIcon.Color = localC;
        }
        else if (this.soBossWon == soIconType.WON)
        {
            localC = this.soBossWonIcon.Color;
            localC.a = 1;
            this.soBossWonIcon.Color = localC;
        }
        else if (this.soBossWon == soIconType.WONOLD)
        {
            localC = this.soBossWonIcon.Color;
            localC.a = 0.5f;
            this.soBossWonIcon.Color = localC;
        }
        this.soBossBonusBonusText.Text = specialStageBonus.ToString();
        this.soTotalBonusTitleText.Text = "Total Gold";
        // The total starts at the collected gold, and the bonuses are added step by step during
        // the reveal below.
        runningGold = this.statTracker.GetCurrentGold();
        this.soTotalBonusBonusText.Text = runningGold.ToString();
        // Results are stored before any animation plays, with the sum of all four bonuses: for
        // example, a time bonus of 300 plus a fort bonus of 50 with no perfect or special bonus
        // stores 350.
        this.statTracker.StoreStageResults(locKey, timeBonus + fortBonus + perfectBonus + specialStageBonus, isOnHighestProgression, this.GetTimeString(currentTime), allowCompleteBonuses);
        if (allowCompleteBonuses)
        {
            // Completion status is written only for a completed stage.
            this.StoreLocationStatus_Complete(locationType, myStage, locKey);
        }
        this.resultSlideAnim.gameObject.animation["ui_menu_result_slidein"].speed = 1;
        this.resultSlideAnim.gameObject.animation.wrapMode = WrapMode.Once;
        this.resultSlideAnim.gameObject.animation.Play();
        // The rows below wait until the slide-in has finished.
        yield return StartCoroutine(this.WaitForAnimation(this.resultSlideAnim.gameObject, "ui_menu_result_slidein"));
        // Each row is switched on, given one frame to become active, then has its sprite
        // animations started, followed by a quarter-second pause before the next row.
        this.result00a.gameObject.SetActiveRecursively(true);
        this.result00aScore.gameObject.SetActiveRecursively(true);
        yield return new WaitForEndOfFrame();
        this.result00a.KickoffSpriteAnimations();
        this.result00aScore.KickoffSpriteAnimations();
        yield return new WaitForSeconds(0.25f);
        this.result00b.gameObject.SetActiveRecursively(true);
        this.result00bGold.gameObject.SetActiveRecursively(true);
        yield return new WaitForEndOfFrame();
        this.result00b.KickoffSpriteAnimations();
        this.result00bGold.KickoffSpriteAnimations();
        yield return new WaitForSeconds(0.25f);
        this.result01.gameObject.SetActiveRecursively(true);
        yield return new WaitForEndOfFrame();
        this.result01.KickoffSpriteAnimations();
        yield return new WaitForSeconds(0.25f);
        this.result02.gameObject.SetActiveRecursively(true);
        yield return new WaitForEndOfFrame();
        this.result02.KickoffSpriteAnimations();
        yield return new WaitForSeconds(0.25f);
        this.result03.gameObject.SetActiveRecursively(true);
        yield return new WaitForEndOfFrame();
        this.result03.KickoffSpriteAnimations();
        // The small perfect-fort icon now fades in from clear over half a second, to full for a
        // new win or half for an earlier one, and is switched off when not won.
        if (this.soPerfectFortWon == soIconType.NOTWON)
        {
            localC = this.soPerfectFortWonIcon.Color;
            localC.a = 0;
            this.soPerfectFortWonIcon.Color = localC;
            this.soPerfectFortWonIcon.gameObject.active = false;
        }
        else if (this.soPerfectFortWon == soIconType.WON)
        {
            this.soPerfectFortWonIcon.gameObject.active = true;
            FadeSprite.Do(this.soPerfectFortWonIcon, EZAnimation.ANIM_MODE.To, new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), EZAnimation.linear, 0.5f, 0, null, null);
        }
        else if (this.soPerfectFortWon == soIconType.WONOLD)
        {
            this.soPerfectFortWonIcon.gameObject.active = true;
            FadeSprite.Do(this.soPerfectFortWonIcon, EZAnimation.ANIM_MODE.To, new Color(1, 1, 1, 0), new Color(1, 1, 1, 0.5f), EZAnimation.linear, 0.5f, 0, null, null);
        }
        yield return new WaitForSeconds(0.25f);
        // The boss row appears only for stage 21 or when a special bonus is being paid on this
        // run.
        if (lockedStageNum == 21 || specialStageBonus > 0)
        {
            this.result04.gameObject.SetActiveRecursively(true);
            yield return new WaitForEndOfFrame();
            this.result04.KickoffSpriteAnimations();
            if (this.soBossWon == soIconType.NOTWON)
            {
                localC = this.soBossWonIcon.Color;
                localC.a = 0;
                this.soBossWonIcon.Color = localC;
                this.soBossWonIcon.gameObject.active = false;
            }
            else if (this.soBossWon == soIconType.WON)
            {
                this.soBossWonIcon.gameObject.active = true;
                FadeSprite.Do(this.soBossWonIcon, EZAnimation.ANIM_MODE.To, new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), EZAnimation.linear, 0.5f, 0, null, null);
            }
            else if (this.soBossWon == soIconType.WONOLD)
            {
                this.soBossWonIcon.gameObject.active = true;
                FadeSprite.Do(this.soBossWonIcon, EZAnimation.ANIM_MODE.To, new Color(1, 1, 1, 0), new Color(1, 1, 1, 0.5f), EZAnimation.linear, 0.5f, 0, null, null);
            }
            yield return new WaitForSeconds(0.25f);
        }
        this.result05.gameObject.SetActiveRecursively(true);
        yield return new WaitForEndOfFrame();
        this.result05.KickoffSpriteAnimations();
        yield return new WaitForSeconds(0.5f);
        // The time bonus step always plays its sound, row animation and particles, even when the
        // bonus is zero.
        runningGold += timeBonus;
        this.soTotalBonusBonusText.Text = runningGold.ToString();
        this.mainloopScript.PlayUISound(uiSound.STAGE_KCHING);
        this.result01Gold.gameObject.SetActiveRecursively(true);
        yield return new WaitForEndOfFrame();
        this.result01Gold.KickoffSpriteAnimations();
        this.result05Particles.gameObject.SetActiveRecursively(true);
        this.result05Particles.Play(true);
        yield return new WaitForSeconds(0.5f);
        // The fort and perfect steps always show their gold rows, but the sound, sprite animation,
        // particles and half-second pause happen only when that bonus is above zero.
        runningGold += fortBonus;
        this.soTotalBonusBonusText.Text = runningGold.ToString();
        if (fortBonus > 0)
        {
            this.mainloopScript.PlayUISound(uiSound.STAGE_KCHING);
        }
        this.result02Gold.gameObject.SetActiveRecursively(true);
        yield return new WaitForEndOfFrame();
        if (fortBonus > 0)
        {
            this.result02Gold.KickoffSpriteAnimations();
            this.result05Particles.Play(true);
            yield return new WaitForSeconds(0.5f);
        }
        runningGold += perfectBonus;
        this.soTotalBonusBonusText.Text = runningGold.ToString();
        if (perfectBonus > 0)
        {
            this.mainloopScript.PlayUISound(uiSound.STAGE_KCHING);
        }
        this.result03Gold.gameObject.SetActiveRecursively(true);
        yield return new WaitForEndOfFrame();
        if (perfectBonus > 0)
        {
            this.result03Gold.KickoffSpriteAnimations();
            this.result05Particles.Play(true);
            yield return new WaitForSeconds(0.5f);
        }
        // The special bonus is added and animated only when it is paid on this run, whether or not
        // the stage is 21.
        if (lockedStageNum == 21 && specialStageBonus > 0)
        {
            runningGold += specialStageBonus;
            this.soTotalBonusBonusText.Text = runningGold.ToString();
            this.mainloopScript.PlayUISound(uiSound.STAGE_KCHING);
            this.result04Gold.gameObject.SetActiveRecursively(true);
            yield return new WaitForEndOfFrame();
            this.result04Gold.KickoffSpriteAnimations();
            this.result05Particles.Play(true);
            yield return new WaitForSeconds(0.5f);
        }
        else if (specialStageBonus > 0)
        {
            runningGold += specialStageBonus;
            this.soTotalBonusBonusText.Text = runningGold.ToString();
            this.mainloopScript.PlayUISound(uiSound.STAGE_KCHING);
            this.result04Gold.gameObject.SetActiveRecursively(true);
            yield return new WaitForEndOfFrame();
            this.result04Gold.KickoffSpriteAnimations();
            this.result05Particles.Play(true);
            yield return new WaitForSeconds(0.5f);
        }
        // A newly earned perfect fort finishes with the large star. The large icon is switched on
        // fully transparent, the star animation plays to the end with its flying sound, and then
        // the impact sounds and particles play. The kid voice comes half a second later.
        if (this.soPerfectFortWon == soIconType.WON)
        {
            this.soPerfectFortWonIconLgSP.KickoffSpriteAnimations();
            this.soPerfectFortWonIconLg.gameObject.active = true;
            localC = this.soPerfectFortWonIconLg.Color;
            localC.a = 0;
            this.soPerfectFortWonIconLg.Color = localC;
            this.mainloopScript.PlayUISound(uiSound.STAGE_FLYINGSTAR);
            this.resultPerfectFortAnim.gameObject.animation["ui_menu_result_perfect_fort_large_star"].speed = 1;
            this.resultPerfectFortAnim.gameObject.animation["ui_menu_result_perfect_fort_large_star"].time = 0;
            this.resultPerfectFortAnim.gameObject.animation.wrapMode = WrapMode.Once;
            this.resultPerfectFortAnim.gameObject.animation.Play();
            yield return StartCoroutine(this.WaitForAnimation(this.resultPerfectFortAnim.gameObject, "ui_menu_result_perfect_fort_large_star"));
            this.mainloopScript.StopUISound(uiSound.STAGE_FLYINGSTAR);
            this.mainloopScript.PlayUISound(uiSound.STAGE_STARIMPACT);
            this.mainloopScript.PlayUISound(uiSound.STAGE_PERFECT);
            this.resultPerfectStarParticles.gameObject.SetActiveRecursively(true);
            this.resultPerfectStarParticles.Play(true);
            yield return new WaitForSeconds(0.5f);
            this.mainloopScript.audioManager.PlayKidSound(kidSound.STAGE_PERFECT);
        }
        // Buttons come back last: continue only after a completed stage, while retry, exit and
        // leaderboard are always shown.
        if (this.stageSuccess)
        {
            this.resultContinueButton.SetActiveRecursively(true);
        }
        this.resultRetryButton.SetActiveRecursively(true);
        this.resultExitButton.SetActiveRecursively(true);
        this.resultLeaderboardButton.SetActiveRecursively(true);
    }
}
