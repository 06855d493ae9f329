using System.Collections;
using UnityEngine;

public partial class fc_ui : MonoBehaviour
{
	public virtual void ListButtons_On()
	{
		if(Screen.width < 550)
		{
			button01GO.transform.localScale = new Vector3(0.9f,0.9f,0.9f);
			button02GO.transform.localScale = new Vector3(0.9f,0.9f,0.9f);
			button03GO.transform.localScale = new Vector3(0.9f,0.9f,0.9f);
			button04GO.transform.localScale = new Vector3(0.9f,0.9f,0.9f);
	
			float b01x = -219;
			button01GO.transform.position = new Vector3(b01x, button01GO.transform.position.y, button01GO.transform.position.z);
			
			float b02x = -73;
			button02GO.transform.position = new Vector3(b02x, button02GO.transform.position.y, button02GO.transform.position.z);
					
			float b03x = 73;
			button03GO.transform.position = new Vector3(b03x, button03GO.transform.position.y, button03GO.transform.position.z);
					
			float b04x = 219;
			button04GO.transform.position = new Vector3(b04x, button04GO.transform.position.y, button04GO.transform.position.z);
	
			float b01y = 265;
			button01GO.transform.position = new Vector3(button01GO.transform.position.x, b01y, button01GO.transform.position.z);
	
			float b02y = 265;
			button02GO.transform.position = new Vector3(button02GO.transform.position.x, b02y, button02GO.transform.position.z);
		
			float b03y = 265;
			button03GO.transform.position = new Vector3(button03GO.transform.position.x, b03y, button03GO.transform.position.z);
		
			float b04y = 265;
			button04GO.transform.position = new Vector3(button04GO.transform.position.x, b04y, button04GO.transform.position.z);
		}
		else
		{
			button01GO.transform.localScale = new Vector3(1,1,1);
			button02GO.transform.localScale = new Vector3(1,1,1);
			button03GO.transform.localScale = new Vector3(1,1,1);
			button04GO.transform.localScale = new Vector3(1,1,1);
	
			float b01x2 = -240;
			button01GO.transform.position = new Vector3(b01x2, button01GO.transform.position.y, button01GO.transform.position.z);
			
			float b02x2 = -80;
			button02GO.transform.position = new Vector3(b02x2, button02GO.transform.position.y, button02GO.transform.position.z);
					
			float b03x2 = 80;
			button03GO.transform.position = new Vector3(b03x2, button03GO.transform.position.y, button03GO.transform.position.z);
					
			float b04x2 = 240;
			button04GO.transform.position = new Vector3(b04x2, button04GO.transform.position.y, button04GO.transform.position.z);
	
			float b01y2 = 263.5f;
			button01GO.transform.position = new Vector3(button01GO.transform.position.x, b01y2, button01GO.transform.position.z);
	
			float b02y2 = 263.5f;
			button02GO.transform.position = new Vector3(button02GO.transform.position.x, b02y2, button02GO.transform.position.z);
		
			float b03y2 = 263.5f;
			button03GO.transform.position = new Vector3(button03GO.transform.position.x, b03y2, button03GO.transform.position.z);
		
			float b04y2 = 263.5f;
			button04GO.transform.position = new Vector3(button04GO.transform.position.x, b04y2, button04GO.transform.position.z);
		}
	
		button01GO.SetActiveRecursively(true);
		button02GO.SetActiveRecursively(true);
		button03GO.SetActiveRecursively(true);
		button04GO.SetActiveRecursively(true);
		
		StartCoroutine(UpdateListView());
	}


	public virtual void ListButtons_Off()
	{
		button01GO.SetActiveRecursively(false);
		button02GO.SetActiveRecursively(false);
		button03GO.SetActiveRecursively(false);
		button04GO.SetActiveRecursively(false);
	}

