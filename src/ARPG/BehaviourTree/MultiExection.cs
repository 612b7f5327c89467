/*
 * Runs every child from left to right on each update, giving each one argGameObject_Comp and
 * clearing its retGameObject, then judges the results by multiType. With judgeEnd, it returns
 * Success or Failure at the first child that settles the result. Without judgeEnd, flags gathered
 * over all children decide: it returns data.resultStatus when the condition holds and Running
 * otherwise.
 */
using UnityEngine;
using System;

namespace ARPG.BehaviourTree
{
	/// <summary>
	/// 子ノードを左から全て実行し、
	/// 結果の組み合わせで自身の評価を返す
	/// </summary>
	public class MultiExection : Composite
	{
		/// <summary>
		/// 判定条件の説明
		/// </summary>
		public static readonly string[] arrayDescription =
		{
			"全て成功時",
			"全て失敗時",
			"一つでも成功時",
			"一つでも失敗時",
		}; 

		public Data data = new Data();

		/// <summary>
		/// 状態を取得するかどうか
		/// </summary>
		public override bool isHiddenChildren { get { return	data.isHiddenChildren; } }

		/// <summary>
		/// A node with no children reports itself as invalid.
		/// </summary>
		public override bool isValid { get { return children.Count > 0; } }

		protected override void OnInitialize()
		{
			// Sorts children by editor x position so left to right on screen is the run order; the
			// gap is multiplied by 1000 before the int cast so gaps under 1 still count, though
			// gaps under 0.001 compare as equal.
			children.Sort(delegate(Node nodeA, Node nodeB) { return (int)((nodeA.dataGUI.rect.x - nodeB.dataGUI.rect.x) * 1000);});
		}

		protected override TypeStatus OnUpdate()
		{
			// 子ノードを実行、引数を渡す
			if (data.judgeEnd) // 判定が確定した時点で終了する
			{
				bool	isRunning = false;
				for (int i = 0; i < children.Count; i++)
				{
					var node	= children[i];
					node.argGameObject = argGameObject_Comp;
					node.retGameObject = null;
				
					TypeStatus	status = node.Update();
					// Running children are recorded but never end the loop; only a deciding result
					// returns early.
					isRunning	|= status == TypeStatus.Running;
					switch (data.multiType)
					{
						case MultiType.AllSuccess:
							if (status == TypeStatus.Failure)
							{
								return TypeStatus.Failure;
							}
							break;

						case MultiType.AllFailure:
							if (status == TypeStatus.Success)
							{
								return TypeStatus.Failure;
							}
							break;

						case MultiType.OneSuccess:
							if (status == TypeStatus.Success)
							{
								return TypeStatus.Success;
							}
							break;

						case MultiType.OneFailure:
							if (status == TypeStatus.Failure)
							{
								return TypeStatus.Success;
							}
							break;
					}
				}

				// 実行中の子が無ければ判定は確定する（全て成功・全て失敗は成立、一つでも成功・一つでも失敗は不成立）
				if (!isRunning)
				{
					return (data.multiType == MultiType.AllSuccess || data.multiType == MultiType.AllFailure) ? TypeStatus.Success : TypeStatus.Failure;
				}
				return	TypeStatus.Running;
			}

			// Running children change none of these flags, so with AllSuccess one Running and two
			// Success children return resultStatus; with no children, allSuccess and allError both
			// stay true.
			bool	allSuccess = true;
			bool	allError = true;
			bool	oneSuccess = false;
			bool	oneError = false;

			for (int i = 0; i < children.Count; i++)
			{
				var node	= children[i];
				node.argGameObject = argGameObject_Comp;

				node.retGameObject = null;
				switch (node.Update())
				{
					case TypeStatus.Success:
						allError		= false;
						oneSuccess		= true;
						break;

					case TypeStatus.Failure:

						allSuccess		= false;
						oneError		= true;
						break;
				}
			}

			switch (data.multiType)
			{
				case MultiType.AllSuccess:
					if (allSuccess)
					{
						return data.resultStatus;
					}
					break;

				case MultiType.AllFailure:
					if (allError)
					{
						return data.resultStatus;
					}
					break;

				case MultiType.OneSuccess:
					if (oneSuccess)
					{
						return data.resultStatus;
					}
					break;

				case MultiType.OneFailure:
					if (oneError)
					{
						return data.resultStatus;
					}
					break;
			}

			// 条件を満たさない間は実行中とする
			return	TypeStatus.Running;
		}

		/// <summary>
		/// データ構造体
		/// </summary>
		[System.Serializable]
		public struct Data
		{
			public bool isHiddenChildren;	// 子の状態を表示しない

			public string message;

			public MultiType	multiType;
			public TypeStatus	resultStatus;
			public bool			judgeEnd;
		}

		public enum MultiType
		{
			AllSuccess,
			AllFailure,
			OneSuccess,
			OneFailure,
		}
	}
}
