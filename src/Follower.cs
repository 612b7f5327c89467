/*
 * Snaps the object to the target's position plus offset every frame.
 */
using UnityEngine;

public class Follower : MonoBehaviour
{
    public GameObject targetObject;
    public Vector3 offset;

	public void Update () {
		transform.position = targetObject.transform.position + offset;
	}
}
