/*
 * A draggable stick built on the NGUI drag-drop item. While dragged it is clamped to a box
 * reaching 0.2 units each way around its start position, and on release it snaps back. getHInfo
 * and getVInfo turn its offset into values from -1 to 1. Update blanks both sprites while the
 * game's dualBlue object is active.
 */
using UnityEngine;
using System;

public class RedButton : UIDragDropItem
{
    private Vector3 dismissPosition = new Vector3(100000, 100000, 10000);
    private const float buttonWidth = 0.2f;
    private const float buttonHeight = 0.2f;
    /// <summary>
    /// These defaults are overwritten in Start from the start position.
    /// </summary>
    private float left = -1.2f;
    private float right = -0.8f;
    private float top = -0.4f;
    private float bottom = -0.8f;
    public GameObject player;
    public MCharacter characterController;

    private Vector3 oldPosition;
    private Vector3 limitPosition;
    public bool isMove;
    private UISprite bg;
    public UISprite bigBg;

    protected override void Start()
    {
        base.Start();
        bg = GetComponent<UISprite>();
        oldPosition = mTrans.position;
        // The box is computed once from the position at Start, so moving the button afterwards
        // leaves the limits where they were.
        left = oldPosition.x - buttonWidth;
        right = oldPosition.x + buttonWidth;
        top = oldPosition.y + buttonHeight;
        bottom = oldPosition.y - buttonHeight;
        limitPosition = new Vector3(0, 0, 0);
    }

    void Update()
    {
        if (characterController.game.dualBlue.active)
        {
            bg.spriteName = String.Empty;
            bigBg.spriteName = String.Empty;
        } else
        {
            bg.spriteName = "button_red";
            bigBg.spriteName = "button_out";
        }
    }

    protected virtual void OnDragDropStart()
    {
        base.OnDragDropStart();
    }

    protected override void OnDragDropMove(Vector3 delta)
    {
        isMove = true;
        base.OnDragDropMove(delta);
 
        // Each axis is clamped separately after the base move. On a corner drag both clamps run,
        // and the y clamp keeps the x value already clamped.
        if (mTrans.position.x > right)
        {
            limitPosition.x = right;
            limitPosition.y = mTrans.position.y;
            mTrans.position = limitPosition;
        } else if (mTrans.position.x < left)
        {
            limitPosition.x = left;
            limitPosition.y = mTrans.position.y;
            mTrans.position = limitPosition;
        }

        if (mTrans.position.y > top)
        {
            limitPosition.x = mTrans.position.x;
            limitPosition.y = top;
            mTrans.position = limitPosition;
        } else if (mTrans.position.y < bottom)
        {
            limitPosition.x = mTrans.position.x;
            limitPosition.y = bottom;
            mTrans.position = limitPosition;
        }
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        base.OnDragDropRelease(surface);

        // Snapping back to oldPosition and clearing isMove makes both info getters return 0 again.
        mTrans.position = oldPosition;
        isMove = false;
    }


    public float getHInfo()
    {

        if (isMove)
        {
            // This reduces to (x - startX) * 5, giving -1 at the left edge and 1 at the right. For
            // example, 0.1 right of start gives 0.5.
            return (mTrans.position.x - buttonWidth - left) * 2 / (right - left);
        }
        return 0;
    }

    public float getVInfo()
    {
        if (isMove)
        {
            // Same scale vertically: 1 at the top limit and -1 at the bottom.
            return (mTrans.position.y - buttonHeight - bottom) * 2 / (top - bottom);
        }
        return 0;
    }

}
