/*
 * Copies SitAction.isSitting into the Animator's "sit" bool each frame. Since that flag lasts one
 * frame per request, the pose holds only while sitting keeps being requested.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(SitAction))]
public class SitAnimation : MonoBehaviour
{
	public SitAction sitAction { get; private set; }
	public Animator animator{ get; private set; }
	
	void Awake()
	{
		this.animator = this.GetComponent<Animator>();
		this.sitAction = this.GetComponent<SitAction>();
	}
	
	void Update()
	{
		animator.SetBool("sit", this.sitAction.isSitting);
	}
}
