/*
 * Reacts to physics contacts on a character body. Hitting a collider tagged Wall cross-fades that
 * collider's own Animation, if it has one, to a named clip. Entering a trigger tagged plat while
 * the linked MCharacter is in BeAttacked shakes its camera through SendMessage and plays a sound.
 */
using UnityEngine;
using taltanor;

public class BodyTrigger : MonoBehaviour
{
    public MCharacter Controller;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.CompareTag("Wall"))
        {
            if (collision.collider.animation)
            {
                collision.collider.animation.CrossFade("taltanor_rope");
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("plat"))
        {
            if (Controller.fsm.CurrentStateID == StateID.BeAttacked)
            {
                Controller.mainCamera.SendMessage("Shake");
                DataManager.GetInstance().PlaySound("shentiluodi2");
            }
        }
    }
}
