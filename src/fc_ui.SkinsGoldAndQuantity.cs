using UnityEngine;
using System;
using System.Collections.Generic;

public partial class fc_ui : MonoBehaviour
{
	// for the second player, buy or equip the selected character skin
	public virtual void StoreItemCharacterEquipP2() 
	{
		// Only STORE_UNLOCKED leads to a purchase, and every other level swaps skins. A successful
		// BuySkinItem sets OWNED_LEVEL_0 and then calls back into this method, so the first click
		// both buys the skin and equips it.
		if( selectedStoreItem_source.itemLevel == (unlocklevel.STORE_UNLOCKED) )
		{
			// if character is not unlocked, clicking equips will purchase the character
			BuySkinItem( mainloopScript.character2Script );
		}
		else
		{
			// character is unlocked, so clicking the equip button simply swaps skins
			SwapSkin( mainloopScript.character2, selectedStoreItem_source.skin );
			
			// make sure the new skin icon is proper
			selectedStoreItem_source.OnEnable();
			// Re-running the icon's enable and click handlers refreshes it after the skin change.
			selectedStoreItem_source.OnClick();
		}
	}
	
	// buy the selected skin icon, then equip it to the approprite character (in the skin selection pane)
	public virtual void BuySkinItem( fc_character character )
	{
		int totalGoldCurrent = PlayerPrefs.GetInt( "total_gold" );
		// Equal gold passes. For example, 100 gold and a cost of 100 leaves 0.
		if( (totalGoldCurrent - (selectedStoreItem_source.oneCost)) >= 0 )
		{			
			// set it to owned level 0 to signify that it has been purchased
			global.SetAllPrefs( selectedStoreItem + "_level", (int)unlocklevel.OWNED_LEVEL_0 );
			// The level must change before the equip call below, because StoreItemCharacterEquipP2
			// re-enters this method while the level is still STORE_UNLOCKED. With the level set
			// first, that second call takes the swap branch instead of buying again.
			selectedStoreItem_source.itemLevel = (unlocklevel.OWNED_LEVEL_0);

			// deduct the one shot cost from the player account after purchase
			global.SetAllPrefs( "total_gold", totalGoldCurrent-(selectedStoreItem_source.oneCost) );

			// record that some gold was spent on this
			global.SetAllPrefs( "totalSpent_skins", PlayerPrefs.GetInt( "totalSpent_skins" )+(selectedStoreItem_source.oneCost) );

			// The panel gets the computed total directly rather than re-reading the pref.
			BuildPanel_UpdateGold( totalGoldCurrent-(selectedStoreItem_source.oneCost) );

			// finally, after buying the skin, equip it to the player
			if( character.characterNumber == 1 )
			{
				// characterNumber 1 equips P1, and every other value goes to P2.
				StoreItemCharacterEquipP1();
			}
			else
			{
				StoreItemCharacterEquipP2();
			}
			
			// log the purchase with flurry
			FlurryLog_BuyItem( selectedStoreItem, "skin", 0 );
		}
		else
		{
			// Nothing is written when gold is short.
			NotEnoughGold();
		}
	}


	// swap a skin and set it in player prefs
	//
	public virtual void SwapSkin( GameObject character, skinType skinNum ) 
	{
		fc_character charScript01 = character.GetComponent( typeof(fc_character) ) as fc_character;
		fc_character charScript02 = null; 

		// The outgoing skin is captured before SetLoadedSkin replaces it, since it is handed to
		// the other character if the two would collide.
		skinType skinCheck = charScript01.currentSkin; 
		// The check is against the saved pref, not currentSkin. Picking the skin already saved
		// does nothing: no sound, no swap and no save.
		if( PlayerPrefs.GetInt( charScript01.characterID + "_skin" ) != (int)skinNum )
		{
			mainloopScript.PlayUISound( uiSound.EQUIP );
			charScript01.SetLoadedSkin( skinNum );
			
			// also, set the skin to match, if they are already the same person
			// if they are the same character, set them to the same skin
			if( charScript01.characterNumber == 1 )
			{
				charScript02 = mainloopScript.character2.GetComponent( typeof(fc_character) ) as fc_character;
			}
			else
			{
				charScript02 = mainloopScript.character1.GetComponent( typeof(fc_character) ) as fc_character;
			}
			
			// When the other character ends up wearing the chosen skin, it takes the first
			// character's old skin, so the two trade. For example, P1 wears A and P2 wears B; P1
			// picks B, so P1 gets B and P2 gets A.
			if( charScript01.currentSkin == charScript02.currentSkin )
			{
				charScript02.SetLoadedSkin( skinCheck );
				
				PlayerPrefs.SetInt( charScript02.characterID + "_skin", (int)skinCheck );
			}
			
			// This is written after the partner's pref, so both saved skins match what is loaded.
			PlayerPrefs.SetInt( charScript01.characterID + "_skin", (int)skinNum );
		}
	}


	// swap a skin and set it in player prefs
	//
	public virtual void SwapSkinUI( GameObject character, skinType skinNum ) 
	{
		// The UI version only changes the displayed model. It touches no prefs and no partner
		// character.
		fc_character_ui charScript = character.GetComponent( typeof(fc_character_ui) ) as fc_character_ui;
		charScript.SetLoadedSkin( skinNum );
	}


