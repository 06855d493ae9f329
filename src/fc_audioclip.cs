using UnityEngine;
using System.Collections;

// The sounds of one thing (a weapon, a projectile, an enemy, the doctor): its clips by slot, each one with an
// AudioSource of its own on this object, so one slot can sound while another plays or is stopped.
[System.Serializable]
public class fc_audioclip : MonoBehaviour {

	public AudioClip[] clips;
	public float volume;
	public bool loop;

	internal AudioSource[] players;

	/// <summary>
	/// Default: no clips, and full volume.
	/// </summary>
	public fc_audioclip(){
		clips = new AudioClip[0];
		volume = 1;
	}

	/// <summary>
	/// Guarded so a second call adds no more AudioSources; the fetch methods call it early when the
	/// object has not woken yet.
	/// </summary>
	public virtual void Awake(){
		if(players != null) return;
		players = new AudioSource[clips.Length];
		for(int i=0; i<clips.Length; i++){
			players[i] = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
			players[i].clip = clips[i];
			players[i].loop = loop;
		}
	}

	// a random one of the clips
	public virtual AudioSource GetSoundPlayer(){
		if(players == null) Awake();	// an object not yet active has had no Awake
		// Random.Range on ints excludes the upper bound, so every slot can be picked.
		if(players.Length == 0) return null;
		return GetSoundPlayerSlot(Random.Range(0, players.Length));
	}

	// the clip in this slot, at this object's volume (fc_audiomanager.PlaySound scales it by the sfx volume)
	public virtual AudioSource GetSoundPlayerSlot(int slot){
		if(players == null) Awake();
		// A slot out of range gives null, which callers pass on to PlaySound.
		if(slot < 0 || slot >= players.Length) return null;
		players[slot].volume = volume;
		return players[slot];
	}

	// projectiles: slot 0 the hit, slot 1 the flight
	public virtual AudioSource GetSoundPlayerProjectile(projectileSound sound){
		if(sound == projectileSound.NULL) return null;
		// The slot is the enum's integer value minus one.
		return GetSoundPlayerSlot((int)sound - 1);
	}

	public virtual void StopClip(){
		if(players == null) return;
		for(int i=0; i<players.Length; i++) players[i].Stop();
	}

	/// <summary>
	/// Picks one entry at random and converts it to an int slot number.
	/// </summary>
	public static int getRandomSlot(UnityScript.Lang.Array slots){
		return System.Convert.ToInt32(slots[Random.Range(0, slots.length)]);
	}

	public static int getRandomSlot(soundSlots_doc[] slots){
		return (int)slots[Random.Range(0, slots.Length)];
	}
}
