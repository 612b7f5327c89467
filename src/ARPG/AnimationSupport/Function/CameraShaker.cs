/*
 * Lets animation events shake the main camera by label. Each Data entry is a named preset, and
 * CameraShaker_ShakeNoLimit looks one up and passes it to the ShakeCamera on the object tagged
 * MainCamera, which is fetched in Awake.
 */
using UnityEngine;
using System;

// AnimationにCameraを激しく動かせる機能を追加するClass
namespace ARPG.AnimationSupport.Function
{
	public class CameraShaker : MonoBehaviour
	{
		public ShakeCamera shakeCamera{ get; private set; }	//カメラを揺らす機能を持たせているオブジェクト
		public Data[] dataArray;
		
		[Serializable]
		public class Data
		{
			public string label;
			public ShakeCamera.TypeShake typeShake;		//揺れの種類を決める
			public float frequency = 4f;					//振動周期
			public float magnitude = 10f;					//振幅、ゲームで出てくるenum型は、その振幅からパーセント計算されたdata
		}
		
		void Awake()
		{
			this.shakeCamera = GameObject.FindWithTag("MainCamera").GetComponent<ShakeCamera>();
		}
		
		public void CameraShaker_ShakeNoLimit(string label)
		{
			// An unknown label does nothing, and with duplicate labels the first entry wins.
			var index = Array.FindIndex(this.dataArray, data => data.label == label);
			if (index < 0){
				return;
			}
			
			var data = this.dataArray[index];
			// Magnitude is divided by 100, so the default 10 is sent as 0.1; isNoLimit is always
			// set.
			shakeCamera.CallShake(data.typeShake,new ShakeCameraParam()
			                      { 
									isNoLimit = true,
									frequency = data.frequency,
									magnitude = data.magnitude/100f,
								  });
		}
	}
}