	// turn on the store gold flow
	//
	public virtual void StoreGoldGO_On( 
		String title, float dollar01, int gold01, 
		float dollar02, int gold02, float dollar03, int gold03, 
		float dollar04, int gold04, float dollar05, int gold05, 
		float dollar06, int gold06, String dollarString ) 
	{
		// turn off all onscreen info popups
		StoreItemDescription_Off();
		// Every other store popup is closed first, so only the gold panel is visible.
		StoreItemCharacterGO_Off();	// skins
		StoreItemAmmoGO_Off();		// ammo
		StoreItemSuperGO_Off();		// super weapon
		StoreItemQuantityDescription_Off();	// powerups

		// scale for different platforms
		//
		if( Screen.width < 550 ) storeGoldGO.transform.localScale = new Vector3( .9f, .9f, .9f );
		else storeGoldGO.transform.localScale = new Vector3( 1, 1, 1 );

		// turn on the gameobject
		storeGoldGO.SetActiveRecursively(true);

		// fill in the title and the gold offers
		//
		goldTitleText.Text = title;

		// The price shows as the plain float text, with no currency formatting.
		goldPurchaseDollarText01.Text = dollar01.ToString();
		goldPurchaseGoldText01.Text = gold01.ToString();

		goldPurchaseDollarText02.Text = dollar02.ToString();
		goldPurchaseGoldText02.Text = gold02.ToString();

		goldPurchaseDollarText03.Text = dollar03.ToString();
		goldPurchaseGoldText03.Text = gold03.ToString();

		goldPurchaseDollarText04.Text = dollar04.ToString();
		goldPurchaseGoldText04.Text = gold04.ToString();

		goldPurchaseDollarText05.Text = dollar05.ToString();
		goldPurchaseGoldText05.Text = gold05.ToString();

		goldPurchaseDollarText06.Text = dollar06.ToString();
		goldPurchaseGoldText06.Text = gold06.ToString();
	}



	// turn off the store gold flow
	//
	public virtual void StoreGoldGO_Off() 
	{
		// Hiding the panel is all this does. CancelBuyGold adds the wave and item cleanup.
		storeGoldGO.SetActiveRecursively(false);
	}
	
	public virtual void CancelBuyGold()
	{
		StoreGoldGO_Off();
		CancelWaveString();

		// mimic one shot item cancel, just incase gold flow is called from an at power powerup canceling
		GameObject storeItemGO = GetActiveStoreItemGO();
		// When no store item is selected, or the selected object lacks the icon component, the
		// replayed click is skipped.
		if( storeItemGO != null )
		{
			fc_ui_icon_prefab dummyStoreItemScript = storeItemGO.GetComponent( "fc_ui_icon_prefab" ) as fc_ui_icon_prefab;
			if( dummyStoreItemScript != null )
			{
				// Replaying the selected item's click returns the store to that item, as a cancel
				// from its own panel would.
				dummyStoreItemScript.OnClick();
			}
		}
	}


	// buy gold
	//
	public virtual void Buy_Gold( int gold ) 
	{
		// turn the manager back on again
		purchaseCleanup();

		// display a congratulations message for purchasing gold
		StartCoroutine( PurchaseSuccededMessage() );
		mainloopScript.PlayUISound( uiSound.PURCHASE );

		// update the player prefs and the stuff
		//
		int totalGoldCurrent = PlayerPrefs.GetInt( "total_gold" );
		// Both the spendable total and the all-time purchased total grow by the same amount.
		global.SetAllPrefs( "total_gold", (totalGoldCurrent+gold) );
		global.SetAllPrefs( "alltime_gold_purchased", (PlayerPrefs.GetInt("alltime_gold_purchased")+gold) );
		// The shown value is the computed sum, matching what was just saved.
		BuildPanel_UpdateGold( totalGoldCurrent+gold );
	}
	
	// show a message that the purchase is in progress, then turn off this manager
	public virtual System.Collections.IEnumerator StartPurchase_Internal()
	{
		// indicate the purchase flow hasnt started
		purchaseFlowMessageCompleted = false;   
		
		// turn off the UI manager so it doesnt get bunked up from the cancel box
		UIManagerGO.active = false;
		
		// The purchase message is shown one frame after the UI manager is turned off.
		yield return null;
		
		// then display that a purchase is currently being made
		PurchaseInProgressMessage();
	}
	
	// buy gold01
	public virtual void BuyGold01() 
	{ 
		// The nested if has no braces, so the else below belongs to the network check. When the
		// global purchase flag is set, the method does nothing, not even the network message.
		if( !global.USE_GREE_PURCHASE ) 
		if( Application.internetReachability != NetworkReachability.NotReachable )
		{
			// FlurryLog_StartPurchase stamps the start time. The cancel, failure and success logs
			// measure their elapsed time from this stamp.
			CancelWaveString();

			//Flurry, START_PURCHASE
			FlurryLog_StartPurchase(global.coinValue_01);
		
			// this fct turns off the UI manager, and displays that a purchase is currently being made
			StartCoroutine( StartPurchase_Internal() );

			// Both branches send the same product request.
			if( !global.SKIP_TESTING_OPTIONS)
				IABAndroid.purchaseProduct( "com.valbetia.fortcourage.buygold01" );
			else
			{				
				IABAndroid.purchaseProduct( "com.valbetia.fortcourage.buygold01" );
			}
		}
		else
		{
			NetworkNotReachable();
		}
	}


	// estimate the player purchase investment based on how much gold they purchased
	public virtual int GetEstimatedInvestment( int goldAmountPurchased )
	{
		// An amount with no match leaves this at 0.
		int estimatedInvestment = 0;

		int amount = (int)goldAmountPurchased;

		// This maps a package amount to an estimated spend. An amount matching no coinValue
		// returns 0 and adds nothing. If two coinValues are equal, the first match wins. For
		// example, coinValue_03 gives 10.
		if( amount == (int)global.coinValue_01) estimatedInvestment = 1;
		else if( amount == (int)global.coinValue_02) estimatedInvestment = 5;
		else if( amount == (int)global.coinValue_03) estimatedInvestment = 10;
		else if( amount == (int)global.coinValue_04) estimatedInvestment = 20;
		else if( amount == (int)global.coinValue_05) estimatedInvestment = 30;
		else if( amount == (int)global.coinValue_06) estimatedInvestment = 50; 

		return estimatedInvestment;
	}


