/*
 * Map cursor moved by the raw input axis at speed units per second; entering a trigger sets
 * isEnter and enterObject, which StageSelectBook reads and clears.
 */
using UnityEngine;

using ARPG;

public class StageSelectCursor: MonoBehaviour
{
    public InputManager input {get; private set;}

    public bool isEnter;
    public GameObject enterObject;

    public float speed = 1.0f;
    
    public void OnTriggerEnter2D(Collider2D other) {
        Debug.Log("enter");
        isEnter = true;
        enterObject = other.gameObject;
    }
    void Update() {
        // The InputManager is fetched on the first Update, so movement starts on the second.
        if (input == null) {
            input = Finder.GetManager<InputManager>();
        } else {
            transform.position += ((Vector3)input.GetAxisRawVec()) * speed * Time.deltaTime;
        }
    }

}
