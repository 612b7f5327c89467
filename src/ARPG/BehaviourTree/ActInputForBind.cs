/*
 * Decides whether the player breaks free of a bind by repeated input. Each new press of Jump,
 * Attack, or a positive horizontal or vertical axis adds 1 to a counter that drains at
 * data.decrease per second. It returns Success once the counter exceeds data.threshold. It returns
 * Failure if PlayerManager says the player is no longer bound, or when a positive limitTime runs
 * out.
 */
using System;
using UnityEngine;

namespace ARPG.BehaviourTree
{
	/// <summary>
	/// 拘束解除のための入力を判定するアクション
	/// </summary>
	public class ActInputForBind : Action
	{
		public Data data = new Data();

		float _timer;

		float		_countThreshold;

		bool	_axisH_isDown;
		bool	_axisV_isDown;

		protected override void OnStart()
		{
			input			= Finder.GetManager<InputManager>();
			playerManger	= Finder.GetManager<PlayerManager>();
		}
		
		protected override void OnSetReady()
		{
		}
		
		protected override void OnUpdate_Init()
		{
			_countThreshold	= 0;
			
			_timer			= 0;
		}
		
		protected override TypeStatus OnUpdate()
		{
			//  既に入力制限が解除されてしまっていたら失敗を返す
			if (playerManger.isBinded == false)
			{
				return TypeStatus.Failure;
			}

			if (data.limitTime > 0)
			{
				_timer += Time.deltaTime;
				if (_timer >= data.limitTime)
				{
					// 入力制限が解除されないまま制限時間になれば失敗を返す
					return TypeStatus.Failure;
				}
			}
			
			if (_CheckInput())
			{
				_countThreshold	++;
			}
			
			// Example: threshold 5, decrease 2 at 60 fps means each press adds 1 and each frame
			// removes about 0.033, so about six quick presses pass 5; the floor at 0 stops idle
			// time from going negative.
			_countThreshold = Mathf.Max(0, _countThreshold - Time.deltaTime * data.decrease);
			if (_countThreshold > data.threshold)
			{
				// 入力制限解除
				return TypeStatus.Success;
			}
			
			return TypeStatus.Running;
		}

		/// <summary>
		/// 入力チェック
		/// </summary>
		bool _CheckInput()
		{
			bool	isTrigger = false;

			if (input.GetButtonDown("Jump"))
			{
				isTrigger = true;
			}

			if (input.GetButtonDown("Attack"))
			{
				isTrigger = true;
			}

			// 正方向の移動キーが新たに押されたかのチェック
			var axisH = input.GetAxisRaw(TypeAxis.Horizontal);
			var axisV = input.GetAxisRaw(TypeAxis.Vertical);

			// Only the change from not pushed to pushed counts, so holding the stick adds one
			// press rather than one per frame.
			if (axisH > 0 && !_axisH_isDown) { isTrigger = true;}
			if (axisV > 0 && !_axisV_isDown) { isTrigger = true;}

			_axisH_isDown = axisH > 0;
			_axisV_isDown = axisV > 0;
			
			return isTrigger;
		}

		public InputManager input { get; private set; }
		public PlayerManager playerManger { get;private set; }

		[Serializable]
		public struct Data
		{
			public float threshold;
			public float decrease;
			public float limitTime;
		} 
	}
}
