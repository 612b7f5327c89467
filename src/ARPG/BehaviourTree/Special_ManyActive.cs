using UnityEngine;
using System;

namespace ARPG.BehaviourTree
{
	/// <summary>
	/// 複数の対象のアクティブを切り替える
	/// ActSetActive over several labels.
	/// </summary>
	public class Special_ManyActive : Action
	{
		public Data data = new Data();

		GameObject[]	_targets;

		protected override void OnStart()
		{
			// 対象を取得
			_targets = new GameObject[data.labelArray.Length];
			for (int i = 0; i < data.labelArray.Length; i++)
			{
				_targets[i] = paramsControler.GetGameObject(data.labelArray[i]);
			}
		}

		protected override TypeStatus OnUpdate()
		{
			// Every label must resolve. Succeeds in one update.
			foreach (var target in _targets)
			{
				target.SetActive(data.enabled);
			}

			return TypeStatus.Success;
		}

		/// <summary>
		/// データ構造体
		/// </summary>
		[System.Serializable]
		public struct Data
		{
			public string[]	labelArray;
			public bool		enabled;
		}
	}
}
