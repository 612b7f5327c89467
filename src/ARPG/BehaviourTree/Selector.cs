/*
 * Runs children from left to right, passing each one the GameObject returned by the previous
 * child, and succeeds at the first child that succeeds. Failed children are skipped. A Running
 * child is stored in _indexCurrent so the next update resumes there, and OnSetReady sets it back
 * to the first child.
 */
using UnityEngine;
using System;

namespace ARPG.BehaviourTree
{
	/// <summary>
	/// セレクター
	/// 子ノードの結果を評価して自身の評価を返す
	/// 子ノードがもつ引数をつなぐ
	/// </summary>
	public class Selector : Composite
	{
		public Data data = new Data();

		int			_indexCurrent;

		/// <summary>
		/// 状態を取得するかどうか
		/// </summary>
		public override bool isHiddenChildren { get { return	data.isHiddenChildren; } }

		protected override void OnInitialize()
		{
			children.Sort(delegate(Node nodeA, Node nodeB) { return (int)((nodeA.dataGUI.rect.x - nodeB.dataGUI.rect.x) * 1000);});
		}
		
		protected override void OnSetReady()
		{
			_indexCurrent	= 0;
		}

		protected override TypeStatus OnUpdate()
		{
			// 子ノードを実行、引数をつなげる（渡された引数は戻り値として返す）
			for (int i = _indexCurrent; i < children.Count; i++)
			{
				var node	= children[i];
				node.argGameObject = argGameObject_Comp;

				node.retGameObject = null;
				var status = node.Update();
				// The child's return replaces the argument even when the child failed, so a child
				// that sets nothing passes null to the next one.
				argGameObject_Comp = node.retGameObject;
				
				if (status == TypeStatus.Failure)
				{
					continue;  // 処理を次へ移行する
				}
				else if (status == TypeStatus.Running)
				{
					_indexCurrent	= i;
					return	TypeStatus.Running;
				}
				
				// 引き継いだ引数と、成功を返して親ノードに戻る
				if (status == TypeStatus.Success)
				{
					retGameObject = argGameObject_Comp;
					argGameObject_Comp = null;
					return	TypeStatus.Success;
				}
			}

			// 全ての子ノードが失敗した場合は失敗を返す
			retGameObject = argGameObject_Comp;
			argGameObject_Comp = null;
			return	TypeStatus.Failure;
		}

		public override string GetDispText()
		{
			return	base.GetDispText();
		}

		/// <summary>
		/// データ構造体
		/// </summary>
		[System.Serializable]
		public struct Data
		{
			public string	message;
			public bool		isHiddenChildren;	// 子の状態を表示しない
		}
	}
}
