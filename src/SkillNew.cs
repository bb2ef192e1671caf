/*
 * Shows a new marker on one skill tab until that tab is opened. Start consumes the DataManager
 * flag for the marker's tab, or destroys the marker when the flag is not set. Update removes the
 * marker as soon as SkillTypeButton.type matches its tab.
 */
using UnityEngine;
using taltanor;

public class SkillNew : MonoBehaviour
{
    /// <summary>
    /// Any value outside TAG.G1 to TAG.U matches neither switch, so such a marker is never removed.
    /// </summary>
    public int index;//1234 g1 g2 g3 u

    void Start()
    {
        switch (index)
        {
            case TAG.G1:
                // Clearing the flag here means the marker shows only once. A later Start finds the
                // flag false and destroys the marker, unless the flag is set again.
                if (DataManager.GetInstance().HaveG1New)
                {
                    DataManager.GetInstance().HaveG1New = false;
                }
                else
                {
                    Destroy(transform.gameObject);
                }
                break;
            case TAG.G2:
                if (DataManager.GetInstance().HaveG2New)
                {
                    DataManager.GetInstance().HaveG2New = false;
                }
                else
                {
                    Destroy(transform.gameObject);
                }
                break;
            case TAG.G3:
                if (DataManager.GetInstance().HaveG3New)
                {
                    DataManager.GetInstance().HaveG3New = false;
                }
                else
                {
                    Destroy(transform.gameObject);
                }
                break;
            case TAG.U:
                if (DataManager.GetInstance().HaveUNew)
                {
                    DataManager.GetInstance().HaveUNew = false;
                }
                else
                {
                    Destroy(transform.gameObject);
                }
                break;
        }
    }

    void Update()
    {
        // When type is already G1, as SkillTypeButton.Awake sets it, a G1 marker is removed on its
        // first frame.
        if (SkillTypeButton.type == index)
        {
            OnNewTouch();
        }
    }

    public void OnNewTouch()
    {
        switch (index)
        {
            case TAG.G1:
                DataManager.GetInstance().HaveG1New = false; Destroy(transform.gameObject);
                break;
            case TAG.G2:
                DataManager.GetInstance().HaveG2New = false; Destroy(transform.gameObject);
                break;
            case TAG.G3:
                DataManager.GetInstance().HaveG3New = false; Destroy(transform.gameObject);
                break;
            case TAG.U:
                DataManager.GetInstance().HaveUNew = false; Destroy(transform.gameObject);
                break;
        }
    }
}
