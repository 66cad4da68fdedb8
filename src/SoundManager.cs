using UnityEngine;

/// <summary>
/// Plays the game's sounds by number, one AudioSource per clip: 0 hazard hit, 1 click, 2 goal or
/// crash, 3–5 level music, 6 menu music, 7–9 coins, 10–12 one to three stars, 13 time up, 14 level
/// chosen, 15 magic fire.
/// </summary>
public class SoundManager : MonoBehaviour {
	public AudioClip[] Sounds;

	AudioSource[] sources;

	// The sources are made in Awake, since Menu.Start already plays the menu music.
	void Awake(){
		sources = new AudioSource[Sounds.Length];
		for(int i = 0; i < Sounds.Length; i++){
			sources[i] = gameObject.AddComponent<AudioSource>();
			sources[i].clip = Sounds[i];
		}
	}

	public void PlaySound(int index, bool loop, float volume){
		sources[index].loop = loop;
		sources[index].volume = volume;
		sources[index].Play();
	}

	public void StopPlayThisSound(int index){
		sources[index].Stop();
	}

	/// <summary>
	/// The pause menus' sound off: every source is muted, so sounds played while it is off stay
	/// muted.
	/// </summary>
	public void StopSound(){
		foreach(AudioSource source in sources){
			source.mute = true;
		}
	}

	/// <summary>
	/// Unmutes every source, so looping music carries on.
	/// </summary>
	public void ResumeSound(){
		foreach(AudioSource source in sources){
			source.mute = false;
		}
	}
}
