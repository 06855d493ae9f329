// Stand-in for EZ GUI's panels and managers (AnBSoft EZ GUI): UIPanel, UIPanelManager (which panel is shown),
// UIManager (the one input manager of a scene: Retarget hands a touch on to another control) and
// EZScreenPlacement (places an object at a point of the screen).
using System;
using System.Collections.Generic;
using UnityEngine;

// A panel of a UIPanelManager: a group of controls shown and hidden together (its object's active state).
[Serializable]
public class UIPanel : MonoBehaviour
{
}

// Keeps the panels under it (UIPanel components, in hierarchy order) and which one is current.
// BringIn activates a panel and makes it current, deactivating the one before; Dismiss deactivates the current one.
[Serializable]
public class UIPanelManager : MonoBehaviour
{
	// The panel current from the start (when unset: the first active panel, else the first panel).
	public UIPanel initialPanel;

	protected UIPanel currentPanel;
	protected bool started;

	public virtual UIPanel CurrentPanel
	{
		get { SetInitial(); return currentPanel; }
	}

	public virtual void Start()
	{
		SetInitial();
	}

	protected virtual void SetInitial()
	{
		if (started)
			return;
		started = true;
		if (currentPanel != null)
			return;
		List<UIPanel> panels = Panels();
		if (initialPanel != null)
			currentPanel = initialPanel;
		else
		{
			foreach (UIPanel p in panels)
				if (p.gameObject.active)
				{
					currentPanel = p;
					break;
				}
			if (currentPanel == null && panels.Count > 0)
				currentPanel = panels[0];
		}
	}

	// The panels under this manager, in order.
	protected virtual List<UIPanel> Panels()
	{
		List<UIPanel> panels = new List<UIPanel>();
		foreach (Component c in GetComponentsInChildren(typeof(UIPanel), true))
			panels.Add((UIPanel)c);
		return panels;
	}

	public virtual void BringIn(UIPanel panel)
	{
		SetInitial();
		if (panel == null)
			return;
		if (currentPanel != null && currentPanel != panel)
			currentPanel.gameObject.SetActiveRecursively(false);
		currentPanel = panel;
		panel.gameObject.SetActiveRecursively(true);
		Debug.Log("[panel] " + gameObject.name + ": " + panel.name);
	}

	public virtual void Dismiss()
	{
		SetInitial();
		if (currentPanel == null)
			return;
		currentPanel.gameObject.SetActiveRecursively(false);
		currentPanel = null;
	}

	// Brings in the panel after the current one (nothing past the last).
	public virtual bool MoveForward()
	{
		SetInitial();
		List<UIPanel> panels = Panels();
		int at = currentPanel == null ? -1 : panels.IndexOf(currentPanel);
		if (at + 1 >= panels.Count)
			return false;
		BringIn(panels[at + 1]);
		return true;
	}
}

// The scene's GUI input manager.
[Serializable]
public class UIManager : MonoBehaviour
{
	protected static UIManager s_instance;

	// The control the current touch acts on (a host that moves touches over controls reads it).
	protected IUIObject pointerTarget;

	public static UIManager instance
	{
		get
		{
			if (s_instance == null)
				s_instance = (UIManager)UnityEngine.Object.FindObjectOfType(typeof(UIManager));
			if (s_instance == null)
				s_instance = new GameObject("UIManager").AddComponent<UIManager>();
			return s_instance;
		}
	}

	public virtual void Awake()
	{
		if (s_instance == null)
			s_instance = this;
	}

	public virtual IUIObject PointerTarget
	{
		get { return pointerTarget; }
		set { pointerTarget = value; }
	}

	// Hands the touch on oldTarget over to newTarget, which is then being dragged (its drag begins).
	public virtual void Retarget(IUIObject oldTarget, IUIObject newTarget)
	{
		pointerTarget = newTarget;
		UIButton button = newTarget as UIButton;
		if (button != null)
			button.DragBegin();
	}
}

// Places its object at a point of the screen: x, y in pixels from the bottom-left corner, z the distance
// in front of the camera (the main camera unless one is set).
[Serializable]
public class EZScreenPlacement : MonoBehaviour
{
	public Camera renderCamera;
	public Vector3 screenPos;

	public virtual void PositionOnScreen(Vector3 pos)
	{
		screenPos = pos;
		Camera cam = renderCamera != null ? renderCamera : Camera.main;
		if (cam == null)
			return;
		transform.position = cam.ScreenToWorldPoint(pos);
	}
}
