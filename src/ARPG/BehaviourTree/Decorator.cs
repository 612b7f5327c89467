/*
 * Wraps one child. It counts as valid only when it has a child and accepts a child only while it
 * has none. Its sealed update fails unless there is exactly one child; otherwise it updates that
 * child and passes the child's status to _OnUpdate, which returns Success unless overridden.
 */
using UnityEngine;

namespace ARPG.BehaviourTree
{
	public class Decorator : NodeChild
	{
		public Decorator()
		{
		}

		public override bool isValid
		{
			get
			{
				return (this.children.Count != 0);
			}
		}

		public override bool enabledAtachChild
		{
			get
			{
				return (this.children.Count == 0);
			}
		}

		protected sealed override TypeStatus OnUpdate()
		{
			if (this.children.Count != 1)
				return TypeStatus.Failure;

			var statusTmp = this.children[0].Update();
			return this._OnUpdate(statusTmp);
		}

		protected virtual TypeStatus _OnUpdate(TypeStatus inChildStatus)
		{
			return TypeStatus.Success;
		}

		public override string GetDispText()
		{
			return base.GetDispText();
		}
	}
}
