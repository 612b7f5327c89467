/*
 * Finds a BindedAction by label when the node starts; each update then binds the master object to
 * it or releases it, and succeeds only when that call returns true. A successful release with
 * isLayerOff set also tells the EnemyLayerChanger found under offTargetLabel to turn its body off
 * for 0.25 seconds.
 */
using UnityEngine;

namespace ARPG.BehaviourTree
{
	// バインドを行うアクション
	public class ActBind : Action
	{
		[System.Serializable]
		public struct Data
		{
			public string label;    // バインドのラベル
			public bool   isBind;   // バインドを行うならばTRUE
			public bool   enableBody; // BODYレイヤ間の衝突判定を有効にする
			public bool   isLayerOff; // OFF_ENEMYにするならば
			public string offTargetLabel; // OFF対象
		}
		public Data data;

		private BindedAction		bindAction;
		private EnemyLayerChanger   layerChanger;

		public ActBind()
		{
			data = new Data();
		}

		protected override void OnStart()
		{
			this.bindAction = this.paramsControler.GetObject<BindedAction>(this.data.label);

			if ( this.bindAction == null)
			{
				Debug.LogWarning("bindAction is not found");
			}

			if (data.isLayerOff)
			{
				layerChanger = paramsControler.GetObject<EnemyLayerChanger>(data.offTargetLabel);
			}
		}

		protected override void OnSetReady()
		{

		}

		protected override TypeStatus OnUpdate()
		{
			// OnStart only warns when the label finds nothing, so every update of this node then
			// fails here.
			if (bindAction == null)
				return TypeStatus.Failure;

			if ((data.isBind && bindAction.Bind(this.objectMaster, data.enableBody))
			    || (!data.isBind && bindAction.Release()))
			{
				if (!data.isBind && data.isLayerOff && layerChanger != null)
				{
					layerChanger.OffBodyWithTimer(0.25f);
				}

				return TypeStatus.Success;
			}

			return TypeStatus.Failure;
		}
	}
}
