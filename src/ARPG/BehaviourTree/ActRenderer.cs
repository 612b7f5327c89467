/*
 * Shows or hides, according to data.enabled, the SpriteRenderer on the labelled GameObject and
 * every SpriteRenderer below it. It returns Success in one update.
 */
using UnityEngine;

namespace ARPG.BehaviourTree
{
	public class ActRenderer : Action
	{
		public Data data = new Data();

		GameObject	_target;

		protected override void OnStart()
		{
			// 対象を取得
			_target = paramsControler.GetGameObject(data.label);
		}

		protected override TypeStatus OnUpdate()
		{
			var childRenderer = _target.GetComponent<SpriteRenderer>();
			if (childRenderer != null)
			{
				childRenderer.enabled = data.enabled;
			}

			// GetComponentsInChildren also includes the object's own renderer, so the root
			// renderer gets the same value a second time.
			var renderers = _target.GetComponentsInChildren<SpriteRenderer>();

			foreach (var renderer in renderers)
			{
				renderer.enabled = data.enabled;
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