	// track the purchase if they are greater in spending than the min expected amount
	//
	public virtual void FlurryTrackSingleUserPurchase( int totalInvested, int tierMinInvestment, String purchaseTier, String valueRange )
	{
		// The comparison is strict and each tier flag is set once, so a tier logs at most one
		// event per install. For example, a total of 1 passes the tier at 0 but not the tier at 1,
		// so only "1" is sent.
		if( totalInvested > tierMinInvestment && PlayerPrefs.GetInt( purchaseTier ) == 0 )
		{
			PlayerPrefs.SetInt( purchaseTier, 1 );

			Dictionary<String,String> flurryParams = new Dictionary<String,String>();
			flurryParams.Add( "Purchase Tier", valueRange );
			FlurryAndroid.logEvent( "TotalInvested", flurryParams, false );
		}
	}


	// estimate the amount spent by the player based on the gold purchased
	// keep this updated for targeting ads in flurry analytics
	//
	public virtual void FlurryTrackSingleUserPurchases( System.Object goldAmountPurchased )
	{
		int previousPurchaseTier = PlayerPrefs.GetInt( "purchaseTierReached" );
		// The argument is unboxed with a direct cast, so it must be a boxed int. Any other boxed
		// type throws InvalidCastException.
		int goldPackageInvestment = GetEstimatedInvestment( (int)goldAmountPurchased );
		// The running total is saved before the tier checks, and one purchase can cross several
		// tiers at once. For example, a first purchase of coinValue_06 gives 50, which logs tiers
		// 1 through 6; tier 7 needs more than 50.
		int currentTotalInvested = PlayerPrefs.GetInt( "totalInvested" )+goldPackageInvestment;
		PlayerPrefs.SetInt( "totalInvested", currentTotalInvested );

		//
		// log this purchase in flurry if its a tier not yet purchased
		// only do it once per max user
		//

		// > 0
		FlurryTrackSingleUserPurchase( currentTotalInvested, 0, "purchaseTierReached_1", "1" );
		
		// > 1
		FlurryTrackSingleUserPurchase( currentTotalInvested, 1, "purchaseTierReached_2", "2-10" );

		// > 10
		FlurryTrackSingleUserPurchase( currentTotalInvested, 10, "purchaseTierReached_3", "11-20" );

		// > 20
		FlurryTrackSingleUserPurchase( currentTotalInvested, 20, "purchaseTierReached_4", "21-30" );

		// > 30
		FlurryTrackSingleUserPurchase( currentTotalInvested, 30, "purchaseTierReached_5", "31-40" );

		// > 40
		FlurryTrackSingleUserPurchase( currentTotalInvested, 40, "purchaseTierReached_6", "41-50" );

		// > 50
		FlurryTrackSingleUserPurchase( currentTotalInvested, 50, "purchaseTierReached_7", "51-75" );

		// > 75
		FlurryTrackSingleUserPurchase( currentTotalInvested, 75, "purchaseTierReached_8", "76-100" );

		// > 100
		FlurryTrackSingleUserPurchase( currentTotalInvested, 100, "purchaseTierReached_9", "101-125" );

		// > 125
		FlurryTrackSingleUserPurchase( currentTotalInvested, 125, "purchaseTierReached_10", "126-150" );

		// > 150
		FlurryTrackSingleUserPurchase( currentTotalInvested, 150, "purchaseTierReached_11", "151-200" );

		// > 200
		FlurryTrackSingleUserPurchase( currentTotalInvested, 200, "purchaseTierReached_12", "200+" );
	}

	// flurry - timestamps of how long the user considered a particular purchase
	public virtual String Flurry_GetTimeGroup_Purchase( int timeSpent )
	{
		// Each bound belongs to the lower bucket. For example, 5 gives "0-5 sec", 6 gives "6-10
		// sec", 61 gives "1:01-1:30 min" and 301 gives "5:01-10:00 min". Zero and negative values
		// fall into "0-5 sec".
		if( timeSpent > 5 ) 
		{ 
			if( timeSpent > 10 )
			{
				if( timeSpent > 15 )
				{
					if( timeSpent > 20 ) 
					{ 
						if( timeSpent > 25 ) 
						{
							if( timeSpent > 30 )
							{
								if( timeSpent > 45 ) 
								{ 
									if( timeSpent > 60 ) 
									{
										if( timeSpent > 90 ) 
										{ 
											if( timeSpent > 120 ) 
											{
												if( timeSpent > 150 ) 
												{
													if( timeSpent > 180 ) 
													{
														if( timeSpent > 240 ) 
														{
															if( timeSpent > 300 ) 
															{
																if( timeSpent > 600 ) 
																{
																	return "10:00 min+";
																}
																else
																{
																	return "5:01-10:00 min";
																}
															}
															else
															{
																return "4:00-5:00 min";
															}
														}
														else
														{
															return "3:00-4:00 min";
														}
													}
													else
													{
														return "2:31-3:00 min";
													}
												}
												else
												{
													return "2:01-2:30 min";
												}
											}
											else
											{
												return "1:31-2:00 min";
											}
										}
										else
										{
											return "1:01-1:30 min";
										}
									}
									else
									{
										return "46-60 sec";
									}
								}
								else
								{
									return "31-45 sec";
								}
							}
							else
							{
								return "26-30 sec";
							}
						}
						else
						{
							return "21-25 sec";
						}
					}
					else
					{
						return "16-20 sec";
					}
				}
				else
				{
					return "11-15 sec";
				}
			}
			else
			{
				return "6-10 sec";
			}
		}
		else
		{
			return "0-5 sec";
		}
	}


	// determine what type of time segment the user was in when starting to consider a purchase,
	// also keep track of how much they were considering, so if they cancel, that info
	// can be logged as well
	//
	public virtual void FlurryLog_StartPurchase( int goldAmount )
	{
		// get the curr time to determine how long the player considered the purchase
		considerPurchaseTimeStart = Time.realtimeSinceStartup;
		// The amount is kept as a string so the cancel and failure events reuse the same
		// "BuyGoldAttempt_" event name as this start event.
		considerPurchaseAmount = goldAmount.ToString();

		//Flurry, set the time considered in flurry
		Dictionary<String,String> flurrySystemInfo = new Dictionary<String,String>();
		// The parameter and the event name both carry the amount.
		flurrySystemInfo.Add("Amount Considered", considerPurchaseAmount );
		FlurryAndroid.logEvent("BuyGoldAttempt_" + considerPurchaseAmount, flurrySystemInfo, false );
	}


