/*
 * A behaviour tree leaf node: it refuses child nodes and shows the base display text.
 */
using System;
using UnityEngine;

namespace ARPG.BehaviourTree
{
	public class Action : NodeChild
	{
		public override bool enabledAtachChild
		{
			get { return false; }
		}
		
		public override string GetDispText()
		{
			return base.GetDispText();
		}
	}
}
