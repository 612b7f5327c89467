/*
 * Fetches a Collider2D by label at start, and each update sets its enabled flag to data.enabled
 * and succeeds, so one node can switch a collider on or off.
 */
using UnityEngine;

namespace ARPG.BehaviourTree
{
	// コライダーの有効・無効を切り替えるアクション
	public class ActCollider : Action
	{
		[System.Serializable]
		public struct Data
		{
			public string label;
			public bool   enabled;
		}
		public Data data;

		private Collider2D _collider2D;

		public ActCollider()
		{
		}

		protected override void OnStart()
		{
			_collider2D = paramsControler.GetObject<Collider2D>(data.label);
		}

		protected override TypeStatus OnUpdate()
		{
			_collider2D.enabled = data.enabled;
			return TypeStatus.Success;
		}
	}
}
