/*
 * A Unity component for one on-screen attack button, bound to the MCharacter on the object named
 * "Hero". On Awake it caches the player and destroys the button if this type's skill level equals
 * the lock tag. On Start it also removes the ultimate-attack button while PlayerExp is zero. Each
 * frame it marks itself highlighted when its type is the player's expected next attack and the
 * next index is under the limit, and it shows currentToTouchIcon only while the player can switch
 * into this type. It also swaps the sprite according to whether current anger covers this type's
 * cost.
 */
using System.Security.Cryptography;
using UnityEngine;

public class GameButton : MonoBehaviour
{
    //优先等级，当下一个招式满足连击值时候，高亮
    public const int normal = 0;
    public const int highlihgt = 1;
    /// <summary>
    /// Holds normal or highlihgt and is rewritten every frame by UpdateStatus.
    /// </summary>
    public int status;

    public int type;//当前按钮的招式索引
    public GameObject button;
    public GameObject player;
    public MCharacter playerController;

    public GameObject currentToTouchIcon;
    /// <summary>
    /// Index 0 is shown when anger is enough and index 1 when it is not.
    /// </summary>
    public string[] iconName;

    public UISprite icon;
    
    
    void Awake()
    {
        // Init runs in Awake, so playerController is set before Update first reads it.
        Init();
    }
    void Start()
    {
        if (this.type == (int)JingPuGe.attackType.ultimateAttack)
        {
            if (DataManager.GetInstance().PlayerExp == 0)
            {
                Destroy(this.transform.gameObject);
            }
        }
            
        
    }
    public void Init()
    {
        status = normal;
        icon = GetComponent<UISprite>();
        button = this.transform.gameObject;
        // Expects an object named Hero that carries MCharacter.
        player = GameObject.Find("Hero");
        playerController = player.GetComponent<MCharacter>();
        CheckLockState();
    }
    private void CheckLockState()
    {
        int level = DataManager.GetInstance().GetActivateSkillLevel(type);
        if (level == taltanor.TAG._skill_lock)
        {
            Destroy(button);
        }
    }
    void Update()
    {
        CheckStatus();
        CheckAngerValueEnouch();
    }
    public virtual void CheckStatus()
    {
        UpdateStatus();
        
        // The icon appears only when this button is the expected next attack and the player is in
        // a state that allows the switch.
        if (CheckHighLight())
        {
            OpenHighlight();
        }
        else
        {
            CloseHighlight();
        }
    }
    bool CheckHighLight()
    {
        //currentStatus == highlihgt, 玩家当前处于切换状态
        if (this.status == highlihgt && IsPlaeyrInChangeStatus())
        {
            return true;
        }
        return false;
    }
    private void CheckAngerValueEnouch()
    {
        int level = DataManager.GetInstance().GetPlayerAttackIndex(type);
        int angerNeedValue = DataManager.GetInstance().GetAngerCost(type, level);
        int angerValue = playerController.currentAnger;

        // A button named Yazhi keeps whatever sprite it has.
        if (this.name == "Yazhi")
        {
        }
        else
        {
            // For example, anger 30 against a cost of 20 picks iconName[0], and anger 15 picks
            // iconName[1].
            if (angerValue >= angerNeedValue)
            {
                icon.spriteName = iconName[0];
            }
            else
            {
                icon.spriteName = iconName[1];
            }
        }

    }
    private void OpenHighlight()
    {
        if (!currentToTouchIcon.active)
        {
            currentToTouchIcon.active = true;
        }
    }

    private void CloseHighlight()
    {
        if (currentToTouchIcon != null)
        {
            if (currentToTouchIcon.active)
            {
                currentToTouchIcon.active = false;
            }
        }
    }
    public void UpdateStatus()
    {
        //当下一个招式类型是自己
        if (this.type == ExpertButtonIndex() && playerController.IsNextAttackIndexLessThanLimit()) {
            status = highlihgt;
        }
        else
        {
            status = normal;
        }
    }
    public int ExpertButtonIndex()
    {
        int curAttackType = playerController.CurrentAttackType;
        int curAttackIndexStep = playerController.attackStep;

        // Asks the controller which type should follow the current attack type at its current
        // step.
        return playerController.GetExpectType(curAttackType, curAttackIndexStep);
    }

    bool IsPlayerIdleEnermyBeAttacked()
    {
        if (playerController.enermyController.fsm.CurrentStateID == StateID.BeAttacked
                    && playerController.fsm.CurrentStateID == StateID.Idle)
        {
            return true;
        }
        return false;
    }
    public bool IsPlaeyrInChangeStatus()
    {
        switch (type)
        {
            //根据招式类型
            case ((int)JingPuGe.attackType.normalAttack):
                // A normal attack after a dash only qualifies once the dash is nearly over.
                // Otherwise it needs an idle player and an enemy in BeAttacked.
                if (playerController.CurrentAttackType == (int)JingPuGe.attackType.dashAttack)
                {
                    if (playerController.isDAttackApproachingOver)
                    {
                        return true;
                    }
                }
                else if (IsPlayerIdleEnermyBeAttacked())
                {
                    return true;
                }
                break;
            case ((int)JingPuGe.attackType.spacialAttack):
                if (IsPlayerIdleEnermyBeAttacked())
                {
                    return true;
                }
                break;
            case ((int)JingPuGe.attackType.ultimateAttack):
                if (IsPlayerIdleEnermyBeAttacked())
                {
                    return true;
                }
                break;
            // A dash can be chained only near the end of the current dash, whatever the enemy's
            // state.
            case ((int)JingPuGe.attackType.dashAttack):
                if (playerController.isDAttackApproachingOver)
                {
                    return true;
                }
                break;
        }
        return false;
    }
}
