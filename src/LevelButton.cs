/*
 * League level selector buttons. At start each button is grayed and disabled when its level is
 * above the current scene's league progress. Otherwise it is lit when it equals the stored current
 * league level, plain when it does not, and touchable either way. The static lastButton holds the
 * lit button, because SetSelectedButton assigns it. A touch on another button unlights the
 * previous one, lights itself and stores its level.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour
{
    public int level;

    private UISprite bg;
    private UIButton button;
    private const string normal_button_name = "button1";
    private const string light_button_name = "button2";
    private const string gray_button_name = "button3";
    private static LevelButton lastButton;

    void Awake()
    {
        bg = transform.GetComponent<UISprite>();
        button = transform.GetComponent<UIButton>();
    }

    void Start()
    {
        ResetStatus();
    }
    public void ResetStatus()
    {
        if (IsOpen())
        {
            if (IsSelected())
            {
                SetSelectedButton();
            }else
            {
                SetUnSelectButton();
            }
            EnableTouchable();
        }else
        {
            GrayButton();
            DisableTouchable();
        }
    }

    void Update()
    {
     
    }

    public void MyOnTouch()
    {
        // Touching the lit button does nothing. lastButton is dereferenced here, so a lit button
        // must exist before any touch.
        if (lastButton != this)
        {
            lastButton.SetUnSelectButton();
            SetSelectedButton();
            DataManager.GetInstance().SetCurrentLeagueLevel(level);
            lastButton = this;
        }
    }

    private void SetSelectedButton()
    {
 
        bg.spriteName = light_button_name;
        button.normalSprite = light_button_name;
        // Setting lastButton here is what records the selection made during ResetStatus.
        lastButton = this;
    }

    public void SetUnSelectButton()
    {
        bg.spriteName = normal_button_name;
        button.normalSprite = normal_button_name;
    }

    private void GrayButton()
    {
        bg.spriteName = gray_button_name;
        button.normalSprite = gray_button_name;
    }

    private void EnableTouchable()
    {
        button.enabled = true;
    }

    private void DisableTouchable()
    {
        button.enabled = false;
    }

    private bool IsOpen()
    {
        int process = DataManager.GetInstance().GetCurrentLeagueProcess(DataManager.GetInstance().GetCurrentGameScene());
        // Progress is inclusive. With a process of 3, levels 1 to 3 are open and level 4 is
        // grayed.
        if (level <= process)
        {
            return true;
        } else
        {
            return false;
        }
    }
    
    private bool IsSelected()
    {
        int currentLevel = DataManager.GetInstance().GetCurrentLeagueLevel();
        if (currentLevel == level)
        {
            return true;
        } else
        {
            return false;
        }
    }


}
