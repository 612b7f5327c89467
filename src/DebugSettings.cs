/*
 * Holds debug options; Load returns a fresh instance whose currentActiveSaveData is an empty
 * string.
 */
using UnityEngine;

public class DebugSettings
{
    public static readonly string s_Path = "ARPG_Data/debug_settings.json";

    public string currentActiveSaveData = string.Empty;
    public DebugSettings() {
    }

    public static DebugSettings Load() {
        return new DebugSettings();
    }

    public void Save() {

    }
}
