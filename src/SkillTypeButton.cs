/*
 * Tracks the current skill tab in a static type that RightInfo, SkillButton and SkillNew read.
 * When a tab toggle switches on, it refreshes each skill row.
 */
using UnityEngine;
using taltanor;

public class SkillTypeButton : MonoBehaviour {
 
    /// <summary>
    /// Static, so the value is shared by all instances. Awake resets it to G1.
    /// </summary>
    public static int type;

    public SkillButton[] skillButtons;

	// Use this for initialization
    void Awake()
    {
        type = TAG.G1;
    }

    public void OnATouch(GameObject toggle)
    {
        UIToggle aToogle = toggle.GetComponent<UIToggle>();
        // Acts only when this toggle reads on, so a toggle being switched off changes nothing.
        if (aToogle.value)
        {
            type = TAG.G1;
            UpdateSkillButton();
        }   
    }

    public void OnBTouch(GameObject toggle)
    {
        UIToggle aToogle = toggle.GetComponent<UIToggle>();
        if (aToogle.value)
        {
            type = TAG.G2;
            UpdateSkillButton();
        }   
    }

    public void OnCTouch(GameObject toggle)
    {
        UIToggle aToogle = toggle.GetComponent<UIToggle>();
        if (aToogle.value)
        {
            type = TAG.G3;
            UpdateSkillButton();
        }   
    }

    public void OnUTouch(GameObject toggle)
    {
        UIToggle aToogle = toggle.GetComponent<UIToggle>();
        if (aToogle.value)
        {
            type = TAG.U;
            UpdateSkillButton();
        }        
    }

    private void UpdateSkillButton()
    {
        foreach (var skillButton in skillButtons)
        {
            skillButton.UpdateStatus();
        }
    }


}
