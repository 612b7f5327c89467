/*
 * Finds the SequenceManager once at start. Each update then asks it to change to sceneName,
 * passing null as the second argument, and succeeds, or fails when no manager was found.
 */
using UnityEngine;

namespace ARPG.BehaviourTree
{
	public class ActChangeScene : Action
	{
		public ActChangeScene()
		{
		}

		[System.Serializable]
		public struct Data
		{
			public string			sceneName;
		}
		public Data data;


		private SequenceManager sequenceManager;

		protected override void OnStart()
		{
			sequenceManager = Finder.GetManager<SequenceManager>();
		}

		protected override TypeStatus OnUpdate()
		{
			if (sequenceManager == null)
				return TypeStatus.Failure;
			sequenceManager.ChangeScene(data.sceneName, null);
			return TypeStatus.Success;
		}
	}
}
