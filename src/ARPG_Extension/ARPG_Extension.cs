/*
 * Extension helpers for Animator and GameObject: checking whether the current state has finished
 * one pass, finding a child or its component by path, and making sure a Rigidbody2D_Controler
 * exists before returning it.
 */
using UnityEngine;

namespace ARPG_Extension
{
	public static class ARPG_Extension
	{
		public static bool IsStatePlaying(this Animator anim, int layer = 0)
		{
			// normalizedTime counts loops, so a state reads as playing only during its first pass:
			// 0.4 gives true, 1.2 gives false.
			return anim.GetCurrentAnimatorStateInfo(layer).normalizedTime < 1f;
		}

		/// <summary>
		/// Returns null when Transform.Find matches nothing for inPath.
		/// </summary>
		public static GameObject FindChild(this GameObject obj, string inPath)
		{
			var child = obj.transform.Find(inPath);
			if (child == null){
				return null;
			}
			var target = child.gameObject;
			if (target == null){
				return null;
			}
			return target;
		}

		public static T FindChild<T>(this GameObject obj, string inPath) where T : Component
		{
			var gameObject = obj.FindChild(inPath);
			if (gameObject == null){
				return null;
			}
			return gameObject.GetComponent<T>();
		}

		public static void SetRigidbody2D_Controler(this MonoBehaviour me)
		{
			if (me.gameObject.GetComponent<Rigidbody2D_Controler>() == null){
				me.gameObject.AddComponent<Rigidbody2D_Controler>();
			}
		}

		/// <summary>
		/// Adds the component first if it is missing, then fetches it.
		/// </summary>
		public static Rigidbody2D_Controler GetRigidbody2D_Controler(this MonoBehaviour me)
		{
			me.SetRigidbody2D_Controler();
			return me.gameObject.GetComponent<Rigidbody2D_Controler>();
		}
	}
}
