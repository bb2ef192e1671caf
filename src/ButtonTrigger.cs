/*
 * Turns player input into movement and attacks for the MCharacter on the same object. While the
 * Game reports running, Update reads a direction from the RedButton, steps the transform by it,
 * and maps keyboard keys to the same handlers that on-screen buttons call. Every attack handler
 * ends in OnAttackButtonClick, which chooses what to do from the character's current state machine
 * state. Several handlers first resume a help step that is waiting with Time.timeScale away from
 * 1, dismiss it and remove a helper button.
 */
#region Using
using System;
using UnityEngine;
using taltanor;
#endregion

public class ButtonTrigger : MonoBehaviour
{
    public GameObject enermy;
    public MCharacter characterController;
    private Vector3 move;
    private Vector3 mPosition;
    public bool isMove;
    private Vector2 playerForward;
    private Vector2 enermyForward;
    /// <summary>
    /// Found in Awake on the object named GameUI when not already set; Update and the handlers read
    /// it.
    /// </summary>
    public Game game;

    public RedButton mRedButton;
    public GameObject wButton; // this is wButton tempory active
    public GameObject aButton;

    #region Enter Scene Functions
    void Awake()
    {
        if (game == null)
        {
            GameObject go = GameObject.Find("GameUI");
            game = go.GetComponent<Game>();
        }
    }

    void Start()
    {
        // Fetched in Start, after Awake has run; the MCharacter must sit on this same GameObject,
        // since later calls read its fsm.
        characterController = transform.GetComponent<MCharacter>();
        isMove = false;
    }
    #endregion

    // Update is called once per frame
    void Update()
    {
        if (game.IsGameRunning())
        {
            #region PC端输入 1 移动
            // 方向
            move.y = 0;
            move.x = mRedButton.getHInfo();
            move.z = mRedButton.getVInfo();

            // Normalizing keeps diagonal input as fast as straight input; a zero vector stays
            // zero, which is how the no-input case below is detected.
            move.Normalize();
            // Scaling by deltaTime gives speed per second rather than per frame; with a WALK_SPEED
            // of 2 at 0.02 seconds per frame the step is 0.04 units.
            move *= Time.deltaTime * TAG.WALK_SPEED;
            // 坐标
            mPosition.x = transform.position.x + move.x;
            // Height is kept, so input only moves the character across the ground plane.
            mPosition.y = transform.position.y;
            mPosition.z = transform.position.z + move.z;
            
            if (move.x == 0 && move.z == 0)
            {//没有输入操作
                isMove = false;
            }
            else if(characterController.fsm.CurrentStateID == StateID.Idle
                && DataManager.GetInstance().PlayerExp != 0)
            {//改变坐标
                // Input moves the character only while its state machine is Idle and PlayerExp is
                // non-zero; otherwise the position stays put.
                isMove = true;
                transform.position = mPosition;
                // Facing follows the move vector, whose y is zero, so the character turns only
                // around the vertical axis.
                transform.forward = move;
            }
            #endregion



            #region PC端输入 2 攻击
            // A
            if (Input.GetKeyDown(KeyCode.A))
            {
                OnAttackTouchDown();
            }

            if (Input.GetKeyUp(KeyCode.A))
            {
                OnAttackTouchUp();
            }

            // S
            if (Input.GetKeyDown(KeyCode.S))
            {
                OnG1ButtonTouchDown();
            }

            // D
            if (Input.GetKeyUp(KeyCode.D))
            {
                // S fires on key press, while D and F fire on key release.
                OnG2ButtonTouchDown();
            }

            // F
            if (Input.GetKeyUp(KeyCode.F))
            {
                OnG3ButtonTouchDown();
            }
            #endregion
        }
    }

    public void OnAttackTouchUp()
    {
    }

    public void OnAttackTouchDown()
    {
        if (game.IsGameRunning())
        {
            // A help step with Time.timeScale away from 1 is waiting for this press: normal time
            // is restored, the help closes and wButton is removed before the attack is sent.
            if (game.IsInHelp && Time.timeScale != 1.0f)
            {
                Time.timeScale = 1.0f;
                game.DismissHelpTemp();
                Destroy(wButton);
            }

            OnAttackButtonClick(TAG.S);
        }
    }

    /// <summary>
    /// Routes an attack of the given type by the character's own state: from Idle it starts or
    /// chains an attack through UpdateAttackType, from Lie the press makes the character stand up
    /// instead, and during an Attack it chains only once isDAttackApproachingOver is set. Presses
    /// in any other state are dropped.
    /// </summary>
    public void OnAttackButtonClick(int type)
    {
        if (game.IsGameRunning())
        {
            switch (characterController.fsm.CurrentStateID)
            {
                case StateID.Idle:
                    characterController.UpdateAttackType(type);
                    break;

                case StateID.Lie:
                    characterController.SetTransition(Transition.StandUp);
                    break;

                case StateID.Attack:
                    if (characterController.isDAttackApproachingOver)
                    {
                        characterController.UpdateAttackType(type);
                    }
                    break;

                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Ignored while attacking. Otherwise it hides the yazhi object, which MCharacter shows when an
    /// Enermy-tagged character's blood reaches zero, then sends a P attack through
    /// OnAttackButtonClick, so it still only acts from Idle, Lie or a chainable Attack.
    /// </summary>
    public void OnYazhiTouch()
    {
        if (characterController.fsm.CurrentStateID == StateID.Attack)
        {
            return;
        }

        // 特殊情况，帮助面板打开
        if (game.IsInHelp && Time.timeScale != 1.0f)
        {
            Time.timeScale = 1.0f;
            game.DismissHelpTemp();
        }

        game.yazhi.SetActiveRecursively(false);
        game.yazhi.active = false;

        OnAttackButtonClick(TAG.P);
    }

    #region AttkButton Block
    public void OnG1ButtonTouchDown()
    {
        if (game.IsInHelp)
        {
            // At help steps g1_step2_help and p_help with time slowed, the press restores time and
            // fires G1 before the help closes, and at p_help it also removes aButton. HelpStep 0
            // or 1 ignores the button, and other help steps fire G1 as normal.
            if ((game.HelpStep == game.g1_step2_help || game.HelpStep == game.p_help)
                && Time.timeScale != 1.0f)
            {
                // 特殊情况，帮助面板打开
                Time.timeScale = 1.0f;
                OnAttackButtonClick(TAG.G1);
                game.DismissHelpTemp();

                if (game.HelpStep == game.p_help)
                {
                    Destroy(aButton);
                }
            }
            else if (game.HelpStep == 0 || game.HelpStep == 1)
            {
                // do nothing
            }
            else
            {
                OnAttackButtonClick(TAG.G1);
            }
        }
        else
        {
            OnAttackButtonClick(TAG.G1);
        }
    }

    /// <summary>
    /// Unlike G1, the G2, G3 and U handlers go straight to OnAttackButtonClick with no help-step
    /// checks.
    /// </summary>
    public void OnG2ButtonTouchDown()
    {
        OnAttackButtonClick(TAG.G2);
    }

    public void OnG3ButtonTouchDown()
    {
        OnAttackButtonClick(TAG.G3);
    }

    public void OnUltimateStrokeButtonTouchDown()
    {
        OnAttackButtonClick(TAG.U);
    }
    #endregion
}
