/*
 * Loads a text asset from a Resources path and parses it with JsonUtility into the requested
 * class. UIMoreGameConfig uses it to read its JSON list.
 */
using UnityEngine;

public static class ConfigManagerByJson
{
    public static T AnalysisJson<T>(string jsonPath) where T : class
    {
        // A null or empty path logs a warning and returns null without touching Resources.
        if (string.IsNullOrEmpty(jsonPath))
        {
            Debug.LogWarning("jsonPath IsNullOrEmpty");
            return null;
        }

        T tManager = null;

        try
        {
            TextAsset ta = Resources.Load<TextAsset>(jsonPath);
            tManager = JsonUtility.FromJson<T>(ta.text);
        }
        catch
        {
            // Any failure in the load or the parse, including a missing asset, is rethrown as this
            // new exception, and the original exception is dropped.
            throw new System.Exception("JSon解析出错！ConfigManagerByJson/AnalysisJson");
        }

        return tManager;
    }
}
