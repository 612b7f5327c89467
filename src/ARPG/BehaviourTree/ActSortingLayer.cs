/*
 * Brings the labelled Renderer to the front of its sorting layer. It scans every Renderer under
 * the object tagged Root and sets the target's sortingOrder one above the highest order found in
 * the same layer.
 */
using System;
using UnityEngine;

namespace ARPG.BehaviourTree
{
	/// <summary>
	/// 対象の描画順を同じソーティングレイヤー内で最前面にする
	/// </summary>
	public class ActSortingLayer : Action
	{
		public Data data = new Data();

		Renderer	_renderer;
		GameObject	_root;

		protected override void OnStart()
		{
			// 対象を取得
			_renderer = paramsControler.GetObject<Renderer>(data.label);
			_root = GameObject.FindGameObjectWithTag("Root");
		}

		protected override TypeStatus OnUpdate()
		{
			int			maxNum = int.MinValue;
			var renderers = _root.GetComponentsInChildren<Renderer>();

			foreach (var renderer in renderers)
			{
				if (renderer.sortingLayerID != _renderer.sortingLayerID)			// 一緒であるものを判断する
					continue;

				// Example: orders 2 and 5 in the layer give 6; if the target is under Root it is
				// counted too, so a target already at 5 still moves to 6.
				if (renderer.sortingOrder >= maxNum)
				{
					maxNum  = renderer.sortingOrder + 1;
				}
			}
			_renderer.sortingOrder = maxNum;

			return TypeStatus.Success;
		}

		/// <summary>
		/// データ構造体
		/// </summary>
		[Serializable]
		public struct Data
		{
			public string		label;				//対象ラベル
			public SettingType	settingType;		//指定方法
		}

		/// <summary>
		/// 指定方法
		/// </summary>
		public enum SettingType
		{
			/// <summary>
			/// 最前面
			/// </summary>
			Highest,
		}
	}
}
