/*
 * Loads the startup settings, debug settings and save data in Start, and picks the save slot named
 * by the startup settings. On application quit it resets every stage-type flag and then writes the
 * save.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ARPG.Param;
public class DataManager : ManagerBase
{
    public static readonly string version = "0.0.0";
    public InitializeData initializeData { get; private set; }
    public SaveData saveData { get; private set; }
    // デバッグ用設定
    public DebugSettings debugSetting { get; private set; }

    public string currentActiveSaveData { get; private set; }

    public bool isDebug
    {
        get
        {
            return false;
        }
    }

    public FlagData flagData;

    // Start is called before the first frame update
    void Start()
    {

        // 初期化用設定ファイルの読み込み
        this.initializeData = InitializeData.Load();
        // デバッグ用設定ファイルの読み込み
        this.debugSetting = DebugSettings.Load();
        // Must come before _SetupSaveData, which loads the save named by currentActiveSaveData.
        _SetupInitializeData();

        // セーブデータの読み込み
        this._SetupSaveData();
    }

    void _SetupSaveData()
    {
        this.saveData = SaveData.Load(this.currentActiveSaveData);
    }

    /// <summary>
    /// 実行環境に依存したパラメータの設定
    /// </summary>
    void _SetupInitializeData()
    {
        this.currentActiveSaveData = this.initializeData.currentActiveSaveData;
        if (this.isDebug)
        {
            this.currentActiveSaveData = this.debugSetting.currentActiveSaveData;
        }
    }

    /// <summary>
    /// Walks the flag GUIDs held by the save, looks each one up in flagData, and sets only
    /// Stage-type flags to false; other flag types keep their values.
    /// </summary>
    public void StageFlagRefresh()
    {
        //　ステージフラグのリセット
        var listKeys = saveData.FlagGuids();
        foreach (var key in listKeys)
        {
            var flag = flagData.GetFlagData(key);
            if (flag.type == FlagType.Stage)
            {
                saveData.SetFlag(flag.guid, false);
            }
        }
    }

    void OnApplicationQuit()
    {
        // Resetting first keeps stage flags from being saved as set.
        this.StageFlagRefresh();
        this.saveData.Save();
    }

    public override bool GetEndNewSceneSetup()
    {
        // Ready once Start has picked a save name; the name is null before then.
        return (this.currentActiveSaveData != null);
    }
}
