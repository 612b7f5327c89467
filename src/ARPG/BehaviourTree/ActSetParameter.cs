/*
 * Writes a labelled parameter through paramsControler's Update methods. For Object it copies the
 * GameObject stored under data.setLabel, and for Bool and Reference it passes the data.path text
 * through unchanged. For Float and Integer it parses data.path as a number and, for Add or Dec,
 * combines it with the stored value before writing the result back as text. It returns Success.
 */
using System;
using UnityEngine;

namespace ARPG.BehaviourTree
{
	/// <summary>
	/// 任意のパラメータを設定する
	/// </summary>
	public class ActSetParameter : Action
	{
		/// <summary>
		/// 設定方法の説明
		/// </summary>
		public static readonly string[] arrayDescription =
		{
			"セット",
			"加算",
			"減算",
		};

		public Data data = new Data();
		public GameObject _object;

		protected override void OnStart()
		{
		}

		protected override TypeStatus OnUpdate()
		{
			string	path = data.path;

			switch (data.type)
			{
				case TypeBase.Float:
					// float.Parse throws on text that is not a number, so data.path must hold a
					// number for Float and Integer even with Set.
					float	setNum = float.Parse(path);
					float	num = paramsControler.GetObject<float>(data.label);
					switch (data.setType)
					{
						case SetType.Set:
							break;

						case SetType.Add:
							// Example: stored 2.5 and path "1" give "3.5" for Add and "1.5" for
							// Dec; Set keeps "1".
							path = (num + setNum).ToString();
							break;

						case SetType.Dec:
							path = (num - setNum).ToString();
							break;
					}
				break;

				case TypeBase.Integer:
					int	setNumInt = int.Parse(path);
					int	numInt = paramsControler.GetObject<int>(data.label);
					switch (data.setType)
					{
						case SetType.Set:
							break;

						case SetType.Add:
							path = (numInt + setNumInt).ToString();
							break;

						case SetType.Dec:
							path = (numInt - setNumInt).ToString();
							break;
					}
				break;
			}

			switch (data.type)
			{
				case TypeBase.Object:
					paramsControler.UpdateGameObject(data.label, paramsControler.GetObject<GameObject>(data.setLabel));
					_object = paramsControler.GetObject<GameObject>(data.setLabel);
					break;

				case TypeBase.Float:
				case TypeBase.Reference:
					paramsControler.UpdateFloat(data.label, path);
					break;

				case TypeBase.Bool:
					paramsControler.UpdateBool(data.label, path);
					break;

				case TypeBase.Integer:
					paramsControler.UpdateInteger(data.label, path);
					break;
			}

			return TypeStatus.Success;
		}

		public enum SetType
		{
			Set,
			Add,
			Dec,
		}
		
		/// <summary>
		/// データ構造体
		/// </summary>
		[System.Serializable]
		public struct Data
		{
			public string	label;			// ターゲットラベル

			public TypeBase	type;	// 変更するパラメータの型
			public string	path;	// (ターゲットの参照先パス)

			public SetType	setType;	// 変更することをセットするか、加算減算させるか

			public string	setLabel;	// ターゲットの参照先ラベル
		}
	}
}
