/*
 * Jumps and moves sideways using the JumpAction, MoveAction and DirectionHandler that share
 * data.label. The axis follows the facing, so axis 3 becomes 3 facing right and -3 facing left.
 * Jump and Move are called on every update. The node stays Running while isJumping is true, then
 * calls Move(0) and returns Success.
 */
using UnityEngine;

namespace ARPG.BehaviourTree
{
	/// <summary>
	/// キノコ剣士のジャンプ
	/// </summary>
	public class ActJump : Action
	{
		public Data data = new Data();

		public bool	_isFirst;

		JumpAction		_jump;
		MoveAction		_move;
		DirectionHandler _directionHandler;

		protected override void OnStart()
		{
			_jump = paramsControler.GetObject<JumpAction>(data.label);
			_move = paramsControler.GetObject<MoveAction>(data.label);
			_directionHandler = paramsControler.GetObject<DirectionHandler>(data.label);
		}

		protected override void OnSetReady()
		{
			_isFirst = true;
		}

		protected override TypeStatus OnUpdate()
		{
			float	axis = 0;
			if (_directionHandler.isRight)
			{
				axis = data.axis;
			}
			else
			{
				axis = data.axis * -1;
			}

			_jump.Jump(data.initSpeed, data.sustainSpeed);
			_move.Move(axis);

			// _isFirst is reset in OnSetReady and makes the first update return Running, so
			// isJumping is not checked until the update after the first Jump call.
			if (_isFirst == true)
			{
				_isFirst = false;
				return TypeStatus.Running;
			}

			if (_jump.isJumping)
			{
				return TypeStatus.Running;
			}
			else
			{
				_move.Move(0);
				return TypeStatus.Success;
			}
		}

		/// <summary>
		/// データ構造体
		/// </summary>
		[System.Serializable]
		public struct Data
		{
			public string	label;
			public float	axis;
			public float	initSpeed;
			public float	sustainSpeed;
		}
	}
}
