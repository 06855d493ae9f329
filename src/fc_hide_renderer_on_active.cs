using UnityEngine;

[System.Serializable]
public class fc_hide_renderer_on_active : MonoBehaviour
{
	// Use this for initialization
	public virtual void Awake ()
	{
		// Awake runs before the first frame renders, so it never shows.
		renderer.enabled = false;
	}
}
