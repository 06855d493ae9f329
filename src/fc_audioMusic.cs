using UnityEngine;
using System.Collections;

// The background music: the AudioSource on this object, at the music volume of the options (PlayerPrefs "Audio_BGM"),
// ducked under the stage results and brought back after.
[System.Serializable]
public class fc_audioMusic : MonoBehaviour {

	public static fc_audioMusic ActiveInstance;

	public bool autoPlay;
	public float duckedVolume;		// part of the music volume left while ducked
	public float unDuckTime;		// seconds to come back to the full music volume

	internal bool ducked;

	/// <summary>
	/// Defaults: music starts itself, ducks to 30% of the music volume, and takes 1 second to come
	/// back.
	/// </summary>
	public fc_audioMusic(){
		autoPlay = true;
		duckedVolume = 0.3f;
		unDuckTime = 1;
	}

	/// <summary>
	/// The last fc_audioMusic to wake becomes the active one.
	/// </summary>
	public virtual void Awake(){
		ActiveInstance = this;
		audio.loop = true;
		audio.volume = PlayerPrefs.GetFloat("Audio_BGM");
	}

	public virtual void Start(){
		if(autoPlay) ManualStart();
	}

	public virtual void ManualStart(){
		ducked = false;
		audio.volume = PlayerPrefs.GetFloat("Audio_BGM");
		audio.Play();
	}

	/// <summary>
	/// Example: music volume 0.8 and duckedVolume 0.3 give 0.24.
	/// </summary>
	public virtual void DuckVolume(){
		ducked = true;
		audio.volume = PlayerPrefs.GetFloat("Audio_BGM") * duckedVolume;
	}

	/// <summary>
	/// Volume rises by bgm/unDuckTime per second, so going from 0.24 to 0.8 takes 0.7 of
	/// unDuckTime. A new DuckVolume call ends the loop. With unDuckTime 0 the step is infinite, so
	/// the full volume comes back at once.
	/// </summary>
	public virtual IEnumerator UnDuckVolume(){
		ducked = false;
		float bgm = PlayerPrefs.GetFloat("Audio_BGM");
		while(!ducked && audio.volume < bgm){
			audio.volume = Mathf.Min(bgm, audio.volume + bgm * Time.deltaTime / unDuckTime);
			yield return null;
		}
	}
}
