/*
 * Plays one-shot sounds and looping music through two AudioSources that are added to the
 * singleton's object on first use. Each play loads its clip from Resources by name. The on/off
 * switches are stored in PlayerPrefs as 1 or 0, so a switch never set reads 0, which means off.
 */
using UnityEngine;

namespace Rooster
{
	public class SoundManager : Singleton<SoundManager>
	{
		private AudioSource sound;
		private AudioSource music;

		public bool IsSoundOn
		{
			get { return PlayerPrefs.GetInt("sound") == 1; }
		}

		public bool IsMusicOn
		{
			get { return PlayerPrefs.GetInt("music") == 1; }
		}

		public void SoundOn()
		{
			PlayerPrefs.SetInt("sound", 1);
		}

		public void SoundOff()
		{
			PlayerPrefs.SetInt("sound", 0);
		}

		public void MusicOn()
		{
			PlayerPrefs.SetInt("music", 1);
		}

		public void MusicOff()
		{
			PlayerPrefs.SetInt("music", 0);
		}

		public void PlaySound(string clip)
		{
			if (IsSoundOn)
				Play(ref sound, clip, false);
		}

		// loops the clip while music is on; stops the music while it is off
		public void PlayMusic(string clip)
		{
			if (!IsMusicOn)
				StopAllMusic();
			else if (music == null || !music.isPlaying || music.clip.name != clip)
				Play(ref music, clip, true);
		}

		public void StopAllMusic()
		{
			if (music != null)
				music.Stop();
		}

		private void Play(ref AudioSource source, string clip, bool loop)
		{
			if (source == null)
				source = gameObject.AddComponent<AudioSource>();
			source.clip = Resources.Load(clip) as AudioClip;
			source.loop = loop;
			source.Play();
		}
	}
}
