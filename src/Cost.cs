/*
 * Refreshes the match cost display every frame from DataManager's money and energy costs, and
 * picks the money icon.
 */
using UnityEngine;

public class Cost : MonoBehaviour
{
    public UISprite MoneyCostIcon;
    public UILabel moneyCostNumber;
    public UILabel energyCostNumber;

    void Start()
    {
    }

    void Update()
    {
        int moneyCost = DataManager.GetInstance().GetMatchMoneyCost();
        int energyCost = DataManager.GetInstance().GetEnergyCostNumber();
        energyCostNumber.text = string.Empty + energyCost;
        moneyCostNumber.text = string.Empty + moneyCost;

 
        // A zero money cost always shows the "reward" icon. A nonzero cost shows "zuanshi" only at
        // cage level 3, without checking the game type.
        if (moneyCost == 0)
        {
            moneyCostNumber.text = "0";
            MoneyCostIcon.spriteName = "reward";
        } else
        {
            int level = DataManager.GetInstance().GetCurrentCageMatchLevel();
            if (level == 3)
            {
                MoneyCostIcon.spriteName = "zuanshi";
            } else
            {
                MoneyCostIcon.spriteName = "reward";
            }
        }
    }
}
