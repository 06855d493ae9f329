/*
 * Fills and shows the store's side panels for a selected item: a description panel whose stat
 * icons compare current and upgraded values, a text-only panel, an ammo purchase panel and a
 * character skin panel, plus the handler that buys or equips a skin for player one. Opening a
 * panel records the chosen item in shared fields (selectedStoreItem_source, selectedStoreItem_cost
 * and the ammo counts and costs) that later button handlers such as StoreItemCharacterEquipP1
 * read. StoreItemDescription_On parks every stat icon offscreen, then calls
 * StoreItemDescriptionSetIcon eight times: once per slot for current values and once per slot for
 * upgraded ones. Each panel is scaled to 0.9 when the screen is narrower than 550 pixels.
 */
using UnityEngine;
using Boo.Lang.Runtime;

public partial class fc_ui : MonoBehaviour
{
	/// <summary>
	/// Moves the icon GameObject for one stat type onto the given slot marker and writes its label;
	/// intUpgrade picks between the current-value icon set and the "Up" icon set. Each type owns
	/// one GameObject per set, so if two slots use the same type the later call moves it away from
	/// the earlier slot. Numeric stats (AOE, ATTACK, FREEZE, HEALTH, RELOADSPEED) show the number,
	/// and tier stats (ATTACKMULTI, FEAR, KNOCKBACK, SLOW) show plus signs. In the upgrade set an
	/// arrow appears only when the upgraded value is strictly greater than the current one.
	/// </summary>
	public virtual void StoreItemDescriptionSetIcon(iconType intType, float intIconText, float intIconUpText, UnityEngine.GameObject intPosition, bool intUpgrade)
	{
		// && binds tighter than ||, so the slot is skipped in three cases: the current value is -1
		// and the upgrade value is at most 0, the upgrade value is -1, or the type is ICON_NONE. A
		// skipped icon keeps its previous position, which StoreItemDescription_On has just set to
		// the offscreen marker.
		if (intIconText == -1 && intIconUpText <= 0 || intIconUpText == -1 || intType == iconType.ICON_NONE)
		{
			return;
		}

		// The type picks which pair of icon GameObjects and labels is touched; a type with no case
		// here does nothing.
		switch (intType)
		{
			// Numeric pattern, repeated for the other numeric stats below: place the icon, print
			// the value, and for the upgrade set, show or hide the arrow and position it by label
			// length.
			case iconType.ICON_AOE:
				if (!intUpgrade)
				{
					storeItemDescIconAoeGO.transform.position = intPosition.transform.position;
					// A whole number such as 5.0 prints as "5"; anything with a fraction is
					// printed with one decimal through "F1", so 3.14 prints as "3.1".
					if (intIconText % 1 == 0)
					{
						storeItemDescIconAoeText.Text = intIconText.ToString();
					}
					else
					{
						storeItemDescIconAoeText.Text = intIconText.ToString("F1");
					}
				}
				else
				{
					storeItemDescIconUpAoeGO.transform.position = intPosition.transform.position;
					if (intIconUpText % 1 == 0)
					{
						storeItemDescIconUpAoeText.Text = intIconUpText.ToString();
					}
					else
					{
						storeItemDescIconUpAoeText.Text = intIconUpText.ToString("F1");
					}

					// Written as a negated <=, so the arrow shows only when the upgrade value is
					// strictly larger; for example, 3 going to 3 hides it.
					if (!(intIconUpText <= intIconText))
					{
						storeItemDescIconUpAoeArrowGO.renderer.enabled = true;
						// The arrow's local x follows the label's character count so it sits just
						// past the text: 1 character goes to 49, 2 to 63 and 3 to 79. Longer
						// labels such as "12.5" match no case and leave the arrow where it was.
						// Only x changes; y and z are copied from the current local position.
						switch (storeItemDescIconUpAoeText.Text.Length)
						{
							case 1:
								storeItemDescIconUpAoeArrowGO.transform.localPosition = new Vector3(49, storeItemDescIconUpAoeArrowGO.transform.localPosition.y, storeItemDescIconUpAoeArrowGO.transform.localPosition.z);
								break;

							case 2:
								storeItemDescIconUpAoeArrowGO.transform.localPosition = new Vector3(63, storeItemDescIconUpAoeArrowGO.transform.localPosition.y, storeItemDescIconUpAoeArrowGO.transform.localPosition.z);
								break;

							case 3:
								storeItemDescIconUpAoeArrowGO.transform.localPosition = new Vector3(79, storeItemDescIconUpAoeArrowGO.transform.localPosition.y, storeItemDescIconUpAoeArrowGO.transform.localPosition.z);
								break;
						}
					}
					else
					{
						storeItemDescIconUpAoeArrowGO.renderer.enabled = false;
					}
				}
				break;

			// Same layout as the AOE case, using the attack icons and labels.
			case iconType.ICON_ATTACK:
				if (!intUpgrade)
				{
					storeItemDescIconAttackGO.transform.position = intPosition.transform.position;
					if (intIconText % 1 == 0)
					{
						storeItemDescIconAttackText.Text = intIconText.ToString();
					}
					else
					{
						storeItemDescIconAttackText.Text = intIconText.ToString("F1");
					}
				}
				else
				{
					storeItemDescIconUpAttackGO.transform.position = intPosition.transform.position;
					if (intIconUpText % 1 == 0)
					{
						storeItemDescIconUpAttackText.Text = intIconUpText.ToString();
					}
					else
					{
						storeItemDescIconUpAttackText.Text = intIconUpText.ToString("F1");
					}

					if (!(intIconUpText <= intIconText))
					{
						storeItemDescIconUpAttackArrowGO.renderer.enabled = true;
						switch (storeItemDescIconUpAttackText.Text.Length)
						{
							case 1:
								storeItemDescIconUpAttackArrowGO.transform.localPosition = new Vector3(49, storeItemDescIconUpAttackArrowGO.transform.localPosition.y, storeItemDescIconUpAttackArrowGO.transform.localPosition.z);
								break;

							case 2:
								storeItemDescIconUpAttackArrowGO.transform.localPosition = new Vector3(63, storeItemDescIconUpAttackArrowGO.transform.localPosition.y, storeItemDescIconUpAttackArrowGO.transform.localPosition.z);
								break;

							case 3:
								storeItemDescIconUpAttackArrowGO.transform.localPosition = new Vector3(79, storeItemDescIconUpAttackArrowGO.transform.localPosition.y, storeItemDescIconUpAttackArrowGO.transform.localPosition.z);
								break;
						}
					}
					else
					{
						storeItemDescIconUpAttackArrowGO.renderer.enabled = false;
					}
				}
				break;

			// Tier pattern, repeated for FEAR, KNOCKBACK and SLOW: the icon is placed first, then
			// a second check of the same flag picks the label and, for the upgrade set, the arrow.
			case iconType.ICON_ATTACKMULTI:

					if (!(intUpgrade))
					{
						storeItemDescIconAttackMultiGO.transform.position = intPosition.transform.position;
					}
					else
					{
						storeItemDescIconUpAttackMultiGO.transform.position = intPosition.transform.position;
					}

					if (!intUpgrade)
					{
						// Tier labels: 0 and 1 give no text, 2 gives "+" and 3 gives "++". Any
						// other value, such as 4 or a fraction, also gives no text.
						if (intIconText == 0)
						{
							storeItemDescIconAttackMultiText.Text = string.Empty;
						}
						else if (intIconText == 1)
						{
							storeItemDescIconAttackMultiText.Text = string.Empty;
						}
						else if (intIconText == 2)
						{
							storeItemDescIconAttackMultiText.Text = "+";
						}
						else if (intIconText == 3)
						{
							storeItemDescIconAttackMultiText.Text = "++";
						}
						else
						{
							storeItemDescIconAttackMultiText.Text = string.Empty;
						}
					}
					else
					{
						if (intIconUpText == 0)
						{
							storeItemDescIconUpAttackMultiText.Text = string.Empty;
						}
						else if (intIconUpText == 1)
						{
							storeItemDescIconUpAttackMultiText.Text = string.Empty;
						}
						else if (intIconUpText == 2)
						{
							storeItemDescIconUpAttackMultiText.Text = "+";
						}
						else if (intIconUpText == 3)
						{
							storeItemDescIconUpAttackMultiText.Text = "++";
						}
						else
						{
							storeItemDescIconUpAttackMultiText.Text = string.Empty;
						}

						// For tier icons the arrow's x follows the upgrade tier rather than the
						// text length: tiers 0 and 1 go to 35, 2 to 49 and 3 to 63. Going from
						// tier 1 to 2, for example, shows the arrow at 49 beside the "+" label. A
						// tier outside 0 to 3 leaves x unchanged.
						if (!(intIconUpText <= intIconText))
						{
							storeItemDescIconUpAttackMultiArrowGO.renderer.enabled = true;
							if (intIconUpText == 0 || intIconUpText == 1)
							{
								storeItemDescIconUpAttackMultiArrowGO.transform.localPosition = new Vector3(35, storeItemDescIconUpAttackMultiArrowGO.transform.localPosition.y, storeItemDescIconUpAttackMultiArrowGO.transform.localPosition.z);
							}
							else if (intIconUpText == 2)
							{
								storeItemDescIconUpAttackMultiArrowGO.transform.localPosition = new Vector3(49, storeItemDescIconUpAttackMultiArrowGO.transform.localPosition.y, storeItemDescIconUpAttackMultiArrowGO.transform.localPosition.z);
							}
							else if (intIconUpText == 3)
							{
								storeItemDescIconUpAttackMultiArrowGO.transform.localPosition = new Vector3(63, storeItemDescIconUpAttackMultiArrowGO.transform.localPosition.y, storeItemDescIconUpAttackMultiArrowGO.transform.localPosition.z);
							}
						}
						else
						{
							storeItemDescIconUpAttackMultiArrowGO.renderer.enabled = false;
						}
					}
					break;

			// Same tier handling as ATTACKMULTI, using the fear icons.
			case iconType.ICON_FEAR:

					if (!(intUpgrade))
					{
						storeItemDescIconFearGO.transform.position = intPosition.transform.position;
					}
					else
					{
						storeItemDescIconUpFearGO.transform.position = intPosition.transform.position;
					}
					if (!intUpgrade)
					{
						if (intIconText == 0)
						{
							storeItemDescIconFearText.Text = string.Empty;
						}
						else if (intIconText == 1)
						{
							storeItemDescIconFearText.Text = string.Empty;
						}
						else if (intIconText == 2)
						{
							storeItemDescIconFearText.Text = "+";
						}
						else if (intIconText == 3)
						{
							storeItemDescIconFearText.Text = "++";
						}
						else
						{
							storeItemDescIconFearText.Text = string.Empty;
						}
					}
					else
					{
						if (intIconUpText == 0)
						{
							storeItemDescIconUpFearText.Text = string.Empty;
						}
						else if (intIconUpText == 1)
						{
							storeItemDescIconUpFearText.Text = string.Empty;
						}
						else if (intIconUpText == 2)
						{
							storeItemDescIconUpFearText.Text = "+";
						}
						else if (intIconUpText == 3)
						{
							storeItemDescIconUpFearText.Text = "++";
						}
						else
						{
							storeItemDescIconUpFearText.Text = string.Empty;
						}

						if (!(intIconUpText <= intIconText))
						{
							storeItemDescIconUpFearArrowGO.renderer.enabled = true;
							if (intIconUpText == 0 || intIconUpText == 1)
							{
								storeItemDescIconUpFearArrowGO.transform.localPosition = new Vector3(35, storeItemDescIconUpFearArrowGO.transform.localPosition.y, storeItemDescIconUpFearArrowGO.transform.localPosition.z);
							}
							else if (intIconUpText == 2)
							{
								storeItemDescIconUpFearArrowGO.transform.localPosition = new Vector3(49, storeItemDescIconUpFearArrowGO.transform.localPosition.y, storeItemDescIconUpFearArrowGO.transform.localPosition.z);
							}
							else if (intIconUpText == 3)
							{
								storeItemDescIconUpFearArrowGO.transform.localPosition = new Vector3(63, storeItemDescIconUpFearArrowGO.transform.localPosition.y, storeItemDescIconUpFearArrowGO.transform.localPosition.z);
							}
						}
						else
						{
							storeItemDescIconUpFearArrowGO.renderer.enabled = false;
						}
					}
					break;

			// Same numeric handling as AOE, using the freeze icons.
			case iconType.ICON_FREEZE:
				if (!intUpgrade)
				{
					storeItemDescIconFreezeGO.transform.position = intPosition.transform.position;
					if (intIconText % 1 == 0)
					{
						storeItemDescIconFreezeText.Text = intIconText.ToString();
					}
					else
					{
						storeItemDescIconFreezeText.Text = intIconText.ToString("F1");
					}
				}
				else
				{
					storeItemDescIconUpFreezeGO.transform.position = intPosition.transform.position;
					if (intIconUpText % 1 == 0)
					{
						storeItemDescIconUpFreezeText.Text = intIconUpText.ToString();
					}
					else
					{
						storeItemDescIconUpFreezeText.Text = intIconUpText.ToString("F1");
					}

					if (!(intIconUpText <= intIconText))
					{
						storeItemDescIconUpFreezeArrowGO.renderer.enabled = true;
						switch (storeItemDescIconUpFreezeText.Text.Length)
						{
							case 1:
								storeItemDescIconUpFreezeArrowGO.transform.localPosition = new Vector3(49, storeItemDescIconUpFreezeArrowGO.transform.localPosition.y, storeItemDescIconUpFreezeArrowGO.transform.localPosition.z);
								break;

							case 2:
								storeItemDescIconUpFreezeArrowGO.transform.localPosition = new Vector3(63, storeItemDescIconUpFreezeArrowGO.transform.localPosition.y, storeItemDescIconUpFreezeArrowGO.transform.localPosition.z);
								break;

							case 3:
								storeItemDescIconUpFreezeArrowGO.transform.localPosition = new Vector3(79, storeItemDescIconUpFreezeArrowGO.transform.localPosition.y, storeItemDescIconUpFreezeArrowGO.transform.localPosition.z);
								break;
						}
					}
					else
					{
						storeItemDescIconUpFreezeArrowGO.renderer.enabled = false;
					}
				}
				break;

			// Same numeric handling as AOE, using the health icons.
			case iconType.ICON_HEALTH:
				if (!intUpgrade)
				{
					storeItemDescIconHealthGO.transform.position = intPosition.transform.position;
					if (intIconText % 1 == 0)
					{
						storeItemDescIconHealthText.Text = intIconText.ToString();
					}
					else
					{
						storeItemDescIconHealthText.Text = intIconText.ToString("F1");
					}
				}
				else
				{
					storeItemDescIconUpHealthGO.transform.position = intPosition.transform.position;
					if (intIconUpText % 1 == 0)
					{
						storeItemDescIconUpHealthText.Text = intIconUpText.ToString();
					}
					else
					{
						storeItemDescIconUpHealthText.Text = intIconUpText.ToString("F1");
					}

					if (!(intIconUpText <= intIconText))
					{
						storeItemDescIconUpHealthArrowGO.renderer.enabled = true;
						switch (storeItemDescIconUpHealthText.Text.Length)
						{
							case 1:
								storeItemDescIconUpHealthArrowGO.transform.localPosition = new Vector3(49, storeItemDescIconUpHealthArrowGO.transform.localPosition.y, storeItemDescIconUpHealthArrowGO.transform.localPosition.z);
								break;

							case 2:
								storeItemDescIconUpHealthArrowGO.transform.localPosition = new Vector3(63, storeItemDescIconUpHealthArrowGO.transform.localPosition.y, storeItemDescIconUpHealthArrowGO.transform.localPosition.z);
								break;

							case 3:
								storeItemDescIconUpHealthArrowGO.transform.localPosition = new Vector3(79, storeItemDescIconUpHealthArrowGO.transform.localPosition.y, storeItemDescIconUpHealthArrowGO.transform.localPosition.z);
								break;
						}
					}
					else
					{
						storeItemDescIconUpHealthArrowGO.renderer.enabled = false;
					}
				}
				break;

			// Same tier handling as ATTACKMULTI, using the knockback icons.
			case iconType.ICON_KNOCKBACK:

					if (!(intUpgrade))
					{
						storeItemDescIconKnockbackGO.transform.position = intPosition.transform.position;
					}
					else
					{
						storeItemDescIconUpKnockbackGO.transform.position = intPosition.transform.position;
					}

					if (!intUpgrade)
					{
						if (intIconText == 0)
						{
							storeItemDescIconKnockbackText.Text = string.Empty;
						}
						else if (intIconText == 1)
						{
							storeItemDescIconKnockbackText.Text = string.Empty;
						}
						else if (intIconText == 2)
						{
							storeItemDescIconKnockbackText.Text = "+";
						}
						else if (intIconText == 3)
						{
							storeItemDescIconKnockbackText.Text = "++";
						}
						else
						{
							storeItemDescIconKnockbackText.Text = string.Empty;
						}
					}
					else
					{
						if (intIconUpText == 0)
						{
							storeItemDescIconUpKnockbackText.Text = string.Empty;
						}
						else if (intIconUpText == 1)
						{
							storeItemDescIconUpKnockbackText.Text = string.Empty;
						}
						else if (intIconUpText == 2)
						{
							storeItemDescIconUpKnockbackText.Text = "+";
						}
						else if (intIconUpText == 3)
						{
							storeItemDescIconUpKnockbackText.Text = "++";
						}
						else
						{
							storeItemDescIconUpKnockbackText.Text = string.Empty;
						}

						if (!(intIconUpText <= intIconText))
						{
							storeItemDescIconUpKnockbackArrowGO.renderer.enabled = true;
							if (intIconUpText == 0 || intIconUpText == 1)
							{
								storeItemDescIconUpKnockbackArrowGO.transform.localPosition = new Vector3(35, storeItemDescIconUpKnockbackArrowGO.transform.localPosition.y, storeItemDescIconUpKnockbackArrowGO.transform.localPosition.z);
							}
							else if (intIconUpText == 2)
							{
								storeItemDescIconUpKnockbackArrowGO.transform.localPosition = new Vector3(49, storeItemDescIconUpKnockbackArrowGO.transform.localPosition.y, storeItemDescIconUpKnockbackArrowGO.transform.localPosition.z);
							}
							else if (intIconUpText == 3)
							{
								storeItemDescIconUpKnockbackArrowGO.transform.localPosition = new Vector3(63, storeItemDescIconUpKnockbackArrowGO.transform.localPosition.y, storeItemDescIconUpKnockbackArrowGO.transform.localPosition.z);
							}
						}
						else
						{
							storeItemDescIconUpKnockbackArrowGO.renderer.enabled = false;
						}
					}
					break;

			// Same numeric handling as AOE, using the reload speed icons.
			case iconType.ICON_RELOADSPEED:
				if (!intUpgrade)
				{
					storeItemDescIconReloadSpeedGO.transform.position = intPosition.transform.position;
					if (intIconText % 1 == 0)
					{
						storeItemDescIconReloadSpeedText.Text = intIconText.ToString();
					}
					else
					{
						storeItemDescIconReloadSpeedText.Text = intIconText.ToString("F1");
					}
				}
				else
				{
					storeItemDescIconUpReloadSpeedGO.transform.position = intPosition.transform.position;
					if (intIconUpText % 1 == 0)
					{
						storeItemDescIconUpReloadSpeedText.Text = intIconUpText.ToString();
					}
					else
					{
						storeItemDescIconUpReloadSpeedText.Text = intIconUpText.ToString("F1");
					}

					if (!(intIconUpText <= intIconText))
					{
						storeItemDescIconUpReloadSpeedArrowGO.renderer.enabled = true;
						switch (storeItemDescIconUpReloadSpeedText.Text.Length)
						{
							case 1:
								storeItemDescIconUpReloadSpeedArrowGO.transform.localPosition = new Vector3(49, storeItemDescIconUpReloadSpeedArrowGO.transform.localPosition.y, storeItemDescIconUpReloadSpeedArrowGO.transform.localPosition.z);
								break;

							case 2:
								storeItemDescIconUpReloadSpeedArrowGO.transform.localPosition = new Vector3(63, storeItemDescIconUpReloadSpeedArrowGO.transform.localPosition.y, storeItemDescIconUpReloadSpeedArrowGO.transform.localPosition.z);
								break;

							case 3:
								storeItemDescIconUpReloadSpeedArrowGO.transform.localPosition = new Vector3(79, storeItemDescIconUpReloadSpeedArrowGO.transform.localPosition.y, storeItemDescIconUpReloadSpeedArrowGO.transform.localPosition.z);
								break;
						}
					}
					else
					{
						storeItemDescIconUpReloadSpeedArrowGO.renderer.enabled = false;
					}
				}
				break;

			// Same tier handling as ATTACKMULTI, using the slow icons.
			case iconType.ICON_SLOW:

					if (!(intUpgrade))
					{
						storeItemDescIconSlowGO.transform.position = intPosition.transform.position;
					}
					else
					{
						storeItemDescIconUpSlowGO.transform.position = intPosition.transform.position;
					}
					if (!intUpgrade)
					{
						if (intIconText == 0)
						{
							storeItemDescIconSlowText.Text = string.Empty;
						}
						else if (intIconText == 1)
						{
							storeItemDescIconSlowText.Text = string.Empty;
						}
						else if (intIconText == 2)
						{
							storeItemDescIconSlowText.Text = "+";
						}
						else if (intIconText == 3)
						{
							storeItemDescIconSlowText.Text = "++";
						}
						else
						{
							storeItemDescIconSlowText.Text = string.Empty;
						}
					}
					else
					{
						if (intIconUpText == 0)
						{
							storeItemDescIconUpSlowText.Text = string.Empty;
						}
						else if (intIconUpText == 1)
						{
							storeItemDescIconUpSlowText.Text = string.Empty;
						}
						else if (intIconUpText == 2)
						{
							storeItemDescIconUpSlowText.Text = "+";
						}
						else if (intIconUpText == 3)
						{
							storeItemDescIconUpSlowText.Text = "++";
						}
						else
						{
							storeItemDescIconUpSlowText.Text = string.Empty;
						}

						if (!(intIconUpText <= intIconText))
						{
							storeItemDescIconUpSlowArrowGO.renderer.enabled = true;
							if (intIconUpText == 0 || intIconUpText == 1)
							{
								storeItemDescIconUpSlowArrowGO.transform.localPosition = new Vector3(35, storeItemDescIconUpSlowArrowGO.transform.localPosition.y, storeItemDescIconUpSlowArrowGO.transform.localPosition.z);
							}
							else if (intIconUpText == 2)
							{
								storeItemDescIconUpSlowArrowGO.transform.localPosition = new Vector3(49, storeItemDescIconUpSlowArrowGO.transform.localPosition.y, storeItemDescIconUpSlowArrowGO.transform.localPosition.z);
							}
							else if (intIconUpText == 3)
							{
								storeItemDescIconUpSlowArrowGO.transform.localPosition = new Vector3(63, storeItemDescIconUpSlowArrowGO.transform.localPosition.y, storeItemDescIconUpSlowArrowGO.transform.localPosition.z);
							}
						}
						else
						{
							storeItemDescIconUpSlowArrowGO.renderer.enabled = false;
						}
					}
					break;
		}
	}

