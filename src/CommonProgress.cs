/*
 * Shows progress as a filled image. SetProgress sets the fill to step divided by _totalStep, so
 * step 3 of 6 gives 0.5. The instance that woke last is reachable through Instance.
 */
using UnityEngine;
using UnityEngine.UI;

///进度条，填充量为步数除以总步数
public class CommonProgress : MonoBehaviour
{
    public static CommonProgress Instance;
    [SerializeField] private Image _imgFill;
    [SerializeField] private int _totalStep;

    private void Awake()
    {
        Instance = this;
    }

    public void SetProgress(int step)
    {
        _imgFill.fillAmount = (float)step / _totalStep;
    }
}
