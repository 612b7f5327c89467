/*
 * Moves a labelled object to the data.moveToLabel object's position plus data.offset. If data.time
 * is 0 it moves in one step; otherwise it interpolates linearly over data.time seconds, starting
 * from the position captured in OnUpdate_Init. With useAnchor, the gap between the target's anchor
 * object and the target is subtracted from that position. A CameraTransform on the target is read
 * and written alongside the GameObject.
 */
using UnityEngine;

namespace ARPG.BehaviourTree
{
	/// <summary>
	/// 任意のGameObjectを移動させる
	/// </summary>
	public class ActMoveObject : Action
	{
		public Data data = new Data();

		GameObject	_objectTarget;
		GameObject  _objectTargetAnchor;

		GameObject	_objectAnchor;

		CameraTransform _cameraTransform;
		
		Vector2      fromPos;
		float        _timer;

		/// <summary>
		/// Writes keep the object's current z, so only x and y change.
		/// </summary>
		Vector2		targetPosition
		{
			get{ if (_cameraTransform != null) return _cameraTransform.position;
				 return _objectTarget.transform.position; }
			set{ if (_cameraTransform != null) _cameraTransform.position   = value;
				 _objectTarget.transform.position = (Vector3)value + (Vector3.forward * _objectTarget.transform.position.z); }
		}

		public override string GetDispText()
		{
			return	base.GetDispText();
		}

		protected override void OnStart()
		{
			_objectTarget = paramsControler.GetObject<Component>(data.targetLabel).gameObject;
			_cameraTransform = _objectTarget.GetComponent<CameraTransform>();
			if (data.useAnchor)
				_objectTargetAnchor = paramsControler.GetGameObject(data.targetAnchorLabel);
			
			_objectAnchor = paramsControler.GetGameObject(data.moveToLabel);
		}

		protected override void OnUpdate_Init()
		{
			_timer = 0f;

			fromPos = targetPosition;
		}
		
		protected override TypeStatus OnUpdate()
		{
			var time = data.time;

			// Recomputed on every update; example: destination (10,0), anchor (2,0), target (1,0)
			// and zero offset give 10 - (2 - 1) = 9.
			var position = (Vector2)_objectAnchor.transform.position - 
				(data.useAnchor  // アンカーされていない場合はゼロ
					? (Vector2) _objectTargetAnchor.transform.position - targetPosition
					: Vector2.zero)  
				+ data.offset;

			if (time == 0)
			{
				targetPosition = position;

				return TypeStatus.Success;
			}

			// The timer does not advance while isUpdateFirst holds, so the first update leaves the
			// object exactly at fromPos.
			if (isUpdateFirst == false)
			{
				_timer	+= Time.deltaTime;
			}

			// 終了
			if (_timer >= time)
			{
				targetPosition = position;
				return TypeStatus.Success;
			}

			targetPosition = Vector2.Lerp(fromPos, position, _timer / time);

			return TypeStatus.Running;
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
			public bool useAnchor;

			public float	time;

			public string	targetLabel;	// このデータを書き換えるオブジェクト
			public string	targetAnchorLabel;	// ターゲットのアンカー

			public string	moveToLabel;	// 移動先オブジェクト

			public Vector2	offset;		// 距離オフセット
		}
	}
}
