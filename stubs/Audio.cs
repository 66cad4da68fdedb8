// Stand-in for the Unity 4 engine (UnityEngine): audio sources and clips. Nothing is heard; each
// change a player would hear is written as one line.
namespace UnityEngine {

public class AudioClip : Object {
}

public class AudioSource : Behaviour {
	public AudioClip clip;
	public bool loop;
	public float volume = 1f;
	bool muted;

	public bool isPlaying { get; private set; }

	public bool mute {
		get { return muted; }
		set {
			if (muted != value) Engine.Log(clip.name + (value ? " muted" : " unmuted"));
			muted = value;
		}
	}

	public void Play() {
		isPlaying = true;
		Engine.Log(clip.name + " played" + (loop ? " looping" : "") + (muted ? " muted" : ""));
	}

	public void Stop() {
		if (isPlaying) Engine.Log(clip.name + " stopped");
		isPlaying = false;
	}
}

}
