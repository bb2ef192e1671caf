/*
 * Holds one wrestler's combat state (blood, anger, attack combo and state machine) and links it to
 * an opponent MCharacter through enermy and enermyController. Prepare must run once before play:
 * it sets materials and textures, battle numbers, blood and anger, then builds the state machine
 * that Reset and SetTransition rely on. While the Game reports running, Update adds anger on a
 * timer and LateUpdate runs the current state's Reason, then its Act. An attack press reaches
 * UpdateAttackType, which checks reach and the combo tables, picks or advances CurrentAttackType,
 * spends anger and then requests the Attack transition; hits taken lower blood through
 * UpdateBlood.
 */
using UnityEngine;
using taltanor;

public class MCharacter : MonoBehaviour
{
    public Game game;
    private Vector3 originPosition;
    public MCharacter enermyController;
    public Transform rootTransform;
    public GameObject enermy;
    public GameObject john1;
    public GameObject john2;

    // 摔伤的伤害值
    private const int last_damage = 1;

    // 摔跤绳的动画（跟BodyRope里要保持一致）
    private const string rope_ = "taltanor_rope";

    // 状态机
    public FSMSystem fsm;

    // 攻击值
    public int damage;
    /// <summary>
    /// Added to damage when this character hits; the opponent's GetDamageValue reads both through
    /// enermyController.
    /// </summary>
    public int damageAdd;

    // 血值
    public int maxBlood;
    public int currentBlood;
    public Blood bloodSprite;

    // 怒气值
    public int maxAnger;
    public int currentAnger;
    public Anger angerSprite;

    // 基础怒气
    private const int init_anger = 50;
    /// <summary>
    /// Passed to UpdateAnger by AngerAdd every anger_add_time_limit seconds; UpdateAnger subtracts
    /// its argument, so a negative value raises anger.
    /// </summary>
    public int angerAddValue;

    // 防御值
    public int defence;

    // miss显示管理
    public Miss miss;

    // 主摄像头
    public GameObject mainCamera;

    public Vector3 OnRopePosition;

    /// <summary>
    /// Position within the current combo: set to 0 when a new attack type starts, raised by
    /// NextAttack, and kept below the type's attackLevelLimit entry.
    /// </summary>
    public int attackStep;
    /// <summary>
    /// While true, a press during the Attack state may chain into UpdateAttackType, and
    /// IsDAttackSuccessful can pass.
    /// </summary>
    public bool isDAttackApproachingOver;

    /// <summary>
    /// Last reason given to SetMissReason, replayed by ShowMissReason.
    /// </summary>
    private int missReason;

    private bool winFlag;

    public Material dressMaterial;
    public Material tattooMaterial;

    public Texture dressTexture;
    public Texture tattooTexture;

    public Transform taozhuang;
    public Transform tattoo;

    /// <summary>
    /// Seconds gathered by AngerAdd since the last timed anger change.
    /// </summary>
    private float angerTime;
    /// <summary>
    /// Divisor that turns the opponent's damage into anger gained when this character is hit.
    /// </summary>
    private int angerAddRateForBeAttacked = 20;


    // 攻击类型
    public int[,] attackTable = new int[,]{
        { -1, -1 }, //攻击类型，Q/W/E/R/左键，我不用定义
        { 1, 0 },   //1:Q	==>	Q/W
        { 2, 0 },   //2:W	==>	W/E
        { 3, 0 },   //3:E	==>	E/R
        { 4, 4 },   //4:R	==>	R鍵 踩頭部
        { 5, 5 }    //5:左键	==>	左键 抓頭髮
    };

    public int[,] attackIndexTable = new int[,]{
        { 0, 0, 0 },//此项无用
        { 0, 1, 2 },
        { 0, 1, 2 },
        { 0, 1, 2 },
        { 0, 0, 0 },//此项无用
        { 0, 0, 0 } //此项无用
    };

    /// <summary>
    /// Combo step limit per attack type, indexed by type. The base InitBattleData sets
    /// {0,3,3,3,0,0}, so types 1 to 3 can advance attackStep while it is below 3, and the others
    /// never chain.
    /// </summary>
    public int[] attackLevelLimit = new int[attack_type_number];

