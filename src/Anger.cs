/*
 * Holds an anger gauge as the fill amount of the UISprite on this object; Start clears it to 0,
 * and UpdateValue sets it directly.
 */
using UnityEngine;

public class Anger:MonoBehaviour
{
    UISprite angerSprite;

    void Start()
    {
        angerSprite = transform.gameObject.GetComponent<UISprite>();
        Reset();
    }

    void Update()
    {

    }

    public void Reset()
    {
        UpdateValue(0);
    }

    public void UpdateValue(float value)
    {
        if(angerSprite)
        {
            angerSprite.fillAmount = value;
        }
    }
}
