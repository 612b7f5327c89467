/*
 * Answers button and axis queries by first asking InputBind, which can override them from code,
 * and otherwise reading Unity's Input with key codes from save data and lists of axis names. A
 * setup coroutine waits for DataManager to exist and finish its setup before reporting ready,
 * since the key table lives in its save data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using InputSystem;

/// <summary>
/// キーの入力管理
/// </summary>
[RequireComponent(typeof(InputSystem.InputBind))]
public class InputManager : ManagerBase {
    public bool setupOk;
    public DataManager dataManager { get; private set; }
    public InputBind binder { get; private set; }
    /// <summary>
    /// Reads straight from the current save data on each access, so saveData must be loaded, and
    /// changes to it show at once.
    /// </summary>
    public Dictionary<string, KeyCode[]> _dictionaryKeycode {
        get
        {
            return this.dataManager.saveData._dictionaryKeyCode;
        }
    }

    /// <summary>
    /// Each row lists the Input axis names polled for one TypeAxis, indexed by the enum value: row
    /// 0 for Horizontal, row 1 for Vertical.
    /// </summary>
    public readonly string[][] XBoxAxisSetting = new string[][]
    {
        new string[]{"Horizontal", "XAxis","6Axis"}, // 0
        new string[]{"Vertical", "YAxis", "7Axis"}
    };

    public readonly string[][] PS4_AxisSetting = new string[][]
    {
        new string[]{"Horizontal", "XAxis","7Axis"}, // 0
        new string[]{"Vertical", "YAxis", "8Axis"}
    };

    public string[][] arrayAxisSetting = new string[][]
    {
        new string[]{"Horizontal", "XAxis","6Axis"}, // 0
        new string[]{"Vertical", "YAxis", "7Axis"}
    };

    public float sensitive = 0.15f;

    private void Awake()
    {
        this.binder = this.GetComponent<InputBind>();
        
        //コントローラーの名前を取得
        string[] joysticks = Input.GetJoystickNames(); 
        // When any joystick is reported, the Xbox rows are used; otherwise the defaults in
        // arrayAxisSetting stay.
        if(joysticks.Length > 0)
        {
            this.arrayAxisSetting = this.XBoxAxisSetting;
        }
        this.StartCoroutine(this._ExecCoroutine_Setup());
    }

    IEnumerator _ExecCoroutine_Setup()
    {
        while (true)
        {
            var manager = Finder.GetManager<DataManager>();
            this.dataManager = manager;
            if (manager == null)
            {
                yield return null;
                continue;
            }
            break;
        }
        while(!this.dataManager.GetEndNewSceneSetup())
        {
            yield return null;
        }
        this.setupOk = true;
    }

    public override bool GetEndNewSceneSetup()
    {
        return this.setupOk;
    }

    public bool anyKey
    {
        get
        {
            return Input.anyKey;
        }
    }

    /// <summary>
    /// A label bound in InputBind returns its virtual state; otherwise the result is true if any
    /// mapped key went down this frame. The label must be a key in both InputBind and the saved key
    /// table, since both are read with the indexer.
    /// </summary>
    public bool GetButtonDown(string inLabel)
    {
        bool buttonDown;
        if (this.binder.TryGetButtonDown(inLabel, out buttonDown))
        {
            return buttonDown;
        }
        var keyCodeArray = this._dictionaryKeycode[inLabel];
        var count        = keyCodeArray.Length;
        for(int i = 0; i < count; i++)
        {
            if(Input.GetKeyDown(this._dictionaryKeycode[inLabel][i]))
            {
                return true;
            }
        }
        return false;
    }

    public bool GetButton(string inLabel)
    {
        bool button;
        if (this.binder.TryGetButton(inLabel, out button))
        {
            return button;
        }
        var keyCodeArray = this._dictionaryKeycode[inLabel];
        var count = keyCodeArray.Length;
        for (int i = 0; i < count; i++)
        {
            if (Input.GetKey(this._dictionaryKeycode[inLabel][i]))
            {
                return true;
            }
        }
        return false;
    }

    public bool GetKeyDown(KeyCode inKeyCode)
    {
        return Input.GetKeyDown(inKeyCode);
    }

    /// <summary>
    /// Each name's value is snapped to -1, 0 or 1 by GetPrimitiveRaw, and the last name with a
    /// non-zero value wins: "Horizontal" at 1 and "6Axis" at -1 give -1.
    /// </summary>
    public float GetAxisRaw(TypeAxis axis)
    {
        if (this.binder.bindAxis)
        {
            return this.binder.GetAxisRaw(axis.ToString());
        }
        int index = (int)axis;
        var labels = this.arrayAxisSetting[index];
        float maxVal = 0f;
        var count = labels.Length;
        for (int i = 0; i < count; i++)
        {
            float val = this.GetPrimitiveRaw(labels[i]);
            if (Mathf.Abs(val) > this.sensitive)
            {
                maxVal = val;
            }
        }
        return maxVal;
    }

    /// <summary>
    /// Values below sensitive in magnitude count as 0 and the rest snap to their sign: with 0.15,
    /// raw 0.1 gives 0, 0.4 gives 1 and -0.15 gives -1.
    /// </summary>
    public float GetPrimitiveRaw(string label)
    {
        float val = 0f;
        float valRaw = Input.GetAxisRaw(label);
        if (Mathf.Abs(valRaw) < this.sensitive)
        {
            return 0f;
        }
        if (valRaw >= this.sensitive)
        {
            val = 1f;
        }
        else if (valRaw <= -1f * this.sensitive)
        {
            val = -1f;
        }
        return val;
    }

    /// <summary>
    /// Each component is -1, 0 or 1 and the vector is not normalized, so a diagonal has length
    /// about 1.41.
    /// </summary>
    public Vector2 GetAxisRawVec()
    {
        float x = this.GetAxisRaw(TypeAxis.Horizontal);
        float y = this.GetAxisRaw(TypeAxis.Vertical);
        return new Vector2(x, y);
    }
}
/// <summary>
/// The values double as row indices into arrayAxisSetting and, through ToString, as the labels
/// InputBind.GetAxisRaw matches.
/// </summary>
public enum TypeAxis
{
    Horizontal,
    Vertical
}
