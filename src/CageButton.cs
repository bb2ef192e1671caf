/*
 * Cage match difficulty buttons. Each button owns one level index and shows its selected sprite
 * only when that index equals DataManager's current cage level. The static lastButton tracks the
 * highlighted button, so a touch can switch the old one back to unselected.
 */
using UnityEngine;

public class CageButton : MonoBehaviour
{
    public int index;
    private static string[] names = {"Cage Match Amateur","Cage Match Pro","Cage Match Master"};
    public UILabel uiName;
    private static CageButton lastButton;
    
    public string unSelectButtonName;
    public string selectButtonName;
    private UIButton button;

    void Awake()
    {
        button = transform.GetComponent<UIButton>();
    }

    void Start()
    {
        ResetStatus();
    }

    public void ResetStatus()
    {
        if (CheckStatus())
        {
            lastButton = this;
            // index must be 1 to 3, because names has three entries.
            uiName.text = names[index - 1];
        }
    }

    private bool CheckStatus()
    {
        int level = DataManager.GetInstance().GetCurrentCageMatchLevel();
        if (index == level)
        {
            button.normalSprite = selectButtonName;
            return true;
        } else
        {
            button.normalSprite = unSelectButtonName;
            return false;
        }
    }
    
    public void OnMyTouch()
    {
        DataManager.GetInstance().SetCurrentCageMatchLevel(index);
        // The new level is stored first, so the old button's CheckStatus sees a mismatch and
        // switches to its unselected sprite.
        if (lastButton != null)
        {
            lastButton.CheckStatus();
        }
        uiName.text = names[index - 1];
        CheckStatus();
        lastButton = this;
    }
}
