// Stand-in for EZ GUI's controls (AnBSoft EZ GUI): UIButton, UIBtnLoadScene, the IUIObject / IEZDragDrop
// interfaces and the drag-and-drop message (EZDragDropParams, EZDragDropEvent).
// No input is read here: a host presses a button by calling Press() (after setting the scene's wiring,
// scriptWithMethodToInvoke / methodToInvoke), and drives a drag with DragBegin() / DropOn(target).
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

// What drag and drop needs of an object: whether the drop was taken.
public interface IEZDragDrop
{
	bool DropHandled { get; set; }
}

// A GUI control as the game sees it (a component: its object, transform and name).
public interface IUIObject : IEZDragDrop
{
	GameObject gameObject { get; }
	Transform transform { get; }
	string name { get; set; }
}

// The steps of a drag, sent as "OnEZDragDrop" messages.
public enum EZDragDropEvent
{
	Begin,
	Update,
	DragEnter,
	DragExit,
	Dropped,
	Cancelled,
	CancelDone
}

// One drag-and-drop message: which step, the dragged object and the object it was dropped on.
public class EZDragDropParams
{
	public EZDragDropEvent evt;
	public IUIObject dragObj;
	public GameObject dropTarget;

	public EZDragDropParams(EZDragDropEvent evt, IUIObject dragObj, GameObject dropTarget)
	{
		this.evt = evt;
		this.dragObj = dragObj;
		this.dropTarget = dropTarget;
	}
}

// A button: when pressed it calls methodToInvoke on scriptWithMethodToInvoke (the scene's wiring).
[Serializable]
public class UIButton : SpriteRoot, IUIObject
{
	public enum CONTROL_STATE
	{
		NORMAL,
		OVER,
		ACTIVE,
		DISABLED
	}

	// The scene's wiring: the script and the name of its method that a press calls.
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";

	[SerializeField]
	protected CONTROL_STATE controlState = CONTROL_STATE.NORMAL;
	protected bool dropHandled;
	protected bool isDragging;

	public virtual bool controlIsEnabled
	{
		get { return controlState != CONTROL_STATE.DISABLED; }
		set { SetControlState(value ? CONTROL_STATE.NORMAL : CONTROL_STATE.DISABLED); }
	}

	public virtual void SetControlState(CONTROL_STATE s)
	{
		controlState = s;
	}

	public virtual bool DropHandled
	{
		get { return dropHandled; }
		set { dropHandled = value; }
	}

	// Presses the button, as a tap on it would: calls methodToInvoke on scriptWithMethodToInvoke
	// (a coroutine method is started on that script). With no script wired, the method is sent
	// to the button's own object by SendMessage. A disabled, hidden or inactive button does nothing.
	// Returns whether the press was taken.
	public virtual bool Press()
	{
		if (!controlIsEnabled || IsHidden() || !gameObject.active)
		{
			Debug.Log("[button] " + gameObject.name + ": not pressable");
			return false;
		}
		if (string.IsNullOrEmpty(methodToInvoke))
			return true;
		if (scriptWithMethodToInvoke == null)
		{
			gameObject.SendMessage(methodToInvoke, SendMessageOptions.DontRequireReceiver);
			return true;
		}
		InvokeOn(scriptWithMethodToInvoke, methodToInvoke);
		return true;
	}

	// Calls a method without arguments (or with this button as its one argument) on the script.
	protected virtual void InvokeOn(MonoBehaviour script, string method)
	{
		BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		Type t = script.GetType();
		MethodInfo found = null;
		object[] args = null;
		for (Type k = t; k != null && found == null; k = k.BaseType)
		{
			foreach (MethodInfo m in k.GetMethods(flags | BindingFlags.DeclaredOnly))
			{
				if (m.Name != method)
					continue;
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0)
				{
					found = m;
					args = new object[0];
					break;
				}
				if (ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(GetType()))
				{
					found = m;
					args = new object[] { this };
				}
			}
		}
		if (found == null)
		{
			Debug.Log("[button] " + gameObject.name + ": " + t.Name + " has no method " + method);
			return;
		}
		IEnumerator routine = found.Invoke(script, args) as IEnumerator;
		if (routine != null)
			script.StartCoroutine(routine);
	}

	// Drag and drop. DragBegin starts a drag of this control; DropOn ends it over target (null: over nothing).
	// Each step is sent as "OnEZDragDrop" to the dragged object, and the drop also to the target.
	// A drop the target leaves unhandled (DropHandled false) ends as Cancelled, then CancelDone.
	public virtual void DragBegin()
	{
		isDragging = true;
		dropHandled = false;
		SendDragDrop(gameObject, EZDragDropEvent.Begin, null);
	}

	public virtual void DropOn(GameObject target)
	{
		if (!isDragging)
			DragBegin();
		isDragging = false;
		if (target != null)
		{
			dropHandled = true;
			SendDragDrop(target, EZDragDropEvent.Dropped, target);
			SendDragDrop(gameObject, EZDragDropEvent.Dropped, target);
		}
		else
		{
			dropHandled = false;
		}
		if (!dropHandled)
		{
			SendDragDrop(gameObject, EZDragDropEvent.Cancelled, target);
			SendDragDrop(gameObject, EZDragDropEvent.CancelDone, target);
		}
	}

	protected virtual void SendDragDrop(GameObject to, EZDragDropEvent evt, GameObject target)
	{
		if (to == null)
			return;
		to.SendMessage("OnEZDragDrop", new EZDragDropParams(evt, this, target), SendMessageOptions.DontRequireReceiver);
	}
}

// A button that loads a level when pressed (after calling its wired method, if any).
[Serializable]
public class UIBtnLoadScene : UIButton
{
	public string scene = "";

	public override bool Press()
	{
		if (!base.Press())
			return false;
		if (!string.IsNullOrEmpty(scene))
			Application.LoadLevel(scene);
		return true;
	}
}
