namespace ARPG.BehaviourTree
{
	/// <summary>
	/// オブジェクトの取得方法
	/// </summary>
	public enum TypeGet
	{
		Path,		// 自身からのパスで取得
	}
}
