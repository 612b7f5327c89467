/*
 * Marks the Eat_Status found under data.label as eaten. Each update assigns data.sprite to
 * eatSprite, then sets isEat to true and returns Success at once.
 */
using System;
using UnityEngine;

namespace ARPG.BehaviourTree
{
	/// <summary>
	/// 対象を食べられた状態にするアクション
	/// </summary>
	public class ActEat : Action
	{
		public Data data = new Data();

		protected override void OnStart()
		{
			// 取得
			eatStatus = paramsControler.GetObject<Eat_Status>(data.label);
		}

		protected override TypeStatus OnUpdate()
		{
			eatStatus.eatSprite = data.sprite;

			eatStatus.isEat = true;

			return TypeStatus.Success;
		}

		public Eat_Status eatStatus { get; private set; }

		/// <summary>
		/// データ構造体
		/// </summary>
		[Serializable]
		public struct Data
		{
			public string	label;
			public Sprite	sprite;
		}
	}
}
