/*
 * Turns the save-data flag with id data.guid on or off, using the SaveData taken from the
 * DataManager in OnStart. It calls SetFlag with true for ON and false for OFF, and returns Success
 * in one update.
 */
using System;
using UnityEngine;

namespace ARPG.BehaviourTree
{
	/// <summary>
	/// セーブ用フラグの対象の状態を切り替える（ONにするか、OFFにするか）
	/// </summary>
	public class ActSetSaveFlag : Action
	{
		public Data					data = new Data();

		protected override void OnStart()
		{
			saveData   = Finder.GetManager<DataManager>().saveData;
		}

		protected override TypeStatus OnUpdate()
		{
			//フラグを切り替える
			saveData.SetFlag(data.guid, data.typeOnOff == TypeOnOff.ON);

			return	TypeStatus.Success;
		}

		public SaveData saveData { get; private set;	}

		/// <summary>
		/// データ構造体
		/// </summary>
		[System.Serializable]
		public struct Data
		{
			public string		guid;
			public TypeOnOff	typeOnOff;
		}

		/// <summary>
		/// 切り替え先
		/// </summary>
		public enum TypeOnOff
		{
			ON,
			OFF
		}
	}
}
