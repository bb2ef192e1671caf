using UnityEngine;

/// <summary>
/// Shows the energy cost, refreshed every frame.
/// </summary>
public class EnergyCostNumber : MonoBehaviour
{
    public UILabel gold;

    
    // Use this for initialization
    void Start()
    {
        gold = transform.GetComponent<UILabel>();
    }
    
    // Update is called once per frame
    void Update()
    {
        gold.text = string.Empty + DataManager.GetInstance().GetEnergyCostNumber();
    }
}
