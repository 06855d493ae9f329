/*
 * Intro panel that looks up the MenuSystem panel manager on start and, after two seconds, advances
 * the menu.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class fc_ui_intro_auto_advance : MonoBehaviour {
	private GameObject pointerGO;
	private UIPanelManager pointerScript;
	private string internalName;
	
	public fc_ui_intro_auto_advance() {
	}
		
	// Use this for initialization
	public virtual void Start()	{
		pointerGO = GameObject.Find("MenuSystem");
		pointerScript = pointerGO.GetComponent("UIPanelManager") as UIPanelManager;
		internalName = gameObject.name;
		
		// Debug stuff.
		global.DebugLog("this menu name: " + internalName, (int)debugLog.HUD);
		
		StartCoroutine(TimedWait());
	}
	
	// this brings us to the next menu after 2 seconds
	public virtual IEnumerator TimedWait() {
		global.DebugLog("entered timed wait", (int)debugLog.HUD);
		yield return new WaitForSeconds(2);
		global.DebugLog("pointerScript.CurrentPanel " + pointerScript.CurrentPanel.name + " internal name " + internalName, (int)debugLog.HUD);
		// It advances only if this object's panel is still the current one, so a panel the user
		// already left during the wait is not skipped past.
		if(pointerScript.CurrentPanel.name == internalName)
			pointerScript.MoveForward();
	}
}
