/*
 * Serializable holder for a GUI draw rectangle; AddBaseData has an empty body.
 */
using UnityEngine;

namespace ARPG.BehaviourTree
{
	[System.Serializable]
	public class DataNodeBase
	{
		public Rect rectGuiDraw;

		public DataNodeBase()
		{
		}

		public void AddBaseData(Node inNode)
		{
		}
	}
}
