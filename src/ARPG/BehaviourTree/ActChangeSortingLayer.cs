/*
 * Fetches a Renderer by label at start, and each update writes data.sortingLayer into
 * sortingLayerID, which Unity treats as a layer's unique ID rather than its place in the list.
 */
using UnityEngine;

namespace ARPG.BehaviourTree
{
	// ソーティングレイヤーを変更するアクション
	public class ActChangeSortingLayer : Action
	{
		[System.Serializable]
		public struct Data
		{
			public string		label;
			public int			sortingLayer;
		}
		public Data data;

		private Renderer _renderer;

		public ActChangeSortingLayer()
		{
		}

		protected override void OnStart()
		{
			_renderer = paramsControler.GetObject<Renderer>(data.label);
		}

		protected override TypeStatus OnUpdate()
		{
			_renderer.sortingLayerID = data.sortingLayer;
			return TypeStatus.Success;
		}
	}
}
