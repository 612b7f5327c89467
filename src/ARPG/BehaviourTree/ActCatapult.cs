/*
 * In Setup mode each update queues one Catapult.Param on the owner's Catapult. The Param holds the
 * bullet and target objects and a float, all read from the params controller by label, plus a
 * position offset. In Reset mode the update calls Catapult.Reset instead, and both modes succeed
 * at once.
 */
using UnityEngine;

namespace ARPG.BehaviourTree
{
	public class ActCatapult : Action
	{
		// ラベルのデータ
		[System.Serializable]
		public struct Data
		{
			public Mode                     mode;           // 発射か初期化
			public Catapult.Mode			catapultMode;       // カタパルトの発射モード
			public string                   bulletLabel;    // 発射対象のオブジェクト
			public string                   targetLabel;    // 目標オブジェクト
			public Vector2					position;       // 位置補正

			public string					parameterLabel;
		}
		public Data data;

		//　モード
		public enum Mode
		{
			Setup,
			Reset
		};
		private Catapult _catapult;
		private GameObject _refsObjectBullet;
		private GameObject _objectTarget;
		private float _parameter;

		public ActCatapult()
		{
			data = new Data();
		}

		public override string GetDispText()
		{
			return base.GetDispText();
		}

		protected override void OnStart()
		{
			// An empty path makes GetObject fall back to GetComponent on the owner object.
			_catapult = this.GetObject<Catapult>();

			if (data.mode == Mode.Setup)
			{
				_objectTarget = paramsControler.GetObject<GameObject>(data.targetLabel);
				_refsObjectBullet = paramsControler.GetObject<GameObject>(data.bulletLabel);
			}

			if (_catapult == null)
			{
				Debug.LogWarning(@"Catapult が 設定されていません");
			}
		}

		protected override void OnSetReady()
		{
			if (data.mode == Mode.Setup)
			{
				// Read on every reset, while the bullet and target are read only once, in OnStart.
				_parameter = paramsControler.GetObject<float>(data.parameterLabel);
			}
		}

		protected override TypeStatus OnUpdate()
		{
			switch (data.mode)
			{
				case Mode.Setup:
					_catapult.AddList(new Catapult.Param()
					{
						mode = data.catapultMode,
						bullet = _refsObjectBullet,
						target = _objectTarget,
						position = data.position,
						parameter = _parameter
					});
					break;

				case Mode.Reset:
					_catapult.Reset();
					break;
			}
			return TypeStatus.Success;
		}

	}
}
