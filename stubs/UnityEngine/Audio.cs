// Stand-in for the Unity engine (UnityEngine) written for this project: audio plays nothing; an
// AudioSource records and logs what would play ("[audio] play <clip>").
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AudioRolloffMode { Linear = 1 }

	public sealed class AudioClip : Object
	{
		public float length { get; set; } = 1f;
	}

	public sealed class AudioListener : Behaviour { }

	public sealed class AudioSource : Behaviour
	{
		/// <summary>Every clip name played, in order (one-shots included).</summary>
		public static readonly List<string> Played = new List<string>();
		float _startTime;
		bool _playing;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool ignoreListenerVolume { get; set; }
		public AudioRolloffMode rolloffMode { get; set; }
		public bool isPlaying
		{
			get { return _playing && clip != null && (loop || Time.realtimeSinceStartup - _startTime < clip.length); }
		}

		static void Record(string what, AudioClip c)
		{
			string n = c == null ? "(none)" : c.name;
			Played.Add(n);
			Debug.Log("[audio] " + what + " " + n);
		}
		public void Play()
		{
			_playing = true;
			_startTime = Time.realtimeSinceStartup;
			Record(loop ? "play (loop)" : "play", clip);
		}
		public void PlayOneShot(AudioClip clip) { Record("play", clip); }
		public void Stop()
		{
			if (_playing && clip != null) Debug.Log("[audio] stop " + clip.name);
			_playing = false;
		}

		internal override void OnEngineEnable() { if (clip != null && !_playing) Play(); }

		public override string Describe()
		{
			return isPlaying ? "audio " + clip.name + (loop ? " (loop)" : "") + (volume == 0f ? " volume 0" : "") : null;
		}
	}
}
