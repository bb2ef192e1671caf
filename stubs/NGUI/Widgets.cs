// NGUI replacement: the widgets of the NGUI interface library that the game's scripts use (labels,
// sprites, textures, buttons, toggles, grids, panels), written here from their callers. NGUI is not
// on this machine; nothing is drawn, the widgets keep the values that a screen would show.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A method to call on a behaviour, with an optional argument, as NGUI wires its events.
/// </summary>
public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;
    public object parameter;

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    public EventDelegate(MonoBehaviour target, string methodName, object parameter) : this(target, methodName)
    {
        this.parameter = parameter;
    }

    public void Execute()
    {
        if (!target)
        {
            return;
        }
        MethodInfo m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        try
        {
            m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { parameter });
        }
        catch (TargetInvocationException e)
        {
            Debug.LogError(e.InnerException);
        }
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray())
        {
            d.Execute();
        }
    }
}

public class UIWidget : MonoBehaviour
{
    public float alpha = 1f;
    public int width = 100;
    public int height = 100;
}

public class UILabel : UIWidget
{
    public string text = "";
    public int fontSize = 16;
}

public class UISprite : UIWidget
{
    public string spriteName = "";
    public float fillAmount = 1f;

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

/// <summary>
/// A touch runs onClick, and the host gives none to a disabled button; the normal sprite shows on
/// the sprite of its object.
/// </summary>
public class UIButton : MonoBehaviour
{
    private string mNormalSprite = "";

    public List<EventDelegate> onClick = new List<EventDelegate>();

    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null)
            {
                sprite.spriteName = value;
            }
        }
    }
}

/// <summary>
/// A checkbox; toggles of one group (other than 0) under one parent are exclusive. Every change
/// of value runs onChange, for the toggle that is unchecked too.
/// </summary>
public class UIToggle : MonoBehaviour
{
    private bool mValue;

    public int group;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public bool value
    {
        get { return mValue; }
        set
        {
            if (mValue == value)
            {
                return;
            }
            mValue = value;
            if (value && group != 0 && transform.parent != null)
            {
                for (int i = 0; i < transform.parent.childCount; i++)
                {
                    UIToggle other = transform.parent.GetChild(i).GetComponent<UIToggle>();
                    if (other != null && other != this && other.group == group)
                    {
                        other.value = false;
                    }
                }
            }
            EventDelegate.Execute(onChange);
        }
    }

    /// <summary>
    /// NGUI's touch on the toggle: a grouped toggle is checked, a lone one flips.
    /// </summary>
    public bool OnClick()
    {
        if (!enabled || !gameObject.active)
        {
            return false;
        }
        value = group != 0 ? true : !value;
        return true;
    }
}

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
}

public class UIPanel : MonoBehaviour
{
    private Vector2 viewSize = new Vector2(800, 480);

    public void SetRect(float x, float y, float width, float height)
    {
        viewSize = new Vector2(width, height);
    }

    public Vector2 GetViewSize()
    {
        return viewSize;
    }
}

public class UIRoot : MonoBehaviour
{
}

public class UISpriteAnimation : MonoBehaviour
{
}
