/*
 * Floating text shown when an attack misses. Init caches the label and tweens, disables the tweens
 * and parks the object at z -10000. Play sets the text and restarts the alpha and position tweens
 * from the beginning. OnFinish parks and disables it again. Init must run before Play, because
 * Play uses the cached components.
 */
using UnityEngine;
using taltanor;
using System;

public class Miss : MonoBehaviour
{
    private const string miss = "miss";
    private const string rageMiss = "not enough rage";
    private UILabel label;
    private TweenAlpha tweenAlpha;
    private TweenPosition tweenPosition;
    private Vector3 originPosition;

    /// <summary>
    /// Indexes 0 and 2 both show the "miss" text. GetReason returns an empty string for any index
    /// outside 0 to 2.
    /// </summary>
    private string[] reason = {miss, rageMiss, miss};

    public void Init()
    {
        // The null check makes the setup run only on the first Init call.
        if (label == null)
        {
            originPosition.y = 3f;
            originPosition.x = 0;
            originPosition.z = -10000f;
            label = this.transform.gameObject.GetComponent<UILabel>();
            tweenAlpha = this.transform.gameObject.GetComponent<TweenAlpha>();
            tweenPosition = this.transform.gameObject.GetComponent<TweenPosition>();
            SetAble(false);
            ResetPosition();
        }
    }

    public void Play(int index)
    {
        label.text = GetReason(index);
        SetAble(true);
        tweenAlpha.ResetToBeginning();
        tweenAlpha.Play(true);
        
        tweenPosition.ResetToBeginning();
        tweenPosition.Play(true);
    }
    
    private String GetReason(int index)
    {
        if (index >= 0 && index < reason.Length)
        {
            return reason[index];
        } else
        {
            return String.Empty;
        }
    }

    void Update()
    {
         
        if (Input.GetKeyDown(KeyCode.L))
        {
            Play(TAG.miss_anger);
        }
    }

    private void ResetPosition()
    {
        transform.position = originPosition;
    }

    public void OnFinish()
    {
        ResetPosition();
        SetAble(false);
    }

    private void SetAble(bool flag)
    {
        tweenAlpha.enabled = flag;
        tweenPosition.enabled = flag;
    }
 




}
