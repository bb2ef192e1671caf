using UnityEngine;

/// <summary>
/// The shop scene: opens on the tab that <see cref="type"/> names and goes back to the scene that
/// sent the player here on the back key. Its purchases go through the platform's billing, which is
/// not part of this project and is not rebuilt, so there are no purchase methods here.
/// </summary>
public class Shop : MonoBehaviour
{
    public enum ShopType
    {
        cash,
        diamond
    }

    // The tab the shop opens on; set by the scene that sends the player here.
    public static ShopType type;

    public UIToggle cashToggle;
    public UIToggle diamondToggle;

    void Start()
    {
        if (type == ShopType.cash)
        {
            cashToggle.value = true;
        }
        else
        {
            diamondToggle.value = true;
        }
    }

    void Update()
    {
        // On Android the back key arrives as Escape and returns to the scene stored by GoToShop.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                Application.LoadLevel(DataManager.GetInstance().LastScene);
            }
        }
    }
}
