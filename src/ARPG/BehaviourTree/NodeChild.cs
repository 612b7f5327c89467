namespace ARPG.BehaviourTree
{
	/// <summary>
	/// Base of every node that sits below Root: Action, Composite, Conditional and Decorator.
	/// </summary>
	public class NodeChild : Node
	{
	}
}
