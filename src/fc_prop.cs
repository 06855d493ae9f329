/*
 * Plays the animation named in defaultAnimationToPlay on a loop as soon as the object starts.
 */
using UnityEngine;

[System.Serializable]
public class fc_prop : MonoBehaviour {
	
	public string defaultAnimationToPlay;
	
	public virtual void Start () {
		
		animationPlayIdle();
		
	}
	
	public virtual void animationPlayIdle () {
		animation.wrapMode=WrapMode.Loop;
		animation.Play(defaultAnimationToPlay);
	}

}
