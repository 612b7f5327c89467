/*
 * Per-slot player data stored with JsonUtility: main volume, GUIDs of flags that are on, and up to
 * three key codes per input. At runtime flags sit in a HashSet and bindings in a Dictionary keyed
 * by InputValue name; JsonUtility stores neither, so OnBeforeSerialize copies them into arrays and
 * OnAfterDeserialize rebuilds them. Load falls back to a new "default" instance when reading
 * fails.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using UnityEngine;

using ARPG;

[System.Serializable]
public class SaveData : ISerializationCallbackReceiver
{
    public static SaveData CreateNewSaveData_Json() {
        return new SaveData();
    }

    /// <summary>
    /// Rows are indexed by (int)InputValue, so their order must follow that enum; default fills an
    /// unused slot with KeyCode.None. Being readonly, the table is never written to the file.
    /// </summary>
    public readonly KeyCode[][] arrayDefaultKeyCode = new KeyCode[][] {
        new KeyCode[] {KeyCode.X, KeyCode.JoystickButton2, default},
        new KeyCode[] {KeyCode.C, KeyCode.JoystickButton1, KeyCode.Space},
        new KeyCode[] {KeyCode.Z, KeyCode.JoystickButton0, default},
        new KeyCode[] {KeyCode.Escape, KeyCode.P, KeyCode.JoystickButton7},
    };

    /// <summary>
    /// Each entry holds a copy of its default row, so editing its elements in place leaves
    /// arrayDefaultKeyCode as it is.
    /// </summary>
    public Dictionary<string, KeyCode[]> _dictionaryKeyCode;

    [SerializeField]
    private string _unityVersion;
    [SerializeField]
    private string _version;
    [SerializeField]
    private string[] _flagGuidArray;
    /// <summary>
    /// The runtime copy of the flags; _flagGuidArray only carries them through serialization.
    /// </summary>
    private HashSet<string> _flagGuidHash;
    [SerializeField]
    private float _mainVolume = 0.2f;
    [SerializeField]
    private ButtonsData[] _keycodeArray;
    
    /// <summary>
    /// Enum names in order of value; position i here pairs with element i of _keycodeArray.
    /// </summary>
    public string[] keycodeTarget => System.Enum.GetNames(typeof(InputValue));

    // 保存するファイルの名前
    public string dataName {get; private set;}

    /// <summary>
    /// A new instance starts with no flags on and every input bound to its default row.
    /// </summary>
    private SaveData() {
        _flagGuidHash = new HashSet<string>();
        _InitializeButton();
    }

    public float GetMainVolume() {
        return _mainVolume;
    }
    public void SetMainVolume(float value) {
        _mainVolume = value;
    }

    public void AddFlag(Flag flag) {
        _flagGuidHash.Add(flag.guid);
    }

    public bool IsFlag(Flag flag) {
        return _flagGuidHash.Contains(flag.guid);
    }

    public bool IsFlag(string guid) {
        return _flagGuidHash.Contains(guid);
    }

    public void SetFlag(Flag flag,bool inOn) {
        SetFlag(flag.guid, inOn);
    }
    /// <summary>
    /// Set semantics: turning on a flag already on, or off one absent, changes nothing.
    /// </summary>
    public void SetFlag(string guid, bool inOn) {
        if (inOn) {
            _flagGuidHash.Add(guid);
        } else {
            _flagGuidHash.Remove(guid);
        }
    }
    public IEnumerable<string> FlagGuids() {
        // The snapshot is taken when enumeration begins, so callers can call SetFlag inside the
        // loop.
        var arrayGuid = _flagGuidHash.ToArray();
        foreach (string guid in arrayGuid) {
            yield return guid;
        }
    }

    public void OnBeforeSerialize() {
        _flagGuidArray = _flagGuidHash.ToArray();
        if (_dictionaryKeyCode != null) {
            // Each binding goes to its key's position in keycodeTarget; if that is {Attack, Jump,
            // Shoot, Pause}, Jump's codes land in _keycodeArray[1] as ints.
            _keycodeArray = new ButtonsData[_dictionaryKeyCode.Count()];
            foreach (var kv in _dictionaryKeyCode) {
                int index = System.Array.FindIndex(keycodeTarget, (name) => name == kv.Key);
                if (index < -1 || _keycodeArray.Length <= index) {
                    continue;
                }
                _keycodeArray[index] = new ButtonsData() {
                    code = kv.Value.Select((val) => (int)val).ToArray()
                };
            }
        }
    }

    /// <summary>
    /// Registers exactly Attack, Jump, Shoot and Pause; Dictionary.Add throws on an existing key,
    /// so callers start from a new dictionary.
    /// </summary>
    void _InitializeButton() {
        _dictionaryKeyCode = new Dictionary<string, KeyCode[]>();
        _dictionaryKeyCode.Add(InputValue.Attack.ToString(), (KeyCode[])arrayDefaultKeyCode[(int)InputValue.Attack].Clone());
        _dictionaryKeyCode.Add(InputValue.Jump.ToString(), (KeyCode[])arrayDefaultKeyCode[(int)InputValue.Jump].Clone());
        _dictionaryKeyCode.Add(InputValue.Shoot.ToString(), (KeyCode[])arrayDefaultKeyCode[(int)InputValue.Shoot].Clone());
        _dictionaryKeyCode.Add(InputValue.Pause.ToString(), (KeyCode[])arrayDefaultKeyCode[(int)InputValue.Pause].Clone());
    }
    /// <summary>
    /// The indexer replaces the entry, or adds it if missing.
    /// </summary>
    public void SetDefaultKeycode(InputValue inputValue) {
        // 既存の値を消す
        _dictionaryKeyCode[inputValue.ToString()] = (KeyCode[])arrayDefaultKeyCode[(int)inputValue].Clone();
    }

    // ロードしたときに走る疑惑
    public void OnAfterDeserialize() {
        // The set becomes the only copy of the flags; the array stays null until OnBeforeSerialize
        // refills it.
        _flagGuidHash = new HashSet<string>(_flagGuidArray);
        _flagGuidArray = null;

        _dictionaryKeyCode = new Dictionary<string, KeyCode[]>();
        // If the stored count differs from the number of InputValue names, for example a file
        // written before an input was added, all stored bindings are dropped for defaults;
        // otherwise entry i goes to name i.
        if (_keycodeArray.Length != keycodeTarget.Length) {
            _InitializeButton();
        } else {
            for(int i = 0; i < _keycodeArray.Length; i ++) {
                _dictionaryKeyCode.Add(keycodeTarget[i], _keycodeArray[i].code.Select((intVal) => {
                    return (KeyCode)intVal;
                }).ToArray());
            }
        }
    }

    public void Save() {
        // dataName is a property, not a serialized field, so the path comes from the name Load was
        // given.
        string path = SaveDataFileRooting.FileNameToPath(dataName);
        Directory.CreateDirectory(Path.GetDirectoryName(path));

        // このタイミングでしか使われない情報だから Save 側
        _version = DataManager.version;
        _unityVersion = Application.unityVersion;
        using (var writer = new StreamWriter(path)) {
            // ToJson calls OnBeforeSerialize first, so the flag and binding arrays are current;
            // the output is not indented.
            writer.Write(JsonUtility.ToJson(this));
        }
    }

    public static SaveData Load(string name) {
        Debug.Log("load save data: " + name);
        SaveData saveData = null;
        string path = SaveDataFileRooting.FileNameToPath(name);
        // When the file is missing or reading throws, the error is logged and a new instance named
        // "default" is returned, so saving it later writes to the default path, not to name.
        if (File.Exists(path)) {
            try {
                using (var reader = new StreamReader(path)) {
                    string text = reader.ReadToEnd();
                    saveData = JsonUtility.FromJson<SaveData>(text);
                    saveData.dataName = name;
                }
            } catch (System.Exception ex) {
                Debug.LogException(ex);
            }
        }
        if (saveData == null) {
            saveData = new SaveData();
            saveData.dataName = "default";
        }
        return saveData;
    }

    /// <summary>
    /// JsonUtility cannot store an array of arrays, so each input's codes are wrapped in this
    /// class.
    /// </summary>
    [System.Serializable]
    public class ButtonsData {
        public int[] code;
    }
}
