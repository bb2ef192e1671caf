/*
 * Drives the detail panel for the selected skill. It covers the player and enemy models acting out
 * each step of the skill, the damage and anger-cost bars, the buy or upgrade button with its
 * price, the equip button, and dialogs for unlocking with diamonds or asking for more cash.
 * SkillButton calls UpdateSkillInfo when a row is selected or refreshed, and SetNewInfo then
 * restarts the preview at step 0 and refreshes cost, button word and price. While the panel is
 * shown, Update advances the preview one step whenever neither animation is playing, looping 0, 1,
 * 2. The tab comes from the shared SkillTypeButton.type and the row from index.
 */
using UnityEngine;
using taltanor;
/**
 *@brief : when use want to improve and buy skill, will update this class
 **/
public class RightInfo : MonoBehaviour {

    private const int max_step_index = 2; //0 1 2
    private const string noneName = "";
    private const string wGray = "W SHADOW";
    private const string wLight = "W";
    private const string arrow_name = "right_arrow";
    private const string buy = "        Buy";
    private const string upgrade = "Upgrade";
    private const string max = "       Max";

    public Animation player; 
    public Animation enermy;
    public UISprite power;
    public UISprite cost;
    public GameObject[] stars;
    public GameObject askForUnlock;
    public GameObject forMoreCash;
    public UILabel forMaorCashLabel;
    public UISprite[] buttonTypeIcons;
    public UISprite[] arrow;
    public UILabel buttonWord;
    public UILabel buySkillWord;
    public UIButton upgradeButton;
    public UILabel price;
    public UILabel diamondPrice;

    /// <summary>
    /// Step-icon sprite names, picked by SkillTypeButton.type - 1, so G1 takes the first entry and
    /// U the fourth.
    /// </summary>
    private string[] buttonGrayName = new string[4] {"a1","b1","c1","u1"};
    private string[] buttonLightName = new string[4] { "a2", "b2", "c2", "u2" };

    private SkillButton currentSelectedSkill;
    /// <summary>
    /// Set by UpdatePrice and later read by TryUpgradeSkill, so the gold charged is the price shown
    /// at the last refresh.
    /// </summary>
    private int skillUpgradePrice ;
    private string playerAnimation;
    private string enermyAnimation;
    /// <summary>
    /// Zero-based row of the shown skill within the current type. It indexes skill_buy_diamond and
    /// the DataManager lookups.
    /// </summary>
    private int index;
    /// <summary>
    /// Current preview step, from 0 to max_step_index. It also decides how many stars are lit,
    /// which step icon is lit and how many steps the damage bar sums.
    /// </summary>
    private int animationStep;

    /// <summary>
    /// Diamonds needed to unlock a skill, by row. index must stay within these five entries, or
    /// GetUnlockSkillNeedDiamond throws.
    /// </summary>
    private int[] skill_buy_diamond = new int[5] { 10, 20, 50, 120, 120 };

    public UIButton equipButton;
    public UILabel equipLabel;
    public UISpriteAnimation ligthAnimation;

    //property
    private bool IsInfoShow { get; set; }

	// Use this for initialization
	void Start () {
        // Starts in the shown state so that Update drives the preview at once.
        IsInfoShow = true;
        player.CrossFade("taltanor_breathe");
        enermy.CrossFade("taltanor_breathe");
	}

    void Update()
    {
        if (IsInfoShow)
        {
            // While either dialog is open, both models are hidden. Once both dialogs are inactive,
            // the models are shown again and the preview resumes.
            if (askForUnlock.active || forMoreCash.active)
            {
                player.gameObject.SetActiveRecursively(false);
                player.gameObject.active = false;
                enermy.gameObject.SetActiveRecursively(false);
                enermy.gameObject.active = false;
            }
            else
            {
                // Checks only the player model, since every path in this class switches both
                // models together.
                if (!player.gameObject.active)
                {
                    player.gameObject.SetActiveRecursively(true);
                    player.gameObject.active = true;
                    enermy.gameObject.SetActiveRecursively(true);
                    enermy.gameObject.active = true;
                }
                updateAnimation();
            }
        }
    }

    private void updateAnimation()
    {
        // Waits while either clip is still playing, so a step advances only after both the attack
        // and the reaction have ended.
        if (player.IsPlaying(playerAnimation) || enermy.IsPlaying(enermyAnimation))
        {

        }
        else
        {
            UpdateAnimationStep();
            PlayAnimation();
        }
    }

