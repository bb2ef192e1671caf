/*
 * Drives a health bar: the second UISprite found under the parent drains toward a target set by
 * UpdateBlood, and Reset snaps it back to full.
 */
using UnityEngine;

public class Blood:MonoBehaviour
{
    private const int currentBloodIndex = 1;

    public UISprite[] bloodSprite;

    float targetValue = 1;

    void Awake()
    {
        Init();
    }

    private void Init()
    {
        // Fills the array when it is null or empty, as the inspector leaves it.
        if (bloodSprite == null || bloodSprite.Length == 0)
        {
            bloodSprite = transform.parent.GetComponentsInChildren<UISprite>();
        }
    }

    public void Reset()
    {
        Init();
        targetValue = 1;
        bloodSprite[currentBloodIndex].fillAmount = targetValue;
    }

    void Update()
    {
        // The fill only moves downward, at 0.3 per second, and is clamped at the target; for
        // example, going from 1 to 0.4 takes about 2 seconds. A higher target is reached only
        // through Reset.
        if (bloodSprite[currentBloodIndex].fillAmount > targetValue)
        {
            bloodSprite[currentBloodIndex].fillAmount -= 0.3f * Time.deltaTime;
            if (bloodSprite[currentBloodIndex].fillAmount < targetValue)
            {
                bloodSprite[currentBloodIndex].fillAmount = targetValue;
            }
        }
    }

    public void UpdateBlood(float value)
    {
        targetValue = value;
    }
}
