/*
 * Returns Running until the summed deltaTime exceeds a duration picked in OnSetReady. That
 * duration is the float stored under data.label when a label is given, otherwise data.time.
 * OnSetReady also resets timePast, so each run counts from zero.
 */
using System;
using UnityEngine;

namespace ARPG.BehaviourTree
{
	/// <summary>
	/// 指定秒数が経過するまで実行中を返す
	/// </summary>
	public class ActTimer : Action
	{
		public Data data = new Data
		{
			time = 3
		};

		float time;
		
		public float timePast { get; private set;}

		public override string GetDispText()
		{
			string	str = base.GetDispText();

			str += "time: " + data.time + "\n";

			return	str;
		}

		protected override TypeStatus OnUpdate()
		{
			timePast += Time.deltaTime;
			
			// 指定時間が経過したら終了
			if (timePast > time)
			{
				return TypeStatus.Success;
			}

			return TypeStatus.Running;
		}
		
		protected override void OnSetReady()
		{
			timePast = 0;

			if (!string.IsNullOrEmpty(data.label))
			{
				// シンボル参照
				time = paramsControler.GetObject<float>(data.label);
			}
			else
			{
				// デフォルト値
				time = data.time;
			}
		}

		/// <summary>
		/// データ構造体
		/// </summary>
		[System.Serializable]
		public struct Data
		{
			public float	time;
			public string	label;
		}
	}
}