    /// <summary>
    /// A const may be used before its textual declaration, so the array size above resolves at
    /// compile time.
    /// </summary>
    protected const int attack_type_number = 6;

    /// <summary>
    /// The opponent is in reach when the ground-plane distance is between 0.2 and 1.3, both ends
    /// included.
    /// </summary>
    private const float attack_distance_limit = 1.3f;
    private const float attack_distance_limit_near = 0.2f;

    private float anger_add_time_limit = 2.0f;

    public bool NeedChangeView
    {
        get;
        set;
    }

    /// <summary>
    /// Attack type in progress, or TAG.ATTACK_FAILED once an attempt is rejected; the opponent
    /// reads it through IsEnermyAttackFailed.
    /// </summary>
    public int CurrentAttackType
    {
        get;
        set;
    }

    public bool IsWin()
    {
        return winFlag;
    }

    #region Attack Damage Operations

    public void SetWin()
    {
        winFlag = true;
    }

    public void ClearWin()
    {
        winFlag = false;
    }

    /// <summary>
    /// Applies one hit from the opponent. At zero blood it may open the yazhi control through
    /// CheckYazhiTime, then the bar is redrawn with the blood fraction; 30 of 120 gives 0.25.
    /// </summary>
    public void UpdateBlood()
    {
        // A hit lowers blood by at least 1 (blood stops at 0), because GetDamageValue takes any
        // result under 1 as 1.
        currentBlood -= GetDamageValue();

        if (currentBlood < 0)
        {
            currentBlood = 0;
        }

        if (currentBlood == 0)
        {
            CheckYazhiTime();
        }

        bloodSprite.UpdateBlood((float)currentBlood / (float)maxBlood);
    }

    #endregion

    #region Result Operations

