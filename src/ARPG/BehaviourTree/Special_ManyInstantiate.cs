using UnityEngine;

namespace ARPG.BehaviourTree
{
	/// <summary>
	/// 複数の位置に生成する
	/// ActInstantiate with one copy at each labelled point.
	/// </summary>
	public class Special_ManyInstantiate : Action
	{
		public Data data = new Data();

		GameObject	_original;
		Transform[]	_positionObjects;

		protected override void OnStart()
		{
			_original		= paramsControler.GetObject<GameObject>(data.label);

			_positionObjects = new Transform[data.positionLabelArray.Length];
			for (int i = 0; i < data.positionLabelArray.Length; i++)
			{
				_positionObjects[i] = paramsControler.GetObject<Transform>(data.positionLabelArray[i]);
			}
		}

		protected override TypeStatus OnUpdate()
		{
			// Each update spawns one copy per point, as siblings of the master object.
			foreach (var positionObject in _positionObjects)
			{
				GameObject		insObj = GameObject.Instantiate(_original);
				insObj.transform.parent = objectMaster.transform.parent;
				insObj.transform.position = positionObject.position;
			}

			return TypeStatus.Success;
		}

		[System.Serializable]
		public struct Data
		{
			public string	label;
			public string[]	positionLabelArray;
		}
	}
}