    private void UpdateAnimationStep()
    {
        // Wraps past the last step, so step 2 goes back to 0.
        animationStep++;
        if (animationStep > max_step_index)
        {
            animationStep = 0;
        }

    }

    private void UpdateButton()
    {
        // Type U shows a single icon with no arrows. The other types show a three-icon chain
        // joined by arrows.
        if (SkillTypeButton.type == TAG.U)
        {
            foreach (var tem in arrow)
            {
                tem.spriteName = noneName;
            }
            // For U, SkillTypeButton.type - 1 is 3, which picks the fourth sprite name, u2.
            buttonTypeIcons[0].spriteName = buttonLightName[SkillTypeButton.type - 1];
            buttonTypeIcons[1].spriteName = noneName;
            buttonTypeIcons[2].spriteName = noneName;
        }
        else
        {
            foreach (var tem in arrow)
            {
                tem.spriteName = arrow_name;
            }

            for (int i = 0; i <= max_step_index; i++)
            {
                // The icon at the current step is lit and the rest are gray, and the last position
                // uses the W pair instead of the type's own sprites. For type G2 at step 1 this
                // gives b1, b2, then W SHADOW.
                if (i == animationStep)
                {
                    if (i == max_step_index)
                    {
                        buttonTypeIcons[i].spriteName = wLight;
                    }
                    else
                    {
                        buttonTypeIcons[i].spriteName = buttonLightName[SkillTypeButton.type - 1];
                    }
                }
                else
                {
                    if (i == max_step_index)
                    {
                        buttonTypeIcons[i].spriteName = wGray;
                    }
                    else
                    {
                        buttonTypeIcons[i].spriteName = buttonGrayName[SkillTypeButton.type - 1];
                    }
                }
            }
        }
    }

    private void UpdateStar()
    {
        // Shows stars 0 through animationStep. At step 1, stars 0 and 1 show and star 2 hides.
        for (int i = 0; i <= max_step_index; i++)
        {
            if (i <= animationStep)
            {
                SetGameObjectVisible(stars[i], true);
            }
            else
            {
                SetGameObjectVisible(stars[i], false);
            }
        }
    }

    private void UpdateDamage()
    {
        int currentPower = 0;
        // Damage is cumulative across steps. At step 2 the bar shows the sum of steps 0, 1 and 2
        // against maxSkillDamage.
        for (int i = 0; i <= animationStep; i++)
        {
            currentPower += DataManager.GetInstance().GetDamage(SkillTypeButton.type, index, i);
        }

        //update ui
        float maxDamage = 0;

        if (SkillTypeButton.type == TAG.U)
        {
            maxDamage = DataManager.GetInstance().maxSkillDamage;
        }
        else
        {
            maxDamage = DataManager.GetInstance().maxSkillDamage;
        }
        // maxDamage is a float, so this divides in floating point instead of truncating to 0.
        float rate = currentPower / maxDamage;

        power.fillAmount = rate;
    }

    private void UpdateAngerCost()
    {
        int currentAngerCost = DataManager.GetInstance().GetAngerCost(SkillTypeButton.type, index);
        // The cast keeps the division in floating point. This bar depends only on the row, not on
        // the step.
        float rate = currentAngerCost / (float)DataManager.GetInstance().maxAngerCost;

        cost.fillAmount = rate;
    }

    private void SetEquipButtonUnEquipStatus()
    {
        equipButton.normalSprite = "skill_buy_bg";
        equipLabel.text = "Equip";
    }

