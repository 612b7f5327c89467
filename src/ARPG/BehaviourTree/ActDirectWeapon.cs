/*
 * Looks up an AttackTarget and a Weapon by their labels in OnStart, and on update passes both once
 * to the DamageManager's CalcDamage, returning Success. If either lookup gave null it returns
 * Failure and the damage manager is not called.
 */
using UnityEngine;

namespace ARPG.BehaviourTree
{
	public class ActDirectWeapon : Action
	{
		public Data data = new Data();

		protected override void OnStart()
		{
			attackTarget	= paramsControler.GetObject<AttackTarget>(data.targetLabel);
			weapon			= paramsControler.GetObject<Weapon>(data.weaponLabel);

			damageManager = Finder.GetManager<DamageManager>();
		}

		protected override TypeStatus OnUpdate()
		{
			if (attackTarget == null || weapon == null)
			{
				return TypeStatus.Failure;
			}

			//  攻撃を当たり判定から対象に送る
			damageManager.CalcDamage(attackTarget, weapon);

			return TypeStatus.Success;
		}

		public AttackTarget	attackTarget { get; private set; }
		public Weapon		weapon { get; private set; }
		public DamageManager	damageManager { get; private set; }

		[System.Serializable]
		public struct Data
		{
			public string	weaponLabel;
			public string	targetLabel;
		}
	}
}
