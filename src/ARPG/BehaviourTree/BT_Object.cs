namespace ARPG.BehaviourTree
{
	/// <summary>
	/// ツリー実行中に登録するオブジェクト
	/// obj holds the registered value (a Component or a boxed float); data holds what the
	/// registering node wants to keep with it.
	/// </summary>
	public class BT_Object
	{
		public object obj;
		public object data;
	}
}