	// log the amount the user started to consider purchasing from the login flow
	//
	public virtual void FlurryLog_StartPurchase_Login( int goldAmount )
	{
		//Flurry, log the amount considered
		Dictionary<String,String> flurrySystemInfo = new Dictionary<String,String>();
		flurrySystemInfo.Add("Amount Considered", goldAmount.ToString() );
		// The login flow leaves the timing start untouched, unlike FlurryLog_StartPurchase.
		FlurryAndroid.logEvent("BuyGoldAttempt_Login", flurrySystemInfo, false );
	}
	

	// enable the main uiManager
	//
	public virtual void purchaseCleanup()
	{
		// This re-enables the UI manager that StartPurchase_Internal disabled. Every purchase
		// result path calls it first.
		UIManagerGO.active = true;
	}

	// by default, all of the purchase attempts hit this fct
	// if purchase failed 
	public virtual void purchaseFailed()
	{
		// A failure shows the failed message and logs as FAIL.
		purchaseCleanup();
		
		// display a failed message then turn off the manager
		StartCoroutine( PurchaseFailedMessage() );

		//Flurry, CANCEL_PAYMENT
		FlurryLog_CanceledPayment(purchaseResponse.FAIL);
	}

	
	// if purchase cancelled
	public virtual void purchaseCanceled()
	{
		// A cancel shows the canceled message and logs as CANCEL.
		purchaseCleanup(); 

		// display a cancel message then turn off the manager
		StartCoroutine( PurchaseCanceledMessage() );

		//Flurry, CANCEL_PAYMENT
		FlurryLog_CanceledPayment(purchaseResponse.CANCEL );
	}


	// if purchase restored
	public virtual void purchaseRestored()
	{
		// A restore shows the failed message, though it logs as RESTORED.
		purchaseCleanup(); 

		// display a failed message then turn off the manager
		StartCoroutine( PurchaseFailedMessage() );

		//Flurry, CANCEL_PAYMENT
		FlurryLog_CanceledPayment(purchaseResponse.RESTORED );
	}
	
	// if purchase restore failed
	public virtual void purchaseRestoreFailed()
	{
		// A failed restore shows the failed message and logs as RESTOREFAILED.
		purchaseCleanup(); 

		// display a failed message then turn off the manager
		StartCoroutine( PurchaseFailedMessage() );
		
		//Flurry, CANCEL_PAYMENT
		FlurryLog_CanceledPayment(purchaseResponse.RESTOREFAILED );
	}


	// log when a user cancels a payment
	//
	public virtual void FlurryLog_CanceledPayment( purchaseResponse cancelType )
	{
		//Flurry, set the time considered in flurry
		Dictionary<String,String> flurrySystemInfo = new Dictionary<String,String>();
		
		// determine how long they considered purchasing this amount
		float considerPurchaseTimeEnd = Time.realtimeSinceStartup;	
		// The elapsed time is measured from the last FlurryLog_StartPurchase.
		// FlurryLog_StartPurchase_Login does not reset the start time. Rounding decides the bucket
		// at the edges: 5.4 seconds becomes 5, which is "0-5 sec", and 5.6 becomes 6, which is
		// "6-10 sec".
		int timeConsidered = Mathf.RoundToInt( considerPurchaseTimeEnd - considerPurchaseTimeStart );	
		
		// record the amount and timestamp corresponding with the failed/canceled/restored/whatever purchase
		if( cancelType == purchaseResponse.CANCEL )
		{
			// Only these four responses add parameters. Any other purchaseResponse still logs the
			// event, with an empty dictionary.
			flurrySystemInfo.Add("Amount Canceled", considerPurchaseAmount );
			flurrySystemInfo.Add("Cancel Time", Flurry_GetTimeGroup_Purchase( timeConsidered ) );	
		}
		else if( cancelType == purchaseResponse.FAIL )
		{
			flurrySystemInfo.Add("Amount Failed", considerPurchaseAmount );
			flurrySystemInfo.Add("Failure Time", Flurry_GetTimeGroup_Purchase( timeConsidered ) );
		}
		else if( cancelType == purchaseResponse.RESTORED )
		{
			flurrySystemInfo.Add("Amount Restored", considerPurchaseAmount );
			flurrySystemInfo.Add("Restored Time", Flurry_GetTimeGroup_Purchase( timeConsidered ) );
		}
		else if( cancelType == purchaseResponse.RESTOREFAILED )
		{
			flurrySystemInfo.Add("Amount RestoreFailed", considerPurchaseAmount );
			flurrySystemInfo.Add("RestoreFailed Time", Flurry_GetTimeGroup_Purchase( timeConsidered ) );
		}
		
		// for each purchase, send the amount and time it took to complete or cancel the transaction
		FlurryAndroid.logEvent("BuyGoldAttempt_" + considerPurchaseAmount, flurrySystemInfo, false );
	}


