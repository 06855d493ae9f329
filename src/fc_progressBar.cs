/*
 * Drives a UIProgressBar fill between 0 and 1, colouring it by range, with optional tweening
 * toward a target and three marker objects placed along the bar. _val holds the target, while the
 * bar's own Value holds what is drawn; Update moves the drawn value toward _val while a tween runs
 * and the bar is visible, so hiding the bar pauses the tween. A marker is shown only when it has
 * been placed below zero height.
 */
using UnityEngine;

[System.Serializable]
public class fc_progressBar : MonoBehaviour
{
	public GameObject backgroundGO;
	public bool startVisible, parentToCamera = true;
	public Color colorLow = new Color(1f, 0.5f, 0f, 1f), colorMid = new Color(1f, 0f, 0f, 1f), colorHigh = new Color(0f, 1f, 0f, 1f);
	public GameObject marker01GO, marker02GO, marker03GO;
	
	private bool bVisible;
	private GameObject uiCamera;
	private UIProgressBar progressBarScript;
	/// <summary>
	/// True while Update is still moving the drawn value toward _val; tweenPerSecond is signed, so
	/// its direction decides when to stop.
	/// </summary>
	private bool bTweening;
	private float tweenPerSecond;
	
	public virtual void Awake()
	{
		uiCamera = GameObject.Find("Camera UI");
		progressBarScript = GetComponent("UIProgressBar") as UIProgressBar;
		if (startVisible) show (); else hide ();
		
		if (parentToCamera) transform.parent = uiCamera.transform;
	}

	public virtual void Update()
	{
        if (bTweening && bVisible)
        {
            float currentVal = progressBarScript.Value;
            currentVal += Time.deltaTime * tweenPerSecond;
			    
			// Snaps to the target on overshoot: tweening from 0.2 toward 0.8 at 0.3 per second, a
			// frame that reaches 0.81 draws 0.8 and ends the tween.
			if ( (tweenPerSecond > 0 && currentVal >= _val)
			|| ( tweenPerSecond < 0 && currentVal <= _val) )
			{
				currentVal = _val;
				bTweening = false;
			}
			
			updateFill(currentVal);
        }
	}
	
	public virtual void show()
	{
		bVisible = true;
		backgroundGO.renderer.enabled = true;
		updateFill();
		showMarkers();
	}
	
	public virtual void hide()
	{
		bVisible = false;
		backgroundGO.renderer.enabled = false;
		hideMarkers();
	}
	
	public virtual void hideReset()
	{
		hide();
		// Empties the drawn fill but keeps _val, so a later show redraws the stored value.
		updateFill( 0f );
	}
	
	private float _val = 0f;
    public virtual float val
	{
		get { return _val; }
		set 
		{ 
			if (value != _val)
			{
				// Clamped after the change check, so for example 1.4 is stored as 1.
				if (value < 0) value = 0;
				else if (value > 1) value = 1;
				_val = value;
				updateFill();
			}
		}
	}

    public virtual void tweenVal(float newVal, float tweenSeconds)
    {
        if (newVal != _val)
        {
            if (tweenSeconds <= 0) val = newVal;
            else
            {
				bTweening = true;
                // Rate needed to cover the gap in the given time, e.g. 0.2 to 0.8 over 2s gives
                // 0.3 per second; _val jumps to the target now, without the setter's clamp, and
                // Update animates the drawn value.
                tweenPerSecond = ( newVal - _val ) / tweenSeconds;
				_val = newVal;
            }
        }
    }
	
	public virtual void updateFill ( float newval )
	{
		progressBarScript.Value = newval;
		// Colour bands: above 0.66 uses colorHigh, below 0.33 uses colorLow, and anything else
		// uses colorMid, so 0.5 uses colorMid.
		if ( newval > 0.66f ) progressBarScript.Color = colorHigh;
		else if( newval < 0.33f ) progressBarScript.Color = colorLow;
		else progressBarScript.Color = colorMid;
	}
	
	public virtual void updateFill()
	{
		updateFill (_val);
	}
	
	public virtual void setMarker( int markerInt, float markerPercent)
	{
		if ( markerInt == 1 )
		{
			// Percent maps to a downward local offset: 50 gives y = -137.5 and 100 gives -275. The
			// marker's visibility is left unchanged until showMarkers runs.
			float markerPosY = -275 * ( markerPercent / 100 );
			Vector3 markerPos = marker01GO.transform.localPosition;
			markerPos.y = markerPosY;
			marker01GO.transform.localPosition = markerPos;
		}
		else if ( markerInt == 2 )
		{
			float markerPosY = -275 * ( markerPercent / 100 );
			Vector3 markerPos = marker02GO.transform.localPosition;
			markerPos.y = markerPosY;
			marker02GO.transform.localPosition = markerPos;
		}
		else if ( markerInt == 3 )
		{
			float markerPosY = -275 * ( markerPercent / 100 );
			Vector3 markerPos = marker03GO.transform.localPosition;
			markerPos.y = markerPosY;
			marker03GO.transform.localPosition = markerPos;
		}		
	}
	
	public virtual void hideMarker( int markerInt)
	{
		if ( markerInt == 1 ) marker01GO.renderer.enabled = false;
		else if ( markerInt == 2 ) marker02GO.renderer.enabled = false;
		else if ( markerInt == 3 ) marker03GO.renderer.enabled = false;
	}
	
	public virtual void clearMarker(int markerInt)
	{
		if ( markerInt == 1 )
		{
			// A marker at y 0 counts as unset, so showMarkers leaves it hidden.
			int markerPosY = 0;
			Vector3 markerPos = marker01GO.transform.localPosition;
			markerPos.y = markerPosY;
			marker01GO.transform.localPosition = markerPos;
		}
		else if ( markerInt == 2 )
		{
			int markerPosY = 0;
			Vector3 markerPos = marker02GO.transform.localPosition;
			markerPos.y = markerPosY;
			marker02GO.transform.localPosition = markerPos;
		}
		else if ( markerInt == 3 )
		{
			int markerPosY = 0;
			Vector3 markerPos = marker03GO.transform.localPosition;
			markerPos.y = markerPosY;
			marker03GO.transform.localPosition = markerPos;
		}	
	}
	
	public virtual void clearMarkers()
	{
		clearMarker (1);
		clearMarker (2);
		clearMarker (3);
	}
	
	public virtual void showMarkers()
	{
		if ( marker01GO.transform.localPosition.y < 0 ) marker01GO.renderer.enabled = true;
		if ( marker02GO.transform.localPosition.y < 0 ) marker02GO.renderer.enabled = true;
		if ( marker03GO.transform.localPosition.y < 0 ) marker03GO.renderer.enabled = true;
	}
	
	public virtual void hideMarkers()
	{
		hideMarker (1);
		hideMarker (2);
		hideMarker (3);
	}
}
