/*
 * Each update draws a float with Random.Range between min and max, both inclusive, and stores it
 * in the tree under label as a new BT_Object, always succeeding.
 */
using UnityEngine;

namespace ARPG.BehaviourTree
{
	public class ActBTObj_SetRandom : Action
	{
		public ActBTObj_SetRandom()
		{
			this.data = new Data();
		}

		[System.Serializable]
		public struct Data
		{
			public string label;
			public float min;
			public float max;
		}
		public Data data;


		float _numResult;

		protected override TypeStatus OnUpdate()
		{
			var newObject = new BT_Object();

			_numResult = Random.Range(data.min, data.max);
			newObject.obj = _numResult;
			this.tree.SetBT_Object(data.label, newObject);

			return TypeStatus.Success;
		}


	}
}
