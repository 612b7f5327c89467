/*
 * Blinks at random by driving the animator bool "close". A timer counts down each frame. At zero,
 * the closed flag flips and the timer restarts with a random duration from the open or closed
 * min/max pair, whichever matches the new state. The first interval is an open one.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class UI_Blink : MonoBehaviour 
{
    public Animator animator { get; private set; }

    public float openTimeMax;
    public float openTimeMin;

    public float closeTimeMax;
    public float closeTimeMin;

    public float timer { get; private set; }
    public bool isClosed { get; private set; }

	void Awake () 
    {
        animator = GetComponent<Animator>();
        timer = UnityEngine.Random.Range(openTimeMin, openTimeMax);
	}
	
    void Update()
    {
        // Clamping at 0 keeps the timer non-negative; any overshoot from a long frame is dropped
        // instead of being carried into the next interval.
        timer = Mathf.Max(0.0f, timer - Time.deltaTime);

        // 目を開けるか閉じるか
        if(timer <= 0.0f)
        {
            isClosed = !isClosed;
            
            if(isClosed)
            {
                timer = UnityEngine.Random.Range(closeTimeMin, closeTimeMax);
            }
            else
            {
                timer = UnityEngine.Random.Range(openTimeMin, openTimeMax);
            }
        }


        // Written every frame, so the animator always mirrors isClosed.
        animator.SetBool("close", isClosed);
    }
}
