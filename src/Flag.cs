/*
 * A named game flag keyed by a new GUID in 32-digit hex without hyphens, the value SaveData
 * records.
 */
using UnityEngine;

[System.Serializable]
public class Flag
{
    public static Flag CreateNewFlag() {
        return new Flag();
    }
    
    public string name;
    public string guid;
    public FlagType type;

    private Flag() {
        name = "新規フラグ";
        guid = System.Guid.NewGuid().ToString("N");
    }
}