	// log the purchase in flurry
	//
	public virtual System.Collections.IEnumerator FlurryLog_BuyGold( int goldAmountPurchased )
	{
		string amountPurchased = (goldAmountPurchased).ToString();

		//Flurry, BUY_GOLD_ACTUAL_AMOUNT
		Dictionary<String,String> flurrySystemInfo = new Dictionary<String,String>();

		// determine how long they considered purchasing this amount
		float considerPurchaseTimeEnd = Time.realtimeSinceStartup;	
		int timeConsidered = Mathf.RoundToInt( considerPurchaseTimeEnd - considerPurchaseTimeStart );	

		// record the amount and timestamp corresponding with the successful purchase
		flurrySystemInfo.Add("Amount Purchased", amountPurchased );
		flurrySystemInfo.Add("Purchase Time", Flurry_GetTimeGroup_Purchase( timeConsidered ) );
		// The purchaseSuccess methods run Buy_Gold before starting this coroutine, so the all-time
		// total sent here already includes this purchase.
		flurrySystemInfo.Add("Total Gold Purchased", PlayerPrefs.GetInt("alltime_gold_purchased").ToString() );
		flurrySystemInfo.Add("Total Gold Earned", PlayerPrefs.GetInt("alltime_gold_earned").ToString() );
		
		// if there is no stage if you are in the store, record the information about the game progression
		if( fc_mainloop.InstanceScript.currentStage == null )
		{
			// With no stage, the level type is sent with the fixed "NO_STAGE" progression.
			flurrySystemInfo.Add("Active Game Level", fc_mainloop.InstanceScript.levelType + "" );
			flurrySystemInfo.Add("Active Game Progression", "NO_STAGE" );
		}
		else
		{
			// Reading currentStageScript here assumes it is set whenever currentStage is not null.
			flurrySystemInfo.Add("Active Game Level", fc_mainloop.InstanceScript.currentStageScript.locationType + "" );
			flurrySystemInfo.Add("Active Game Progression", fc_mainloop.InstanceScript.currentStageScript.myStage + "" );
		}

		// record the player game progression - highest campaign levels reached
		locationProgression tempProgression = (locationProgression)global.GetHighestPrefInt( global.GetLocationID(location.MONSTER)+"_progression" );
		flurrySystemInfo.Add("Game Progression Max Monster", tempProgression + "" );
		
		tempProgression = (locationProgression)global.GetHighestPrefInt( global.GetLocationID(location.MONSTER_HARD)+"_progression" );
		flurrySystemInfo.Add("Game Progression Max Monster Hard", tempProgression + "" );

		tempProgression = (locationProgression)global.GetHighestPrefInt( global.GetLocationID(location.JUNGLE)+"_progression" );
		flurrySystemInfo.Add("Game Progression Max Jungle", tempProgression + "" );

		tempProgression = (locationProgression)global.GetHighestPrefInt( global.GetLocationID(location.JUNGLE_HARD)+"_progression" );
		flurrySystemInfo.Add("Game Progression Max Jungle Hard", tempProgression + "" );

		tempProgression = (locationProgression)global.GetHighestPrefInt( global.GetLocationID(location.ROBOT)+"_progression" );
		flurrySystemInfo.Add("Game Progression Max Robot", tempProgression + "" );
		
		tempProgression = (locationProgression)global.GetHighestPrefInt( global.GetLocationID(location.ROBOT_HARD)+"_progression" );
		flurrySystemInfo.Add("Game Progression Max Robot Hard", tempProgression + "" );
		
		// for each purchase, send the purchase amount
		FlurryAndroid.logEvent("BuyGold_" + amountPurchased, flurrySystemInfo, false );

		
		// Flurry, send a more global view of the gold purchases since that is what ads would be targeted against
		Dictionary<String,String> flurrySystemInfoGlobal = new Dictionary<String,String>();
		flurrySystemInfoGlobal.Add( "GoldAmount", amountPurchased );
		FlurryAndroid.logEvent("BuyGoldGlobal", flurrySystemInfoGlobal, false );

		// wait a frame, then log the amount to see if the player hit a cash tier for analytics
		yield return null;
		// Waiting one frame keeps the tier events out of the frame that logged the purchase events
		// above.
		FlurryTrackSingleUserPurchases( goldAmountPurchased );
	}


	// log the purchase in flurry
	//
	public virtual void FlurryLog_BuyItem( String itemPurchased, String itemLevel, int ammoPurchased )
	{	
		//Flurry, BUY_GOLD_ACTUAL_AMOUNT
		Dictionary<String,String> flurrySystemInfo = new Dictionary<String,String>();
		
		// record the amount and timestamp corresponding with the successful purchase
		flurrySystemInfo.Add("Item Level", itemLevel );

		// if there is no stage if you are in the store, record the information about the game progression
		if( fc_mainloop.InstanceScript.currentStage == null )
		{
			// This matches the gold log, but with a stage present the progression comes from
			// stageTag.
			flurrySystemInfo.Add("Active Game Level", fc_mainloop.InstanceScript.levelType + "" );
			flurrySystemInfo.Add("Active Game Progression", "NO_STAGE" );
		}
		else
		{
			flurrySystemInfo.Add("Active Game Level", fc_mainloop.InstanceScript.currentStageScript.locationType + "" );
			flurrySystemInfo.Add("Active Game Progression", fc_mainloop.InstanceScript.currentStageScript.stageTag );
		}
		
		// record the player game progression - highest campaign levels reached
		locationProgression tempProgression = (locationProgression)global.GetHighestPrefInt( global.GetLocationID(location.MONSTER)+"_progression" );
		flurrySystemInfo.Add("Game Progression Max Monster", tempProgression + "" );
		
		tempProgression = (locationProgression)global.GetHighestPrefInt( global.GetLocationID(location.MONSTER_HARD)+"_progression" );
		flurrySystemInfo.Add("Game Progression Max Monster Hard", tempProgression + "" );

		tempProgression = (locationProgression)global.GetHighestPrefInt( global.GetLocationID(location.JUNGLE)+"_progression" );
		flurrySystemInfo.Add("Game Progression Max Jungle", tempProgression + "" );

		tempProgression = (locationProgression)global.GetHighestPrefInt( global.GetLocationID(location.JUNGLE_HARD)+"_progression" );
		flurrySystemInfo.Add("Game Progression Max Jungle Hard", tempProgression + "" );

		tempProgression = (locationProgression)global.GetHighestPrefInt( global.GetLocationID(location.ROBOT)+"_progression" );
		flurrySystemInfo.Add("Game Progression Max Robot", tempProgression + "" );
		
		tempProgression = (locationProgression)global.GetHighestPrefInt( global.GetLocationID(location.ROBOT_HARD)+"_progression" );
		flurrySystemInfo.Add("Game Progression Max Robot Hard", tempProgression + "" );

		// log the purchase detail
		FlurryAndroid.logEvent("BuyItem_" + itemPurchased, flurrySystemInfo, false );

		
		// Flurry, global item purchase - used for ads
		Dictionary<String,String> flurrySystemInfoGlobal = new Dictionary<String,String>();
		// 1 means a single ammo purchase, 2 means a fill-up, and 0 or anything else logs the item
		// level instead.
		if(  ammoPurchased == 1 )
		{
			flurrySystemInfoGlobal.Add( "Ammo_Purchased", itemPurchased + "_single" );
		}
		else if( ammoPurchased == 2 )
		{
			flurrySystemInfoGlobal.Add( "Ammo_Purchased", itemPurchased + "_fillUp" );
		}
		else
		{
			flurrySystemInfoGlobal.Add( "Item_Level", itemPurchased + "_" + itemLevel );
		}

		// Any positive value goes to the ammo event. For example, 3 logs an Item_Level parameter
		// under BuyAmmoGlobal.
		if( ammoPurchased > 0 )
		{
			FlurryAndroid.logEvent("BuyAmmoGlobal", flurrySystemInfoGlobal, false );
		}
		else
		{
			FlurryAndroid.logEvent("BuyItemGlobal", flurrySystemInfoGlobal, false );
		}
	}

