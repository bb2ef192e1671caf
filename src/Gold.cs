/*
 *  游戏分数的显示
 * */

using UnityEngine;

/// <summary>
/// Shows the player's gold or diamond count, chosen by the GameObject's name; any other name leaves
/// the label unchanged.
/// </summary>
public class Gold : MonoBehaviour
{
    private UILabel goldNumber;
    
// Use this for initialization
    void Start()
    {
        goldNumber = transform.GetComponent<UILabel>();
    }
    
// Update is called once per frame
    void Update()
    {
        // Re-reads the total every frame, so the label follows changes made anywhere without
        // events.
        if (this.name == "gold")
        {
            goldNumber.text = string.Empty + DataManager.GetInstance().gold;
        } else if (this.name == "diamond")
        {
            goldNumber.text = string.Empty + DataManager.GetInstance().diamond;
        }
    
    }
}
