/*
 * Stretches a UI element horizontally so that a layout made for an 800 by 480 screen fills wider
 * or narrower screens. Awake works out which kind of element it is from the components attached.
 * It derives one width factor from the screen's aspect ratio and applies it to the element's
 * width-like values. It then scales the local x position by the same factor.
 */
using UnityEngine;

public enum AdjustType
{
    adjustGird,
    adjustSprite,
    adjustPanel ,
    adjustTweenPosition,
    adjustScale,
}

public class AdjustPositionX : MonoBehaviour
{
 
    private UIRoot mRoot;
    private UISprite uiSprite;
    private UIPanel uiPanel;
    private UIGrid uiGrid;
 
    public AdjustType ad;

    private float sx;
 
    void Awake()
    {
        uiSprite = this.GetComponent<UISprite>();
        uiPanel = this.GetComponent<UIPanel>();
        uiGrid = this.GetComponent<UIGrid>();

        // An attached grid, panel or sprite overrides the inspector choice, checked in that order.
        // The tween and scale cases run only when none of the three is present.
        if (uiGrid != null)
        {
            ad = AdjustType.adjustGird;
        }
        else if (uiPanel != null)
        {
            ad = AdjustType.adjustPanel;
        }
        else if (uiSprite != null)
        {
            ad = AdjustType.adjustSprite;
        }
 
        // Ratio of the screen's aspect to 800:480. A 1280 by 720 screen gives 1280*480/800/720 ≈
        // 1.067, and an 800 by 480 screen gives exactly 1.
        sx = Screen.width *480.0f/ 800.0f / Screen.height;
        
        if (ad == AdjustType.adjustScale)
        {
            this.transform.localScale = new Vector3(sx, 1, 1);
        }
        else if (ad == AdjustType.adjustSprite)
        {
            if (uiSprite != null)
            {
 
                // The width is truncated to int, so 100 * 1.067 becomes 106.
                uiSprite.SetDimensions((int)(uiSprite.width * sx), uiSprite.height);
            }
        }
        else if (ad == AdjustType.adjustPanel)
        {
            uiPanel.SetRect(0, 0, uiPanel.GetViewSize().x * sx, uiPanel.GetViewSize().y);
        }
        else if (ad == AdjustType.adjustGird)
        {
            uiGrid.cellHeight = uiGrid.cellHeight * sx;
            uiGrid.cellWidth = uiGrid.cellWidth * sx;
        }
        else if (ad == AdjustType.adjustTweenPosition)
        {
            Vector3 tempfrom = this.GetComponent<TweenPosition>().from;
            this.GetComponent<TweenPosition>().from = new Vector3(tempfrom.x * sx, tempfrom.y, tempfrom.z);

            Vector3 tempto = this.GetComponent<TweenPosition>().to;
            this.GetComponent<TweenPosition>().to = new Vector3(tempto.x * sx, tempto.y, tempto.z);
        }

        // Runs for every type, so the horizontal offset scales along with the width.
        this.transform.localPosition = new Vector3(transform.localPosition.x * sx, transform.localPosition.y, transform.localPosition.z);

    }

}
