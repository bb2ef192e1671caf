using UnityEngine;
using taltanor;

/// <summary>
/// The match on "GameUI": prepares both fighters, runs the first match's help panels, ends a pin
/// with a win, reports the result once and moves the enemy outside the first match.
/// </summary>
public class Game : MonoBehaviour
{
    public enum GameStatus
    {
        running,
        win,
        lose
    }

    public GameStatus gameStatus = GameStatus.running;

    // The pin button, hidden at start; MCharacter shows it when the enemy's blood runs out.
    public GameObject yazhi;
    public GameObject dualBlue;

    // Help panels, one per step, hidden at start.
    public GameObject[] helps;

    // The step that BeAttackedState opens (second hit of the G1 combo), and the step after it.
    public int g1_step2_help = 2;
    public int p_help = 3;

    public bool IsInHelp
    {
        get;
        set;
    }

    public int HelpStep
    {
        get;
        set;
    }

    private MCharacter hero;
    private MCharacter enermy;

    // The first match (PlayerExp 0 at start) has no enemy attacks, even after the help is over.
    private bool isFirstMatch;

    private bool g1Step2HelpShown;

    private const int random_type_max = 5;
    private const float attack_distance_limit = 1.3f;
    private const float attack_distance_limit_near = 0.2f;
    private const float ai_attack_time = 2.0f;
    private float aiTime;

    public bool IsGameRunning()
    {
        return gameStatus == GameStatus.running;
    }

    void Start()
    {
        DataManager.GetInstance().StartMatch();

        isFirstMatch = DataManager.GetInstance().PlayerExp == 0;
        IsInHelp = isFirstMatch;
        HelpStep = 0;

        hero = GameObject.Find(TAG.HERO).GetComponent<MCharacter>();
        enermy = GameObject.Find(TAG.ENERMY).GetComponent<MCharacter>();

        hero.Prepare();
        enermy.Prepare();
    }

    void Update()
    {
        if (!IsGameRunning())
        {
            return;
        }

        CheckResult();
        if (!IsGameRunning())
        {
            return;
        }

        CheckPin(hero, enermy);
        CheckPin(enermy, hero);

        UpdateHelp();

        if (!isFirstMatch)
        {
            UpdateEnermy();
        }
    }

    #region Result

    /// <summary>
    /// WinState sets IsWin three seconds after the pin; the match ends there and DataManager gets
    /// the result once, since the status is no longer running afterwards.
    /// </summary>
    private void CheckResult()
    {
        if (hero.IsWin())
        {
            gameStatus = GameStatus.win;
            DataManager.GetInstance().EndMatch(true);
        }
        else if (enermy.IsWin())
        {
            gameStatus = GameStatus.lose;
            DataManager.GetInstance().EndMatch(false);
        }
    }

    /// <summary>
    /// A pin (attack type 5) on an opponent without blood who is reeling from it wins the match.
    /// </summary>
    private void CheckPin(MCharacter attacker, MCharacter defender)
    {
        if (attacker.fsm.CurrentStateID == StateID.Attack
            && attacker.CurrentAttackType == TAG.P
            && defender.IsHpEmpty()
            && defender.fsm.CurrentStateID == StateID.BeAttacked)
        {
            attacker.SetTransition(Transition.Win);
        }
    }

    #endregion

    #region Help

    /// <summary>
    /// While not paused, the panel of the current step shows and pauses the game whenever the
    /// hero is Idle; the g1_step2_help panel is opened by BeAttackedState instead.
    /// </summary>
    private void UpdateHelp()
    {
        if (!IsInHelp || Time.timeScale != 1.0f)
        {
            return;
        }

        if (HelpStep == g1_step2_help)
        {
            return;
        }

        if (hero.fsm.CurrentStateID == StateID.Idle)
        {
            ShowHelp();
        }
    }

    public void G1Step2Help()
    {
        if (IsInHelp && HelpStep == g1_step2_help && !g1Step2HelpShown && Time.timeScale == 1.0f)
        {
            g1Step2HelpShown = true;
            ShowHelp();
        }
    }

    private void ShowHelp()
    {
        if (HelpStep < 0 || HelpStep >= helps.Length)
        {
            IsInHelp = false;
            return;
        }

        Time.timeScale = 0;
        helps[HelpStep].SetActiveRecursively(true);
        helps[HelpStep].active = true;
    }

    /// <summary>
    /// Hides the current panel and moves to the next step; the help ends after the last one. The
    /// caller resumes the game (Time.timeScale 1).
    /// </summary>
    public void DismissHelpTemp()
    {
        if (HelpStep >= 0 && HelpStep < helps.Length)
        {
            helps[HelpStep].SetActiveRecursively(false);
            helps[HelpStep].active = false;
        }

        HelpStep++;

        if (HelpStep >= helps.Length)
        {
            IsInHelp = false;
        }
    }

    #endregion

    #region Enermy

    /// <summary>
    /// While both fighters are Idle and the enemy has blood: out of range it walks to the hero, or
    /// steps back from one closer than 0.2; in range it attacks every 2 seconds with a random type
    /// 0..4, or pins a hero without blood. In a cage match each attack also changes its outfit.
    /// </summary>
    private void UpdateEnermy()
    {
        if (hero.fsm.CurrentStateID != StateID.Idle
            || enermy.fsm.CurrentStateID != StateID.Idle
            || enermy.IsHpEmpty())
        {
            return;
        }

        aiTime += Time.deltaTime;

        float distance = enermy.CalculateDistance();
        if (distance < attack_distance_limit_near || distance > attack_distance_limit)
        {
            enermy.LookAtEnermy();
            float speed = distance < attack_distance_limit_near ? -TAG.WALK_SPEED : TAG.WALK_SPEED;
            enermy.transform.position += enermy.transform.forward * speed * Time.deltaTime;
        }
        else if (aiTime >= ai_attack_time)
        {
            aiTime = 0;

            // A cage fighter's outfit cycles with every attack.
            if (DataManager.GetInstance().IsGameTypeIsCage())
            {
                ((EnermySimple)enermy).ChangeDress();
            }

            if (hero.IsHpEmpty())
            {
                enermy.UpdateAttackType(TAG.P);
            }
            else
            {
                enermy.UpdateAttackType(Random.Range(0, random_type_max));
            }
        }
    }

    #endregion
}
