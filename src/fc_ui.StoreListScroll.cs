/*
 * Follows which item the player snaps to in the store's tabbed scroll lists and saves it, and runs
 * two hand-written coroutines: one opens the store build panel and one shows a wave message.
 * LateUpdate waits until the active tab's list stops scrolling. When the snapped item changes, it
 * saves that item's index, clamped, in PlayerPrefs and refreshes the arrows. Each generator class
 * keeps its fc_ui owner and creates a fresh enumerator per enumeration. That enumerator's MoveNext
 * uses _state to resume after its last yield, and state 1 means finished. The wave message
 * enumerator shares the flags displayUntilCancelOn, displayUntilCancelActive and waveStringActive
 * with the owner, and clearing them on the owner ends its waits.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

public partial class fc_ui : MonoBehaviour
{
    /// <summary>
    /// Runs once per frame after Update and looks only at the list for activeTab; any other tab
    /// value does nothing.
    /// </summary>
    public virtual void LateUpdate()
    {
        if (activeTab == 1)
        {
            // Returning while the list still moves means only the settled position is recorded,
            // not each item passed during a drag or snap animation.
            if (scrollList01.IsScrolling())
            {
                return;
            }
            // Comparing with the cached item makes the PlayerPrefs write and ArrowsShowHide run
            // once per change rather than every frame.
            if (!RuntimeServices.EqualityOperator(scrollList01.SnappedItem, snappedListItem01))
            {
                snappedListItem01 = (UIListItem)scrollList01.SnappedItem;
                // Unity's Object-to-bool test fails for a null or destroyed item. The cache is
                // still updated first, so a missing snap is not re-examined every frame.
                if ((UnityEngine.Object)snappedListItem01)
                {
                    activeScrollList01Item = snappedListItem01.Index;
                    // Clamps the index to the range 1 to Count-2. With Count 6, index 0 becomes 1,
                    // index 5 becomes 4, and 3 stays 3, so the first and last items are never
                    // saved.
                    if (activeScrollList01Item == 0)
                    {
                        activeScrollList01Item = 1;
                    }
                    else if (activeScrollList01Item > scrollList01.Count - 2)
                    {
                        activeScrollList01Item = scrollList01.Count - 2;
                    }
                    // Each tab has its own key, so each list keeps its position separately.
                    PlayerPrefs.SetInt("storeMenuScrolllist01Position", activeScrollList01Item);
                    ArrowsShowHide();
                }
            }
        }
        else if (activeTab == 2)
        {
            // Tabs 2 to 4 repeat the tab 1 logic, each with its own list, cached item, index field
            // and PlayerPrefs key.
            if (scrollList02.IsScrolling())
            {
                return;
            }
            if (!RuntimeServices.EqualityOperator(scrollList02.SnappedItem, snappedListItem02))
            {
                snappedListItem02 = (UIListItem)scrollList02.SnappedItem;
                if ((UnityEngine.Object)snappedListItem02)
                {
                    activeScrollList02Item = snappedListItem02.Index;
                    if (activeScrollList02Item == 0)
                    {
                        activeScrollList02Item = 1;
                    }
                    else if (activeScrollList02Item > scrollList02.Count - 2)
                    {
                        activeScrollList02Item = scrollList02.Count - 2;
                    }
                    PlayerPrefs.SetInt("storeMenuScrolllist02Position", activeScrollList02Item);
                    ArrowsShowHide();
                }
            }
        }
        else if (activeTab == 3)
        {
            if (scrollList03.IsScrolling())
            {
                return;
            }
            if (!RuntimeServices.EqualityOperator(scrollList03.SnappedItem, snappedListItem03))
            {
                snappedListItem03 = (UIListItem)scrollList03.SnappedItem;
                if ((UnityEngine.Object)snappedListItem03)
                {
                    activeScrollList03Item = snappedListItem03.Index;
                    if (activeScrollList03Item == 0)
                    {
                        activeScrollList03Item = 1;
                    }
                    else if (activeScrollList03Item > scrollList03.Count - 2)
                    {
                        activeScrollList03Item = scrollList03.Count - 2;
                    }
                    PlayerPrefs.SetInt("storeMenuScrolllist03Position", activeScrollList03Item);
                    ArrowsShowHide();
                }
            }
        }
        else if (activeTab == 4)
        {
            if (scrollList04.IsScrolling())
            {
                return;
            }
            if (!RuntimeServices.EqualityOperator(scrollList04.SnappedItem, snappedListItem04))
            {
                snappedListItem04 = (UIListItem)scrollList04.SnappedItem;
                if ((UnityEngine.Object)snappedListItem04)
                {
                    activeScrollList04Item = snappedListItem04.Index;
                    if (activeScrollList04Item == 0)
                    {
                        activeScrollList04Item = 1;
                    }
                    else if (activeScrollList04Item > scrollList04.Count - 2)
                    {
                        activeScrollList04Item = scrollList04.Count - 2;
                    }
                    PlayerPrefs.SetInt("storeMenuScrolllist04Position", activeScrollList04Item);
                    ArrowsShowHide();
                }
            }
        }
    }

    /// <summary>
    /// Enumerable wrapper for the build panel coroutine; every GetEnumerator call starts a new run
    /// from the first state against the same owner.
    /// </summary>
    [Serializable]
    internal sealed class BuildPanel_OnGenerator : GenericGenerator<UnityEngine.YieldInstruction>
    {
        internal fc_ui owner;

        public BuildPanel_OnGenerator(fc_ui owner)
        {
            this.owner = owner;
        }

        public override System.Collections.Generic.IEnumerator<UnityEngine.YieldInstruction> GetEnumerator()
        {
            return new BuildPanel_OnEnumerator(owner);
        }

        [Serializable]
        internal sealed class BuildPanel_OnEnumerator : GenericGeneratorEnumerator<UnityEngine.YieldInstruction>, System.Collections.IEnumerator
        {
            internal fc_ui owner;

            public BuildPanel_OnEnumerator(fc_ui owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The first call, in the default state, shows the store and its widgets. If super
            /// charges remain it finishes at once. Otherwise it waits 0.5 s and resumes in case 2,
            /// which switches to tab 3 and waits for the end of the frame. Case 3 then selects that
            /// list's first item and flashes the super UI.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    // State 1 is set once the run has finished, so any further MoveNext call
                    // reports the end.
                    case 1:
                        return false;
                    case 2:
                        owner.activeTab = 3;
                        // UpdateListView runs as a separate coroutine. The end-of-frame wait puts
                        // a delay between starting it and reading item 0 of list 3 in case 3.
                        owner.StartCoroutine_Auto(owner.UpdateListView());
                        return Yield(3, new UnityEngine.WaitForEndOfFrame());
                    case 3:
                        owner.SwitchToSelectedIcon(owner.scrollList03.GetItem(0), 3);
                        owner.StartCoroutine_Auto(owner.SuperUI_Update(inGameWeaponSlotSuperEnum.FLASHOUT));
                        break;
                    default:
                        owner.GreeWidgetScreenPlacement();
                        owner.mainloopScript.PlayUISound(uiSound.MENU_POPUP);
                        // Opening the store resets the "new_store" preference to 0.
                        @global.SetAllPrefs("new_store", 0);
                        owner.cancelBuildPanelEffects = false;
                        owner.InGameWeaponSlots_Off();
                        owner.StageOverScreen_Off();
                        owner.inGameWeaponSlotP201Ammo.gameObject.active = true;
                        owner.inGameWeaponSlotP202Ammo.gameObject.active = true;
                        owner.storeBackgrond.SetActiveRecursively(true);
                        // Below 550 pixels of screen width the three header buttons shrink to 0.9.
                        // Otherwise they are set back to 1, so an earlier shrink does not carry
                        // over.
                        if (UnityEngine.Screen.width < 550)
                        {
                            owner.storeBackgrondExitButton.transform.localScale = new UnityEngine.Vector3(0.9f, 0.9f, 0.9f);
                            owner.storeBackgrondPurchaseGold.transform.localScale = new UnityEngine.Vector3(0.9f, 0.9f, 0.9f);
                            owner.storeBackgrondShowGold.transform.localScale = new UnityEngine.Vector3(0.9f, 0.9f, 0.9f);
                        }
                        else
                        {
                            owner.storeBackgrondExitButton.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
                            owner.storeBackgrondPurchaseGold.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
                            owner.storeBackgrondShowGold.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
                        }
                        owner.weaponDropP1GO.SetActiveRecursively(true);
                        owner.weaponDropP2GO.SetActiveRecursively(true);
                        owner.BuildPanel_UpdateGold();
                        owner.InGameMenuButton_Off();
                        owner.ListButtons_On();
                        owner.PlayButtonOn_On(false);
                        owner.mainloopScript.superAvailable = true;
                        owner.SuperUI_On();
                        // Only when no super charges are left does the panel go on to switch to
                        // tab 3 after half a second.
                        if (owner.mainloopScript.superCharges <= 0)
                        {
                            return Yield(2, new UnityEngine.WaitForSeconds(0.5f));
                        }
                        break;
                }
                // Marks the enumerator finished and returns false, so the coroutine stops without
                // yielding a value.
                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// Holds the call's arguments; each GetEnumerator copies them into a new enumerator, so several
    /// enumerations run independently.
    /// </summary>
    [Serializable]
    internal sealed class DisplayWaveStringGenerator : GenericGenerator<object>
    {
        internal string waveString;
        internal float stringDisplayTime;
        internal string excel;
        internal bool canCancel;
        internal bool displayUntilCancel;
        internal fc_ui owner;

        public DisplayWaveStringGenerator(string waveString, float stringDisplayTime, string excel, bool canCancel, bool displayUntilCancel, fc_ui owner)
        {
            this.waveString = waveString;
            this.stringDisplayTime = stringDisplayTime;
            this.excel = excel;
            this.canCancel = canCancel;
            this.displayUntilCancel = displayUntilCancel;
            this.owner = owner;
        }

        public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
        {
            return new DisplayWaveStringEnumerator(waveString, stringDisplayTime, excel, canCancel, displayUntilCancel, owner);
        }

        [Serializable]
        internal sealed class DisplayWaveStringEnumerator : GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
        {
            /// <summary>
            /// These values are kept as fields so they survive between MoveNext calls; startTime is
            /// the reference WaitOver measures against.
            /// </summary>
            internal UIButton exclButton;
            internal string exclColor;
            internal float startTime;
            internal int textOffsetWithExcl;
            internal UnityEngine.Vector3 textPositionWithExcl;
            internal int textOffset;
            internal UnityEngine.Vector3 textPosition;
            internal string waveString;
            internal float stringDisplayTime;
            internal string excel;
            internal bool canCancel;
            internal bool displayUntilCancel;
            internal fc_ui owner;

            public DisplayWaveStringEnumerator(string waveString, float stringDisplayTime, string excel, bool canCancel, bool displayUntilCancel, fc_ui owner)
            {
                this.waveString = waveString;
                this.stringDisplayTime = stringDisplayTime;
                this.excel = excel;
                this.canCancel = canCancel;
                this.displayUntilCancel = displayUntilCancel;
                this.owner = owner;
            }

            /// <summary>
            /// The first call shows the text and records startTime. In hold mode it raises the
            /// owner's hold flags and re-checks once per frame in state 2. In timed mode it
            /// re-checks WaitOver once per frame in state 3. Both paths end in HideWaveString.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        // Hold mode ignores stringDisplayTime and waits only for the owner's
                        // displayUntilCancelOn to be cleared.
                        if (owner.displayUntilCancelOn)
                        {
                            return YieldDefault(2);
                        }
                        break;
                    case 3:
                        if (!WaitOver())
                        {
                            return YieldDefault(3);
                        }
                        break;
                    default:
                        ShowWaveString();
                        @global.DebugLog(RuntimeServices.op_Addition("waiting for timeout ", (object)stringDisplayTime), (int)debugLog.HUD);
                        // timeSinceLevelLoad restarts with each level load, so startTime is only
                        // meaningful within the current level.
                        startTime = Time.timeSinceLevelLoad;
                        if (displayUntilCancel)
                        {
                            owner.displayUntilCancelOn = true;
                            owner.displayUntilCancelActive = true;
                            return YieldDefault(2);
                        }
                        // Clearing waveStringActive on the owner makes WaitOver true and ends a
                        // timed display early.
                        owner.waveStringActive = true;
                        // If WaitOver already holds, for example with a display time of zero or
                        // less, the text is shown and hidden within this same call.
                        if (!WaitOver())
                        {
                            return YieldDefault(3);
                        }
                        break;
                }
                HideWaveString();
                YieldDefault(1);
                return false;
            }

            /// <summary>
            /// True once the display time has passed or the owner has cleared waveStringActive.
            /// With startTime 10 and stringDisplayTime 3 it becomes true at 13 seconds.
            /// </summary>
            private bool WaitOver()
            {
                return Time.timeSinceLevelLoad >= startTime + stringDisplayTime || !owner.waveStringActive;
            }

            /// <summary>
            /// Turns every renderer off, then sets the text and position, then turns on only the
            /// parts this call needs, so nothing from an earlier message stays visible.
            /// </summary>
            private void ShowWaveString()
            {
                @global.DebugLog("kickoff display wave string", (int)debugLog.HUD);
                owner.mainloopScript.PlayUISound(uiSound.MENU_POPUP);
                owner.waveStringRootGameObject.SetActiveRecursively(true);
                owner.waveStringGameObject.renderer.enabled = false;
                owner.waveStringBGCenterGameObject.renderer.enabled = false;
                owner.waveStringXGameObject.renderer.enabled = false;
                owner.waveStringExclGameObject.renderer.enabled = false;
                owner.waveStringScript.Text = waveString;
                // A non-empty excel moves the text to x = 50, leaving room for the exclamation
                // icon; otherwise x is 0. Only x changes, and y and z keep their current values.
                if (!string.IsNullOrEmpty(excel))
                {
                    textOffsetWithExcl = 50;
                    textPositionWithExcl = owner.waveStringGameObject.transform.localPosition;
                    textPositionWithExcl.x = textOffsetWithExcl;
                    owner.waveStringGameObject.transform.localPosition = textPositionWithExcl;
                }
                else
                {
                    textOffset = 0;
                    textPosition = owner.waveStringGameObject.transform.localPosition;
                    textPosition.x = textOffset;
                    owner.waveStringGameObject.transform.localPosition = textPosition;
                }
                owner.waveStringGameObject.renderer.enabled = true;
                owner.waveStringBGCenterGameObject.renderer.enabled = true;
                if (canCancel)
                {
                    owner.waveStringXGameObject.renderer.enabled = true;
                }
                if (!string.IsNullOrEmpty(excel))
                {
                    owner.waveStringExclGameObject.renderer.enabled = true;
                    exclButton = owner.waveStringExclGameObject.GetComponent(typeof (UIButton)) as UIButton;
                    exclColor = excel;
                    // Only "gold", "red" and "blue" set a colour; any other non-empty value shows
                    // the icon with its current colour.
                    if (exclColor == "gold")
                    {
                        exclButton.SetColor(new Color(1f, 0.83f, 0f));
                    }
                    else if (exclColor == "red")
                    {
                        exclButton.SetColor(new Color(1f, 0.25f, 0.25f));
                    }
                    else if (exclColor == "blue")
                    {
                        exclButton.SetColor(new Color(0.25f, 0.25f, 1f));
                    }
                }
            }

            /// <summary>
            /// Hold mode clears displayUntilCancelActive. The visuals are torn down only while
            /// displayUntilCancelOn is false, so a timed message that ends while a held one is up
            /// leaves the display in place.
            /// </summary>
            private void HideWaveString()
            {
                if (displayUntilCancel)
                {
                    owner.displayUntilCancelActive = false;
                }
                if (!owner.displayUntilCancelOn)
                {
                    owner.waveStringActive = false;
                    owner.waveStringScript.Text = string.Empty;
                    owner.waveStringGameObject.renderer.enabled = false;
                    owner.waveStringBGCenterGameObject.renderer.enabled = false;
                    // The X and exclamation renderers are turned off only under the same
                    // conditions that turned them on in ShowWaveString.
                    if (canCancel)
                    {
                        owner.waveStringXGameObject.renderer.enabled = false;
                    }
                    if (!string.IsNullOrEmpty(excel))
                    {
                        owner.waveStringExclGameObject.renderer.enabled = false;
                    }
                    // Deactivating the root also hides any child that the checks above did not
                    // turn off.
                    owner.waveStringRootGameObject.SetActiveRecursively(false);
                }
            }
        }
    }
}
