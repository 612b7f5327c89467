/*
 * Deals damage to the player from an animation event. On each scene load it finds the object
 * tagged Player and its AttackTarget, the DamageManager, and every Weapon under this object. Send
 * then asks the manager to compute damage for each weapon whose object name equals the label.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ARPG.AnimationSupport.Function
{
	public class DamageSender : MonoBehaviour ,ISequenceObserver
	{
		public DamageManager damageManager{ get; private set; }
		public AttackTarget targetPlayer{ get; private set; }
		private List<Weapon> _listWeapon;
		
		//目標など取得する
		public void NotifyNewSceneLoaded()
		{
			var player = GameObject.FindGameObjectWithTag("Player");
			if(player == null){
				Debug.Log("Player is null");
				// No one to damage: the weapon list stays unbuilt, so Send does nothing.
				return;
			}
			
			targetPlayer = player.GetComponent<AttackTarget>();
			
			if(targetPlayer == null){
				Debug.Log("targetPlayer is null");
			}
			
			damageManager = Finder.GetManager<DamageManager>();
			
			//武器を取る
			_listWeapon = new List<Weapon>();
			
			foreach(Weapon w in this.GetComponentsInChildren<Weapon>()){
				_listWeapon.Add(w);
			}
		}
		
		void Start()
		{
			
		}
		
		//ダメージを計算して、送る
		public void Send(string label)
		{
			if(_listWeapon == null)	return;
			
			// Every weapon with a matching name is applied, so two weapons with the same name deal
			// damage twice.
			foreach(Weapon w in _listWeapon){
				if(w.name == label){
					damageManager.CalcDamage(targetPlayer,w);
				}
			}
		}
	
		//Animationから呼ぶ
		public void DamageSender_Send(string label)
		{
			Send(label);
		}
	}
}
