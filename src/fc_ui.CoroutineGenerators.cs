/*
 * Runs, as hand-built state machines, the coroutines fc_ui uses for in-app gold purchases, the
 * one-shot power-up panel and weapon equipping. Each generator stores its constructor arguments
 * and hands out a fresh enumerator. That enumerator's MoveNext switches on _state: state 0 runs
 * the body up to the first yield, numbered states resume after a yield, and state 1 means
 * finished. The purchase coroutines share owner.purchaseFlowMessageCompleted. Starting a purchase
 * clears it, and whichever result message runs first sets it, so later result messages in the same
 * flow show nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;

public partial class fc_ui : MonoBehaviour
{
    [Serializable]
    internal sealed class StartPurchase_InternalGenerator : GenericGenerator<object>
    {
        internal fc_ui owner;
        public StartPurchase_InternalGenerator(fc_ui owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Each call returns a new enumerator that starts from state 0, so the same generator can
        /// be run more than once without the runs sharing progress.
        /// </summary>
        public override IEnumerator<object> GetEnumerator()
        {
            return new StartPurchase_InternalEnumerator(owner);
        }

        [Serializable]
        internal sealed class StartPurchase_InternalEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal fc_ui owner;

            public StartPurchase_InternalEnumerator(fc_ui owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The first call marks the purchase flow as not yet reported, hides the UI manager
            /// object and yields once. The next call shows the in-progress message, moves to state
            /// 1 and returns false, which ends the coroutine.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        owner.PurchaseInProgressMessage();
                        YieldDefault(1);
                        return false;
                }
                // Clearing this lets only the first of the succeeded, canceled or failed message
                // coroutines to run show its text for this purchase.
                owner.purchaseFlowMessageCompleted = false;
                owner.UIManagerGO.active = false;
                return YieldDefault(2);
            }
        }
    }

    [Serializable]
    internal sealed class FlurryLog_BuyGoldGenerator : GenericGenerator<object>
    {
        internal int goldAmountPurchased;
        internal fc_ui owner;
        public FlurryLog_BuyGoldGenerator(int goldAmountPurchased, fc_ui owner)
        {
            this.goldAmountPurchased = goldAmountPurchased;
            this.owner = owner;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new FlurryLog_BuyGoldEnumerator(goldAmountPurchased, owner);
        }

        [Serializable]
        internal sealed class FlurryLog_BuyGoldEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
        {
            /// <summary>
            /// The body's locals are kept as fields so their values survive between MoveNext calls.
            /// </summary>
            internal string goldAmountText;
            internal Dictionary<string, string> eventParams;
            internal float now;
            internal int purchaseSeconds;
            internal locationProgression progression;
            internal Dictionary<string, string> globalParams;
            internal int goldAmountPurchased;
            internal fc_ui owner;
            public FlurryLog_BuyGoldEnumerator(int goldAmountPurchased, fc_ui owner)
            {
                this.goldAmountPurchased = goldAmountPurchased;
                this.owner = owner;
            }

            /// <summary>
            /// State 0 gathers the event data, sends both analytics events and yields once. On
            /// resumption, the per-user purchase tracking runs and the coroutine finishes, so that
            /// tracking happens one step after the events are logged.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        owner.FlurryTrackSingleUserPurchases(goldAmountPurchased);
                        YieldDefault(1);
                        return false;
                }
                goldAmountText = goldAmountPurchased.ToString();
                eventParams = new Dictionary<string, string>();
                now = Time.realtimeSinceStartup;
                // Whole seconds since owner.considerPurchaseTimeStart. For example, now 125.6 and
                // start 100.2 give 25.4, which rounds to 25; Flurry_GetTimeGroup_Purchase then
                // turns that into the value logged as Purchase Time.
                purchaseSeconds = Mathf.RoundToInt(now - owner.considerPurchaseTimeStart);
                eventParams.Add("Amount Purchased", goldAmountText);
                eventParams.Add("Purchase Time", owner.Flurry_GetTimeGroup_Purchase(purchaseSeconds));
                // Lifetime totals are read from PlayerPrefs; GetInt returns 0 for a key that has
                // never been written, so a missing total is reported as 0.
                eventParams.Add("Total Gold Purchased", PlayerPrefs.GetInt("alltime_gold_purchased").ToString());
                eventParams.Add("Total Gold Earned", PlayerPrefs.GetInt("alltime_gold_earned").ToString());
                // With no current stage, the level comes from the main loop's levelType and the
                // progression is reported as NO_STAGE. Otherwise both values come from the current
                // stage script.
                if (fc_mainloop.InstanceScript.currentStage == null)
                {
                    eventParams.Add("Active Game Level", fc_mainloop.InstanceScript.levelType.ToString());
                    eventParams.Add("Active Game Progression", "NO_STAGE");
                }
                else
                {
                    eventParams.Add("Active Game Level", fc_mainloop.InstanceScript.currentStageScript.locationType.ToString());
                    eventParams.Add("Active Game Progression", fc_mainloop.InstanceScript.currentStageScript.myStage.ToString());
                }
                // For each of the six locations, the highest stored int under the location ID plus
                // "_progression" is cast to locationProgression. An int that matches no enum
                // member prints as its number.
                progression = (locationProgression)@global.GetHighestPrefInt(@global.GetLocationID(location.MONSTER) + "_progression");
                eventParams.Add("Game Progression Max Monster", progression.ToString());
                progression = (locationProgression)@global.GetHighestPrefInt(@global.GetLocationID(location.MONSTER_HARD) + "_progression");
                eventParams.Add("Game Progression Max Monster Hard", progression.ToString());
                progression = (locationProgression)@global.GetHighestPrefInt(@global.GetLocationID(location.JUNGLE) + "_progression");
                eventParams.Add("Game Progression Max Jungle", progression.ToString());
                progression = (locationProgression)@global.GetHighestPrefInt(@global.GetLocationID(location.JUNGLE_HARD) + "_progression");
                eventParams.Add("Game Progression Max Jungle Hard", progression.ToString());
                progression = (locationProgression)@global.GetHighestPrefInt(@global.GetLocationID(location.ROBOT) + "_progression");
                eventParams.Add("Game Progression Max Robot", progression.ToString());
                progression = (locationProgression)@global.GetHighestPrefInt(@global.GetLocationID(location.ROBOT_HARD) + "_progression");
                eventParams.Add("Game Progression Max Robot Hard", progression.ToString());
                // The per-amount event name embeds the amount, so 500 gold logs "BuyGold_500".
                // BuyGoldGlobal carries the amount only as a parameter, so every purchase is
                // counted under one event name.
                FlurryAndroid.logEvent("BuyGold_" + goldAmountText, eventParams, false);
                globalParams = new Dictionary<string, string>();
                globalParams.Add("GoldAmount", goldAmountText);
                FlurryAndroid.logEvent("BuyGoldGlobal", globalParams, false);
                return YieldDefault(2);
            }
        }
    }

    /// <summary>
    /// Shows the confirmation text once per purchase flow, waiting first for any
    /// display-until-cancel message to clear.
    /// </summary>
    [Serializable]
    internal sealed class PurchaseSuccededMessageGenerator : GenericGenerator<object>
    {
        internal fc_ui owner;
        public PurchaseSuccededMessageGenerator(fc_ui owner)
        {
            this.owner = owner;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new PurchaseSuccededMessageEnumerator(owner);
        }

        [Serializable]
        internal sealed class PurchaseSuccededMessageEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal fc_ui owner;

            public PurchaseSuccededMessageEnumerator(fc_ui owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// State 0 checks the shared flag. If another result message already ran for this
            /// purchase, the coroutine finishes at once. Otherwise it claims the flag and cancels
            /// any wave string being shown.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        break;
                    default:
                        if (owner.purchaseFlowMessageCompleted)
                        {
                            YieldDefault(1);
                            return false;
                        }
                        owner.purchaseFlowMessageCompleted = true;
                        owner.CancelWaveString();
                        break;
                }
                // While a display-until-cancel message is active, the coroutine yields and comes
                // back here through state 2 each step, which skips the flag check. Once that flag
                // clears, it shows the confirmation for 3 seconds and ends.
                if (owner.displayUntilCancelActive)
                {
                    return YieldDefault(2);
                }
                owner.DisplayWaveString("Purchase Confirmed", 3f, string.Empty, false);
                YieldDefault(1);
                return false;
            }
        }
    }

    [Serializable]
    internal sealed class PurchaseCanceledMessageGenerator : GenericGenerator<object>
    {
        internal fc_ui owner;
        public PurchaseCanceledMessageGenerator(fc_ui owner)
        {
            this.owner = owner;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new PurchaseCanceledMessageEnumerator(owner);
        }

        [Serializable]
        internal sealed class PurchaseCanceledMessageEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal fc_ui owner;

            public PurchaseCanceledMessageEnumerator(fc_ui owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Follows the same sequence as the confirmation coroutine, with different text.
            /// Because the three result messages share the flag, a cancel arriving after a confirm
            /// or fail in the same flow is dropped.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        break;
                    default:
                        if (owner.purchaseFlowMessageCompleted)
                        {
                            YieldDefault(1);
                            return false;
                        }
                        // Claiming the flag before waiting means a later result message started
                        // during the wait finds it set and ends without showing anything.
                        owner.purchaseFlowMessageCompleted = true;
                        owner.CancelWaveString();
                        break;
                }
                if (owner.displayUntilCancelActive)
                {
                    return YieldDefault(2);
                }
                owner.DisplayWaveString("Purchase Canceled", 3f, string.Empty, false);
                YieldDefault(1);
                return false;
            }
        }
    }

    [Serializable]
    internal sealed class PurchaseFailedMessageGenerator : GenericGenerator<object>
    {
        internal fc_ui owner;
        public PurchaseFailedMessageGenerator(fc_ui owner)
        {
            this.owner = owner;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new PurchaseFailedMessageEnumerator(owner);
        }

        [Serializable]
        internal sealed class PurchaseFailedMessageEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal fc_ui owner;

            public PurchaseFailedMessageEnumerator(fc_ui owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Follows the same sequence as the other two result messages but shows the failure
            /// text. The flag is claimed in state 0, and the loop on displayUntilCancelActive uses
            /// state 2.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        break;
                    default:
                        if (owner.purchaseFlowMessageCompleted)
                        {
                            YieldDefault(1);
                            return false;
                        }
                        owner.purchaseFlowMessageCompleted = true;
                        owner.CancelWaveString();
                        break;
                }
                if (owner.displayUntilCancelActive)
                {
                    return YieldDefault(2);
                }
                // Shown only after the display-until-cancel message has cleared; the 3f is the
                // display duration handed to DisplayWaveString.
                owner.DisplayWaveString("Purchase Failed", 3f, string.Empty, false);
                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// Opens the power-up panel, keeps it up for five seconds, closes it with the same clip played
    /// backwards, then turns the panels off.
    /// </summary>
    [Serializable]
    internal sealed class OneShotPanels_OnGenerator : GenericGenerator<YieldInstruction>
    {
        internal fc_ui owner;
        public OneShotPanels_OnGenerator(fc_ui owner)
        {
            this.owner = owner;
        }

        public override IEnumerator<YieldInstruction> GetEnumerator()
        {
            return new OneShotPanels_OnEnumerator(owner);
        }

        [Serializable]
        internal sealed class OneShotPanels_OnEnumerator : GenericGeneratorEnumerator<YieldInstruction>, IEnumerator
        {
            internal fc_ui owner;

            public OneShotPanels_OnEnumerator(fc_ui owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The steps run in order: set up the panels and play the intro forward; wait for it
            /// (state 2); wait 5 seconds (state 3); play the clip backwards and wait (state 4);
            /// then call OneShotPanels_Off and finish.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        return Yield(3, new WaitForSeconds(5f));
                    case 3:
                        // Setting the time to the clip length and the speed to -1 plays the intro
                        // from its last frame back to its first, reversing the opening.
                        owner.oneshotBaseGO.animation["ui_powerup_introAnimation"].time = owner.oneshotBaseGO.animation["ui_powerup_introAnimation"].length;
                        owner.oneshotBaseGO.animation["ui_powerup_introAnimation"].speed = -1f;
                        owner.oneshotBaseGO.animation.wrapMode = WrapMode.Once;
                        owner.oneshotBaseGO.animation.Play();
                        // Yielding the Coroutine started on the owner suspends this coroutine
                        // until WaitForAnimation finishes for this clip.
                        return Yield(4, owner.StartCoroutine_Auto(owner.WaitForAnimation(owner.oneshotBaseGO, "ui_powerup_introAnimation")));
                    case 4:
                        owner.OneShotPanels_Off();
                        YieldDefault(1);
                        return false;
                }
                // A power-up's panel is shown with its count only when at least one is available.
                // A count of 0 or less hides the panel.
                if (owner.oneshotManager.guardianAvailible > 0)
                {
                    owner.oneshotGuardian.SetActiveRecursively(true);
                    owner.oneshotGuardianQuantity.Text = owner.oneshotManager.guardianAvailible.ToString();
                }
                else
                {
                    owner.oneshotGuardian.SetActiveRecursively(false);
                }
                if (owner.oneshotManager.defenseAvailible > 0)
                {
                    owner.oneshotDefense.SetActiveRecursively(true);
                    owner.oneshotDefenseQuantity.Text = owner.oneshotManager.defenseAvailible.ToString();
                }
                else
                {
                    owner.oneshotDefense.SetActiveRecursively(false);
                }
                // The extra panel is hidden on every run, whatever the counts are.
                owner.oneshotExtra.SetActiveRecursively(false);
                // The speed is reset to 1 because the closing step leaves it at -1. Without this,
                // a second run would play the intro backwards.
                owner.oneshotBaseGO.animation["ui_powerup_introAnimation"].speed = 1f;
                owner.oneshotBaseGO.animation.wrapMode = WrapMode.Once;
                owner.oneshotBaseGO.animation.Play();
                return Yield(2, owner.StartCoroutine_Auto(owner.WaitForAnimation(owner.oneshotBaseGO, "ui_powerup_introAnimation")));
            }
        }
    }

    /// <summary>
    /// This generator keeps no owner; all of its work goes through the drop-target component on the
    /// given slot.
    /// </summary>
    [Serializable]
    internal sealed class EquipPlayerWeaponGenerator : GenericGenerator<Coroutine>
    {
        internal GameObject slotObj;
        internal fc_ui_icon_prefab storeWeaponScript;
        internal int weaponListSlot;
        public EquipPlayerWeaponGenerator(GameObject slotObj, fc_ui_icon_prefab storeWeaponScript, int weaponListSlot)
        {
            this.slotObj = slotObj;
            this.storeWeaponScript = storeWeaponScript;
            this.weaponListSlot = weaponListSlot;
        }

        public override IEnumerator<Coroutine> GetEnumerator()
        {
            return new EquipPlayerWeaponEnumerator(slotObj, storeWeaponScript, weaponListSlot);
        }

        [Serializable]
        internal sealed class EquipPlayerWeaponEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
        {
            internal fc_ui_drop_target dropTarget;
            internal GameObject slotObj;
            internal fc_ui_icon_prefab storeWeaponScript;
            internal int weaponListSlot;
            public EquipPlayerWeaponEnumerator(GameObject slotObj, fc_ui_icon_prefab storeWeaponScript, int weaponListSlot)
            {
                this.slotObj = slotObj;
                this.storeWeaponScript = storeWeaponScript;
                this.weaponListSlot = weaponListSlot;
            }

            /// <summary>
            /// Starts AddWeaponToSlot on the slot's drop target, so the inner coroutine runs under
            /// that component rather than under fc_ui. This coroutine waits for it to finish, then
            /// ends through state 2.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        YieldDefault(1);
                        return false;
                }
                // slotObj must carry an fc_ui_drop_target. Otherwise the as-cast gives null and
                // the StartCoroutine_Auto call on the next line throws.
                dropTarget = slotObj.GetComponent(typeof(fc_ui_drop_target)) as fc_ui_drop_target;
                return Yield(2, dropTarget.StartCoroutine_Auto(dropTarget.AddWeaponToSlot(storeWeaponScript, weaponListSlot)));
            }
        }
    }
}
