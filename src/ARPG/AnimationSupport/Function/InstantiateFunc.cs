/*
 * Spawns an effect from an animation event, adds a WeaponEffect to it, parents it to this object,
 * and places it at positionObject's position.
 */
using UnityEngine;

namespace ARPG.AnimationSupport.Function
{
	public class InstantiateFunc : MonoBehaviour
	{
		public GameObject positionObject;		//位置基準となるObjectを設置する
			
		public void Func_Instantiate(GameObject inEffect)
		{
			GameObject go = Instantiate(inEffect);
			
			WeaponEffect we = go.AddComponent<WeaponEffect>();
			
			we.transform.parent = this.transform;
			we.transform.position = positionObject.transform.position;
		}
	}
}
