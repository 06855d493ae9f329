/*
 * Logs each drag-and-drop phase of the dragged UI object to the HUD debug channel, and destroys
 * this game object once a cancelled drag has finished.
 */
#pragma warning disable 0168
#pragma warning disable 1591

using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public partial class fc_ui_draggable : MonoBehaviour {
	
	private UIButton scriptPointer;
	
	public fc_ui_draggable() {
		scriptPointer = null;
	}
	
	public virtual void Start() {
	}
	
	/// <summary>
	/// Update has an empty branch, so only the discrete phases are logged; Dropped has no case and
	/// no default, so it does nothing here.
	/// </summary>
	public virtual void OnEZDragDrop(EZDragDropParams parms) {
		switch (parms.evt) {
			case EZDragDropEvent.Begin: {
				@global.DebugLog(parms.dragObj.name + " EZDragDropEvent.Begin", (int)debugLog.HUD);
				break;
			}
			case EZDragDropEvent.Update: {
				break;
			}
			case EZDragDropEvent.DragEnter: {
				@global.DebugLog(parms.dragObj.name + " EZDragDropEvent.DragEnter", (int)debugLog.HUD);
				break;
			}
			case EZDragDropEvent.DragExit: {
				@global.DebugLog(parms.dragObj.name + " EZDragDropEvent.DragExit", (int)debugLog.HUD);
				break;
			}
			case EZDragDropEvent.Cancelled: {
				@global.DebugLog(parms.dragObj.name + " EZDragDropEvent.Cancelled", (int)debugLog.HUD);
				break;
			}
			case EZDragDropEvent.CancelDone: {
				@global.DebugLog(parms.dragObj.name + " EZDragDropEvent.CancelDone", (int)debugLog.HUD);
				// Unity defers Destroy to the end of the frame, so the break and the rest of this
				// handler still run.
				UnityEngine.Object.Destroy(gameObject);
				break;
			}
		}
	}
}
