/*
 * Drives a jungle background progress bar used as a wipe, and forwards a spawn request to the
 * transition effects object.
 */
using UnityEngine;

public class fc_background_camera_controller : MonoBehaviour {

	private Camera cameraBackground;
	
	public GameObject homeBgGO;
	private UIProgressBar homeBgProgress;
	
	public GameObject jungleBgGO;
	private UIProgressBar jungleBgProgress;
	
	private float tmpCounter;
	
	public float speedOfWipe		= 0.02f;
	
	public GameObject backgroundElements;
	public GameObject homeElements;
	public GameObject transitionElements;
	public GameObject toyGO;
	public GameObject smokePoofGO;
	
	// Use this for initialization
	public void Start () {
		// The bar is fetched by type name string, then set just above zero before SwipeGame runs.
		jungleBgProgress = jungleBgGO.GetComponent("UIProgressBar") as UIProgressBar;
		jungleBgProgress.Value	= 0.001f;
		SwipeGame();
	}

	public void UpdateBgSwipe(){
		jungleBgProgress.Value		= 0.5f;
	}
	
	
	public void SwipeGame(){
	}
	
	
	public void SwipeHome(){
	}
	
	public void TransitionElements(){
		// SendMessage calls SpawnEffects on every script attached to that object.
		transitionElements.SendMessage("SpawnEffects");
	}
	

		
	
}
