/*
 * Startup settings naming the active save data; Load returns an instance set to "default", and
 * Save writes indented JSON to initialize.json, resolved against the working directory.
 */
using System.IO;
using UnityEngine;

public class InitializeData
{
    private const string c_FileName = "initialize.json";

    public string currentActiveSaveData;

    private InitializeData() {
        currentActiveSaveData = "default";
    }

    public static InitializeData Load() {
        return new InitializeData();
    }

    public void Save() {
        using (var sw = File.CreateText(c_FileName)) {
            sw.Write(JsonUtility.ToJson(this, true));
        }
    }
}
