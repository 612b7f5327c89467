/*
 * In OnStart, looks up a Component by data.path. If one is found, it wraps it with this node's
 * data in a BT_Object and stores that on the tree under data.label. OnUpdate only reports the
 * outcome: Success if an object was loaded, Failure otherwise.
 */
using UnityEngine;

namespace ARPG.BehaviourTree
{
	/// <summary>
	/// 任意のオブジェクトを取得する
	/// </summary>
	public class ActGetObject : Action
	{
		public Data data = new Data();

		BT_Object		_loadedObject;

		protected override void OnInitialize()
		{
			base.OnInitialize();
		}

		protected override void OnStart()
		{
			if (data.typeGetTiming == TypeGetTiming.Start)
			{
				_SetBT_Object();
			}

			base.OnStart();
		}

		void _SetBT_Object()
		{
			Component obj = null;
			switch (data.typeGet)
			{
				case TypeGet.Path:
				{
					obj = GetObject<Component>(data.path);
				}
				break;
			}

			// A null lookup leaves _loadedObject null, so every later update returns Failure.
			if (obj != null)
			{
				BT_Object bt_obj = new BT_Object();
				bt_obj.obj = obj;
				bt_obj.data = data;
				tree.SetBT_Object(data.label, bt_obj);
				Debug.Log(obj.name);

				_loadedObject = bt_obj;
			}
		}

		protected override TypeStatus OnUpdate()
		{
			if (_loadedObject != null)
			{
				return	TypeStatus.Success;
			}

			return TypeStatus.Failure;
		}

		/// <summary>
		/// データ構造体
		/// </summary>
		[System.Serializable]
		public struct Data
		{
			public string label;
			public bool isWaitEndAnimation;

			public string path;

			public TypeGet typeGet;
			public TypeGetTiming typeGetTiming;
		}

		public enum TypeGetTiming
		{
			Start,
		}
	}
}
