/*
 * An in-game shop slot for the prop at index, priced by DataManager. When gold suffices, a touch
 * calls GetProp, deducts the price, marks the slot "get" and disables it. Otherwise it opens
 * goToShop. A video button can instead start a platform video and hide both buttons. The video
 * button is destroyed at start when the platform should not offer videos.
 */
using UnityEngine;
using System;

public class ShopInGameButton : MonoBehaviour
{
    private const string get_ = "get";
    private const string buy_ = "cash";
    public GameObject goToShop;
    public int index;
    public UISprite buyIcon;
    public UIButton button;
    public UILabel price;
    public UIButton videoButton;
    private int priceValue;

    void Start()
    {
        priceValue = DataManager.GetInstance().GetPropPrice(index);
        price.text = string.Empty + priceValue;

        if (! Platform.IsShouldHaveVedio)
        {
            if (videoButton)
            {
                // videoButton is cleared after destroying it, so the check in OnVedioButtonTouch
                // fails from then on.
                DestroyImmediate(videoButton.gameObject);
                videoButton = null;
            }
        }
    }

    void Update()
    {
        
    }

    public void OnBuyTouch()
    {
        if (DataManager.GetInstance().IsGoldEnough(priceValue))
        {
            // GetProp and the gold reduction both happen only after IsGoldEnough passes.
            DataManager.GetInstance().GetProp(index);
            buyIcon.spriteName = get_;
            button.normalSprite = get_;
            button.enabled = false;
            price.text = String.Empty;
            DataManager.GetInstance().ReduceGold(priceValue);
            DataManager.GetInstance().PlaySound("goumaichenggong");
        }else 
        {
            goToShop.SetActiveRecursively(true);
            goToShop.active = true;
        }
    }

    public void OnVedioButtonTouch ()
    {
        if (Platform.IsVedioReady && videoButton)
        {
            Platform.SetVedioForGame();
            button.enabled = false;
            button.gameObject.SetActiveRecursively(false);
            videoButton.gameObject.SetActiveRecursively(false);
        }
    }
    
    /// <summary>
    /// Re-enabling restores the buy state and its price, even after an earlier purchase.
    /// </summary>
    public void OnEnable()
    {
        // On the first enable this runs before Start, while priceValue is still 0. Start then
        // writes the real price.
        price.text = string.Empty + priceValue;
        buyIcon.spriteName = buy_;
        button.normalSprite = buy_;
        button.enabled = true;
    }
}
