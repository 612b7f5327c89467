/*
 * Starts an animation on an Animator fetched by label, by trigger, by Play or by a bool parameter,
 * on the first update after a reset. On that update it can also halt movement and set the Animator
 * speed from a float parameter. It then either succeeds at once or returns Running until layer 0
 * has played through, and when it finishes it can start a resume animation.
 */
using UnityEngine;

namespace ARPG.BehaviourTree
{
	public class ActAnimation : Action
	{
		[System.Serializable]
		public struct Data
		{
			public 	TypeAnim 	typeAnim;           // 再生方法
			public	string		label;              // パラメータ名

			public	bool		isWaitEndAnimation; // 終了を待つか？
			public	string		nameAnimation;      // 再生するアニメーション名
			public	bool		isBoolArg;          // ON OFF フラグ

			public  bool		isMoveStop;         // 移動を停止するか
			public  string      nameResume;         // 再開するアニメーション名

			public  bool        useSpeed;           // 数値による速度の変更の定義
			public  string      animSpeedLabel;     // 変更先、数値の名前
		}
		public Data data;

		// 再生方法のenum
		public enum TypeAnim
		{
			Trigger,			// SetTrigger
			Name ,				// Play
			Bool ,             // Bool
		}

		private Animator    _animatorTarget;  // 再生先
		private MoveAction  _moveAction;
		/// <summary>
		/// True from OnSetReady until the end of the first OnUpdate, so the start-up block runs
		/// once per run of the node.
		/// </summary>
		private bool        _isFirst;

		public ActAnimation()
		{
		}

		protected override void OnSetReady()
		{
			_animatorTarget = paramsControler.GetObject<Animator>(data.label);

			_isFirst = true;
		}
		protected override void OnStart()
		{
			base.OnStart();
			_moveAction = objectMaster.GetComponent<MoveAction>();
		}
		protected override TypeStatus OnUpdate()
		{
			if (_isFirst)
			{
				_animatorTarget = paramsControler.GetObject<Animator>(data.label);
				// アニメーションの再生
				switch (data.typeAnim)
				{
					case TypeAnim.Trigger:
						_animatorTarget.SetTrigger(data.nameAnimation);
						break;
					case TypeAnim.Name:
						_animatorTarget.Play(data.nameAnimation);
						break;
					case TypeAnim.Bool:
						_animatorTarget.SetBool(data.nameAnimation, data.isBoolArg);
						break;
				}

				// 移動を停止するか
				if (data.isMoveStop && _moveAction != null)
				{
					_moveAction.Move(0.0f);
				}

				// 速度設定
				if (!string.IsNullOrEmpty(data.animSpeedLabel))
				{
					// The speed stays on the Animator after this node finishes; nothing here
					// restores it.
					float speed = paramsControler.GetObject<float>(data.animSpeedLabel);
					_animatorTarget.speed = speed;
				}
			}


			TypeStatus statusResult = TypeStatus.Running;

			// アニメーションの終了を待たない場合
			if (data.isWaitEndAnimation == false)
			{
				statusResult = TypeStatus.Success;
			}
			// アニメーションの終了を待つ場合
			else if (!_isFirst && data.isWaitEndAnimation)
			{
				// Reached only from the second update on, after the new animation has been
				// started. normalizedTime counts whole plays, e.g. 0.5 halfway through the first
				// play and 1.0 at its end, so a looping clip ends the wait after one loop.
				if (_animatorTarget.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
				{
					// 処理が終わっているので終了
					statusResult = TypeStatus.Success;

					// 再開フラグがあるならば、再開を行う
					if (!string.IsNullOrEmpty(data.nameResume))
					{
						// There is no Bool case, so with TypeAnim.Bool the resume name is ignored.
						switch (data.typeAnim)
						{
							case TypeAnim.Trigger:
								_animatorTarget.SetTrigger(data.nameResume);
								break;
							case TypeAnim.Name:
								_animatorTarget.Play(data.nameResume);
								break;
						}
					}
				}
			}

			_isFirst = false;
			return statusResult;
		}

		public override string GetDispText()
		{
			string strResult = base.GetDispText();
			strResult += "root\n";

			return strResult;
		}


	}
}
