/*
 * Integration test that checks whether pausing through TimeManager stops the player's action
 * components. On Awake, it deactivates the player controller's object. Its coroutine then disables
 * the PlayerControler on each action's object, has the hammer attack, and drives jumping and
 * rightward movement for beforeTime seconds. It records every action object's position, pauses,
 * and after 3 s fails any object that has moved 1 unit or more. Finally, it unpauses and reports a
 * pass after 1 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ポーズ状態を利用している箇所のチェック
/// </summary>
public class TI_Pause : MonoBehaviour
{
    public PlayerControler playerControler;
    public JumpAction _jumpAction;
    public MoveAction _moveAction;
    public HammerAction _hammerAction;
    public GroundChecker glider;
    public GroundChecker faller;
    public DamagedAction damageder;
    public SitAction sitter;
    public DeadAction dead;

    public float beforeTime;

    /// <summary>
    /// These speeds are read live from the controller, so tuning the controller changes the input
    /// this test applies.
    /// </summary>
    public float moveSpeed { get { return playerControler.moveSpeed; } }
    public float jumpSpeedInit { get { return playerControler.jumpSpeedInit; } }
    public float jumpSpeedSustain { get { return playerControler.jumpSpeedSustain; } }

	// Use this for initialization
    void Awake()
    {
        // Deactivates the player controller's object as soon as this test wakes.
        playerControler.gameObject.SetActive(false);
    }

	void Start ()
    {
        StartCoroutine(_ExecCoroutine_Test());
    }

    void Update()
    {
    }

    /// <summary>
    /// テスト用のコルーチン
    /// </summary>
    /// <returns>The exec coroutine test.</returns>
    IEnumerator _ExecCoroutine_Test()
    {
        MonoBehaviour[] arrayBehaviour =
            new MonoBehaviour[]
            {
                _jumpAction,
                _moveAction,
                _hammerAction,
                glider,
                faller,
                damageder,
                sitter,
                dead,
            };

        TimeManager timeManager = Finder.GetManager<TimeManager>();


        foreach (var elm in arrayBehaviour)
        {
            // Disables the PlayerControler found on each action's object, so the test's direct
            // Jump and Move calls drive the actions; an object without one makes GetComponent
            // return null and this line throw.
            elm.GetComponent<PlayerControler>().enabled = false;
        }

        yield return new WaitForSeconds(0.5f);

        _hammerAction.Attack();

        // beforeTime is consumed and not restored. The loop runs while it is still at or above 0,
        // so at least one frame of jumping and moving happens even when it starts at 0.
        while(beforeTime >= 0.0f)
        {
            _jumpAction.Jump(jumpSpeedInit, jumpSpeedSustain);
            _moveAction.Move(1.0f * moveSpeed);
            beforeTime -= Time.deltaTime;
            yield return null;
        }

        // Positions are captured after the movement phase, just before pausing, as the baseline
        // for the drift check.
        Vector3[] arrayPositionInit = new Vector3[arrayBehaviour.Length];
        for (int i = 0; i < arrayBehaviour.Length; i++)
        {
            arrayPositionInit[i] = arrayBehaviour[i].transform.position;
        }

        timeManager.Pause();

        yield return null;
        yield return null;

        yield return new WaitForSeconds(3.0f);

        for (int i = 0; i < arrayBehaviour.Length; i++)
        {
            // Moving 1 unit or more while paused fails that object; smaller drift is tolerated.
            if (Vector3.Distance(arrayPositionInit[i], arrayBehaviour[i].transform.position) >= 1.0f)
            {
                IntegrationTest.Fail(arrayBehaviour[i].gameObject);
            }
        }

        yield return null;
        yield return null;

        timeManager.UnPause();

        yield return new WaitForSeconds(1.0f);

        IntegrationTest.Pass(gameObject);
    }
}
