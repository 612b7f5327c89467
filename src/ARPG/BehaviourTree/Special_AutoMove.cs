using UnityEngine;

namespace ARPG.BehaviourTree
{
	/// <summary>
	/// 向いている方向へ歩き続けるアクション
	/// ActMove on the master object that reads the facing
	/// on every update and keeps running while the move is allowed.
	/// </summary>
	public class Special_AutoMove : Action
	{
		public Data data = new Data
		{
			axis = 3.0f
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
			_move = GetObject<MoveAction>(string.Empty);
			_directionHandler = GetObject<DirectionHandler>(string.Empty);
		}

		protected override TypeStatus OnUpdate()
		{
			// 向いている方向へ移動
			float	axis = _directionHandler.isRight ? data.axis : data.axis * -1;

			// Running while Move accepts, Failure once it is refused.
			if (_move.Move(axis))
			{
				return TypeStatus.Running;
			}

			return TypeStatus.Failure;
		}

		/// <summary>
		/// データ構造体
		/// </summary>
		[System.Serializable]
		public struct Data
		{
			public float	axis;
		}
	}
}
