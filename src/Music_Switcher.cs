/*
 * Plays two built-in clips in turn on two AudioSources. Each run starts the next clip on the
 * source that is idle, then waits until six seconds before the clip ends and starts itself again.
 * The coroutine is started by its string name, so StopCoroutine("Set_Music") in _Set_Music and
 * Stop_Switcher can cancel the chain.
 */
using UnityEngine;
using System.Collections;

public class Music_Switcher : MonoBehaviour 
{
    AudioClip current_music;
    AudioClip next_music;

	public AudioSource music_audio_a;
	public AudioSource music_audio_b;

    public AudioClip[] music_clips;

    int ind;

	IEnumerator Set_Music(int index)
	{
		// The index toggles: 0 or any negative value becomes 1 after the increment only for 0;
		// e.g. 0 becomes 1, while 1, 2 or -1 become 1, 0 and 0. Only clips 0 and 1 are used.
		if (index < 1)
		{
			index++;
			next_music = music_clips[index];
		}
		else 
		{
			index = 0;
			next_music = music_clips[0];
		}

		if((!music_audio_a.isPlaying) && (!music_audio_b.isPlaying))
		{
			// Here music_clips[index] is the same clip as next_music, so source a starts the next
			// clip.
			current_music = music_clips[index];
			music_audio_a.clip = current_music;
			music_audio_a.Play();
		}
		else if (music_audio_a.isPlaying)
		{
			music_audio_b.clip = next_music;
			music_audio_b.Play();
			current_music = next_music;
		}
		else if (music_audio_b.isPlaying)
		{
			music_audio_a.clip = next_music;
			music_audio_a.Play();
			current_music = next_music;
		}

        yield return new WaitForSeconds(current_music.length - 6);
		StartCoroutine("Set_Music", index);
    }
	public void _Set_Music (int ind)
	{
		StopCoroutine("Set_Music");
		StartCoroutine("Set_Music", ind);
    }
	public void Stop_Switcher()
	{
		StopCoroutine("Set_Music");
		music_audio_a.Stop();
		music_audio_b.Stop();
    }
}
