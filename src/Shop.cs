using UnityEngine;

/// <summary>
/// The shop scene. Its purchases go through the platform's billing, which is not part of this
/// project and is not rebuilt, so there are no purchase methods here.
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
}
