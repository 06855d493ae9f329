/*
 * Fades a renderer's material from its starting colour to the same colour at zero alpha, if
 * fadeOut is set, and destroys the object after timeTillDestroySeconds.
 */
using UnityEngine;
[System.Serializable]
public class fc_fx_fade_out : MonoBehaviour
{
	public bool fadeOut;
	public float timeTillDestroySeconds = 1.0f;
	float lerp;
	Color colorStart = Color.white;
	Color colorEnd = Color.white;
	float startTime;
	
	// Use this for initialization
	public virtual void Start () 
	{
		
		startTime = Time.time;
		colorStart = renderer.material.color;
		
		colorEnd = new Color( colorStart.r, colorStart.g, colorStart.b, 0 );
	    StartCoroutine ( CountDown() );
	}
	
	public virtual System.Collections.IEnumerator CountDown () 
	{                                                                         
        yield return new WaitForSeconds ( timeTillDestroySeconds);
		Destroy(gameObject);
    }
	
	// Update is called once per frame
	public virtual void Update () 
	{
		if( fadeOut )
		{
			// PingPong divided by the duration rises from 0 to 1 over the first
			// timeTillDestroySeconds. For example, with 1 second and 0.5 seconds elapsed, lerp is
			// 0.5 and alpha is halfway.
			lerp = Mathf.PingPong(Time.time - startTime, timeTillDestroySeconds) / timeTillDestroySeconds;
			renderer.material.color = Color.Lerp( colorStart, colorEnd, lerp );
		}
	}
}
