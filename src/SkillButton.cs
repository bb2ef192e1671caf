/*
 * One row in the skill list. It shows a skill's icon, name, stars and damage and cost bars, and
 * highlights itself when it is the shown skill for the current type. UpdateStatus reads the level
 * from DataManager and refreshes everything, and is called by SkillTypeButton on tab change and by
 * RightInfo after a purchase. Tapping the row stores it as shown and hands it to RightInfo.
 */
using UnityEngine;
using taltanor;

public class SkillButton : MonoBehaviour
{

    private static string normalBgName = "unselected";
    private static string selectBgName = "selected_bg";
    private static string noTextureName = string.Empty;

    //UI item
    public int index;
    /// <summary>
    /// Skill level using the TAG codes: -1 means locked, and 0 to 2 are the three levels.
    /// </summary>
    public int status;
    public GameObject[] stars;
    public UISprite icon;
    public UISprite power;
    public UISprite cost;
    public RightInfo rightInfo;
    public UILabel skillName;

    private UIButton bgButton;
    private UISprite bg;

    /// <summary>
    /// Sixteen names, four per type, found at (type - 1) * 4 + index - 1. Type G2 with index 3
    /// gives position 6, Powerslam.
    /// </summary>
    private static string[] skill_name = new string[] 
    { "Jump Kick","Batista Bomb","Scissors","Hammer",
        "Bell to back","Axe","Powerslam","Suplex",
        "Lock","Garrote","Back hock","Trap",
        "Fireman","Underhook","Whirlwind","Powerdump"
    };

    void Awake()
    {
        bg = transform.GetComponent<UISprite>();
        bgButton = transform.GetComponent<UIButton>();
    }

    // Use this for initialization
    void Start()
    {
        UpdateStatus();
    }

    public void UpdateStatus()
    {
        // index is one-based, so DataManager gets index - 1 while the icon name uses index itself,
        // as in Skill_2_3.
        status = DataManager.GetInstance().GetSkillLevel(SkillTypeButton.type, index - 1);
        icon.spriteName = "Skill_" + SkillTypeButton.type + "_" + index;
        skillName.text = skill_name[(SkillTypeButton.type - 1) * 4 + index - 1];

        UpdatePower();
        UpdateCost();
        // status must already be set here, because RightInfo.UpdateSkillInfo calls IsLock.
        ChangeSelectedStatus();
        UpdateStar();
    }

    public void ChangeSelectedStatus()
    {
        if (IsSelected())
        {
            rightInfo.UpdateSkillInfo(this);
            bgButton.normalSprite = selectBgName;
        }
        else
        {
            bgButton.normalSprite = normalBgName;
        }
    }

    private void UpdatePower()
    {
        int totalPower = 0;
        // Sums steps 0 through status. A locked skill (-1) shows an empty bar, and a level 2 skill
        // sums three steps.
        for (int i = 0; i <= status; i++)
        {
            totalPower += DataManager.GetInstance().GetDamage(SkillTypeButton.type, index - 1, i);
        }

        //update ui
        if (SkillTypeButton.type == TAG.U)
        {
            power.fillAmount = totalPower / (float)DataManager.GetInstance().maxSkillDamage;
        }
        else
        {
            power.fillAmount = totalPower / (float)DataManager.GetInstance().maxSkillDamage;
        }
    }

    private void UpdateCost()
    {
        int totalCost = 0;
        // A locked skill shows an empty cost bar.
        if (status == TAG._skill_lock)
        {
        }
        else
        {
            totalCost += DataManager.GetInstance().GetAngerCost(SkillTypeButton.type, index - 1);
        }

        cost.fillAmount = totalCost / (float)DataManager.GetInstance().maxAngerCost;
    }

    public bool IsSelected()
    {
        int id = DataManager.GetInstance().GetAttackSkillShowIndex(SkillTypeButton.type);
        if (id == index - 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    private void UpdateStar()
    {
        for (int i = 0; i < stars.Length; i++)
        {
            // Star i shows once status reaches i. Level 0 lights one star and a locked skill
            // lights none.
            if (status >= i)
            {
                SetStarStatus(i, true);
            }
            else
            {
                SetStarStatus(i, false);
            }
        }
    }

    private void SetStarStatus(int i, bool flag)
    {
        stars[i].SetActiveRecursively(flag);
        stars[i].active = flag;
    }

    public void OnSkillButtonTouch()
    {
        // The zero-based row is stored before the panel refreshes, because RightInfo reads the row
        // back from DataManager.
        DataManager.GetInstance().SetAttackSkillShowIndex(SkillTypeButton.type, index - 1);
        rightInfo.UpdateSkillInfo(this);
    }

    public bool IsLock()
    {
        if (status == TAG._skill_lock)
        {
            return true;
        }
        else
        {
            return false;
        }
    }


}
