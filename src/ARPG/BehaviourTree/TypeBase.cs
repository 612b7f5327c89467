namespace ARPG.BehaviourTree
{
	/// <summary>
	/// パラメータの型
	/// </summary>
	public enum TypeBase
	{
		Object,		// GameObject やアセット
		Float,
		Integer,
		Bool,
		Reference,	// 別のラベルの値を参照する
	}
}
