/*
 * Clones the GameObject found under data.label and parents the clone to objectMaster's parent.
 * When a position label was given and resolved, it moves the clone to that Transform's position.
 * It returns Success, and every call to OnUpdate makes another clone.
 */
using UnityEngine;

namespace ARPG.BehaviourTree
{
	public class ActInstantiate : Action
	{
		public Data data = new Data();

		GameObject	_original;
		Transform	_positionObject;

		protected override void OnStart()
		{
			_original		= paramsControler.GetObject<GameObject>(data.label);

			if (string.IsNullOrEmpty(data.positionLabel) == false)
			{
				Debug.Log("load : " + data.positionLabel);
				_positionObject	= paramsControler.GetObject<Transform>(data.positionLabel);
			}
		}

		protected override TypeStatus OnUpdate()
		{
			GameObject		insObj = GameObject.Instantiate(_original);
			insObj.transform.parent = objectMaster.transform.parent;

			if (_positionObject != null)
			{
				insObj.transform.position = _positionObject.position;
			}


			return TypeStatus.Success;
		}

		[System.Serializable]
		public struct Data
		{
			public string	label;
			public string	positionLabel;
		}
	}
}
