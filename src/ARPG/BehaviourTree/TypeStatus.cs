namespace ARPG.BehaviourTree
{
	/// <summary>
	/// ノードの実行結果
	/// Ready must stay first (0): a default value reads as "not run yet".
	/// </summary>
	public enum TypeStatus
	{
		Ready,		// 未実行
		Success,	// 成功
		Failure,	// 失敗
		Running,	// 実行中
	}
}
