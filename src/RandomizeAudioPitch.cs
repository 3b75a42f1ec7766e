using UnityEngine;

// DESC=This class is used to change the pitch of a given sound within a certain range. Or from a selection the sound clips from a list.
public class RandomizeAudioPitch : MonoBehaviour {

	public AudioClip[] clips;
	public float lowend = 0.5f;
	public float highend = 1.0f;

	void Start () {

		// With no clips, the clip already on the AudioSource is kept.
		if (clips != null && clips.Length > 0)
		{
			GetComponent<AudioSource>().clip = clips[Random.Range(0, clips.Length)];
		}

		// The float overload of Random.Range can return either end of the range.
		GetComponent<AudioSource>().pitch = Random.Range(lowend, highend);
		GetComponent<AudioSource>().Play();

	}
	
	void Update () {
	
	}
}
