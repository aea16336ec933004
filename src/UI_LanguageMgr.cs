/*
 * Loads language-specific sprites into _imgs and turns on the toggle for the current language.
 * Switching language saves the choice and reloads the active scene so everything picks up the new
 * assets.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI_LanguageMgr : MonoBehaviour
{
    [SerializeField]
    private Image[] _imgs;

    [SerializeField]
    private Toggle _togCN;
    [SerializeField]
    private Toggle _togENG;

    void Awake()
    {
    }

    void OnDestroy()
    {
    }

    void Start()
    {
        SetImg();

        if (LanguageLocalization.IsChinese)
        {
            _togCN.isOn = true;
        }
        else
        {
            _togENG.isOn = true;
        }
    }

    void SetImg()
    {
        for (int i = 0; i < _imgs.Length; i++)
        {
            // Each sprite is looked up by the image's GameObject name, so the object names act as
            // localization keys.
            _imgs[i].sprite = LanguageLocalization.GetImg(_imgs[i].gameObject.name);
            // Resizes each image to its new sprite's pixel size, since the two languages' sprites
            // can differ in size.
            _imgs[i].SetNativeSize();
        }
    }

    public void SetChinese()
    {
        // Choosing the language that is already active returns early, so no reload happens.
        if (LanguageLocalization.IsChinese)
        {
            return;
        }
        LanguageLocalization.SetLanguage("Chinese", false);
        // Reloading the current scene makes Start run again, which refreshes every image with the
        // new language.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void SetEnglish()
    {
        if (!LanguageLocalization.IsChinese)
        {
            return;
        }
        LanguageLocalization.SetLanguage("English", false);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
