/*
 * Shows the match bonus on the attached label every frame after asking DataManager to refresh it,
 * and shows the "zuanshi" icon only for cage matches at level 3.
 */
using UnityEngine;

public class Bonus : MonoBehaviour
{
    public UILabel gold;
    public UISprite rewardIcon;

    void Start()
    {
        gold = transform.GetComponent<UILabel>();
    }

    void Update()
    {
        DataManager.GetInstance().UpdateMatchGold();
        gold.text = string.Empty + DataManager.GetInstance().MatchBonus;
        if (DataManager.GetInstance().IsGameTypeIsCage() && DataManager.GetInstance().GetCurrentCageMatchLevel() == 3)
        {
            rewardIcon.spriteName = "zuanshi";
        } else
        {
            rewardIcon.spriteName = "reward";
        }
    }
}
