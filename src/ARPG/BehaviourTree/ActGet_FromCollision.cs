/*
 * During initialisation, takes the tree's BT_Object under data.labelCollision and gets the
 * Collider2D from that component's GameObject. If there is none, it logs an error that names the
 * label.
 */
using UnityEngine;

namespace ARPG.BehaviourTree
{
	/// <summary>
	/// オブジェクトからコライダーを取得
	/// </summary>
	public class ActGet_FromCollision : Action
	{
		public Data data = new Data();

		Collider2D _nodeCollider2D;

		protected override void OnInitialize()
		{
			_nodeCollider2D = (tree.GetBT_Object(data.labelCollision).obj as Component).GetComponent<Collider2D>();

			if (_nodeCollider2D == null)
			{
				Debug.LogError(string.Format("collider {0}: は取得できません", data.labelCollision));
			}
		}

		/// <summary>
		/// データ構造体
		/// </summary>
		[System.Serializable]
		public struct Data
		{
			public string	labelCollision;
			public string	label;	// 自分のラベル
		}
	}
}