	// purchase gold -- amount 01
	public virtual void purchaseSuccess01() { Buy_Gold( global.coinValue_01 ); StartCoroutine( FlurryLog_BuyGold( global.coinValue_01 ) ); }	// gold packase 1

	// purchase gold -- amount 02
	public virtual void purchaseSuccess02() { Buy_Gold( global.coinValue_02 ); StartCoroutine( FlurryLog_BuyGold( global.coinValue_02 ) ); }
	
	// purchase gold -- amount 03
	public virtual void purchaseSuccess03() { Buy_Gold( global.coinValue_03 ); StartCoroutine( FlurryLog_BuyGold( global.coinValue_03 ) ); }
	
	// purchase gold -- amount 04
	public virtual void purchaseSuccess04() { Buy_Gold( global.coinValue_04 ); StartCoroutine( FlurryLog_BuyGold( global.coinValue_04 ) ); }
	
	// purchase gold -- amount 05
	public virtual void purchaseSuccess05() { Buy_Gold( global.coinValue_05 ); StartCoroutine( FlurryLog_BuyGold( global.coinValue_05 ) ); }
	
	// purchase gold -- amount 06
	public virtual void purchaseSuccess06() { Buy_Gold( global.coinValue_06 ); StartCoroutine( FlurryLog_BuyGold( global.coinValue_06 ) ); }

	// buy gold02
	//
	public virtual void BuyGold02() 
	{ 
		if( !global.USE_GREE_PURCHASE ) 
		if( Application.internetReachability != NetworkReachability.NotReachable )
		{
			// The same flow as BuyGold01, with the second package.
			CancelWaveString();

			//Flurry, START_PURCHASE
			FlurryLog_StartPurchase( global.coinValue_02 );
		
			StartCoroutine( StartPurchase_Internal() );

			if( !global.SKIP_TESTING_OPTIONS )
				IABAndroid.purchaseProduct( "com.valbetia.fortcourage.buygold02" );
			else
			{				
				IABAndroid.purchaseProduct( "com.valbetia.fortcourage.buygold02" );
			}
		}
		else
		{
			NetworkNotReachable();
		}
	}
	
	// buy gold03
	//
	public virtual void BuyGold03() 
	{ 
		if( !global.USE_GREE_PURCHASE ) 
		if( Application.internetReachability != NetworkReachability.NotReachable )
		{
			// The same flow as BuyGold01, with the third package.
			CancelWaveString();

			//Flurry, START_PURCHASE
			FlurryLog_StartPurchase( global.coinValue_03 );

			StartCoroutine( StartPurchase_Internal() );
		
			if( !global.SKIP_TESTING_OPTIONS )
				IABAndroid.purchaseProduct( "com.valbetia.fortcourage.buygold03" );
			else
			{				
				IABAndroid.purchaseProduct( "com.valbetia.fortcourage.buygold03" );
			}
		}
		else
		{
			NetworkNotReachable();
		}
	}
	
	// buy gold04
	//
	public virtual void BuyGold04() 
	{ 
		if( !global.USE_GREE_PURCHASE ) 
		if( Application.internetReachability != NetworkReachability.NotReachable )
		{
			// The same flow as BuyGold01, with the fourth package.
			CancelWaveString();

			//Flurry, START_PURCHASE
			FlurryLog_StartPurchase( global.coinValue_04 );
		
			StartCoroutine( StartPurchase_Internal() );
			
			if( !global.SKIP_TESTING_OPTIONS )
				IABAndroid.purchaseProduct( "com.valbetia.fortcourage.buygold04" );
			else
			{				
				IABAndroid.purchaseProduct( "com.valbetia.fortcourage.buygold04" );
			}
		}
		else
		{
			NetworkNotReachable();
		}
	}
	
	// buy gold05
	//
	public virtual void BuyGold05() 
	{ 
		if( !global.USE_GREE_PURCHASE ) 
		if( Application.internetReachability != NetworkReachability.NotReachable )
		{
			// The same flow as BuyGold01, with the fifth package.
			CancelWaveString();

			//Flurry, START_PURCHASE
			FlurryLog_StartPurchase( global.coinValue_05 );
		
			StartCoroutine( StartPurchase_Internal() );

			if( !global.SKIP_TESTING_OPTIONS )
				IABAndroid.purchaseProduct( "com.valbetia.fortcourage.buygold05" );
			else
			{				
				IABAndroid.purchaseProduct( "com.valbetia.fortcourage.buygold05" );
			}
		}
		else
		{
			NetworkNotReachable();
		}
	}
	
