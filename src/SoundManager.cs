/*
 * Plays clips through the AudioSource on its own GameObject, and Instance finds the component
 * lazily with FindObjectOfType. The one-shot overloads overlap with whatever is already playing.
 * The looping overload replaces the source's clip and volume. Volumes come from a small per-clip
 * table.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	private static SoundManager instance = null;
	public static SoundManager Instance
	{
		get
		{
			// The search runs only while the cached reference is null. If no SoundManager exists,
			// Instance returns null on every call.
			if (instance == null) instance = (SoundManager)FindObjectOfType(typeof(SoundManager));
			return instance;
		}
	}
	
	public AudioClip tap;
	public AudioClip lose;
	public AudioClip rain;
	public AudioClip[] thunder;
	public AudioClip animalKill;

	public void Play(AudioClip clip)
	{
		GetComponent<AudioSource>().PlayOneShot(clip, VolumeSoundManager(clip));
	}

	public void Play(AudioClip clip,bool isLoop)
	{
		GetComponent<AudioSource>().loop = isLoop;
		GetComponent<AudioSource>().volume = VolumeSoundManager(clip);
		GetComponent<AudioSource>().clip = clip;
		GetComponent<AudioSource>().Play();
	}

	public void Play(AudioClip[] clips)
	{
		// The int overload of Random.Range excludes the upper bound, so z runs from 0 to Length-1.
		// An empty array leaves no valid index.
		int z = Random.Range(0,clips.Length);
		GetComponent<AudioSource>().PlayOneShot(clips[z], VolumeSoundManager(clips));
	}
	
	public void Stop()
	{
		GetComponent<AudioSource>().Stop();
	}
	
	float VolumeSoundManager(AudioClip clip)
	{
		// rain plays at 0.5, lose and tap at 0.7, and every other clip at full volume. The array
		// overload always returns 1.
		if (clip == rain) return 0.5f;
		if (clip == lose) return 0.7f;
		if (clip == tap) return 0.7f;
		return 1;
	}

	float VolumeSoundManager(AudioClip[] clips)
	{
		return 1;
	}
}
