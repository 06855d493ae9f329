/*
 * Lays out and shows or hides a row of four tab buttons, and switches which of four scroll lists
 * is visible. ListButtons_On sizes and places the buttons based on screen width, activates them,
 * then starts UpdateListView. UpdateListView reads the shared activeTab field and turns off the
 * store detail panels. It then shows only the matching scroll list and marks the matching button
 * with full white colour and a local z of 5, while the other buttons get grey and a z of 70. Each
 * scrollListActive flag records whether its list has already been activated once.
 */
using System.Collections;
using UnityEngine;

public partial class fc_ui : MonoBehaviour
{
	/// <summary>
	/// Chooses one of two fixed layouts, activates the buttons, then starts UpdateListView. Every
	/// call starts a new coroutine, so calling this again before the previous one finishes runs
	/// both.
	/// </summary>
	public virtual void ListButtons_On()
	{
		// Screens narrower than 550 pixels get the compact layout. For example, a width of 480
		// takes this branch, and a width of 550 or more takes the else branch.
		if(Screen.width < 550)
		{
			button01GO.transform.localScale = new Vector3(0.9f,0.9f,0.9f);
			button02GO.transform.localScale = new Vector3(0.9f,0.9f,0.9f);
			button03GO.transform.localScale = new Vector3(0.9f,0.9f,0.9f);
			button04GO.transform.localScale = new Vector3(0.9f,0.9f,0.9f);
	
			// In the compact layout the buttons sit symmetrically about x = 0, 146 units apart
			// (-219, -73, 73, 219). These are world positions, and y and z are kept for now.
			button01GO.transform.position = new Vector3(-219, button01GO.transform.position.y, button01GO.transform.position.z);
			button02GO.transform.position = new Vector3(-73, button02GO.transform.position.y, button02GO.transform.position.z);
			button03GO.transform.position = new Vector3(73, button03GO.transform.position.y, button03GO.transform.position.z);
			button04GO.transform.position = new Vector3(219, button04GO.transform.position.y, button04GO.transform.position.z);

			// A second pass sets y to 265. It reuses the x that was just written, so these lines
			// must stay after the x assignments.
			button01GO.transform.position = new Vector3(button01GO.transform.position.x, 265, button01GO.transform.position.z);
			button02GO.transform.position = new Vector3(button02GO.transform.position.x, 265, button02GO.transform.position.z);
			button03GO.transform.position = new Vector3(button03GO.transform.position.x, 265, button03GO.transform.position.z);
			button04GO.transform.position = new Vector3(button04GO.transform.position.x, 265, button04GO.transform.position.z);
		}
		else
		{
			// The wider layout uses full scale, a 160-unit spacing (-240, -80, 80, 240) and y =
			// 263.5.
			button01GO.transform.localScale = new Vector3(1,1,1);
			button02GO.transform.localScale = new Vector3(1,1,1);
			button03GO.transform.localScale = new Vector3(1,1,1);
			button04GO.transform.localScale = new Vector3(1,1,1);
	
			button01GO.transform.position = new Vector3(-240, button01GO.transform.position.y, button01GO.transform.position.z);
			button02GO.transform.position = new Vector3(-80, button02GO.transform.position.y, button02GO.transform.position.z);
			button03GO.transform.position = new Vector3(80, button03GO.transform.position.y, button03GO.transform.position.z);
			button04GO.transform.position = new Vector3(240, button04GO.transform.position.y, button04GO.transform.position.z);

			button01GO.transform.position = new Vector3(button01GO.transform.position.x, 263.5f, button01GO.transform.position.z);
			button02GO.transform.position = new Vector3(button02GO.transform.position.x, 263.5f, button02GO.transform.position.z);
			button03GO.transform.position = new Vector3(button03GO.transform.position.x, 263.5f, button03GO.transform.position.z);
			button04GO.transform.position = new Vector3(button04GO.transform.position.x, 263.5f, button04GO.transform.position.z);
		}
	
		// The buttons are activated only after they have been positioned, so they first appear
		// already in their final layout.
		button01GO.SetActiveRecursively(true);
		button02GO.SetActiveRecursively(true);
		button03GO.SetActiveRecursively(true);
		button04GO.SetActiveRecursively(true);
		
		StartCoroutine(UpdateListView());
	}


	/// <summary>
	/// Only deactivates the four buttons. It leaves the scroll lists, the highlights and the flags
	/// as they are.
	/// </summary>
	public virtual void ListButtons_Off()
	{
		button01GO.SetActiveRecursively(false);
		button02GO.SetActiveRecursively(false);
		button03GO.SetActiveRecursively(false);
		button04GO.SetActiveRecursively(false);
	}

