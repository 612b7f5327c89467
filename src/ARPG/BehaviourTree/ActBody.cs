/*
 * Each update sets the enabled flag of the 2D colliders under the labelled object whose layer is
 * one of four body or ground layers, leaves the rest unchanged, and succeeds at once.
 */
using UnityEngine;

namespace ARPG.BehaviourTree
{
	public class ActBody : Action
	{
		[System.Serializable]
		public struct Data
		{
			public string	label;    // 先
			public bool		enabledCollider;
		}
		public Data data;

		private GameObject _bodyObject;

		protected override void OnStart()
		{
			_bodyObject = paramsControler.GetObject<GameObject>(data.label);
		}
		protected override TypeStatus OnUpdate()
		{
			// The colliders are collected again on each update, so ones added after OnStart are
			// included.
			var colliders = _bodyObject.GetComponentsInChildren<Collider2D>();
			foreach (var collider in colliders)
			{
				var layerName = LayerMask.LayerToName(collider.gameObject.layer);
				switch (layerName)
				{
					case "EnemyBody":
					case "PlayerBody":
					case "BodyOnlyEnemy":
					case "GlideGround":
						collider.enabled = this.data.enabledCollider;
						break;
					default:
						break;
				}

			}


			return TypeStatus.Success;
		}


	}
}