    /*index is current selected row*/
    public void UpdateSkillInfo(SkillButton skillButton)
    {
        // Swaps the highlight only when a different button arrives. currentSelectedSkill must be
        // assigned before the new button's ChangeSelectedStatus runs, because that call re-enters
        // this method and the nested call must skip this block.
        if (currentSelectedSkill != skillButton)
        {
            if (currentSelectedSkill != null)
            {
                currentSelectedSkill.ChangeSelectedStatus();
            }
            currentSelectedSkill = skillButton;
            currentSelectedSkill.ChangeSelectedStatus();
        }

        // The row is read back from DataManager rather than from the button, so it follows
        // whichever skill is stored as shown for the current type.
        index = DataManager.GetInstance().GetAttackSkillShowIndex(SkillTypeButton.type);
        SetNewInfo();
        // A locked skill hides the equip button and shows the required level, which is
        // GetSkillUnlockLevel's result plus one.
        if (skillButton.IsLock())
        {
            equipButton.gameObject.SetActiveRecursively(false);
            equipButton.gameObject.active = false;
            equipButton.enabled = false;

            int unlockLevel = DataManager.GetInstance().GetSkillUnlockLevel(SkillTypeButton.type, index) + 1;
            buySkillWord.text = "Level " + unlockLevel + " required to unlock this skill.";
        }
        else
        {
            buySkillWord.text = string.Empty;
            equipButton.gameObject.SetActiveRecursively(true);
            equipButton.gameObject.active = true;
            // The skill already equipped for this type gets a disabled button in the Equipped
            // look. Any other unlocked skill can be equipped.
            if (index == DataManager.GetInstance().GetPlayerAttackIndex(SkillTypeButton.type))
            {
                equipButton.enabled = false;
                SetEquipButtonEquippedStatus();
            }
            else
            {
                equipButton.enabled = true;
                SetEquipButtonUnEquipStatus();
            }
        }
    }

    public void UpdateUnlockSkillInfo(SkillButton skillButton, int index)
    {
        this.index = index;
        SetNewInfo();
    }

    private void SetNewInfo()
    {
        // Restarting at step 0 means every new selection previews from its first step.
        animationStep = 0;
        PlayAnimation();
        UpdateAngerCost();
        UpdateButtonWord();
        UpdatePrice();
    }

    private void UpdatePrice()
    {
        skillUpgradePrice = 0;
        skillUpgradePrice = DataManager.GetInstance().GetSkillPrice(SkillTypeButton.type, index);
        // A skill with a price of 0 shows an empty label instead of 0.
        if (skillUpgradePrice != 0)
        {
            price.text = string.Empty + skillUpgradePrice;
        }
        else
        {
            price.text = string.Empty;
        }
    }

    private void UpdateButtonWord()
    {
        int skill_level = DataManager.GetInstance().GetSkillLevel(SkillTypeButton.type, index);
        // Locked shows Buy, and levels 1 and 2 show Upgrade. Level 3 shows Max with the button2
        // sprite and hides the light effect. Any other value leaves the button unchanged.
        switch (skill_level)
        {
            case TAG._skill_lock:
                buttonWord.text = buy;
                upgradeButton.normalSprite = "skill_buy_bg";
                SetLightAnimationStatus(true);
                break;
            case TAG._skill_level_1:
                buttonWord.text = upgrade;
                upgradeButton.normalSprite = "skill_buy_bg";
                SetLightAnimationStatus(true);
                break;
            case TAG._skill_level_2:
                buttonWord.text = upgrade;
                upgradeButton.normalSprite = "skill_buy_bg";
                SetLightAnimationStatus(true);
                break;
            case TAG._skill_level_3:
                SetLightAnimationStatus(false);
                upgradeButton.normalSprite = "button2";
                buttonWord.text = max;
                break;
        }
    }

    private void SetLightAnimationStatus(bool flag)
    {
        ligthAnimation.enabled = flag;
        ligthAnimation.gameObject.SetActiveRecursively(flag);
        ligthAnimation.gameObject.active = flag;
    }

    private void PlayAnimation()
    {
        // Replaying after CloseInfo shows the models again and lets Update resume stepping.
        if (!IsInfoShow)
        {
            IsInfoShow = true;
            SetAnimation(true);
        }

        // Both clip names are kept so that updateAnimation can tell when they have finished.
        playerAnimation = AttackAnimationManager.GetInstance().GetAttackSkillName(SkillTypeButton.type, index, animationStep);
        enermyAnimation = AttackAnimationManager.GetInstance().GetBeAttackedAnimationName(SkillTypeButton.type, index, animationStep);
        player.CrossFade(playerAnimation);
        enermy.CrossFade(enermyAnimation);
        // The stars, step icons and damage bar refresh after the clips start, so they match the
        // new step.
        UpdateStar();
        UpdateButton();
        UpdateDamage();
    }

    public void CloseInfo()
    {
        // Hides both models and stops Update from stepping. PlayAnimation undoes this.
        if (IsInfoShow)
        {
            IsInfoShow = false;
            SetAnimation(false);
        }
    }

