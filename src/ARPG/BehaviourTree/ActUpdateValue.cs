/*
 * Updates the parameter under data.targetLabel according to typeBase. For Float it calls
 * UpdateFloat with the label only. For Bool it stores the current bool in obj and then passes
 * data.path to UpdateBool. Other types are left unchanged, and it returns Success.
 */
using System;
using UnityEngine;

namespace ARPG.BehaviourTree
{
	/// <summary>
	/// 任意の値を更新する
	/// </summary>
	public class ActUpdateValue : Action
	{
		public Data data = new Data
		{
			targetLabel = string.Empty
		};

		public object	obj;

		protected override void OnStart()
		{
		}

		protected override TypeStatus OnUpdate()
		{
			switch (data.typeBase)
			{
				case TypeBase.Float:
					paramsControler.UpdateFloat(data.targetLabel);
				break;

				case TypeBase.Bool:
					obj = paramsControler.GetObject<bool>(data.targetLabel);
					paramsControler.UpdateBool(data.targetLabel, data.path);
				break;
			}

			return TypeStatus.Success;
		}

		/// <summary>
		/// データ構造体
		/// </summary>
		[System.Serializable]
		public struct Data
		{
			public string	targetLabel;

			public TypeBase	typeBase;
			public string	path;
		}
	}
}
