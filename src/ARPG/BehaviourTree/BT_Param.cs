using System;

namespace ARPG.BehaviourTree
{
	/// <summary>
	/// ラベル付きのパラメータ
	/// Object uses obj; Float, Integer and Bool parse value;
	/// Reference names another label in value.
	/// </summary>
	[Serializable]
	public class BT_Param
	{
		public string				label;		// ラベル
		public TypeBase				typeBase;	// 型
		public string				value;		// 値（テキスト）
		public UnityEngine.Object	obj;		// 参照するオブジェクト
	}

	/// <summary>
	/// パラメータのまとまり
	/// </summary>
	[Serializable]
	public class BT_ParamArray
	{
		public BT_Param[]	paramArray;
	}
}