	// buy gold06
	//
	public virtual void BuyGold06() 
	{ 
		if( !global.USE_GREE_PURCHASE ) 
		if( Application.internetReachability != NetworkReachability.NotReachable )
		{
			// The same flow as BuyGold01, with the sixth package.
			CancelWaveString();

			//Flurry, START_PURCHASE
			FlurryLog_StartPurchase( global.coinValue_06 );
		
			StartCoroutine( StartPurchase_Internal() );
			
			if( !global.SKIP_TESTING_OPTIONS )
				IABAndroid.purchaseProduct( "com.valbetia.fortcourage.buygold06" );
			else
			{				
				IABAndroid.purchaseProduct( "com.valbetia.fortcourage.buygold06" );
			}
		}
		else
		{
			NetworkNotReachable();
		}
	}


	//
	// network check
	//
	public virtual void NetworkNotReachable()
	{
		// 5 seconds before disappearing
		DisplayWaveString( "Please check your network connection and try again", 5f, "red", false );
	}

	//
	// display different results
	//
	public virtual void PurchaseInProgressMessage()
	{
		// stays until canceled
		StartCoroutine( DisplayWaveString( "Purchasing...", 0f, "", false, true ) );
	}

	// 
	public virtual System.Collections.IEnumerator PurchaseSuccededMessage()
	{
		// display a purchase message after purchase, if it hasn't been displayed in a success callback
		if( !purchaseFlowMessageCompleted )
		{
			// indicate the purchase flow message has been hit
			purchaseFlowMessageCompleted = true;
		
			// cancel existing purchase message
			CancelWaveString();
			
			// wait a bit until this message is finished
			while( displayUntilCancelActive )
			{
				// This waits for any message shown until cancelled to clear before showing the
				// result.
				yield return null;
			}

			// 3 seconds before disappearing
			DisplayWaveString( "Purchase Confirmed", 3f, "", false );
		}
	}


	// 
	public virtual System.Collections.IEnumerator PurchaseCanceledMessage()
	{
		// display a purchase message after purchase, if it hasn't been displayed in a success callback
		if( !purchaseFlowMessageCompleted )
		{
			// indicate the purchase flow message has been hit
			purchaseFlowMessageCompleted = true;
		
			// cancel existing purchase message
			CancelWaveString();
			
			// wait a bit until this message is finished
			while( displayUntilCancelActive )
			{
				// Same wait as the success message.
				yield return null;
			}

			// 3 seconds before disappearing
			DisplayWaveString( "Purchase Canceled", 3f, "", false );
		}
	}

	// 
	public virtual System.Collections.IEnumerator PurchaseFailedMessage()
	{
		// display a purchase message after purchase, if it hasn't been displayed in a success callback
		if( !purchaseFlowMessageCompleted )
		{
			// indicate the purchase flow message has been hit
			purchaseFlowMessageCompleted = true;
		
			// cancel existing purchase message
			CancelWaveString();
			
			// wait a bit until this message is finished
			while( displayUntilCancelActive )
			{
				// Same wait as the success message.
				yield return null;
			}

			// 3 seconds before disappearing
			DisplayWaveString( "Purchase Failed", 3f, "", false );
		}
	}






	/* * *
	 * Powerup 'quantity' store items
	 * * */

	
	// buy one of the selected item
	//
	public virtual void BuyCurrentItem_PowerupOne() 
	{
		BuyQuantityItem_One();
	}


	// buy a package of the selected item
	//
	public virtual void BuyCurrentItem_PowerupThree() 
	{
		BuyQuantityItem_PackageDeal();
	}


	// update the corresponding ui
	//
	public virtual void StoreItemQuantityDescription_On( fc_ui_icon_prefab storeItemSource ) 
	{
		// turn off all onscreen info popups
		StoreItemDescription_Off();
		// The other popups are closed, so only this panel is visible.
		StoreItemCharacterGO_Off();	// skins
		StoreItemAmmoGO_Off();		// ammo
		StoreItemSuperGO_Off();		// super weapon
		StoreGoldGO_Off();			// store inapp gold offers

		// Any pending wave message is cleared so it does not overlap the panel.
		CancelWaveString();

		// scale for different platforms
		//
		if( Screen.width < 550 ) storeItemPowerupGO.transform.localScale = new Vector3( .9f, .9f, .9f );
		else storeItemPowerupGO.transform.localScale = new Vector3( 1, 1, 1 );

		// turn on the gameobject
		storeItemPowerupGO.SetActiveRecursively(true);


		// store the corresponding store item for the functions calling this fct
		selectedStoreItem_source = storeItemSource; 


		// update the ui, and item, with costs and costs, counts, etc
		//
		powerupTitleText.Text = storeItemSource.title;
		powerupDescText.Text = storeItemSource.description;
		// This shows as current over max, for example "2 / 5".
		powerupCountText.Text = storeItemSource.itemCurrentCount.ToString() + " / " + storeItemSource.maxCount.ToString();
		
		powerupOneDescText.Text = storeItemSource.oneDesc;
		powerupOneCostText.Text = storeItemSource.oneCost.ToString();

		powerupThreeDescText.Text = storeItemSource.packageDesc;
		powerupThreeCostText.Text = storeItemSource.packageCost.ToString();

		// activate the turned off highlighted button for weapons or whatever
		highlightbuttonGO.transform.parent = storeItemSource.gameObject.transform;
		highlightbuttonGO.transform.position = storeItemSource.gameObject.transform.position;
		highlightbuttonGO.active = true;
		
		// if you are at max, disable the purchase buttons
		if( selectedStoreItem_source.itemCurrentCount >= selectedStoreItem_source.maxCount ) 
		{
			// Both purchase buttons are hidden once the item is at max, so neither buy path can be
			// reached from this panel.
			powerupOneButton.SetActiveRecursively( false );
			powerupThreeButton.SetActiveRecursively( false );
		}
	}


	// hide the store and show the total store scene selection screen
	//
	public virtual void StoreItemQuantityDescription_Off() 
	{
		// This only hides the powerup panel. The highlight stays where it was placed.
		storeItemPowerupGO.SetActiveRecursively(false);
	}
	

