/*
 * Turns every MoveInpassible component on the labelled object and its children on or off according
 * to data.enabled. The search is repeated on each update, so components added after OnStart are
 * included.
 */
using UnityEngine;

namespace ARPG.BehaviourTree
{
	/// <summary>
	/// 移動不可能オブジェクトの有効、無効を切り替える
	/// </summary>
	public class ActMoveInpassible : Action
	{
		public Data data = new Data();

		GameObject _target;

		protected override void OnStart()
		{
			// 対象を取得
			_target = paramsControler.GetObject<MonoBehaviour>(data.label).gameObject;
		}

		protected override TypeStatus OnUpdate()
		{
			var inpassible = _target.GetComponentsInChildren<MoveInpassible>();

			foreach (var child in inpassible)
			{
				child.enabled = data.enabled;
			}
			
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
