using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;

public partial class fc_ui : MonoBehaviour
{
    internal sealed partial class jn : GenericGenerator<WaitForEndOfFrame>
    {
        internal sealed partial class jo : GenericGeneratorEnumerator<WaitForEndOfFrame>, IEnumerator
        {
            public override bool MoveNext()
            {
                int tab;
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        tab = 1;
                        break;
                    case 3:
                        tab = 2;
                        break;
                    case 4:
                        tab = 3;
                        break;
                    case 5:
                        tab = 4;
                        break;
                    default:
                        anl.StoreItemDescription_Off();
                        anl.StoreItemCharacterGO_Off();
                        anl.StoreItemAmmoGO_Off();
                        anl.StoreItemSuperGO_Off();
                        anl.StoreItemQuantityDescription_Off();
                        anl.StoreGoldGO_Off();
                        anl.CancelWaveString();
                        anl.CancelEquip();
                        tab = anl.activeTab;
                        if (tab == 1 && !anl.scrollListActive01)
                        {
                            anl.scrollListActive01 = true;
                            anl.scrollList01.gameObject.SetActiveRecursively(true);
                            return Yield(2, new WaitForEndOfFrame());
                        }
                        if (tab == 2 && !anl.scrollListActive02)
                        {
                            anl.scrollListActive02 = true;
                            anl.scrollList02.gameObject.SetActiveRecursively(true);
                            return Yield(3, new WaitForEndOfFrame());
                        }
                        if (tab == 3 && !anl.scrollListActive03)
                        {
                            anl.scrollListActive03 = true;
                            anl.scrollList03.gameObject.SetActiveRecursively(true);
                            return Yield(4, new WaitForEndOfFrame());
                        }
                        if (tab == 4 && !anl.scrollListActive04)
                        {
                            anl.scrollListActive04 = true;
                            anl.scrollList04.gameObject.SetActiveRecursively(true);
                            return Yield(5, new WaitForEndOfFrame());
                        }
                        break;
                }
                if (tab == 1)
                {
                    anl.scrollList01.gameObject.SetActiveRecursively(true);
                    anl.scrollList02.gameObject.SetActiveRecursively(false);
                    anl.scrollList03.gameObject.SetActiveRecursively(false);
                    anl.scrollList04.gameObject.SetActiveRecursively(false);
                    anl.highlightC1Slots.SetActiveRecursively(true);
                    anl.highlightC2Slots.SetActiveRecursively(false);
                    ame = 5;
                    amf = anl.button01GO.transform.localPosition;
                    amf.z = ame;
                    anl.button01GO.transform.localPosition = amf;
                    amg = 70;
                    amh = anl.button02GO.transform.localPosition;
                    amh.z = amg;
                    anl.button02GO.transform.localPosition = amh;
                    ami = 70;
                    amj = anl.button03GO.transform.localPosition;
                    amj.z = ami;
                    anl.button03GO.transform.localPosition = amj;
                    amk = 70;
                    aml = anl.button04GO.transform.localPosition;
                    aml.z = amk;
                    anl.button04GO.transform.localPosition = aml;
                    anl.button01UIButtonScript.Color = new Color(1, 1, 1, 1);
                    anl.button01SpriteTextScript.Color = new Color(1, 1, 1, 1);
                    anl.button02UIButtonScript.Color = new Color(0.75f, 0.75f, 0.75f, 1);
                    anl.button02SpriteTextScript.Color = new Color(0.75f, 0.75f, 0.75f, 1);
                    anl.button03UIButtonScript.Color = new Color(0.75f, 0.75f, 0.75f, 1);
                    anl.button03SpriteTextScript.Color = new Color(0.75f, 0.75f, 0.75f, 1);
                    anl.button04UIButtonScript.Color = new Color(0.75f, 0.75f, 0.75f, 1);
                    anl.button04SpriteTextScript.Color = new Color(0.75f, 0.75f, 0.75f, 1);
                }
                else if (tab == 2)
                {
                    anl.scrollList01.gameObject.SetActiveRecursively(false);
                    anl.scrollList02.gameObject.SetActiveRecursively(true);
                    anl.scrollList03.gameObject.SetActiveRecursively(false);
                    anl.scrollList04.gameObject.SetActiveRecursively(false);
                    anl.highlightC1Slots.SetActiveRecursively(false);
                    anl.highlightC2Slots.SetActiveRecursively(true);
                    amm = 70;
                    amn = anl.button01GO.transform.localPosition;
                    amn.z = amm;
                    anl.button01GO.transform.localPosition = amn;
                    amo = 5;
                    amp = anl.button02GO.transform.localPosition;
                    amp.z = amo;
                    anl.button02GO.transform.localPosition = amp;
                    amq = 70;
                    amr = anl.button03GO.transform.localPosition;
                    amr.z = amq;
                    anl.button03GO.transform.localPosition = amr;
                    ams = 70;
                    amt = anl.button04GO.transform.localPosition;
                    amt.z = ams;
                    anl.button04GO.transform.localPosition = amt;
                    anl.button01UIButtonScript.Color = new Color(0.75f, 0.75f, 0.75f, 1);
                    anl.button01SpriteTextScript.Color = new Color(0.75f, 0.75f, 0.75f, 1);
                    anl.button02UIButtonScript.Color = new Color(1, 1, 1, 1);
                    anl.button02SpriteTextScript.Color = new Color(1, 1, 1, 1);
                    anl.button03UIButtonScript.Color = new Color(0.75f, 0.75f, 0.75f, 1);
                    anl.button03SpriteTextScript.Color = new Color(0.75f, 0.75f, 0.75f, 1);
                    anl.button04UIButtonScript.Color = new Color(0.75f, 0.75f, 0.75f, 1);
                    anl.button04SpriteTextScript.Color = new Color(0.75f, 0.75f, 0.75f, 1);
                }
                else if (tab == 3)
                {
                    anl.scrollList01.gameObject.SetActiveRecursively(false);
                    anl.scrollList02.gameObject.SetActiveRecursively(false);
                    anl.scrollList03.gameObject.SetActiveRecursively(true);
                    anl.scrollList04.gameObject.SetActiveRecursively(false);
                    anl.highlightC1Slots.SetActiveRecursively(false);
                    anl.highlightC2Slots.SetActiveRecursively(false);
                    amu = 70;
                    amv = anl.button01GO.transform.localPosition;
                    amv.z = amu;
                    anl.button01GO.transform.localPosition = amv;
                    amw = 70;
                    amx = anl.button02GO.transform.localPosition;
                    amx.z = amw;
                    anl.button02GO.transform.localPosition = amx;
                    amy = 5;
                    amz = anl.button03GO.transform.localPosition;
                    amz.z = amy;
                    anl.button03GO.transform.localPosition = amz;
                    ana = 70;
                    anb = anl.button04GO.transform.localPosition;
                    anb.z = ana;
                    anl.button04GO.transform.localPosition = anb;
                    anl.button01UIButtonScript.Color = new Color(0.75f, 0.75f, 0.75f, 1);
                    anl.button01SpriteTextScript.Color = new Color(0.75f, 0.75f, 0.75f, 1);
                    anl.button02UIButtonScript.Color = new Color(0.75f, 0.75f, 0.75f, 1);
                    anl.button02SpriteTextScript.Color = new Color(0.75f, 0.75f, 0.75f, 1);
                    anl.button03UIButtonScript.Color = new Color(1, 1, 1, 1);
                    anl.button03SpriteTextScript.Color = new Color(1, 1, 1, 1);
                    anl.button04UIButtonScript.Color = new Color(0.75f, 0.75f, 0.75f, 1);
                    anl.button04SpriteTextScript.Color = new Color(0.75f, 0.75f, 0.75f, 1);
                }
                else if (tab == 4)
                {
                    anl.scrollList01.gameObject.SetActiveRecursively(false);
                    anl.scrollList02.gameObject.SetActiveRecursively(false);
                    anl.scrollList03.gameObject.SetActiveRecursively(false);
                    anl.scrollList04.gameObject.SetActiveRecursively(true);
                    anl.highlightC1Slots.SetActiveRecursively(false);
                    anl.highlightC2Slots.SetActiveRecursively(false);
                    anc = 70;
                    ane = anl.button01GO.transform.localPosition;
                    ane.z = anc;
                    anl.button01GO.transform.localPosition = ane;
                    anf = 70;
                    ang = anl.button02GO.transform.localPosition;
                    ang.z = anf;
                    anl.button02GO.transform.localPosition = ang;
                    anh = 70;
                    ani = anl.button03GO.transform.localPosition;
                    ani.z = anh;
                    anl.button03GO.transform.localPosition = ani;
                    anj = 5;
                    ank = anl.button04GO.transform.localPosition;
                    ank.z = anj;
                    anl.button04GO.transform.localPosition = ank;
                    anl.button01UIButtonScript.Color = new Color(0.75f, 0.75f, 0.75f, 1);
                    anl.button01SpriteTextScript.Color = new Color(0.75f, 0.75f, 0.75f, 1);
                    anl.button02UIButtonScript.Color = new Color(0.75f, 0.75f, 0.75f, 1);
                    anl.button02SpriteTextScript.Color = new Color(0.75f, 0.75f, 0.75f, 1);
                    anl.button03UIButtonScript.Color = new Color(0.75f, 0.75f, 0.75f, 1);
                    anl.button03SpriteTextScript.Color = new Color(0.75f, 0.75f, 0.75f, 1);
                    anl.button04UIButtonScript.Color = new Color(1, 1, 1, 1);
                    anl.button04SpriteTextScript.Color = new Color(1, 1, 1, 1);
                }
                anl.highlightbuttonGO.active = false;
                anl.ArrowsScrollListInit();
                anl.ArrowsShowHide();
                YieldDefault(1);
                return false;
            }
        }
    }

    [Serializable]
    internal sealed class jp : GenericGenerator<object>
    {
        internal fc_ui owner;
        public jp(fc_ui self_)
        {
            owner = self_;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new jq(owner);
        }

        [Serializable]
        internal sealed class jq : GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal fc_ui owner;

            public jq(fc_ui self_)
            {
                owner = self_;
            }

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
                owner.purchaseFlowMessageCompleted = false;
                owner.UIManagerGO.active = false;
                return YieldDefault(2);
            }
        }
    }

    [Serializable]
    internal sealed class jr : GenericGenerator<object>
    {
        internal int goldAmountPurchased;
        internal fc_ui owner;
        public jr(int goldAmountPurchased, fc_ui self_)
        {
            this.goldAmountPurchased = goldAmountPurchased;
            owner = self_;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new js(goldAmountPurchased, owner);
        }

        [Serializable]
        internal sealed class js : GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal string goldAmountText;
            internal Dictionary<string, string> eventParams;
            internal float now;
            internal int purchaseSeconds;
            internal locationProgression progression;
            internal Dictionary<string, string> globalParams;
            internal int goldAmountPurchased;
            internal fc_ui owner;
            public js(int goldAmountPurchased, fc_ui self_)
            {
                this.goldAmountPurchased = goldAmountPurchased;
                owner = self_;
            }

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
                purchaseSeconds = Mathf.RoundToInt(now - owner.considerPurchaseTimeStart);
                eventParams.Add("Amount Purchased", goldAmountText);
                eventParams.Add("Purchase Time", owner.Flurry_GetTimeGroup_Purchase(purchaseSeconds));
                eventParams.Add("Total Gold Purchased", PlayerPrefs.GetInt("alltime_gold_purchased").ToString());
                eventParams.Add("Total Gold Earned", PlayerPrefs.GetInt("alltime_gold_earned").ToString());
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
                FlurryAndroid.logEvent("BuyGold_" + goldAmountText, eventParams, false);
                globalParams = new Dictionary<string, string>();
                globalParams.Add("GoldAmount", goldAmountText);
                FlurryAndroid.logEvent("BuyGoldGlobal", globalParams, false);
                return YieldDefault(2);
            }
        }
    }

    [Serializable]
    internal sealed class jt : GenericGenerator<object>
    {
        internal fc_ui owner;
        public jt(fc_ui self_)
        {
            owner = self_;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new ju(owner);
        }

        [Serializable]
        internal sealed class ju : GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal fc_ui owner;

            public ju(fc_ui self_)
            {
                owner = self_;
            }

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
                owner.DisplayWaveString("Purchase Confirmed", 3f, string.Empty, false);
                YieldDefault(1);
                return false;
            }
        }
    }

    [Serializable]
    internal sealed class jv : GenericGenerator<object>
    {
        internal fc_ui owner;
        public jv(fc_ui self_)
        {
            owner = self_;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new jw(owner);
        }

        [Serializable]
        internal sealed class jw : GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal fc_ui owner;

            public jw(fc_ui self_)
            {
                owner = self_;
            }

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
                owner.DisplayWaveString("Purchase Canceled", 3f, string.Empty, false);
                YieldDefault(1);
                return false;
            }
        }
    }

    [Serializable]
    internal sealed class jx : GenericGenerator<object>
    {
        internal fc_ui owner;
        public jx(fc_ui self_)
        {
            owner = self_;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new jy(owner);
        }

        [Serializable]
        internal sealed class jy : GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal fc_ui owner;

            public jy(fc_ui self_)
            {
                owner = self_;
            }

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
                owner.DisplayWaveString("Purchase Failed", 3f, string.Empty, false);
                YieldDefault(1);
                return false;
            }
        }
    }

    [Serializable]
    internal sealed class jz : GenericGenerator<YieldInstruction>
    {
        internal fc_ui owner;
        public jz(fc_ui self_)
        {
            owner = self_;
        }

        public override IEnumerator<YieldInstruction> GetEnumerator()
        {
            return new ka(owner);
        }

        [Serializable]
        internal sealed class ka : GenericGeneratorEnumerator<YieldInstruction>, IEnumerator
        {
            internal fc_ui owner;

            public ka(fc_ui self_)
            {
                owner = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        return Yield(3, new WaitForSeconds(5f));
                    case 3:
                        owner.oneshotBaseGO.animation["ui_powerup_introAnimation"].time = owner.oneshotBaseGO.animation["ui_powerup_introAnimation"].length;
                        owner.oneshotBaseGO.animation["ui_powerup_introAnimation"].speed = -1f;
                        owner.oneshotBaseGO.animation.wrapMode = WrapMode.Once;
                        owner.oneshotBaseGO.animation.Play();
                        return Yield(4, owner.StartCoroutine_Auto(owner.WaitForAnimation(owner.oneshotBaseGO, "ui_powerup_introAnimation")));
                    case 4:
                        owner.OneShotPanels_Off();
                        YieldDefault(1);
                        return false;
                }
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
                owner.oneshotExtra.SetActiveRecursively(false);
                owner.oneshotBaseGO.animation["ui_powerup_introAnimation"].speed = 1f;
                owner.oneshotBaseGO.animation.wrapMode = WrapMode.Once;
                owner.oneshotBaseGO.animation.Play();
                return Yield(2, owner.StartCoroutine_Auto(owner.WaitForAnimation(owner.oneshotBaseGO, "ui_powerup_introAnimation")));
            }
        }
    }

    [Serializable]
    internal sealed class kd : GenericGenerator<Coroutine>
    {
        internal GameObject slotObj;
        internal fc_ui_icon_prefab storeWeaponScript;
        internal int weaponListSlot;
        public kd(GameObject slotObj, fc_ui_icon_prefab storeWeaponScript, int weaponListSlot)
        {
            this.slotObj = slotObj;
            this.storeWeaponScript = storeWeaponScript;
            this.weaponListSlot = weaponListSlot;
        }

        public override IEnumerator<Coroutine> GetEnumerator()
        {
            return new ke(slotObj, storeWeaponScript, weaponListSlot);
        }

        [Serializable]
        internal sealed class ke : GenericGeneratorEnumerator<Coroutine>, IEnumerator
        {
            internal fc_ui_drop_target dropTarget;
            internal GameObject slotObj;
            internal fc_ui_icon_prefab storeWeaponScript;
            internal int weaponListSlot;
            public ke(GameObject slotObj, fc_ui_icon_prefab storeWeaponScript, int weaponListSlot)
            {
                this.slotObj = slotObj;
                this.storeWeaponScript = storeWeaponScript;
                this.weaponListSlot = weaponListSlot;
            }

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
                dropTarget = slotObj.GetComponent(typeof(fc_ui_drop_target)) as fc_ui_drop_target;
                return Yield(2, dropTarget.StartCoroutine_Auto(dropTarget.AddWeaponToSlot(storeWeaponScript, weaponListSlot)));
            }
        }
    }

    [Serializable]
    internal sealed partial class kf : GenericGenerator<Coroutine>
    {
        internal fc_ui aor;
        public kf(fc_ui self_)
        {
            aor = self_;
        }

        public override IEnumerator<Coroutine> GetEnumerator()
        {
            return new kg(aor);
        }

        [Serializable]
        internal sealed partial class kg : GenericGeneratorEnumerator<Coroutine>, IEnumerator
        {
            internal int aos;
            internal int aot;
            internal fc_ui aou;

            public kg(fc_ui self_)
            {
                aou = self_;
            }
        }
    }
}
