/*
 * Turns the DirectionHandler found under data.labelTarget left, right or the opposite way, or
 * relative to a second labelled object, and returns Success in one update. In Label mode the
 * wanted facing is worked out as a bool and optionally flipped by inverseLabel. It is then applied
 * through Right or Left while the handler's bindDireciton flag is briefly cleared.
 */
using UnityEngine;

namespace ARPG.BehaviourTree
{
	/// <summary>
	/// 向きに関するアクション
	/// </summary>
	public class ActDirection : Action
	{
		public Data data = new Data();

		DirectionHandler	directionHandler;
		GameObject			_objectTo;

		/// <summary>
		/// Listed in the same order as the members of TypeHow.
		/// </summary>
		public readonly string[] _arrayTypeHow =
		{
			"ターゲットの方向を向く",
			"ターゲットと同じ方向を向く",
		};

		protected override void OnStart()
		{
			directionHandler = paramsControler.GetObject<DirectionHandler>(data.labelTarget);

			// 基準にするオブジェクトを取得
			if (data.typeActDirection == TypeActDirection.Label)
			{
				// Filled only in Label mode; the Same branch reads it, while Relative fetches the
				// object again as a Transform on each update.
				_objectTo = paramsControler.GetObject<GameObject>(data.labelObjectTo);
			}
		}

		public override string GetDispText()
		{
			return	base.GetDispText();
		}

		protected override TypeStatus OnUpdate()
		{
			switch (data.typeActDirection)
			{
				case TypeActDirection.Inverse:
					directionHandler.Inverse();
				break;

				case TypeActDirection.Left:
					directionHandler.Left();
				break;

				case TypeActDirection.Right:
					directionHandler.Right();
				break;

				case TypeActDirection.Label:
				{
					// Defaults to facing right; for example self x 2 and target x 5 give -3, which
					// is below 0, so Relative keeps faceRight true.
					bool	faceRight = true;

					// 方向を決定
					switch (data.typeHow)
					{
					case TypeHow.Relative:	// ターゲットと対峙する
						_objectTo = paramsControler.GetObject<Transform>(data.labelObjectTo).gameObject;
						// If this object is at or to the right of the target (difference >= 0,
						// equal x included), it faces left, towards the target.
						if (directionHandler.transform.position.x - _objectTo.transform.position.x >= 0)
						{
							faceRight = false;
						}
						break;

					case TypeHow.Same:	// ターゲットと同じ方向を向く
						{
							DirectionHandler	handlerTo = _objectTo.GetComponent<DirectionHandler>();
							faceRight = handlerTo.isRight;
						}
						break;
					}

					if (data.inverseLabel == true)
					{
						faceRight = !faceRight;	// 反転
					}

					// bindDireciton is saved, set to false for the Right or Left call, and then
					// restored, so the turn runs with the flag off and the earlier setting is put
					// back unchanged.
					bool keep = directionHandler.bindDireciton;
					directionHandler.bindDireciton = false;
					if (faceRight == true)
					{
						directionHandler.Right();
					}
					else
					{
						directionHandler.Left();
					}
					directionHandler.bindDireciton = keep;
				}
				break;
			}

			return TypeStatus.Success;
		}

		protected override void OnSetReady()
		{
		}

		/// <summary>
		/// 方向を操作するアクションの種類
		/// </summary>
		public enum TypeActDirection
		{
			Left,
			Right,
			Inverse,
			Label,
		}

		/// <summary>
		/// どうやって方向を決定するかの種類
		/// </summary>
		public enum TypeHow
		{
			Relative,	// 相対位置
			Same,		// 向きを合わせる
		}

		/// <summary>
		/// データ構造体
		/// </summary>
		[System.Serializable]
		public struct Data
		{
			public TypeActDirection	typeActDirection;

			public string			labelTarget;	// 対象のオブジェクト

			public string			labelObjectTo;	// 基準にするオブジェクト
			public TypeHow			typeHow;
			public bool				inverseLabel;
		}
	}
}