	/// <summary>
	/// Refreshes the list view for the current activeTab. It may pause for one end-of-frame before
	/// it finishes, so code that reads the result right after StartCoroutine may still see the
	/// previous state.
	/// </summary>
	public virtual IEnumerator UpdateListView()
	{
	
		// Every store detail panel is turned off first, whichever tab is active, so switching tabs
		// never leaves details from the previous list on screen.
		StoreItemDescription_Off();
		StoreItemCharacterGO_Off();
		StoreItemAmmoGO_Off();
		StoreItemSuperGO_Off();
		StoreItemQuantityDescription_Off();
		StoreGoldGO_Off();
		
		// CancelWaveString and CancelEquip run before any tab branch. This makes them happen on
		// every refresh, including refreshes where activeTab is outside 1 to 4.
		CancelWaveString();
		CancelEquip();
	

		// Values of activeTab other than 1 to 4 match no branch. In that case the scroll lists,
		// the button colours and the button depths are left unchanged, but the arrows are still
		// recomputed below.
		if(activeTab == 1)
		{
			// Only the first time this list is shown, it is activated and the coroutine yields
			// until the end of the frame. After that the flag stays true, so later switches to
			// this tab run without waiting.
			if(!scrollListActive01)
			{
				scrollListActive01 = true;
				scrollList01.gameObject.SetActiveRecursively(true);
				yield return new WaitForEndOfFrame();
			}
		
			// The list is activated again here, because the first-time block is skipped on later
			// visits. The other three lists are hidden, so exactly one list is active when this
			// branch finishes.
			scrollList01.gameObject.SetActiveRecursively(true);
			scrollList02.gameObject.SetActiveRecursively(false);
			scrollList03.gameObject.SetActiveRecursively(false);
			scrollList04.gameObject.SetActiveRecursively(false);
			
			// Tab 1 uses highlightC1Slots and tab 2 uses highlightC2Slots. Tabs 3 and 4 turn both
			// of them off.
			highlightC1Slots.SetActiveRecursively(true);
			highlightC2Slots.SetActiveRecursively(false);
			
			// Only local z changes here. The selected button gets 5 and the others get 70, while x
			// and y keep the layout from ListButtons_On.
			button01GO.transform.localPosition = new Vector3(button01GO.transform.localPosition.x, button01GO.transform.localPosition.y, 5);
			button02GO.transform.localPosition = new Vector3(button02GO.transform.localPosition.x, button02GO.transform.localPosition.y, 70);
			button03GO.transform.localPosition = new Vector3(button03GO.transform.localPosition.x, button03GO.transform.localPosition.y, 70);
			button04GO.transform.localPosition = new Vector3(button04GO.transform.localPosition.x, button04GO.transform.localPosition.y, 70);

			// The selected button's background and its text are both pure white. The other buttons
			// are tinted to 0.75 grey at full alpha.
			button01UIButtonScript.Color = new Color(1,1,1,1);
			button01SpriteTextScript.Color = new Color(1,1,1,1);
			
			button02UIButtonScript.Color = new Color(0.75f,0.75f,0.75f,1);
			button02SpriteTextScript.Color = new Color(0.75f,0.75f,0.75f,1);
			
			button03UIButtonScript.Color = new Color(0.75f,0.75f,0.75f,1);
			button03SpriteTextScript.Color = new Color(0.75f,0.75f,0.75f,1);
			
			button04UIButtonScript.Color = new Color(0.75f,0.75f,0.75f,1);
			button04SpriteTextScript.Color = new Color(0.75f,0.75f,0.75f,1);
		}
		
		else if(activeTab == 2)
		{
			if(!scrollListActive02)
			{
				scrollListActive02 = true;
				scrollList02.gameObject.SetActiveRecursively(true);
				yield return new WaitForEndOfFrame();
			}
		
			scrollList01.gameObject.SetActiveRecursively(false);
			scrollList02.gameObject.SetActiveRecursively(true);
			scrollList03.gameObject.SetActiveRecursively(false);
			scrollList04.gameObject.SetActiveRecursively(false);
			
			highlightC1Slots.SetActiveRecursively(false);
			highlightC2Slots.SetActiveRecursively(true);
			
			button01GO.transform.localPosition = new Vector3(button01GO.transform.localPosition.x, button01GO.transform.localPosition.y, 70);
			button02GO.transform.localPosition = new Vector3(button02GO.transform.localPosition.x, button02GO.transform.localPosition.y, 5);
			button03GO.transform.localPosition = new Vector3(button03GO.transform.localPosition.x, button03GO.transform.localPosition.y, 70);
			button04GO.transform.localPosition = new Vector3(button04GO.transform.localPosition.x, button04GO.transform.localPosition.y, 70);
			

			button01UIButtonScript.Color = new Color(0.75f,0.75f,0.75f,1);
			button01SpriteTextScript.Color = new Color(0.75f,0.75f,0.75f,1);
			
			button02UIButtonScript.Color = new Color(1,1,1,1);
			button02SpriteTextScript.Color = new Color(1,1,1,1);
			
			button03UIButtonScript.Color = new Color(0.75f,0.75f,0.75f,1);
			button03SpriteTextScript.Color = new Color(0.75f,0.75f,0.75f,1);
			
			button04UIButtonScript.Color = new Color(0.75f,0.75f,0.75f,1);
			button04SpriteTextScript.Color = new Color(0.75f,0.75f,0.75f,1);
		}
		
		else if(activeTab == 3)
		{
			// This branch follows the same pattern as tabs 1 and 2, but for list 3 with its own
			// first-time flag.
			if(!scrollListActive03)
			{
				scrollListActive03 = true;
				scrollList03.gameObject.SetActiveRecursively(true);
				yield return new WaitForEndOfFrame();
			}
			
			scrollList01.gameObject.SetActiveRecursively(false);
			scrollList02.gameObject.SetActiveRecursively(false);
			scrollList03.gameObject.SetActiveRecursively(true);
			scrollList04.gameObject.SetActiveRecursively(false);
			
			highlightC1Slots.SetActiveRecursively(false);
			highlightC2Slots.SetActiveRecursively(false);
			
			button01GO.transform.localPosition = new Vector3(button01GO.transform.localPosition.x, button01GO.transform.localPosition.y, 70);
			button02GO.transform.localPosition = new Vector3(button02GO.transform.localPosition.x, button02GO.transform.localPosition.y, 70);
			button03GO.transform.localPosition = new Vector3(button03GO.transform.localPosition.x, button03GO.transform.localPosition.y, 5);
			button04GO.transform.localPosition = new Vector3(button04GO.transform.localPosition.x, button04GO.transform.localPosition.y, 70);
			
			
			button01UIButtonScript.Color = new Color(0.75f,0.75f,0.75f,1);
			button01SpriteTextScript.Color = new Color(0.75f,0.75f,0.75f,1);
			
			button02UIButtonScript.Color = new Color(0.75f,0.75f,0.75f,1);
			button02SpriteTextScript.Color = new Color(0.75f,0.75f,0.75f,1);
			
			button03UIButtonScript.Color = new Color(1,1,1,1);
			button03SpriteTextScript.Color = new Color(1,1,1,1);
			
			button04UIButtonScript.Color = new Color(0.75f,0.75f,0.75f,1);
			button04SpriteTextScript.Color = new Color(0.75f,0.75f,0.75f,1);

		}
		
		else if(activeTab == 4)
		{
			// This branch repeats the same pattern for list 4.
			if(!scrollListActive04)
			{
				scrollListActive04 = true;
				scrollList04.gameObject.SetActiveRecursively(true);
				yield return new WaitForEndOfFrame();
			}
			
			scrollList01.gameObject.SetActiveRecursively(false);
			scrollList02.gameObject.SetActiveRecursively(false);
			scrollList03.gameObject.SetActiveRecursively(false);
			scrollList04.gameObject.SetActiveRecursively(true);
			
			highlightC1Slots.SetActiveRecursively(false);
			highlightC2Slots.SetActiveRecursively(false);
			
			button01GO.transform.localPosition = new Vector3(button01GO.transform.localPosition.x, button01GO.transform.localPosition.y, 70);
			button02GO.transform.localPosition = new Vector3(button02GO.transform.localPosition.x, button02GO.transform.localPosition.y, 70);
			button03GO.transform.localPosition = new Vector3(button03GO.transform.localPosition.x, button03GO.transform.localPosition.y, 70);
			button04GO.transform.localPosition = new Vector3(button04GO.transform.localPosition.x, button04GO.transform.localPosition.y, 5);
			
			
			button01UIButtonScript.Color = new Color(0.75f,0.75f,0.75f,1);
			button01SpriteTextScript.Color = new Color(0.75f,0.75f,0.75f,1);
			
			button02UIButtonScript.Color = new Color(0.75f,0.75f,0.75f,1);
			button02SpriteTextScript.Color = new Color(0.75f,0.75f,0.75f,1);
			
			button03UIButtonScript.Color = new Color(0.75f,0.75f,0.75f,1);
			button03SpriteTextScript.Color = new Color(0.75f,0.75f,0.75f,1);
			
			button04UIButtonScript.Color = new Color(1,1,1,1);
			button04SpriteTextScript.Color = new Color(1,1,1,1);

		}

		// The highlight button is hidden after every tab switch, including when activeTab matches
		// no branch.
		highlightbuttonGO.active = false;
		
		// The arrow setup runs last, after the wanted list has been made active, so that
		// ArrowsScrollListInit and ArrowsShowHide act on the list that is now visible.
		ArrowsScrollListInit(); //auto setting of scrollable list prerequisites
		ArrowsShowHide();
	}

}
