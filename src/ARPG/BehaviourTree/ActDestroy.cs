/*
 * Destroys a GameObject and returns Success in the same update. When data.useLabel is set it
 * destroys the object found under data.label; otherwise it destroys objectMaster.
 */
using UnityEngine;

namespace ARPG.BehaviourTree
{
	/// <summary>
	/// 対象を破壊するアクション
	/// </summary>
	public class ActDestroy : Action
	{
		public Data data = new Data();

		GameObject		_targetObject;

		protected override void OnStart()
		{
			// 対象を取得
			if (data.useLabel)
			{
				_targetObject = paramsControler.GetObject<GameObject>(data.label);
			}
		}

		protected override void OnSetReady()
		{
		}

		protected override TypeStatus OnUpdate()
		{
			// A null here covers both useLabel being off and a label lookup that found nothing, so
			// either case falls back to destroying objectMaster.
			if (_targetObject != null)
			{
				GameObject.Destroy(_targetObject);
			}
			else
			{
				GameObject.Destroy(objectMaster);
			}

			return TypeStatus.Success;
		}

		/// <summary>
		/// データ構造体
		/// </summary>
		[System.Serializable]
		public struct Data
		{
			public bool		useLabel;
			public string	label;
		}
	}
}
