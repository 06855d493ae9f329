using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

public partial class fc_ui : MonoBehaviour
{
    public virtual void LateUpdate()
    {
        int num = activeTab;
        if (num == 1)
        {
            if (scrollList01.IsScrolling())
            {
                return;
            }
            if (!RuntimeServices.EqualityOperator(scrollList01.SnappedItem, snappedListItem01))
            {
                snappedListItem01 = (UIListItem)scrollList01.SnappedItem;
                if ((((UnityEngine.Object)snappedListItem01)))
                {
                    activeScrollList01Item = snappedListItem01.Index;
                    if (activeScrollList01Item == 0)
                    {
                        activeScrollList01Item = 1;
                    }
                    else if (activeScrollList01Item > scrollList01.Count - 2)
                    {
                        activeScrollList01Item = scrollList01.Count - 2;
                    }
                    PlayerPrefs.SetInt("storeMenuScrolllist01Position", activeScrollList01Item);
                    ArrowsShowHide();
                }
            }
        }
        else if (num == 2)
        {
            if (scrollList02.IsScrolling())
            {
                return;
            }
            if (!RuntimeServices.EqualityOperator(scrollList02.SnappedItem, snappedListItem02))
            {
                snappedListItem02 = (UIListItem)scrollList02.SnappedItem;
                if ((((UnityEngine.Object)snappedListItem02)))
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
        else if (num == 3)
        {
            if (scrollList03.IsScrolling())
            {
                return;
            }
            if (!RuntimeServices.EqualityOperator(scrollList03.SnappedItem, snappedListItem03))
            {
                snappedListItem03 = (UIListItem)scrollList03.SnappedItem;
                if ((((UnityEngine.Object)snappedListItem03)))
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
        else if (num == 4)
        {
            if (scrollList04.IsScrolling())
            {
                return;
            }
            if (!RuntimeServices.EqualityOperator(scrollList04.SnappedItem, snappedListItem04))
            {
                snappedListItem04 = (UIListItem)scrollList04.SnappedItem;
                if ((((UnityEngine.Object)snappedListItem04)))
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

    [Serializable]
    internal sealed class jj : GenericGenerator<UnityEngine.YieldInstruction>
    {
        internal fc_ui self;

        public jj(fc_ui self_)
        {
            self = self_;
        }

        public override System.Collections.Generic.IEnumerator<UnityEngine.YieldInstruction> GetEnumerator()
        {
            return new jk(self);
        }

        [Serializable]
        internal sealed class jk : GenericGeneratorEnumerator<UnityEngine.YieldInstruction>, System.Collections.IEnumerator
        {
            internal fc_ui self;

            public jk(fc_ui self_)
            {
                self = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        self.activeTab = 3;
                        self.StartCoroutine_Auto(self.UpdateListView());
                        return Yield(3, new UnityEngine.WaitForEndOfFrame());
                    case 3:
                        self.SwitchToSelectedIcon(self.scrollList03.GetItem(0), 3);
                        self.StartCoroutine_Auto(self.SuperUI_Update(inGameWeaponSlotSuperEnum.FLASHOUT));
                        break;
                    default:
                        self.GreeWidgetScreenPlacement();
                        self.mainloopScript.PlayUISound(uiSound.MENU_POPUP);
                        @global.SetAllPrefs("new_store", 0);
                        self.cancelBuildPanelEffects = false;
                        self.InGameWeaponSlots_Off();
                        self.StageOverScreen_Off();
                        self.inGameWeaponSlotP201Ammo.gameObject.active = true;
                        self.inGameWeaponSlotP202Ammo.gameObject.active = true;
                        self.storeBackgrond.SetActiveRecursively(true);
                        if (UnityEngine.Screen.width < 550)
                        {
                            self.storeBackgrondExitButton.transform.localScale = new UnityEngine.Vector3(0.9f, 0.9f, 0.9f);
                            self.storeBackgrondPurchaseGold.transform.localScale = new UnityEngine.Vector3(0.9f, 0.9f, 0.9f);
                            self.storeBackgrondShowGold.transform.localScale = new UnityEngine.Vector3(0.9f, 0.9f, 0.9f);
                        }
                        else
                        {
                            self.storeBackgrondExitButton.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
                            self.storeBackgrondPurchaseGold.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
                            self.storeBackgrondShowGold.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
                        }
                        self.weaponDropP1GO.SetActiveRecursively(true);
                        self.weaponDropP2GO.SetActiveRecursively(true);
                        self.BuildPanel_UpdateGold();
                        self.InGameMenuButton_Off();
                        self.ListButtons_On();
                        self.PlayButtonOn_On(false);
                        self.mainloopScript.superAvailable = true;
                        self.SuperUI_On();
                        if (self.mainloopScript.superCharges <= 0)
                        {
                            return Yield(2, new UnityEngine.WaitForSeconds(0.5f));
                        }
                        break;
                }
                YieldDefault(1);
                return false;
            }
        }
    }

    [Serializable]
    internal sealed class jh : GenericGenerator<object>
    {
        internal string waveString;
        internal float stringDisplayTime;
        internal string excel;
        internal bool canCancel;
        internal bool displayUntilCancel;
        internal fc_ui self;

        public jh(string waveString, float stringDisplayTime, string excel, bool canCancel, bool displayUntilCancel, fc_ui self_)
        {
            this.waveString = waveString;
            this.stringDisplayTime = stringDisplayTime;
            this.excel = excel;
            this.canCancel = canCancel;
            this.displayUntilCancel = displayUntilCancel;
            self = self_;
        }

        public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
        {
            return new ji(waveString, stringDisplayTime, excel, canCancel, displayUntilCancel, self);
        }

        [Serializable]
        internal sealed class ji : GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
        {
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
            internal fc_ui self;

            public ji(string waveString, float stringDisplayTime, string excel, bool canCancel, bool displayUntilCancel, fc_ui self_)
            {
                this.waveString = waveString;
                this.stringDisplayTime = stringDisplayTime;
                this.excel = excel;
                this.canCancel = canCancel;
                this.displayUntilCancel = displayUntilCancel;
                self = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        if (self.displayUntilCancelOn)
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
                        @global.DebugLog(RuntimeServices.op_Addition("waiting for timeout ", (object)stringDisplayTime), 4);
                        startTime = Time.timeSinceLevelLoad;
                        if (displayUntilCancel)
                        {
                            self.displayUntilCancelOn = true;
                            self.displayUntilCancelActive = true;
                            return YieldDefault(2);
                        }
                        self.waveStringActive = true;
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

            private bool WaitOver()
            {
                return Time.timeSinceLevelLoad >= startTime + stringDisplayTime || !self.waveStringActive;
            }

            private void ShowWaveString()
            {
                @global.DebugLog("kickoff display wave string", 4);
                self.mainloopScript.PlayUISound(uiSound.MENU_POPUP);
                self.waveStringRootGameObject.SetActiveRecursively(true);
                self.waveStringGameObject.renderer.enabled = false;
                self.waveStringBGCenterGameObject.renderer.enabled = false;
                self.waveStringXGameObject.renderer.enabled = false;
                self.waveStringExclGameObject.renderer.enabled = false;
                self.waveStringScript.Text = waveString;
                if (!string.IsNullOrEmpty(excel))
                {
                    textOffsetWithExcl = 50;
                    textPositionWithExcl = self.waveStringGameObject.transform.localPosition;
                    textPositionWithExcl.x = textOffsetWithExcl;
                    self.waveStringGameObject.transform.localPosition = textPositionWithExcl;
                }
                else
                {
                    textOffset = 0;
                    textPosition = self.waveStringGameObject.transform.localPosition;
                    textPosition.x = textOffset;
                    self.waveStringGameObject.transform.localPosition = textPosition;
                }
                self.waveStringGameObject.renderer.enabled = true;
                self.waveStringBGCenterGameObject.renderer.enabled = true;
                if (canCancel)
                {
                    self.waveStringXGameObject.renderer.enabled = true;
                }
                if (!string.IsNullOrEmpty(excel))
                {
                    self.waveStringExclGameObject.renderer.enabled = true;
                    exclButton = self.waveStringExclGameObject.GetComponent(typeof (UIButton)) as UIButton;
                    exclColor = excel;
                    if (exclColor == "gold")
                    {
                        exclButton.SetColor(new Color(1f, 0.8300000f, 0f));
                    }
                    else if (exclColor == "red")
                    {
                        exclButton.SetColor(new Color(1f, 0.2500000f, 0.2500000f));
                    }
                    else if (exclColor == "blue")
                    {
                        exclButton.SetColor(new Color(0.2500000f, 0.2500000f, 1f));
                    }
                }
            }

            private void HideWaveString()
            {
                if (displayUntilCancel)
                {
                    self.displayUntilCancelActive = false;
                }
                if (!self.displayUntilCancelOn)
                {
                    self.waveStringActive = false;
                    self.waveStringScript.Text = string.Empty;
                    self.waveStringGameObject.renderer.enabled = false;
                    self.waveStringBGCenterGameObject.renderer.enabled = false;
                    if (canCancel)
                    {
                        self.waveStringXGameObject.renderer.enabled = false;
                    }
                    if (!string.IsNullOrEmpty(excel))
                    {
                        self.waveStringExclGameObject.renderer.enabled = false;
                    }
                    self.waveStringRootGameObject.SetActiveRecursively(false);
                }
            }
        }
    }
}
