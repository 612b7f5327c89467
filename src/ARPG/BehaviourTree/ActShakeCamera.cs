/*
 * Starts a camera shake on the ShakeCamera of the object tagged MainCamera, which is found in
 * OnStart. It passes the configured type, frequency, count, no-limit flag and magnitude, then
 * returns Success at once.
 */
using System;
using UnityEngine;

namespace ARPG.BehaviourTree
{
	/// <summary>
	/// カメラを揺らす
	/// </summary>
	public class ActShakeCamera : Action
	{

		public Data data = new Data();

		protected override void OnStart()
		{
			shakeCamera = GameObject.FindWithTag("MainCamera").GetComponent<ShakeCamera>();
		}

		protected override TypeStatus OnUpdate()
		{
			shakeCamera.CallShake( data.typeShake, new ShakeCameraParam { isNoLimit = data.isNoLimit,
			                                                              frequency = data.frequency,
			                                                              count     = data.count,
			                                                              magnitude = data.magnitude / 100f});
		
			return TypeStatus.Success;
		}

		public ShakeCamera shakeCamera { get; private set; }

		/// <summary>
		/// データ構造体
		/// </summary>
		[System.Serializable]
		public struct Data
		{
			public ShakeCamera.TypeShake typeShake;		// 揺らすタイプ
			public bool isNoLimit;          // カウント無制限
			public float frequency;			// 振動周期
			public float count;				// 振動回数
			public float magnitude;			// 揺れ強さ
		}
	}
}
