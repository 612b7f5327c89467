/*
 * Drives a MoveAction with data.axis and returns Success or Failure according to Move's bool
 * result. The MoveAction and DirectionHandler come either from data.label lookups or from
 * GetObject with an empty path. Unless useAbsoluteDirection is set, the axis is mirrored by the
 * handler's facing.
 */
using UnityEngine;

namespace ARPG.BehaviourTree
{
	/// <summary>
	/// 移動させるアクション
	/// </summary>
	public class ActMove : Action
	{
		/// <summary>
		/// Defaults: axis 3, mirrored by the facing direction.
		/// </summary>
		public Data data = new Data
		{
			axis = 3.0f,
			useAbsoluteDirection = false
		};

		MoveAction		_move;
		DirectionHandler _directionHandler;

		public override string GetDispText()
		{
			string	str = base.GetDispText();

			str += "axis: " + data.axis + "\n";

			return	str;
		}

		protected override void OnStart()
		{
			if (data.useLabel)
			{
				_move = paramsControler.GetObject<MoveAction>(data.label);
				_directionHandler = paramsControler.GetObject<DirectionHandler>(data.label);
			}
			else
			{
				_move = GetObject<MoveAction>(string.Empty);
				_directionHandler = GetObject<DirectionHandler>(string.Empty);
			}

			if (_move == null)
			{
				Debug.LogWarning("移動スクリプトが設定されていません");
			}
		}

		protected override TypeStatus OnUpdate()
		{
			float	axis = 0;
			// With no DirectionHandler the axis is used as given; axis 3 becomes -3 only when a
			// handler exists, useAbsoluteDirection is false and the handler faces left.
			if (_directionHandler == null || data.useAbsoluteDirection)
			{
				axis = data.axis;
			}
			else
			{
				if (_directionHandler.isRight)
				{
					axis = data.axis;
				}
				else
				{
					axis = data.axis * -1;
				}
			}

			if (_move.Move(axis))
			{
				return TypeStatus.Success;
			}
			else
			{
				return TypeStatus.Failure;
			}
		}

		protected override void OnSetReady()
		{
		}

		/// <summary>
		/// データ構造体
		/// </summary>
		[System.Serializable]
		public struct Data
		{
			public bool		useLabel;
			public string	label;
			public float	axis;
			public bool		useAbsoluteDirection;
		}
	}
}