	public virtual IEnumerator UpdateListView()
	{
	
		StoreItemDescription_Off();
		StoreItemCharacterGO_Off();
		StoreItemAmmoGO_Off();
		StoreItemSuperGO_Off();
		StoreItemQuantityDescription_Off();
		StoreGoldGO_Off();
		
		CancelWaveString();
		CancelEquip();
	

		if(activeTab == 1)
		{
			if(!scrollListActive01)
			{
				scrollListActive01 = true;
				scrollList01.gameObject.SetActiveRecursively(true);
				yield return new WaitForEndOfFrame();
			}
		
			scrollList01.gameObject.SetActiveRecursively(true);
			scrollList02.gameObject.SetActiveRecursively(false);
			scrollList03.gameObject.SetActiveRecursively(false);
			scrollList04.gameObject.SetActiveRecursively(false);
			
			highlightC1Slots.SetActiveRecursively(true);
			highlightC2Slots.SetActiveRecursively(false);
			
			float zpos = 5;
			button01GO.transform.localPosition = new Vector3(button01GO.transform.localPosition.x, button01GO.transform.localPosition.y, zpos);
			
			float zpos2 = 70;
			button02GO.transform.localPosition = new Vector3(button02GO.transform.localPosition.x, button02GO.transform.localPosition.y, zpos2);
			
			float zpos3 = 70;
			button03GO.transform.localPosition = new Vector3(button03GO.transform.localPosition.x, button03GO.transform.localPosition.y, zpos3);

			float zpos4 = 70;
			button04GO.transform.localPosition = new Vector3(button04GO.transform.localPosition.x, button04GO.transform.localPosition.y, zpos4);		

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
			
			float zpos6 = 70;
			button01GO.transform.localPosition = new Vector3(button01GO.transform.localPosition.x, button01GO.transform.localPosition.y, zpos6);
			
			float zpos7 = 5;
			button02GO.transform.localPosition = new Vector3(button02GO.transform.localPosition.x, button02GO.transform.localPosition.y, zpos7);
			
			float zpos8 = 70;
			button03GO.transform.localPosition = new Vector3(button03GO.transform.localPosition.x, button03GO.transform.localPosition.y, zpos8);
			
			float zpos9 = 70;
			button04GO.transform.localPosition = new Vector3(button04GO.transform.localPosition.x, button04GO.transform.localPosition.y, zpos9);	
			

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
			
			float zpos10 = 70;
			button01GO.transform.localPosition = new Vector3(button01GO.transform.localPosition.x, button01GO.transform.localPosition.y, zpos10);
			
			float zpos11 = 70;
			button02GO.transform.localPosition = new Vector3(button02GO.transform.localPosition.x, button02GO.transform.localPosition.y, zpos11);
			
			float zpos12 = 5;
			button03GO.transform.localPosition = new Vector3(button03GO.transform.localPosition.x, button03GO.transform.localPosition.y, zpos12);
			
			float zpos13 = 70;
			button04GO.transform.localPosition = new Vector3(button04GO.transform.localPosition.x, button04GO.transform.localPosition.y, zpos13);	
			
			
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
			
			float zpos14 = 70;
			button01GO.transform.localPosition = new Vector3(button01GO.transform.localPosition.x, button01GO.transform.localPosition.y, zpos14);
			
			float zpos15 = 70;
			button02GO.transform.localPosition = new Vector3(button02GO.transform.localPosition.x, button02GO.transform.localPosition.y, zpos15);
			
			float zpos16 = 70;
			button03GO.transform.localPosition = new Vector3(button03GO.transform.localPosition.x, button03GO.transform.localPosition.y, zpos16);
			
			float zpos17 = 5;
			button04GO.transform.localPosition = new Vector3(button04GO.transform.localPosition.x, button04GO.transform.localPosition.y, zpos17);	
			
			
			button01UIButtonScript.Color = new Color(0.75f,0.75f,0.75f,1);
			button01SpriteTextScript.Color = new Color(0.75f,0.75f,0.75f,1);
			
			button02UIButtonScript.Color = new Color(0.75f,0.75f,0.75f,1);
			button02SpriteTextScript.Color = new Color(0.75f,0.75f,0.75f,1);
			
			button03UIButtonScript.Color = new Color(0.75f,0.75f,0.75f,1);
			button03SpriteTextScript.Color = new Color(0.75f,0.75f,0.75f,1);
			
			button04UIButtonScript.Color = new Color(1,1,1,1);
			button04SpriteTextScript.Color = new Color(1,1,1,1);

		}

		highlightbuttonGO.active = false;
		
		ArrowsScrollListInit(); //auto setting of scrollable list prerequisites
		ArrowsShowHide();
	}

}
