/*
 * Calls SetActive(data.enabled) on the GameObject found under data.label in OnStart, and returns
 * Success in the same update.
 */
using UnityEngine;
using System;

namespace ARPG.BehaviourTree
{
	/// <summary>
	/// 対象のアクティブを切り替える
	/// </summary>
	public class ActSetActive : Action
	{
		public Data data = new Data();

		GameObject	_target;

		protected override void OnStart()
		{
			// 対象を取得
			_target = paramsControler.GetGameObject(data.label);
		}
		
		protected override TypeStatus OnUpdate()
		{
			_target.SetActive(data.enabled);

			return TypeStatus.Success;
		}

		/// <summary>
		/// データ構造体
		/// </summary>
		[System.Serializable]
		public struct Data
		{
			public string	label;
			public bool		enabled;
		}
	}
}
