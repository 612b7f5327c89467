/*
 * Plays the AudioClip found under data.label as a sound effect of data.soundType through the
 * SoundManager, passing null or 0 for the other PlaySE arguments. It returns Success in the same
 * update.
 */
using UnityEngine;

namespace ARPG.BehaviourTree
{
	/// <summary>
	/// SEを再生する
	/// </summary>
	public class ActPlaySound : Action
	{
		public Data data = new Data();

		AudioClip	_audioClip;
		SoundManager	_soundManager;

		protected override void OnStart()
		{
			_audioClip = paramsControler.GetObject<AudioClip>(data.label);

			_soundManager = Finder.GetManager<SoundManager>();
		}

		protected override TypeStatus OnUpdate()
		{
			_soundManager.PlaySE(data.soundType, _audioClip, null, 0, null);

			return	TypeStatus.Success;
		}

		/// <summary>
		/// データ構造体
		/// </summary>
		[System.Serializable]
		public struct Data
		{
			public string			label;
			public SOUND_TYPE		soundType;
		}
	}
}
