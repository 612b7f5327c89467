/*
 * Reacts to the owner's DamagedAction. On the first update after a reset it fails if isDamaged is
 * false; otherwise it stops movement and plays the given animation when they exist. It then
 * returns Running while isDamaged stays true and Success once it clears.
 */
using UnityEngine;

namespace ARPG.BehaviourTree
{
	// 被攻撃したかどうかを判定するアクション
	public class ActDamaged : Action
	{
		public ActDamaged(){}

		[System.Serializable]
		public struct Data
		{
			public string animationName;
		}
		public Data data;

		private MoveAction _moveAction;
		private DamagedAction _damagedAction;
		private Animator _animator;

		private bool _isFirst;

		protected override void OnStart()
		{
			_moveAction    = objectMaster.GetComponent<MoveAction>();
			_damagedAction = objectMaster.GetComponent<DamagedAction>();
			_animator      = objectMaster.GetComponent<Animator>();

		}
		protected override void OnSetReady()
		{
			_isFirst = true;
		}

		protected override TypeStatus OnUpdate()
		{
			if (_isFirst)
			{
				if (_damagedAction.isDamaged == false)
				{
					return TypeStatus.Failure;
				}

				if (_moveAction != null)
				{
					_moveAction.Move(0);
				}

				if (_animator != null && !string.IsNullOrEmpty(data.animationName))
				{
					_animator.Play(data.animationName);
				}

				_isFirst = false;
			}
			// This check also runs on the first update, so a hit seen then returns Running at
			// once.
			if (_damagedAction.isDamaged)
			{
				return TypeStatus.Running;
			}

			return TypeStatus.Success;
		}


	}
}