	/// <summary>
	/// Opens the description panel for a store item. It calls CancelEquip and CancelWaveString,
	/// turns off the ammo, quantity and gold panels, and records the cost and source for later
	/// handlers. It then fills the texts, picks the action button, lays out up to four stat icons
	/// for current and upgraded values, sets the level pips and moves the highlight onto the source
	/// button. The current and upgrade rows share the four iconPosNNType values, so a slot always
	/// shows the same stat in both rows.
	/// </summary>
	public virtual void StoreItemDescription_On(fc_ui_icon_prefab storeItemSource, string title, string description, string currentDescription, string upgradeDescription, bool upgrade, string buttonText, int cost, int level, iconType iconPos01Type, iconType iconPos02Type, iconType iconPos03Type, iconType iconPos04Type, float iconPos01Text, float iconPos02Text, float iconPos03Text, float iconPos04Text, float iconPosUpgrade01Text, float iconPosUpgrade02Text, float iconPosUpgrade03Text, float iconPosUpgrade04Text)
	{
		CancelEquip();
		StoreItemAmmoGO_Off();
		StoreItemQuantityDescription_Off();
		StoreGoldGO_Off();
		CancelWaveString();
		// The scale is set on every open, to 0.9 below 550 pixels wide and back to 1 otherwise, so
		// a shrink from an earlier open does not stick.
		if (Screen.width < 550)
		{
			storeItemDescGO.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
		}
		else
		{
			storeItemDescGO.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		storeItemDescGO.SetActiveRecursively(true);
		selectedStoreItem_cost = cost;
		selectedStoreItem_source = storeItemSource;
		// Equip buttons are hidden when the source asks for it or when level is below 2; nothing
		// here turns them back on.
		if (selectedStoreItem_source.turnOffEquipButtons || level < 2)
		{
			EquipButtonsOff();
		}
		// The item's upgrade level comes from the global unlock slot for this level value. It
		// drives the upgrade text, the action buttons and the pips below.
		int currentUpgradeLevel = @global.GetUnlockLevelSlot((int)level);
		storeItemDescTitleText.Text = title;
		storeItemDescText.Text = description;
		storeItemDescCurrentText.Text = "Current: " + currentDescription;
		// Once the item has reached its maxLevel, the upgrade text is cleared.
		if (selectedStoreItem_source.maxLevel > currentUpgradeLevel)
		{
			storeItemDescUpgradeText.Text = upgradeDescription;
		}
		else
		{
			storeItemDescUpgradeText.Text = string.Empty;
		}
		// A cost of zero or below prints as "0".
		if (cost > 0)
		{
			storeItemDescCost.Text = cost.ToString();
		}
		else
		{
			storeItemDescCost.Text = "0";
		}
		// Neither action button shows when level is 0 or the item is already at maxLevel;
		// otherwise upgrade picks the upgrade button over the plain one. Every branch sets both
		// buttons, so the previous item's choice does not linger.
		if (level == 0 || currentUpgradeLevel == selectedStoreItem_source.maxLevel)
		{
			storeItemDescButtonGO.SetActiveRecursively(false);
			storeItemDescButtonUpgradeGO.SetActiveRecursively(false);
		}
		else if (!upgrade)
		{
			storeItemDescButtonGO.SetActiveRecursively(true);
			storeItemDescButtonUpgradeGO.SetActiveRecursively(false);
		}
		else
		{
			storeItemDescButtonUpgradeGO.SetActiveRecursively(true);
			storeItemDescButtonGO.SetActiveRecursively(false);
		}
		// The chained assignments give all eighteen icons the offscreen marker's position before
		// any slot is filled. Icons for stats this item lacks, and slots that
		// StoreItemDescriptionSetIcon skips, then stay out of view instead of staying where the
		// last item put them. This must run before the calls below, which move only the icons they
		// use.
		storeItemDescIconAoeGO.transform.position = (storeItemDescIconAttackGO.transform.position = (storeItemDescIconAttackMultiGO.transform.position = (storeItemDescIconFearGO.transform.position = (storeItemDescIconFreezeGO.transform.position = (storeItemDescIconHealthGO.transform.position = (storeItemDescIconKnockbackGO.transform.position = (storeItemDescIconReloadSpeedGO.transform.position = (storeItemDescIconSlowGO.transform.position = (storeItemDescIconUpAoeGO.transform.position = (storeItemDescIconUpAttackGO.transform.position = (storeItemDescIconUpAttackMultiGO.transform.position = (storeItemDescIconUpFearGO.transform.position = (storeItemDescIconUpFreezeGO.transform.position = (storeItemDescIconUpHealthGO.transform.position = (storeItemDescIconUpKnockbackGO.transform.position = (storeItemDescIconUpReloadSpeedGO.transform.position = (storeItemDescIconUpSlowGO.transform.position = storeItemDescIconPositionOffscreen.transform.position)))))))))))))))));
		// Current-value row: the same value goes in as both arguments, so the skip test reduces to
		// value == -1, and with intUpgrade false no arrow logic runs.
		StoreItemDescriptionSetIcon(iconPos01Type, iconPos01Text, iconPos01Text, storeItemDescIconPosition01, false);
		StoreItemDescriptionSetIcon(iconPos02Type, iconPos02Text, iconPos02Text, storeItemDescIconPosition02, false);
		StoreItemDescriptionSetIcon(iconPos03Type, iconPos03Text, iconPos03Text, storeItemDescIconPosition03, false);
		StoreItemDescriptionSetIcon(iconPos04Type, iconPos04Text, iconPos04Text, storeItemDescIconPosition04, false);
		// Upgrade row: the current value is passed alongside the upgraded one so the arrow can
		// compare them. For example, current 2 and upgrade 3 on a numeric stat prints "3" with the
		// arrow at x 49.
		StoreItemDescriptionSetIcon(iconPos01Type, iconPos01Text, iconPosUpgrade01Text, storeItemDescIconUpgradePosition01, true);
		StoreItemDescriptionSetIcon(iconPos02Type, iconPos02Text, iconPosUpgrade02Text, storeItemDescIconUpgradePosition02, true);
		StoreItemDescriptionSetIcon(iconPos03Type, iconPos03Text, iconPosUpgrade03Text, storeItemDescIconUpgradePosition03, true);
		StoreItemDescriptionSetIcon(iconPos04Type, iconPos04Text, iconPosUpgrade04Text, storeItemDescIconUpgradePosition04, true);
		// There are six level pips, indices 0 to 5, so storeItemDescVersionUIButton needs at least
		// six entries. Pips above maxLevel are transparent. The rest are opaque only when upgrade
		// is true and the index is at or below the current upgrade level. For example, with
		// maxLevel 3, level 1 and upgrade true, pips 0 and 1 are opaque and 2 to 5 are
		// transparent; with upgrade false all six are transparent.
		for (int i = 0; i  <  6; i++)
		{
			if (i > selectedStoreItem_source.maxLevel)
			{
				storeItemDescVersionUIButton[i].Color = new Color(1f, 1f, 1f, 0f);
			}
			else
			{
				if (i < @global.GetUnlockLevelSlot((int)level) + 1 && upgrade != false)
				{
					storeItemDescVersionUIButton[i].Color = new Color(1f, 1f, 1f, 1f);
				}
				else
				{
					storeItemDescVersionUIButton[i].Color = new Color(1f, 1f, 1f, 0f);
				}
			}
			
		}
			
		// The highlight is reparented to the selected store button and moved onto it, so it moves
		// with that button from then on.
		highlightbuttonGO.transform.parent = storeItemSource.gameObject.transform;
		highlightbuttonGO.transform.position = storeItemSource.gameObject.transform.position;
		highlightbuttonGO.active = true;
	}

	public virtual void StoreItemDescription_Off()
	{
		storeItemDescGO.SetActiveRecursively(false);
	}

	/// <summary>
	/// Shows the text-only panel with four strings. Unlike the other openers, it turns off no
	/// sibling panels.
	/// </summary>
	public virtual void StoreItemSuperGO_On(string title, string desc, string currentDesc, string upgradeDesc)
	{
		if (Screen.width < 550)
		{
			storeItemSuperGO.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
		}
		else
		{
			storeItemSuperGO.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		storeItemSuperGO.SetActiveRecursively(true);
		superTitleText.Text = title;
		superDescText.Text = desc;
		superCurrentDescText.Text = currentDesc;
		superUpgradeDescText.Text = upgradeDesc;
	}

	public virtual void StoreItemSuperGO_Off()
	{
		storeItemSuperGO.SetActiveRecursively(false);
	}

	/// <summary>
	/// Opens the ammo panel and works out the price of filling up. The counts are copied to floats
	/// so the division keeps its fraction before rounding up. For example, with max 20, current 7,
	/// 5 per purchase and oneCost 10, (20 - 7) / 5 = 2.6 rounds up to 3 purchases, for a total of
	/// 30. numPerPurchase must be non-zero for the result to mean anything.
	/// </summary>
	public virtual void StoreItemAmmoGO_On(string title, int currentCount, int maxCount, string oneDesc, int oneCost, string fullDesc, int numPerPurchase)
	{
		if (Screen.width < 550)
		{
			storeItemAmmoGO.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
		}
		else
		{
			storeItemAmmoGO.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		storeItemAmmoGO.SetActiveRecursively(true);
		// Stored for the purchase handlers, together with the per-purchase and full costs below.
		selectedStoreItem_currentAmmo = currentCount;
		selectedStoreItem_maxAmmo = maxCount;
		float maxCountFlt = maxCount;
		float currentCountFlt = currentCount;
		float numPerPurchaseFlt = numPerPurchase;
		selectedStoreItem_ammoCostFull = Mathf.CeilToInt((maxCountFlt - currentCountFlt) / numPerPurchaseFlt) * oneCost;
		selectedStoreItem_ammoCost = oneCost;
		// When the ammo is full, both buy buttons are hidden. This runs after the recursive
		// activation above, which would otherwise turn them back on if they sit under
		// storeItemAmmoGO. When the ammo is not full, nothing here changes them.
		if (currentCount == maxCount)
		{
			ammoBuyOneGO.SetActiveRecursively(false);
			ammoBuyFullGO.SetActiveRecursively(false);
		}
		ammoTitleText.Text = title;
		// Shown as "current / max", for example "7 / 20".
		ammoInfoText.Text = currentCount.ToString() + " / " + maxCount.ToString();
		ammoOneDescText.Text = oneDesc;
		ammoOneCostText.Text = oneCost.ToString();
		ammoFullDescText.Text = fullDesc;
		ammoFullCostText.Text = selectedStoreItem_ammoCostFull.ToString();
	}

	public virtual void StoreItemAmmoGO_Off()
	{
		storeItemAmmoGO.SetActiveRecursively(false);
	}

	/// <summary>
	/// Opens the character skin panel for a store button. It turns off the description, text, ammo,
	/// quantity and gold panels and the wave string, and records the source for
	/// StoreItemCharacterEquipP1. It then shows a looping preview wearing the item's skin, and sets
	/// the cost and the two per-player buttons from the item's unlock state.
	/// </summary>
	public virtual void StoreItemCharacterGO_On(fc_ui_icon_prefab storeItemSource)
	{
		StoreItemDescription_Off();
		StoreItemSuperGO_Off();
		StoreItemAmmoGO_Off();
		StoreItemQuantityDescription_Off();
		StoreGoldGO_Off();
		CancelWaveString();
		selectedStoreItem_source = storeItemSource;
		int currentUpgradeLevel = @global.GetUnlockLevelSlot((int)storeItemSource.itemLevel);
		if (Screen.width < 550)
		{
			characterItemDescGO.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
		}
		else
		{
			characterItemDescGO.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		characterItemDescGO.SetActiveRecursively(true);
		characterItemDescTitleText.Text = storeItemSource.title;
		characterItemDescText.Text = storeItemSource.description;
		// Loop wrap mode keeps the preview's rotation animation repeating instead of stopping
		// after one pass.
		characterItemDescPlayerAnim.animation["ui_menu_skin_rotation"].wrapMode = WrapMode.Loop;
		SwapSkinUI(characterItemDescPlayerGO, storeItemSource.skin);
		// Locked items show their price but no buttons. STORE_UNLOCKED items label the buttons
		// with buyString and show the price; any other state labels them with equipString and
		// shows a cost of 0.
		if (storeItemSource.itemLevel == unlocklevel.STORE_LOCKED)
		{
			characterItemDescCostText.Text = storeItemSource.oneCost.ToString();
			characterItemDescButton01GO.SetActiveRecursively(false);
			characterItemDescButton02GO.SetActiveRecursively(false);
		}
		else
		{
			string buttonText = null;
			if (storeItemSource.itemLevel == unlocklevel.STORE_UNLOCKED)
			{
				buttonText = storeItemSource.buyString;
				characterItemDescCostText.Text = storeItemSource.oneCost.ToString();
			}
			else
			{
				buttonText = storeItemSource.equipString;
				characterItemDescCostText.Text = "0";
			}
			// A player's button is hidden when that player's saved skin already equals this item's
			// skin. PlayerPrefs.GetInt returns 0 for a missing key, so with no saved skin, the
			// skin whose value is 0 counts as already chosen.
			if (PlayerPrefs.GetInt("player1_skin") == (int)selectedStoreItem_source.skin)
			{
				characterItemDescButton01GO.SetActiveRecursively(false);
			}
			else
			{
				// The button is activated only if inactive, then relabelled every time, so
				// switching between items updates the text.
				if (!characterItemDescButton01GO.active)
				{
					characterItemDescButton01GO.SetActiveRecursively(true);
				}
				characterItemDescButton01Text.Text = buttonText;
			}
			if (PlayerPrefs.GetInt("player2_skin") == (int)selectedStoreItem_source.skin)
			{
				characterItemDescButton02GO.SetActiveRecursively(false);
			}
			else
			{
				if (!characterItemDescButton02GO.active)
				{
					characterItemDescButton02GO.SetActiveRecursively(true);
				}
				characterItemDescButton02Text.Text = buttonText;
			}
		}
		highlightbuttonGO.transform.parent = storeItemSource.gameObject.transform;
		highlightbuttonGO.transform.position = storeItemSource.gameObject.transform.position;
		highlightbuttonGO.active = true;
	}

	public virtual void StoreItemCharacterGO_Off()
	{
		characterItemDescGO.SetActiveRecursively(false);
	}

	/// <summary>
	/// Player one's button handler. It uses the source recorded by StoreItemCharacterGO_On, so that
	/// method must have run first. A STORE_UNLOCKED item is bought through BuySkinItem for
	/// character one. Otherwise, the skin is applied to character one at once, and the source's
	/// OnEnable and OnClick are then invoked directly, so its handlers run again with the new skin
	/// in place.
	/// </summary>
	public virtual void StoreItemCharacterEquipP1()
	{
		if (selectedStoreItem_source.itemLevel == unlocklevel.STORE_UNLOCKED)
		{
			BuySkinItem(mainloopScript.character1Script);
		}
		else
		{
			SwapSkin(mainloopScript.character1, selectedStoreItem_source.skin);
			selectedStoreItem_source.OnEnable();
			selectedStoreItem_source.OnClick();
		}
	}
}
