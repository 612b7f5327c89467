/*
 * Sets the DelegatableControl found under data.label to delegated = data.on, then returns Running
 * until its allApplied is true and Success after that. If the lookup gave null, it returns
 * Failure.
 */
using UnityEngine;

namespace ARPG.BehaviourTree
{
	// 委譲可能オブジェクト 委譲
	public class ActDelegate : Action
	{
		public Data data;
		
		DelegatableControl _delegatableControl;

		protected override void OnStart()
		{
			_delegatableControl = paramsControler.GetObject<DelegatableControl>(data.label);
		}

		protected override TypeStatus OnUpdate()
		{
			if (_delegatableControl == null)
			{
				return TypeStatus.Failure;
			}

			if (isUpdateFirst)
			{
				// The flag is written only while isUpdateFirst holds, so later Running updates
				// only check allApplied.
				_delegatableControl.delegated = data.on;
			}
			
			if (_delegatableControl.allApplied)
			{
				return TypeStatus.Success;
			}
			else
			{
				return TypeStatus.Running;
			}
		}

		[System.Serializable]
		public struct Data
		{
			public string	label;
			public bool		on;
		}
	}
}
