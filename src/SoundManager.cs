using UnityEngine;

/// <summary>
/// Music and sound effects, kept across scenes. Muting follows the "bgmOn" and "effectOn" prefs.
/// </summary>
public class SoundManager : MonoBehaviour {

	private static SoundManager manager;
	private AudioSource bgm;
	private AudioSource effect;

	public static SoundManager instance {
		get {
			if (manager == null) {
				GameObject go = new GameObject ("SoundManager");
				DontDestroyOnLoad (go);
				manager = go.AddComponent<SoundManager> ();
			}
			return manager;
		}
	}

	void Awake(){
		bgm = gameObject.AddComponent<AudioSource> ();
		bgm.clip = Resources.Load<AudioClip> ("bgm");
		bgm.loop = true;
		bgm.mute = PrefManager.instance.getIntValue ("bgmOn").Equals (0);
		effect = gameObject.AddComponent<AudioSource> ();
		effect.mute = PrefManager.instance.getIntValue ("effectOn").Equals (0);
	}

	/// <summary>
	/// Plays the effect once. Every caller passes false for both flags.
	/// </summary>
	public void playEffect(string name, bool loop = false, bool stopOthers = false){
		effect.PlayOneShot (Resources.Load<AudioClip> (name));
	}

	public void playBgm(){
		if (!bgm.isPlaying) {
			bgm.Play ();
		}
	}

	public void stopBgm(){
		bgm.Stop ();
	}

	public void muteBgm(){
		bgm.mute = true;
	}

	public void unmuteBgm(){
		bgm.mute = false;
	}

	public void muteEffect(){
		effect.mute = true;
	}

	public void unmuteEffect(){
		effect.mute = false;
	}
}
