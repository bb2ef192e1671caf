/*
 * Marks one daily bonus slot as collected, current or locked from the stored bonus count, and lets
 * the player collect the current slot.
 */
using UnityEngine;

public class BonusItem : MonoBehaviour
{
    public int index;
    public UISprite show;
    private UIButton button;

    void Awake()
    {
        button = transform.GetComponent<UIButton>();
    }

    void Start()
    {   
        int date = DoodlePreferences.GetBonusCount();
        // A stored count of -1 leaves no slot current. Slots up to the count already got show
        // "get", later ones show "gray", and none can be pressed.
        if (date == -1)
        {
            if (index <= DoodlePreferences.GetBonusCountAlreadyGot())
            {
                show.spriteName = "get";
                button.enabled = false;
            } else
            {
                show.spriteName = "gray";
                button.enabled = false;
            }
        } else
        {
            // Otherwise the count picks the current slot. For example, with 3, slots 0 to 2 show
            // "get", slot 3 is the only pressable one, and later slots are gray.
            if (index < date)
            {
                show.spriteName = "get";
                button.enabled = false;
            } else if (index == date)
            {
                button.enabled = true;
                show.spriteName = "white";
            } else
            {
                show.spriteName = "gray";
                button.enabled = false;
            }
        }
    
    }
    
    public void OnGetBouns()
    {
        // The sprite check stops repeated presses from recording the bonus twice, because the
        // button itself stays enabled.
        if (show.spriteName != "get")
        {
            show.spriteName = "get";
            DoodlePreferences.SetBonusCountGet();
            DataManager.GetInstance().DailyBonusGet(DoodlePreferences.GetBonusCountAlreadyGot());
        }
    }

    void Update()
    {
        
    }
}
