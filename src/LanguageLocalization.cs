/*
 * Reads the language from PlayerPrefs on every access, so a change applies at the next lookup.
 * SetLanguage can also reload the active scene so that screens already built pick it up. Each
 * GetLanguage call loads and scans the whole table again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

///多语言：文字表 Resources/Language/<语言>.txt（键=值），图片 Resources/Language/<语言>/<名字>
public static class LanguageLocalization
{
    public static bool IsChinese
    {
        get { return Language == "Chinese"; }
    }

    private static string Language
    {
        get { return PlayerPrefs.GetString("Language", "Chinese"); }
    }

    public static void SetLanguage(string language, bool isReload)
    {
        PlayerPrefs.SetString("Language", language);
        if (isReload)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }

    //获取当前语言的文字，没有该键时返回键本身
    public static string GetLanguage(string key)
    {
        // Resources.Load gives null when the current language has no table, and reading .text then
        // throws. Lines are split on '\n' only, so a trailing '\r' survives until Trim.
        string[] lines = Resources.Load<TextAsset>("Language/" + Language).text.Split('\n');
        foreach (string line in lines)
        {
            int i = line.IndexOf('=');
            // i > 0 skips lines with no '=' and lines that start with one. The key is compared
            // exactly, without trimming, and the first match wins.
            if (i > 0 && line.Substring(0, i) == key)
            {
                // For example "title= Hello \r" with key "title" gives "Hello".
                return line.Substring(i + 1).Trim();
            }
        }
        return key;
    }

    public static Sprite GetImg(string imgName)
    {
        return Resources.Load<Sprite>("Language/" + Language + "/" + imgName);
    }

    public static Sprite GetSprite(string spriteName)
    {
        return GetImg(spriteName);
    }
}