    public bool IsHpEmpty()
    {
        if (this.currentBlood == 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Only a Player-tagged character stores and shows a miss reason, so the opponent's failed
    /// attacks produce no message.
    /// </summary>
    public void SetMissReason(int reason)
    {
        if (this.CompareTag("Player"))
        {
            missReason = reason;
            ShowMissReason();
        }
    }

    public void ShowMissReason()
    {
        // A Unity object tests false when unassigned or destroyed, so playback is skipped without
        // a Miss component.
        if (miss)
        {
            miss.Play(missReason);
        }
    }

    #endregion

    #region Damage Calculate

    private int GetDamageValue()
    {
        // Example: attacker damage 10 plus damageAdd 5 against defence 12 gives 3; any result
        // under 1 (0 or negative) becomes 1, so a hit always costs at least 1 blood.
        int damage = enermyController.damage + enermyController.damageAdd - defence;
        if (damage < 1)
        {
            damage = 1;
        }

        return damage;
    }

    #endregion

    #region Yazhi Opertations

    /// <summary>
    /// Shows the yazhi control, turning the object and its children on, only when this character is
    /// tagged Enermy and its opponent is not in the Win state.
    /// </summary>
    private void CheckYazhiTime()
    {
        if (this.tag == "Enermy" && enermyController.fsm.CurrentStateID != StateID.Win)
        {
            game.yazhi.SetActiveRecursively(true); 
            game.yazhi.active = true;
        }
    }

    /// <summary>
    /// Hides the yazhi control only when it is currently active.
    /// </summary>
    public void CheckCloseYazhiButton()
    {
        if (game.yazhi.active)
        {
            game.yazhi.SetActiveRecursively(false);
            game.yazhi.active = false;
        }
    }
    #endregion

    #region Anger Operations

    public void AddAngerWhenBeAttacked()
    {
        int addValue = GetAngerAddBaseOnBeAttacked();
        UpdateAnger(addValue);
    }

    private int GetAngerAddBaseOnBeAttacked()
    {
        // The negated damage makes the result negative, so UpdateAnger raises anger; integer
        // division truncates toward zero, so opponent damage 45 gives -45 / 20 = -2, a gain of 2,
        // while damage under 20 gives no gain.
        int angerAdd = -enermyController.damage / angerAddRateForBeAttacked;

        return angerAdd;
    }

    /// <summary>
    /// Subtracts cost, so positive costs spend anger and negative ones add it, then clamps to
    /// 0..maxAnger and redraws; 95 of 100 with cost -10 becomes 105 and is held at 100.
    /// </summary>
    public void UpdateAnger(int cost)
    {
        currentAnger -= cost;

        if (currentAnger >= maxAnger)
        {
            currentAnger = maxAnger;
        }
        else if (currentAnger < 0)
        {
            currentAnger = 0;
        }

        angerSprite.UpdateValue((float)currentAnger / (float)maxAnger);
    }

    #endregion

    #region Data Position Operations

    /// <summary>
    /// Dot product of both characters' facings on the XZ plane: for level facings it is 1 when they
    /// point the same way, -1 when opposite and 0 at right angles.
    /// </summary>
    public float CalculateAngleDot()
    {
        Vector2 myVec;
        myVec.x = this.transform.forward.x;
        myVec.y = this.transform.forward.z;

        Vector2 v;
        v.x = enermy.transform.forward.x;
        v.y = enermy.transform.forward.z;

        float angleDot = Vector2.Dot(myVec, v);

        return angleDot;
    }

    /// <summary>
    /// Distance on the XZ plane only, so height differences do not count; positions (0,0,0) and
    /// (0.6,1,0.8) are 1.0 apart.
    /// </summary>
    public float CalculateDistance()
    {
        Vector2 myVec;
        myVec.x = this.transform.position.x;
        myVec.y = this.transform.position.z;

        Vector2 v;
        v.x = enermy.transform.position.x;
        v.y = enermy.transform.position.z;

        float distance = Vector2.Distance(myVec, v);

        return distance;
    }
    #endregion

    #region Prepare

    /// <summary>
    /// Reading material on a renderer gives that renderer its own material instance, so later
    /// texture changes affect only this character; the tattoo part is optional.
    /// </summary>
    void InitSharedDress()
    {
        if (dressMaterial == null)
        {
            dressMaterial = taozhuang.GetComponent<SkinnedMeshRenderer>().material;
        }

        if (tattoo && tattooMaterial == null)
        {
            tattooMaterial = tattoo.GetComponent<SkinnedMeshRenderer>().material;
        }
    }

    /// <summary>
    /// Order matters: the materials must exist before InitRespectiveItems writes textures into
    /// them, InitBattleData must set maxBlood and maxAnger before the blood and anger resets read
    /// them, and MakeFSM must run before Reset or SetTransition touch fsm.
    /// </summary>
    public void Prepare()
    {
        InitSharedDress();

        InitRespectiveItems();

        InitSharedItems();

        // init
        InitBattleData();

        InitBloodStatus();
        InitAngerStatus();

        // fsm
        MakeFSM();
    }

    /// <summary>
    /// Records the start position that ResetPosition returns to, finds the camera by name, applies
    /// the dress texture and caches the opponent's MCharacter, which the damage, anger and
    /// opponent-state checks read.
    /// </summary>
    private void InitSharedItems()
    {
        originPosition = this.transform.position;

	    mainCamera = GameObject.Find("WrestingGameCamera");

        dressMaterial.mainTexture = dressTexture;
        if (tattooTexture && tattooMaterial)
        {
            tattooMaterial.mainTexture = tattooTexture;
        }

        // enermey
        enermyController = enermy.GetComponent<MCharacter>();
    }

    /// <summary>
    /// Empty here; Player overrides it to load the equipped dress and tattoo textures.
    /// </summary>
    protected virtual void InitRespectiveItems()
    {

    }
	
	#endregion


	protected virtual void InitBattleData()
    {
        attackLevelLimit = new int[] { 0, 3, 3, 3, 0, 0 };
    }

    /// <summary>
    /// Refills blood, sets anger back to init_anger and requests AnimationOver on the state
    /// machine.
    /// </summary>
    public void Reset()
    {
        InitBloodStatus();
        InitAngerStatus();
        SetTransition(Transition.AnimationOver);
    }

    public void ResetPosition()
    {
        this.transform.position = originPosition;
    }

    private void InitBloodStatus()
    {
        currentBlood = maxBlood;
        bloodSprite.Reset();
    }

    /// <summary>
    /// Each reset starts at init_anger, not at maxAnger; with a maxAnger of 100 the bar shows 0.5.
    /// </summary>
    private void InitAngerStatus()
    {
        currentAnger = init_anger;
        angerSprite.UpdateValue((float)currentAnger / (float)maxAnger);
    }

    // 华丽的状态机
    public virtual void MakeFSM()
    {
        // StateID
        // Idle
        // Lie
        // StandUp
        // Pa
        // StandUpBack
        // Tanqi
        // BeTanqi
        // Attack

        // Transition
        // Win
        // Tanqi
        // BeTanqi
        // Attack
        // StandUp
        // StandUpBack
        // AnimationOver
        // BeAttacked

        IdleState idleState = new IdleState(this);
        // Each AddTransition pairs a Transition with the StateID the machine moves to when that
        // transition is performed from this state.
        idleState.AddTransition(Transition.BeAttacked, StateID.BeAttacked);
        idleState.AddTransition(Transition.Attack, StateID.Attack);
        idleState.AddTransition(Transition.AnimationOver, StateID.Idle);
        idleState.AddTransition(Transition.Win, StateID.Win);

        LieState lieState = new LieState(this);
        lieState.AddTransition(Transition.StandUp, StateID.StandUp);

        StandUpBackState standUpBackState = new StandUpBackState(this);
        standUpBackState.AddTransition(Transition.AnimationOver, StateID.Idle);
        standUpBackState.AddTransition(Transition.BeAttacked, StateID.BeAttacked);

        StandUpState standUpState = new StandUpState(this);
        standUpState.AddTransition(Transition.AnimationOver, StateID.Idle);
        standUpState.AddTransition(Transition.BeAttacked, StateID.BeAttacked);

        PaState paState = new PaState(this);
        paState.AddTransition(Transition.StandUp, StateID.StandUpBack);
        paState.AddTransition(Transition.BeAttacked, StateID.Pa);

        LieTanqiState lieTanqiState = new LieTanqiState(this);
        lieTanqiState.AddTransition(Transition.AnimationOver, StateID.Lie);

        BeTanqiState beTanqiState = new BeTanqiState(this);
        beTanqiState.AddTransition(Transition.AnimationOver, StateID.StandUp);

        AttackState attackState = new AttackState(this);
        attackState.AddTransition(Transition.AnimationOver, StateID.Idle);
        attackState.AddTransition(Transition.BeTanqi, StateID.BeTanqi);
        attackState.AddTransition(Transition.StandUp, StateID.StandUp);
        attackState.AddTransition(Transition.StandUpBack, StateID.StandUpBack);
        attackState.AddTransition(Transition.Win, StateID.Win);
        attackState.AddTransition(Transition.Attack, StateID.Attack);
        attackState.AddTransition(Transition.BeAttacked, StateID.BeAttacked);

        BeAttackedState beAttackedState = new BeAttackedState(this);
        beAttackedState.AddTransition(Transition.AnimationOver, StateID.Idle);
        beAttackedState.AddTransition(Transition.BeAttacked, StateID.BeAttacked);
        beAttackedState.AddTransition(Transition.Tanqi, StateID.Tanqi);
        beAttackedState.AddTransition(Transition.StandUp, StateID.StandUp);
        beAttackedState.AddTransition(Transition.Win, StateID.Win);
        beAttackedState.AddTransition(Transition.StandUpBack, StateID.StandUpBack);

        WinState winState = new WinState(this);
        winState.AddTransition(Transition.AnimationOver, StateID.Idle);

        fsm = new FSMSystem();

        fsm.AddState(idleState);
        fsm.AddState(lieState);
        fsm.AddState(standUpState);
        fsm.AddState(standUpBackState);
        fsm.AddState(lieTanqiState);
        fsm.AddState(beTanqiState);
        fsm.AddState(attackState);
        fsm.AddState(beAttackedState);
        fsm.AddState(winState);
    }

    public void SetTransition(Transition t)
    {
        fsm.PerformTransition(t);
    }

    #region Attack operationss

    /// <summary>
    /// Reads the button type expected next from attackTable, with type as the row and step as the
    /// column. Row { 2, 0 } gives 2 at step 0 and 0 at step 1; a step above 1 or a negative type
    /// gives -1.
    /// </summary>
    public int GetExpectType(int type, int step)
    {
        if (type < 0 || step > 1)
        {
            return -1;
        }

        return attackTable[type, step];
    }

    /// <summary>
    /// Type 0 and negative types give a limit of 0, so no step can be below it.
    /// </summary>
    public int GetAttackIndexLimit(int type)
    {
        if (type > 0)
        {
            return attackLevelLimit[type];
        }

        return 0;
    }

    /// <summary>
    /// Restarts the combo at step 0, then keeps type as CurrentAttackType if IsAngerValueEnouch
    /// passes; otherwise the attempt is marked failed.
    /// </summary>
    private void ResetAttackProcess(int type)
    {
        attackStep = 0;
        if (IsAngerValueEnouch())
        {
            CurrentAttackType = type;
        }
        else
        {
            CurrentAttackType = TAG.ATTACK_FAILED;
        }
    }

    private bool IsNextAttackTypeOk(int expectType, int type)
    {
        return type == expectType;
    }

    public bool IsAttackFailed()
    {
        if (CurrentAttackType == TAG.ATTACK_FAILED)
        {
            return true;
        }
        return false;
    }

    private bool IsAttackStepLessThanLimit()
    {
        int limit = GetAttackIndexLimit(CurrentAttackType);
        return (attackStep < limit);
    }

    /// <summary>
    /// Like IsAttackStepLessThanLimit, but returns false for negative types instead of indexing
    /// attackLevelLimit with them.
    /// </summary>
    public bool IsNextAttackIndexLessThanLimit()
    {
        if (CurrentAttackType < 0)
        {
            return false;
        }

        int limit = attackLevelLimit[CurrentAttackType];
        if (attackStep < limit)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Allows a chain only when the pressed type is the expected one, the step is below the type's
    /// limit, and the opponent is lying down.
    /// </summary>
    private bool IsWKAttackNextStepOk(int expectType, int type, int limit)
    {
        if (IsNextAttackTypeOk(expectType, type)
            && IsAttackStepLessThanLimit()
            && enermyController.fsm.CurrentStateID == StateID.Lie)
        {
            return true;
        }

        return false;
    }

    private bool IsWAttackNextStepOk(int expectType, int type, int limit)
    {
        return IsWKAttackNextStepOk(expectType, type, limit);
    }

    private bool IsKAttackNextStepOk(int expectType, int type, int limit)
    {
        return IsWKAttackNextStepOk(expectType, type, limit);
    }

    /// <summary>
    /// Unlike the check above, this one depends on this character being mid-attack with
    /// isDAttackApproachingOver set, not on the opponent's state.
    /// </summary>
    private bool IsDAttackSuccessful(int expectType, int type, int limit)
    {
        if (IsNextAttackTypeOk(expectType, type)
            && IsAttackStepLessThanLimit()
            && fsm.CurrentStateID == StateID.Attack
            && isDAttackApproachingOver)
        {
            return true;
        }

        return false;
    }

    private void NextAttack()
    {
        attackStep++;
    }

    /// <summary>
    /// Follow-up hits of a G1 or G2 combo (attackStep above 0) and any attack during help cost
    /// nothing. Otherwise the cost comes from DataManager for this tag's attack index; when anger
    /// covers it, the cost is spent at once through UpdateAnger, and when it does not, a miss_anger
    /// reason is shown.
    /// </summary>
    private bool IsAngerValueEnouch()
    {
        if (CurrentAttackType == TAG.G1 || CurrentAttackType == TAG.G2)
        {
            if (attackStep != 0)
            {
                return true;
            }
        }

        if (game.IsInHelp)
        {
            return true;
        }

        int index = DataManager.GetInstance().GetAttackIndex(this.tag, CurrentAttackType);
        int requestAnger = DataManager.GetInstance().GetAngerCost(CurrentAttackType, index);

        if (currentAnger >= requestAnger)
        {
            UpdateAnger(requestAnger);
            return true;
        }

        SetMissReason(TAG.miss_anger);
        return false;
    }

    #endregion

    /// <summary>
    /// Advances a G1 or G2 combo only if the step is under the limit, the pressed button is the
    /// expected one and the opponent is in BeAttacked; otherwise it starts a fresh attack of the
    /// pressed type.
    /// </summary>
    private void CheckNextAttackForTypeAB(int buttonType, int expectType)
    {
        if (IsAttackStepLessThanLimit()
            && IsButtonTypeRight(buttonType, expectType)
            && IsEnermyInBeAttackStatus())
        {
            NextAttack();
        }
        else
        {
            ResetAttack(buttonType);
        }
    }

    /// <summary>
    /// G3 chains without checking the opponent's state.
    /// </summary>
    private void CheckNextAttackForD(int buttonType, int expectType)
    {
        if (IsAttackStepLessThanLimit()
            && IsButtonTypeRight(buttonType, expectType))
        {
            NextAttack();
        }
        else
        {
            ResetAttack(buttonType);
        }
    }

    private bool IsButtonTypeRight(int buttonType, int expectType)
    {
        return buttonType == expectType ? true : false;
    }

    /// <summary>
    /// Entry point for an attack press. Out of reach, the attempt is marked failed and
    /// miss_distance is shown. In reach, ATTACK_FAILED, S, U and P start over with the pressed
    /// button, while G1, G2 and G3 try to chain from the type expected at the current step. The
    /// Attack transition is requested in every case, including failed ones.
    /// </summary>
    public void UpdateAttackType(int buttonType)
    {
        if (IsEnermyInAttackDistance())
        {//如果现在可以执行攻击
            int lastType = CurrentAttackType;
            int expectType = GetExpectType(lastType, attackStep);

            switch (this.CurrentAttackType)
            {
                case TAG.ATTACK_FAILED:	// 无
                    ResetAttack(buttonType);
                    break;

                case TAG.S:	// 背摔
                    ResetAttack(buttonType);
                    break;

                case TAG.G1:	// 满贯
                    CheckNextAttackForTypeAB(buttonType, expectType);
                    break;

                case TAG.G2:	// 脑爆
                    CheckNextAttackForTypeAB(buttonType, expectType);
                    break;

                case TAG.G3:    // 勒颈
                    CheckNextAttackForD(buttonType, expectType);
                    break;

                case TAG.U:   // 踩头
                    ResetAttack(buttonType);
                    break;

                case TAG.P:	// 抓头
                    ResetAttack(buttonType);
                    break;

                default:
                    break;
            }
        }
        else
        {//如果不可以进行攻击
            AttackFaild();
            //显示攻击不到的信息
            SetMissReason(TAG.miss_distance);
        }

        SetTransition(Transition.Attack);
    }

    /// <summary>
    /// Returns at once for an attempt already failed, so a rejected attack costs no anger.
    /// </summary>
    private void CheckAngerEnouch()
    {
        if (CurrentAttackType == TAG.ATTACK_FAILED)
        {
            return;
        }

        //得到当前攻击类型，对应的索引
        int index = DataManager.GetInstance().GetAttackIndex(this.tag, CurrentAttackType);
        //得到怒气消耗
        int requestAnger = DataManager.GetInstance().GetAngerCost(CurrentAttackType, index);
        if (currentAnger >= requestAnger)
        {//如果怒气足够
            UpdateAnger(requestAnger);
        }
        else
        {//如果怒气不足
            AttackFaild();
            //显示怒气不足的信息
            SetMissReason(TAG.miss_anger);
        }
    }

    /// <summary>
    /// Starts a new attack only from Idle; in any other state the press leaves type and step as
    /// they were. The new type is then checked against the opponent's state, and CheckAngerEnouch
    /// charges its anger cost last.
    /// </summary>
    private void ResetAttack(int newType)
    {
        if (fsm.CurrentStateID != StateID.Idle)
        {
            return;
        }

        this.CurrentAttackType = newType;
        this.attackStep = 0;

        switch (CurrentAttackType)
        {
            case TAG.ATTACK_FAILED:	// 无
                break;

            case TAG.S:   // 背摔
                // S picks the attack_lie bonus index against a lying opponent and attack_stand
                // against one that is idle or whose own attack failed; any other opponent state
                // fails it.
                if (IsEnermyLie())
                {
                    DataManager.GetInstance().SetAttackIndex(TAG.S, TAG.attack_lie);//背摔时候，需要对应的攻击加成
                }
                else if (IsEnermyIdle() || IsEnermyAttackFailed())
                {
                    DataManager.GetInstance().SetAttackIndex(TAG.S, TAG.attack_stand);//背摔时候，需要对应的攻击加成
                }
                else
                {//有异常情况
                    AttackFaild();
                }
                break;

            case TAG.G1:	// 满贯
                // G1, G2, G3 and U need an idle opponent or one whose attack failed; P has no such
                // condition.
                if (IsEnermyIdle() || IsEnermyAttackFailed())
                {

                }
                else
                {//有异常情况
                    AttackFaild();
                }
                break;

            case TAG.G2:	// 脑爆
                if (IsEnermyIdle() || IsEnermyAttackFailed())
                {

                }
                else
                {//有异常情况
                    AttackFaild();
                }
                break;
            case TAG.G3:  // 勒颈
                if (IsEnermyIdle() || IsEnermyAttackFailed())
                {

                }
                else
                {//有异常情况
                    AttackFaild();
                }
                break;

            case TAG.U:	// 踩头
                if (IsEnermyIdle() || IsEnermyAttackFailed())
                {

                }
                else
                {//有异常情况
                    AttackFaild();
                }
                break;

            case TAG.P:   // 抓头
                break;

            default:
                break;
        }

        CheckAngerEnouch();
    }

    private bool IsEnermyIdle()
    {
        return enermyController.fsm.CurrentStateID == StateID.Idle ? true : false;
    }

    private bool IsEnermyLie()
    {
        return enermyController.fsm.CurrentStateID == StateID.Lie ? true : false;
    }

    private bool IsEnermyInBeAttackStatus()
    {
        if (enermyController.fsm.CurrentStateID == StateID.BeAttacked)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// An opponent in the Attack state whose attempt was rejected counts as open, just like an idle
    /// one.
    /// </summary>
    private bool IsEnermyAttackFailed()
    {
        if (enermyController.fsm.CurrentStateID == StateID.Attack
            && enermyController.CurrentAttackType == TAG.ATTACK_FAILED)
        {
            return true;
        }

        return false;
    }

    public void AttackFaild()
    {
        this.CurrentAttackType = TAG.ATTACK_FAILED;
    }

    private bool IsEnermyInAttackDistance()
    {
        float distance = CalculateDistance();

        if (distance <= attack_distance_limit
            && distance >= attack_distance_limit_near)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Turns toward the opponent's rootTransform position with its height replaced by this
    /// character's own, so the turn stays level.
    /// </summary>
    public void LookAtEnermy()
    {
        Vector3 pos = enermy.transform.position;
        pos = enermyController.rootTransform.position;
        pos.y = this.transform.position.y;
        this.transform.LookAt(pos);
    }

    private void AdjustRootRotation()
    {
        john1.transform.rotation = default(Quaternion);
    }

    #region Update Functions
    /// <summary>
    /// CurrentState is read again for Act, so if Reason changes the state, the new state's Act runs
    /// in the same frame; john1 and john2 are passed to both.
    /// </summary>
    private void FSMUpdate()
    {
        if (game.IsGameRunning())
        {
            fsm.CurrentState.Reason(john1, john2);
            fsm.CurrentState.Act(john1, john2);
        }
    }

    void FixedUpdate()
    {
    }

    /// <summary>
    /// The state machine steps in LateUpdate, after every Update of this frame, including
    /// ButtonTrigger's movement and key handling.
    /// </summary>
    void LateUpdate()
    {
        if (game.IsGameRunning())
        {
            FSMUpdate();
        }
    }

    void Update()
    {
        if (game.IsGameRunning())
        {
            UpdateButtonStatus();
            AngerAdd();
        }
    }
    #endregion

    /// <summary>
    /// Once angerTime passes anger_add_time_limit, angerAddValue goes through UpdateAnger and the
    /// timer restarts at 0, dropping any time past the limit.
    /// </summary>
    private void AngerAdd()
    {
        angerTime += Time.deltaTime;

        if (angerTime > anger_add_time_limit)
        {
            UpdateAnger(angerAddValue);
            angerTime = 0;
        }
    }

    /// <summary>
    /// Empty hook called on each running frame from Update; a subclass can override it.
    /// </summary>
    protected virtual void UpdateButtonStatus()
    {
    }
}