    private void SetAnimation(bool flag)
    {
        SetGameObjectVisible(player.gameObject, flag);
        SetGameObjectVisible(enermy.gameObject, flag);
    }

    private void SetGameObjectVisible(GameObject ob, bool flag)
    {
        ob.SetActiveRecursively(flag);
        ob.active = flag;
    }

    public void EquipTouch()
    {
        // Reads the row from DataManager rather than from the index field.
        int skill_show_index = DataManager.GetInstance().GetAttackSkillShowIndex(SkillTypeButton.type);
        int skill_level = DataManager.GetInstance().GetSkillLevel(SkillTypeButton.type, skill_show_index);
        // Locked skills cannot be equipped, so the tap is ignored.
        if (skill_level != TAG._skill_lock)
        {
            DataManager.GetInstance().SetAttackIndex(SkillTypeButton.type, skill_show_index);
            SetEquipButtonEquippedStatus();
        }
    }

    private void SetEquipButtonEquippedStatus()
    {
        equipButton.normalSprite = "button2";
        equipLabel.text = "Equipped";
    }

    public void OnBuyTouch()
    {
        int skill_level = DataManager.GetInstance().GetSkillLevel(SkillTypeButton.type, index);
        switch (skill_level)
        {
            // A locked skill opens the unlock dialog priced in diamonds, and levels 1 and 2 try a
            // gold upgrade. A maxed skill ignores the tap.
            case TAG._skill_lock:
                SetGameObjectVisible(askForUnlock, true);

                diamondPrice.text = string.Empty + GetUnlockSkillNeedDiamond();
                break;
            case TAG._skill_level_1:
                TryUpgradeSkill();
                break;
            case TAG._skill_level_2:
                TryUpgradeSkill();
                break;
            case TAG._skill_level_3:
                //Do Nothing
                break;
        }
    }

    private void TryUpgradeSkill()
    {
        // Gold equal to the price is enough. The gold is taken first, then the level is raised and
        // the row refreshed. If it is still the selected row, that refresh leads through
        // SkillButton.ChangeSelectedStatus back to UpdateSkillInfo, which redraws this panel.
        if (IsCashEngouch())
        {
            DataManager.GetInstance().ReduceGold(skillUpgradePrice);
            UpgradeSkillAndUpdateButton();
        }
        else
        {
            // Sets Shop.type to the cash shop, then reuses the same prompt as the diamond path
            // with its own text.
            Shop.type = Shop.ShopType.cash;

            forMaorCashLabel.text = "Not enough cash. Get more?";
            AskForBuyCash();
        }
    }

    private bool IsCashEngouch()
    {
        if (DataManager.GetInstance().gold >= skillUpgradePrice)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    private void UpgradeSkill()
    {
        DataManager.GetInstance().UpgradeSkill(SkillTypeButton.type, index);
    }

    private void AskForBuyCash()
    {
        SetGameObjectVisible(forMoreCash, true);
    }

    public void CloseUnlockFrame()
    {
        SetGameObjectVisible(askForUnlock, false);
    }

    private int GetUnlockSkillNeedDiamond()
    {
        return skill_buy_diamond[index];
    }

    private void UpgradeSkillAndUpdateButton()
    {
        UpgradeSkill();
        // Needs a selected button. Refreshing it re-reads the new level from DataManager.
        currentSelectedSkill.UpdateStatus();
    }

    private void UnLockSkillAndUpdateButton()
    {
        UpgradeSkill();
        // Unlocking with diamonds also equips the skill for the current type.
        DataManager.GetInstance().SetAttackIndex(SkillTypeButton.type, index);
        currentSelectedSkill.UpdateStatus();
    }

    public void OnBuySkillTouch()
    {
        // An equal diamond balance is enough. On success the unlock dialog closes before the
        // purchase. On failure it stays open while the more-cash prompt appears.
        if (DataManager.GetInstance().diamond >= GetUnlockSkillNeedDiamond())
        {
            SetGameObjectVisible(askForUnlock, false);
            DataManager.GetInstance().ReduceDiamond(GetUnlockSkillNeedDiamond());
            UnLockSkillAndUpdateButton();
        }
        else
        {
            Shop.type = Shop.ShopType.diamond;

            forMaorCashLabel.text = "Not enough diamonds. Get more?";
            AskForBuyCash();
        }
    }
}