	// buy one item and update the store ui, also update the corresponding icon
	//
	public virtual void BuyQuantityItem_One() 
	{
		// get the total gold and see if you have enough to make the purchase
		int totalGoldCurrent = PlayerPrefs.GetInt( "total_gold" );
		// A purchase needs enough gold and a count below maxCount. Equal gold passes, so 100 gold
		// buys an item costing 100 and leaves 0.
		if( (totalGoldCurrent - (selectedStoreItem_source.oneCost)) >= 0 
			&& selectedStoreItem_source.itemCurrentCount < selectedStoreItem_source.maxCount )
		{	
			// click sound
			mainloopScript.PlayUISound( uiSound.PURCHASE );

			// update and save the local and playerprefs counts
			selectedStoreItem_source.itemCurrentCount = selectedStoreItem_source.itemCurrentCount + 1;
			// Counts are clamped to maxCount after adding.
			if( selectedStoreItem_source.itemCurrentCount > selectedStoreItem_source.maxCount ) selectedStoreItem_source.itemCurrentCount = selectedStoreItem_source.maxCount;
			
			// copy to prefs and mainloop if supercharge
			global.SetAllPrefs( selectedStoreItem + "_quantity", selectedStoreItem_source.itemCurrentCount );
			// Supercharges are matched by key string and also mirrored into mainloopScript, so the
			// running game sees the new count without reading prefs.
			if( selectedStoreItem == "supercharges" ) mainloopScript.superCharges = selectedStoreItem_source.itemCurrentCount;

			// get the store cost and check pref gold against cost, if enough for purch, take away from total gold and save
			// deduct the one shot cost from the player account after purchase
			global.SetAllPrefs( "total_gold", totalGoldCurrent-(selectedStoreItem_source.oneCost) );

			// record that some gold was spent on this item
			global.SetAllPrefs( "totalSpent_oneshots", PlayerPrefs.GetInt( "totalSpent_oneshots" )+(selectedStoreItem_source.oneCost) );
		
			// update ui
			BuildPanel_UpdateGold( totalGoldCurrent-(selectedStoreItem_source.oneCost) );
			
			// make sure icon is proper
			selectedStoreItem_source.OnEnable();
			// Re-running the icon's handlers refreshes its count and reselects it.
			selectedStoreItem_source.OnClick();
			
			// log it with flurry
			FlurryLog_BuyItem( selectedStoreItem, "single", 0 );
		}
		else if( selectedStoreItem_source.itemCurrentCount < selectedStoreItem_source.maxCount )
		{ 
			// The message appears only when the item is below max. At max, a click does nothing.
			NotEnoughGold();
		} 
	}


	// buy a package of an item and update the store ui, also update the corresponding icon
	//
	public virtual void BuyQuantityItem_PackageDeal() 
	{
		// get the total gold and see if you have enough to make the purchase
		int totalGoldCurrent = PlayerPrefs.GetInt( "total_gold" );
		// The same rules apply as for a single buy, but against packageCost.
		if( (totalGoldCurrent - (selectedStoreItem_source.packageCost)) >= 0
			&& selectedStoreItem_source.itemCurrentCount < selectedStoreItem_source.maxCount )
		{
			// click sound
			mainloopScript.PlayUISound( uiSound.PURCHASE );
			
			// update and save the local and playerprefs counts
			selectedStoreItem_source.itemCurrentCount = selectedStoreItem_source.itemCurrentCount + selectedStoreItem_source.packageQuantity;
			// The package quantity can overshoot, and the clamp removes the excess while the full
			// packageCost is still deducted. For example, count 4, max 5 and quantity 3 gives 7,
			// which is clamped to 5.
			if( selectedStoreItem_source.itemCurrentCount > selectedStoreItem_source.maxCount ) selectedStoreItem_source.itemCurrentCount = selectedStoreItem_source.maxCount;
			
			// copy to prefs and mainloop if supercharge
			global.SetAllPrefs( selectedStoreItem + "_quantity", selectedStoreItem_source.itemCurrentCount );
			if( selectedStoreItem == "supercharges" ) mainloopScript.superCharges = selectedStoreItem_source.itemCurrentCount;
			
			// get the store cost and check pref gold against cost, if enough for purch, take away from total gold and save
			// deduct the package cost from the player account after purchase
			global.SetAllPrefs( "total_gold", totalGoldCurrent-(selectedStoreItem_source.packageCost) );

			// record that some gold was spent on this item
			global.SetAllPrefs( "totalSpent_oneshots", PlayerPrefs.GetInt( "totalSpent_oneshots" )+(selectedStoreItem_source.packageCost) );

			// update ui
			BuildPanel_UpdateGold( totalGoldCurrent-(selectedStoreItem_source.packageCost) );

			// make sure icon is proper
			selectedStoreItem_source.OnEnable();
			selectedStoreItem_source.OnClick();
			
			// log it with flurry
			FlurryLog_BuyItem( selectedStoreItem, "package", 0 );
		}
		else if( selectedStoreItem_source.itemCurrentCount < selectedStoreItem_source.maxCount )
		{
			// The message appears only when below max. An item at max gets no message.
			NotEnoughGold();
		} 
	}


	/* * *
	 * Powerup and oneshot store item's selected item
	 * * */

	public virtual void SetActiveStoreItem( String item, GameObject itemGO )
	{
		// This key prefixes the "_quantity" and "_level" prefs and names the "BuyItem_" analytics
		// event, so it must match the pref naming used elsewhere.
		selectedStoreItem = item;
		selectedStoreItemGO = itemGO;
	}

	public virtual String GetActiveStoreItem()
	{
		return selectedStoreItem;
	}

	public virtual GameObject GetActiveStoreItemGO()
	{
		return selectedStoreItemGO;
	}

	public virtual bool StoreItemNotEquipped()
	{
		// This is true only when the selected item matches none of the four dropped-in weapon
		// keys.
		return ( selectedStoreItem != weaponDroppedInP101Mtx && selectedStoreItem != weaponDroppedInP102Mtx
			&& selectedStoreItem != weaponDroppedInP201Mtx && selectedStoreItem != weaponDroppedInP202Mtx );
	}
}
