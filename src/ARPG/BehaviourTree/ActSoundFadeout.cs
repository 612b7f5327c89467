/*
 * Asks the SoundManager, found in OnStart, to fade out the BGM over data.fadeTime, and returns
 * Success in the same update.
 */
using UnityEngine;

namespace ARPG.BehaviourTree
{
	/// <summary>
	/// BGMをフェードアウトさせる
	/// </summary>
	public class ActSoundFadeout : Action
	{
		public Data data = new Data();

		SoundManager		_soundManager;

		protected override void OnStart()
		{
			_soundManager = Finder.GetManager<SoundManager>();
		}

		protected override TypeStatus OnUpdate()
		{
			_soundManager.FadeOutBGM(data.fadeTime);

			return TypeStatus.Success;
		}

		/// <summary>
		/// データ構造体
		/// </summary>
		[System.Serializable]
		public struct Data
		{
			public float fadeTime;
		}
	}
}
