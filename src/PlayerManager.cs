/*
 * Finds the player by the "Player" tag on each in-game scene start and exposes its death, damage,
 * HP, stamina, binding and status-effect state, with defaults when a component is missing. HP and
 * stamina carry across scene loads: OnBeforeLoadScene captures them unless the game is over, and
 * _Reset writes them into the new player. The player's AdditiveStatus children are rescanned every
 * frame in Update.
 */
using ARPG.Param;
using UnityEngine;

/// <summary>
/// プレイヤーとして認識するものはタグを利用して取得
/// </summary>
public class PlayerManager : ManagerBase {
    PlayerControler _playerControler;
    DeadAction _deadAction;
    DamagedAction _damagedAction;
    BindedAction _bindedAction;
    HP_Status _hpStatus;
    Stamina_Status _staminaStatus;
    /// <summary>
    /// Marks a pending carry-over; the temp values hold -1 when nothing was captured.
    /// </summary>
    bool _takeoverStatus = false;
    int _trasitionTmpHP = 0;
    int _trasitionTmpStamina = 0;
    /// <summary>
    /// Thresholds for hpState, compared with the HP rate.
    /// </summary>
    public float HP_Y_StartRate;
    public float HP_R_StartRate;

    public bool isDied
    {
        get
        {
            return this._IsDead();
        }
    }

    public bool isDamaged
    {
        get
        {
            return this._IsDamaged();
        }
    }

    public float hpRate
    {
        get
        {
            return this._GetHPRate();
        }
    }

    public float staminaRate
    {
        get
        {
            return this._GetStaminaRate();
        }
    }

    public int stamina
    {
        get
        {
            return this._GetStamina();
        }
    }


    public PlayerControler playerControler
    {
        get
        {
            return this._playerControler;
        }
    }
    public PlayerHP_State hpState
    {
        get
        {
            // The comparisons are strict: with HP_Y_StartRate 0.5 and HP_R_StartRate 0.2, rate 0.6
            // is Green, 0.5 is Yellow and 0.2 is Red.
            float rate = this.hpRate;
            if (rate > this.HP_Y_StartRate)
            {
                return PlayerHP_State.Green;
            }
            else
            {
                if (rate > this.HP_R_StartRate)
                {
                    return PlayerHP_State.Yellow;
                }
            }
            return PlayerHP_State.Red;
        }
    }

    private AdditiveStatus[] _arrayAdditiveStatus;

    public string deadUI_AnimationName { get; set; }

    public Sprite deadUI_Sprite { get; set; }

    /// <summary>
    /// Set by RiseGameOver and cleared on each in-game scene start; while it is set, scene loads do
    /// not carry HP and stamina over.
    /// </summary>
    public bool isGameOver { get; private set; }

    private bool endNewSceneSetup
    { get; set; }

    public bool isBinded
    {
        get
        {
            if(this._bindedAction == null)
            {
                return false;
            }
            return this._bindedAction.isBinded;
        }
    }

    public override bool GetEndNewSceneSetup()
    {
        return this.endNewSceneSetup;
    }

    // Start is called before the first frame update
    #region MonoBehaviour
    public void Start()
    {
    }
    #endregion

    protected override void OnBeforeLoadScene()
    {
        if (!this.isGameOver)
        {
            this._takeoverStatus    = true;
            // A missing component stores -1, which _Reset skips.
            this._trasitionTmpHP    = (this._hpStatus != null) ? this._hpStatus.hp : -1; 
            this._trasitionTmpStamina = (this._staminaStatus != null) ? this._staminaStatus.stamina : -1;
        }
    }
    protected override void OnNewSceneStart()
    {
        // Non-in-game scenes clear the controller so Update stops scanning; a captured carry-over
        // stays pending until the next in-game scene.
        if (!this.sceneBehaviour.inGame)
        {
            this.endNewSceneSetup = true;
            this._playerControler = null;
            return;
        }
        this.endNewSceneSetup = false;
        this.isGameOver = false;
        this._Reset();
    }

    void _Reset()
    {
        // Without a "Player" object, setup stays unfinished and this method is not retried here.
        var playerObject = GameObject.FindGameObjectWithTag("Player");
        if (playerObject == null)
        {
            return;
        }
        // The remaining components are read from the same object as the PlayerControler.
        this._playerControler = playerObject.GetComponent<PlayerControler>();
        this._deadAction = this._playerControler.GetComponent<DeadAction>();
        this._damagedAction = this._playerControler.GetComponent<DamagedAction>();
        this._bindedAction = this._playerControler.GetComponent<BindedAction>();
        this._hpStatus = this._playerControler.GetComponent<HP_Status>();
        this._staminaStatus = this._playerControler.GetComponent<Stamina_Status>();

        this.deadUI_AnimationName = string.Empty;
        this.deadUI_Sprite = null;
        if (this._takeoverStatus)
        {
            this._takeoverStatus = false;
            // Captured values are written only when non-negative, and need HP_Status and
            // Stamina_Status on the new player.
            if(this._trasitionTmpHP >= 0)
            {
                this._hpStatus.hp = this._trasitionTmpHP;
            }
            if(this._trasitionTmpStamina >= 0)
            {
                this._staminaStatus.stamina = this._trasitionTmpStamina;
            }
        }
        this.endNewSceneSetup = true;
    }

    /// <summary>
    /// Reflects the scan from the latest Update and is null before the first scan.
    /// </summary>
    public bool HasBadStatus()
    {
        if (this._arrayAdditiveStatus == null){
            return false;
        }
        return this._arrayAdditiveStatus.Length > 0;
    }

    /// <summary>
    /// Returns the first status's animName, or empty when there is none; Update must already have
    /// filled the array.
    /// </summary>
    public string GetAdditiveStatusAnimName()
    {
        foreach(var additive in this._arrayAdditiveStatus)
        {
            return additive.animName;
        }
        return string.Empty;
    }
    void Update()
    {
        if(this._playerControler == null)
        {
            return ;
        }
        this._arrayAdditiveStatus = this._playerControler.GetComponentsInChildren<AdditiveStatus>();
    }

    public void RiseGameOver()
    {
        this.isGameOver = true;
    }
    /// <summary>
    /// Without a DeadAction the player counts as alive, and without a DamagedAction as not damaged.
    /// </summary>
    bool _IsDead()
    {
        if(this._deadAction == null)
        {
            return false;
        }
        return this._deadAction.isDied;
    }
    bool _IsDamaged()
    {
        if(this._damagedAction == null)
        {
            return false;
        }
        return this._damagedAction.isDamaged;
    }

    /// <summary>
    /// Without the status components, both rates report 1, stamina reports 0 and SupplyStamina does
    /// nothing.
    /// </summary>
    float _GetHPRate()

    {
        if (this._hpStatus == null)
        {
            return 1f;
        }
        return this._hpStatus.rate;
    }

    int _GetStamina()

    {
        if (this._staminaStatus == null)
        {
            return 0;
        }
        return this._staminaStatus.stamina;
    }

    float _GetStaminaRate()
    {
        if (this._staminaStatus == null)
        {
            return 1f;
        }
        return this._staminaStatus.rate;
    }


    public void SupplyStamina(int num)
    {
        if (this._staminaStatus == null)
        {
            return;
        }
        this._staminaStatus.SupplyStamina(num);
    }
}
/// <summary>
/// Ordered from the highest HP band to the lowest.
/// </summary>
public enum PlayerHP_State
{
    Green,
    Yellow,
    Red,
}
