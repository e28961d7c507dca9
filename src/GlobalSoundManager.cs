 /*
  * Lazily creates a scene-persistent singleton that loops one music clip with fades, plays
  * one-shot effects, and saves a sound on/off flag in PlayerPrefs that also mutes the
  * AudioListener.
  */
 using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class GlobalSoundManager : MonoBehaviour {
	float mainVolume;

	private static GlobalSoundManager instance;

	public static GlobalSoundManager GetInstance()
	{
		if (instance == null)
		{
			// create
			GameObject go = new GameObject("GlobalSoundManager");
			// AddComponent runs Awake, which already assigns instance, and RequireComponent adds
			// the AudioSource used through audio.
			instance = go.AddComponent<GlobalSoundManager>();
			
			DontDestroyOnLoad(go);
		}
		return instance;
	}
	void Awake () {	
		if (instance == null)
		{
			instance = this;	
		}
		Init();
	}
	
	void Init() {
		// Defaults to on when no preference has been saved.
		ToggleSound(PlayerPrefs.GetInt("isSoundOn", 1) == 1);
	}
	
	public bool isSoundOn = true;
	
	public bool ToggleSound()
	{
		return ToggleSound(!isSoundOn);
	}
	
	public bool ToggleSound(bool isOn)
	{
		isSoundOn = isOn;
		
		PlayerPrefs.SetInt("isSoundOn", isSoundOn ? 1 : 0);
		// Mutes or restores all audio, not just this source.
		AudioListener.volume = isSoundOn ? 1 : 0;
		
		return isSoundOn;
	}
	
	public void Play(AudioClip clip) {
		Play (clip, 1f);
	}
	
	public void Play(AudioClip clip, float vol) {
		mainVolume = vol;

		audio.clip = clip;
		
		Play ();
	}
	
	public void Play() {
		audio.volume = mainVolume;
		audio.loop = true;
		audio.Play();
	}
	
	public void FadeIn()
	{
		Debug.Log("FadeIn");
		if (!audio.isPlaying) {
			audio.volume = 0f;
			audio.Play();
		}
		// Ramps to mainVolume at pitch 1 over one second.
		iTween.AudioTo(gameObject, mainVolume, 1f, 1f);
	}
	
	public void FadeOut()
	{
		iTween.AudioTo(gameObject, iTween.Hash(
			"volume" , 0.0f,
			"pitch" , 1.0f,
			"time" , 1.0f,
			"oncomplete" , "FadeOutComplete" ,
			"oncompletetarget" , gameObject
		));
	}
	
	private void FadeOutComplete()
	{
		// iTween calls this by name when FadeOut ends.
		audio.Stop();
		audio.volume = mainVolume;
	}
	
	public void Stop() {
		audio.Stop();
	}
	
	public void PlayClip(AudioClip clip) {
		PlayClip(clip, 1f);
	}
	
	public void PlayClip(AudioClip clip, float volume) {
		if (isSoundOn && clip != null) {
			// While sound is on, AudioListener.volume is 1, so a volume of 0.5 plays at 0.5.
			audio.PlayOneShot(clip, AudioListener.volume * volume);
		}
	}
}
