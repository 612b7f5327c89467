/*
 * Copies data.invalidDamageFlag onto the DamagedAction found under data.label and returns Success
 * in the same update. The DamagedAction is fetched in OnStart, which OnUpdate relies on.
 */
using System;
using UnityEngine;

namespace ARPG.BehaviourTree
{
	/// <summary>
	/// ダメージ無効フラグを設定するアクション
	/// </summary>
	public class ActInvalidDamageFlag : Action
	{
		public Data data = new Data();

		DamagedAction _damagedAction;

		protected override void OnStart()
		{
			// 取得
			_damagedAction = paramsControler.GetObject<DamagedAction>(data.label);
		}

		protected override TypeStatus OnUpdate()
		{
			_damagedAction.invalidDamageFlag = data.invalidDamageFlag;

			return TypeStatus.Success;
		}

		/// <summary>
		/// データ構造体
		/// </summary>
		[Serializable]
		public struct Data
		{
			public string	label;
			public int		invalidDamageFlag;
		}
	}
}
