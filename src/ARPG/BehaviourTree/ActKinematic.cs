/*
 * Sets isKinematic on the Rigidbody2D found under data.label to data.isKinematic and returns
 * Success in the same update. The body is resolved in OnStart and exposed read-only as
 * rigidBody2D.
 */
using UnityEngine;

namespace ARPG.BehaviourTree
{
	/// <summary>
	/// 対象のKinematicを切り替えるアクション
	/// </summary>
	public class ActKinematic : Action
	{
		public Data data = new Data();

		protected override void OnStart()
		{
			// 取得
			rigidBody2D = paramsControler.GetObject<Rigidbody2D>(data.label);
		}

		protected override TypeStatus OnUpdate()
		{
			rigidBody2D.isKinematic = data.isKinematic;

			return TypeStatus.Success;
		}

		public Rigidbody2D rigidBody2D { get; private set; }

		/// <summary>
		/// データ構造体
		/// </summary>
		[System.Serializable]
		public struct Data
		{
			public string	label;
			public bool		isKinematic;
		}
	}
}
