/*
 * Runs a key-configuration and volume panel. A setup coroutine waits for DataManager and
 * SoundManager to appear and finish scene setup, then wires the buttons, shows the first input,
 * and loads the slider from the main volume; Update does nothing before that. Prev and Next step
 * through the InputValue names, and each key button selects a slot to rebind. While a slot is
 * selected, Update polls every KeyCode and writes the first key pressed into that slot, after
 * clearing that key from every other binding. The key arrays belong to the save data's dictionary
 * and are edited in place.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_Configuration : MonoBehaviour 
{
    public Button ButtonKeyConfig_Next;
    public Button ButtonKeyConfig_Prev;
    public Button ButtonKeyConfig_Reset;
    public Button ButtonKeyConfig_AllReset;

    public Text textLabel;

    public Button[] arrayButtonKeyConfigKeyCode;
    public Slider SliderBGM;

    public DataManager dataManager { get; private set; }
    public SoundManager soundManager { get; private set; }

    /// <summary>
    /// Index into the InputValue names; the Prev and Next buttons are disabled at either end to
    /// keep it in range.
    /// </summary>
    private int _indexKeyCode;

    private bool _isSetup;

    /// <summary>
    /// Returns the save data's own dictionary, so writes through it change the stored bindings
    /// directly; it needs dataManager and so works only after setup.
    /// </summary>
    public Dictionary<string, KeyCode[]> _dictionaryKeycode 
    { 
        get
        {
            return dataManager.saveData._dictionaryKeyCode;
        }
    }

    void Start()
    {
        StartCoroutine(_ExecCoroutine_Setup());
    }

    IEnumerator _ExecCoroutine_Setup()
    {
        while ((dataManager = Finder.GetManager<DataManager>()) == null)
        {
            yield return null;
        }

        // 準備できるまで待つ
        while (!dataManager.GetEndNewSceneSetup())
        {
            yield return null;
        }

        while ((soundManager = Finder.GetManager<SoundManager>()) == null)
        {
            yield return null;
        }

        // 準備できるまで待つ
        while (!soundManager.GetEndNewSceneSetup())
        {
            yield return null;
        }


        // From here on, Update handles rebinding and volume every frame.
        _isSetup = true;

        ButtonKeyConfig_Next.onClick.AddListener(OnClickKeyConfigNext);
        ButtonKeyConfig_Prev.onClick.AddListener(OnClickKeyConfigPrev);
        ButtonKeyConfig_Reset.onClick.AddListener(OnClickResetConfiguration);
        ButtonKeyConfig_AllReset.onClick.AddListener(OnClickAllResetConfiguration);
        // Only three slot buttons are wired, each with a fixed index captured in its lambda.
        arrayButtonKeyConfigKeyCode[0].onClick.AddListener(() => _UpdateConfigurationButtonState(0));
        arrayButtonKeyConfigKeyCode[1].onClick.AddListener(() => _UpdateConfigurationButtonState(1));
        arrayButtonKeyConfigKeyCode[2].onClick.AddListener(() => _UpdateConfigurationButtonState(2));

        _UpdateIndexKeycode();
        // The slider starts at the stored volume; Update then writes it back to the sound manager
        // every frame.
        SliderBGM.value = soundManager.GetMainVolume();

        // 念の為使わない値に
        _indexConfigurationButton = -1;

        yield break;
    }

    /// <summary>
    /// -1 means no slot is waiting for a key; 0 to 2 is the slot being rebound.
    /// </summary>
    private int _indexConfigurationButton;

    /// <summary>
    /// キーコンフィグのボタンの状態を更新
    /// </summary>
    void _UpdateConfigurationButtonState(int index)
    {
        // 全部を反応できるように
        for (int i = 0; i < arrayButtonKeyConfigKeyCode.Length; i++)
        {
            // The selected slot's button is disabled while it waits; with -1, every button is
            // enabled.
            arrayButtonKeyConfigKeyCode[i].interactable = !(index == i);
        }
        _indexConfigurationButton = index;
    }

    /// <summary>
    /// 選択中の入力のキーコード表示を更新
    /// </summary>
    void _UpdateIndexKeycode()
    {
        // The enum name serves as both the label and the dictionary key.
        textLabel.text = System.Enum.GetNames(typeof(InputValue))[_indexKeyCode];

        ButtonKeyConfig_Prev.interactable = _indexKeyCode > 0;
        ButtonKeyConfig_Next.interactable = _indexKeyCode < (System.Enum.GetNames(typeof(InputValue)).Length - 1);

        string tag = System.Enum.GetNames(typeof(InputValue))[_indexKeyCode];
        // Each input's array must have at least as many entries as there are slot buttons.
        var arrayKeyCode = _dictionaryKeycode[tag];

        for (int i = 0; i < arrayButtonKeyConfigKeyCode.Length; i++)
        {
            // Slot i's button shows the KeyCode name for the same index; a cleared slot shows
            // "None".
            var keycode = arrayKeyCode[i];
            arrayButtonKeyConfigKeyCode[i].GetComponentInChildren<Text>().text = keycode.ToString();
        }

        // Every redraw ends the slot selection, so after a rebind or reset, a slot must be clicked
        // again.
        _UpdateConfigurationButtonState(-1);
    }

    /// <summary>
    /// 最初のデータに戻る
    /// </summary>
    void OnClickResetConfiguration()
    {
        // The cast matches the displayed name only when the InputValue members have the values 0,
        // 1, 2 and so on, because GetNames lists them ordered by value.
        dataManager.saveData.SetDefaultKeycode((InputValue)_indexKeyCode);
        _UpdateIndexKeycode();
    }

    /// <summary>
    /// 全ての入力を最初のデータに戻る
    /// </summary>
    void OnClickAllResetConfiguration()
    {
        // Resets every input, then redraws only the input currently shown.
        foreach (InputValue value in System.Enum.GetValues(typeof(InputValue)))
        {
            dataManager.saveData.SetDefaultKeycode(value);
        }

        _UpdateIndexKeycode();
    }

    /// <summary>
    /// BGMの設定を更新
    /// </summary>
    void _UpdateBGMSound()
    {
        // Called every frame, so the volume follows the slider continuously.
        soundManager.SetMainVolume(SliderBGM.value);
    }

    void OnClickKeyConfigPrev()
    {
        _indexKeyCode--;
        _UpdateIndexKeycode();
    }

    void OnClickKeyConfigNext()
    {
        _indexKeyCode++;
        _UpdateIndexKeycode();
    }

	void Update () 
    {
        if(_isSetup)
        {
            // Rebinding runs before the volume update in each frame, and only after setup.
            _Update_ConfirationKeycode();
            _UpdateBGMSound();
        }
	}


    /// <summary>
    /// キーコンフィグの更新
    /// </summary>
    void _Update_ConfirationKeycode()
    {
        // No slot is selected, so key presses are not captured.
        if(_indexConfigurationButton < 0)
        {
            return;
        }

        // 入力してみたキー値
        KeyCode keycodeBuf = KeyCode.None;
        // The scan stops at the first key, in KeyCode order, that went down this frame.
        KeyCode[] arrayKeyCode = System.Enum.GetValues(typeof(KeyCode)) as KeyCode[];

        // 何かキー入力されたかチェック
        for (int i = 0; i < arrayKeyCode.Length; i++)
        {
            if (Input.GetKeyDown(arrayKeyCode[i]))
            {
                keycodeBuf = arrayKeyCode[i];
                break;
            }
        }
        
        // キーコード更新がなかったら
        if(keycodeBuf == KeyCode.None)
        {
            return;
        }

        // やめるキーなら
        if(keycodeBuf == KeyCode.Escape)
        {
            // Escape is ignored and the slot stays selected, still waiting for another key.
            return;
        }

        // 既存のデータと比較して
        // 被っていたら上書き
        foreach (string name in System.Enum.GetNames(typeof(InputValue)))
        {
            // Every existing use of the pressed key, in any input and any slot, becomes None, so a
            // key ends up bound in at most one place.
            for (int i = 0; i < _dictionaryKeycode[name].Length; i++)
            {
                if(keycodeBuf == _dictionaryKeycode[name][i])
                {
                    _dictionaryKeycode[name][i] = KeyCode.None;
                }
            }
        }

        // 入れ替わるキー値
        string tag = System.Enum.GetNames(typeof(InputValue))[_indexKeyCode];
        var arrayKeyCodeSelected = _dictionaryKeycode[tag];

        // Writes into the array held by the dictionary, so the save data changes at once.
        arrayKeyCodeSelected[_indexConfigurationButton] = keycodeBuf;
        // 表示を更新
        _UpdateIndexKeycode();
    }

    /// <summary>
    /// Shows the panel and clears any pending slot selection.
    /// </summary>
    public void Exection()
    {
        gameObject.SetActive(true);

        // 念の為使わない値に
        _UpdateConfigurationButtonState(-1);

    }
    /// <summary>
    /// Hides the panel and clears any pending slot selection.
    /// </summary>
    public void EndExection()
    {
        gameObject.SetActive(false);

        // 念の為使わない値に
        _UpdateConfigurationButtonState(-1);

    }


    /// <summary>
    /// Lists connected joystick names on screen with IMGUI during every GUI event.
    /// </summary>
    void OnGUI()
    {
        foreach(var elm in Input.GetJoystickNames())
        {
            GUILayout.Label(elm);
        }
    }
}
