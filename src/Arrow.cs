/*
 * Drives a projectile that flies on its Rigidbody2D, sticks into ground or an opposing body, and
 * then removes itself. The physics callbacks decide when it sticks. Sticking freezes the body,
 * parents it to what it hit, plays the hit animation and starts a coroutine that destroys the
 * arrow when that animation ends. Separately, Update destroys an arrow that has touched the screen
 * collider and later leaves it. Pause and UnPause save and restore the body's motion around a
 * kinematic freeze.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class Arrow : MonoBehaviour , IPausable
{
    /// <summary>
    /// Chooses the side the arrow sticks into: true sticks into PlayerBody and false into
    /// EnemyBody, while Ground takes both.
    /// </summary>
    public bool isEnemy;
    public enum RotateType
    {
        Always,
        OnlyHit,
    }
    public RotateType rotateType;

    private bool _isPaused;
    private Vector2 _tempVelocity;
    private bool _tempIsKinematic;
    private bool _isCallAttach;

    public Collider2D thisCollider;
    /// <summary>
    /// Becomes true the first frame the arrow overlaps the screen collider, so an arrow fired from
    /// off screen is not destroyed before it ever enters.
    /// </summary>
    private bool isTouchFirst;

    public Rigidbody2D rigidBody2d { get; private set; }
    public Animator animator { get; private set; }
    public Weapon weapon { get; private set; }
    public bool disableRotateAnimation { get; private set; }
    public Collider2D screenCollider { get; private set; }

    void Awake()
    {
        rigidBody2d = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        weapon = GetComponent<Weapon>();
        thisCollider = GetComponent<Collider2D>();
    }

    void Update(){

        // The screen collider is looked up every frame until an EnemyManager is found, and is then
        // kept.
        if(screenCollider == null){
            var enemyManager = Finder.GetManager<EnemyManager>();
            if(enemyManager != null){
                screenCollider = enemyManager.myCollider;
            }
        }

        if(screenCollider == null){
            return;
        }
        if(!thisCollider.enabled){
            return;
        }

        if(Physics2D.IsTouching(thisCollider,screenCollider)){
            isTouchFirst = true;
        }else
        {
            // Leaving the screen only destroys the arrow after it has been inside. For example,
            // touching, touching, then not touching destroys it on the third frame.
            if(isTouchFirst){
                Destroy(gameObject);
            }
        }

    }


    #region 操作関数

    public void Pause()
    {
        _isPaused = true;
        // Velocity and kinematic state are saved before the body goes kinematic so UnPause can
        // restore the flight, or keep a stuck arrow in place.
        _tempVelocity = rigidBody2d.velocity;
        _tempIsKinematic = rigidBody2d.isKinematic;
        rigidBody2d.isKinematic = true;
        rigidBody2d.velocity = new Vector2(0, 0);
        animator.enabled = false;
    }

    public void UnPause()
    {
        _isPaused = false;
        rigidBody2d.isKinematic = _tempIsKinematic;
        rigidBody2d.velocity = _tempVelocity;
        animator.enabled = true;
    }

    public void Shot(Vector2 v)
    {
        rigidBody2d.velocity = v;
    }

    #endregion

    #region 更新系

    void FixedUpdate()
    {
        if (_isPaused) return;
        // The weapon is disabled one step after the attach, so the hit of that step still counts.
        if (_isCallAttach)
        {
            weapon.disable = true;
            _isCallAttach = false;
        }
        // Once the arrow is stuck, rotation stops, so it keeps the angle it hit at.
        if (disableRotateAnimation) return;
        if (rotateType == RotateType.OnlyHit) return;

        _UpdateRotation();
    }

    private void _UpdateRotation()
    {
        // Points the arrow's x axis along its velocity: (1, 1) gives 45 degrees about z, and (0,
        // -2) gives -90.
        var velocity = rigidBody2d.velocity;
        rigidBody2d.gameObject.transform.rotation = Quaternion.AngleAxis(Mathf.Atan2(velocity.y, velocity.x) * Mathf.Rad2Deg, Vector3.forward);
    }

    #endregion

    #region 衝突判定

    void OnCollisionEnter2D(Collision2D inCollision)
    {
        // Solid collisions are handled exactly like trigger overlaps.
        OnTriggerEnter2D(inCollision.collider);
    }

    void OnTriggerEnter2D(Collider2D inCollider)
    {
        if (_isAttached(inCollider))
        {
            if (rotateType == RotateType.OnlyHit)
            {
                _UpdateRotation();
            }

            // Going kinematic with zero velocity freezes the arrow at the contact point.
            rigidBody2d.isKinematic = true;
            rigidBody2d.velocity = new Vector2(0, 0);
            _isCallAttach = true;
            disableRotateAnimation = true;

            // Parenting makes the stuck arrow move with the object it hit.
            transform.parent = inCollider.gameObject.transform;
            animator.SetTrigger("hit");

            StartCoroutine(_ExecCoroutine_Destroy());
        }
    }

    /// <summary>
    /// Waits 0.2 s, then polls state 0 each frame until its normalizedTime reaches 1, then
    /// destroys the arrow.
    /// </summary>
    IEnumerator _ExecCoroutine_Destroy()
    {
        yield return new WaitForSeconds(0.2f);

        AnimatorStateInfo stateInfo;
        do{
            yield return null;
            stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        }while(stateInfo.normalizedTime < 1.0f);

        Destroy(gameObject);
    }


    private bool _isAttached(Collider2D inCollider)
    {
        // Ground always catches an arrow, and any other layer lets it pass, including the
        // shooter's own side. For example, with isEnemy false, EnemyBody returns true and
        // PlayerBody returns false.
        if (inCollider.gameObject.layer == LayerMask.NameToLayer("Ground"))
        {
            return true;
        }

        if (!isEnemy && inCollider.gameObject.layer == LayerMask.NameToLayer("EnemyBody"))
        {
            return true;
        }

        if (isEnemy && inCollider.gameObject.layer == LayerMask.NameToLayer("PlayerBody"))
        {
            return true;
        }
        return false;
    }

    #endregion
}
