/*
 * Updates a character portrait from the player's condition. A setup step repeats until both
 * PlayerManager and UIManager are found. After that, each frame reads the status animation name,
 * the UI death flag and the HP state, and does nothing unless one of them changed. On a change, it
 * chooses what to show. When dead, it uses the manager's dead animation name, or else its dead
 * sprite, or else the "dead" clip. With a status, it uses "bad_" plus the status name. Otherwise,
 * it uses "bad" for red HP and "default" for anything else. It also sets the death and bad flags
 * on the mask and blink animators.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Labine : MonoBehaviour 
{
    public UI_Blink uiBlink { get; private set; }
    public PlayerManager playerManager { get; private set; }
    /// <summary>
    /// The cached values start as null, false and the enum default, so the first idle run redraws
    /// whenever any current value differs from those.
    /// </summary>
    public string currentStatus { get; private set; }
    public bool currentIsDead{ get; private set; }
    public PlayerHP_State currentHPState { get; private set; }

    public Sprite normal;
    public Sprite dead;

    public Animator mainAnimator;
    public Animator maskAnimator;

    public GameObject objectBlink;

    public Image mainImage;
    public Image deadImage;
    public UIManager _uiManager;


    void Awake()
    {
        // Takes the first UI_Blink under this object; its animator is used on every change, so one
        // must exist.
        uiBlink = GetComponentInChildren<UI_Blink>();
        _action = _Action_Setup;
    }

    void Update()
    {
        if (_action != null)
        {
            _action();
        }
    }

    /// <summary>
    /// The current step: setup until both managers are found, then idle.
    /// </summary>
    System.Action _action;

    /// <summary>
    /// 準備
    /// </summary>
    void _Action_Setup()
    {
        playerManager = Finder.GetManager<PlayerManager>();
        _uiManager = Finder.GetManager<UIManager>();

        // Both managers are needed; setup repeats every frame until both are found.
        if(playerManager != null && _uiManager != null)
        {
            _action = _Action_Idle;
        }
    }

    void _Action_Idle()
    {
        // 変数取得
        string status = playerManager.GetAdditiveStatusAnimName();
        bool isDead = _uiManager.isUiDead;
        PlayerHP_State hpState = playerManager.hpState;


        bool isChanged = false;

        // 状態変更が起きていたら
        if (currentStatus != status) { isChanged = true; }
        if (isDead != currentIsDead) { isChanged = true; }
        if (hpState != currentHPState) { isChanged = true; }

        // Returning early keeps the animators from being restarted every frame.
        if (!isChanged) {return;}

        // 保存
        currentStatus = status;
        currentIsDead = isDead;
        currentHPState = hpState;


        string animationName = string.Empty;
        bool isDeadUI_Sprite = false;

        // 死亡していたら
        if (isDead)
        {
            animationName = "dead";
            // Dead-state priority: a custom animation name, then a custom sprite, then the "dead"
            // clip.
            if (!string.IsNullOrEmpty(playerManager.deadUI_AnimationName))
            {
                animationName = playerManager.deadUI_AnimationName;
            }
            else if (playerManager.deadUI_Sprite != null)
            {
                isDeadUI_Sprite = true;
            }
        }
        else if(!string.IsNullOrEmpty(status))
        {
            animationName = "bad_" + status;
        }
        else
        {
            // currentHPState was just set to hpState, so this switches on the new value.
            switch (currentHPState)
            {
                case PlayerHP_State.Red:
                    animationName = "bad";
                    break;
                default:
                    animationName = "default";
                    break;
            }
        }

        // 仮 マスクの挙動
        maskAnimator.SetBool("dead", isDead);

        // 仮 瞬きの挙動
        uiBlink.animator.SetBool("dead", isDead);
        // bad is true for every choice except "default", including the dead and status clips.
        uiBlink.animator.SetBool("bad", animationName != "default");

        // In sprite mode, the main animator is not played and the dead image takes the place of
        // the main image.
        if(isDeadUI_Sprite)
        {
            mainImage.enabled = false;
            deadImage.enabled = true;

            deadImage.sprite = playerManager.deadUI_Sprite;
        }
        else
        {
            mainImage.enabled = true;
            deadImage.enabled = false;

            // アニメーションの変更
            mainAnimator.Play(animationName);
        }
    }
}
