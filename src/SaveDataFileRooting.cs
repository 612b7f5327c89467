using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>
/// セーブファイルの扱い
/// </summary>
public class SaveDataFileRooting
{
    /// <summary>
    /// セーブデータのディレクトリパス
    /// </summary>
    public static readonly string s_DirectoryPath = "ARPG_Data/SaveData";

    /// <summary>
    /// ファイル名から、フルパスを取得
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public static string FileNameToPath(string fileName)
    {
        // Example: "slot1" becomes "ARPG_Data/SaveData/slot1.json"; the path is relative to the
        // working directory.
        return $"{s_DirectoryPath}/{fileName}.json";
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public SaveDataFileRooting()
    {
        Refresh();
    }

    /// <summary>
    /// プロパティ - セーブデータ名
    /// </summary>
    public string[] saveDataNameArray { get; private set; }

    /// <summary>
    /// リフレッシュ
    /// </summary>
    public void Refresh()
    {
        // The prefix is removed by regex, so a directory separator other than "/" would leave the
        // path in the name; an absent directory throws.
        saveDataNameArray = Directory.GetFiles(s_DirectoryPath, "*.json")
            .Select(item => Regex.Replace(item, $"^{s_DirectoryPath}/", string.Empty)) // パスなし
            .Select(item => Regex.Replace(item, ".json$", string.Empty)) // 拡張子なし
            .ToArray() // 配列に変換
            ;
    }
}
