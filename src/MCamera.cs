/*
 * Drives the fight camera and its light in LateUpdate, but only while the game is running or won.
 * Each frame picks one mode in priority order: orbit the enemy with a red light while
 * GameDualYellow is active, orbit the player during either fighter's U attack, use a close view
 * when a character needs a view change, orbit the player after a win, or use the default chase
 * position. It then looks at a point above the player and applies any pending shake. Start finds
 * the "Hero" and "Enermy" objects by name.
 */
using UnityEngine; 
using taltanor;

using System;

public class MCamera : MonoBehaviour { 

    public Transform playerTransform;
    public Transform enermyTransform;
    public Transform playerHead;
    private Vector3 originalPosition;
    private Vector3 diffPosition;
    public Game game;
    public GameObject GameDualYellow;
    private GameObject player1;
    private GameObject player2;
    private MCharacter pController1;
    private MCharacter pController2;
    public Light mLight;

    private Vector3 originPosition;
    private Quaternion originRotation;
    public float shake_decay;
    public float shake_intensity;

    /// <summary>
    /// Counts the game as over when either fighter's state machine is in Win, or when the game
    /// status is win.
    /// </summary>
    private bool IsGameOver()
    {
        if (pController1.fsm.CurrentStateID == StateID.Win)
        {
            return true;
        }
        else if (pController2.fsm.CurrentStateID == StateID.Win)
        {
            return true;
        }
        else if (game.gameStatus == Game.GameStatus.win)
        {
            return true;
        } else
        {
            return false;
        }
    
    }

    // Use this for initialization 
    void Start() {
        player1 = GameObject.Find("Hero");
        player2 = GameObject.Find("Enermy");
        pController1 = player1.GetComponent<MCharacter>();
        pController2 = player2.GetComponent<MCharacter>();
    } 
     
    /// <summary>
    /// Moves the camera randomly within a sphere of radius shake_intensity around the saved origin,
    /// and jitters each rotation component by up to a tenth of it. The intensity then drops
    /// linearly. With Shake's 0.16 and 0.003 this runs 54 frames, because 0.16 - 0.003n stays
    /// positive up to n = 53.
    /// </summary>
    private void ShakeCamera ()
    {
        if (shake_intensity > 0f)
        {
            transform.position = originPosition + UnityEngine.Random.insideUnitSphere * shake_intensity;
            transform.rotation = new Quaternion(
                originRotation.x + UnityEngine.Random.Range(-shake_intensity,shake_intensity) * 0.1f,
                originRotation.y + UnityEngine.Random.Range(-shake_intensity,shake_intensity) * 0.1f,
                originRotation.z + UnityEngine.Random.Range(-shake_intensity,shake_intensity) * 0.1f,
                originRotation.w + UnityEngine.Random.Range(-shake_intensity,shake_intensity) * 0.1f);

            shake_intensity -= shake_decay;
        }
    }

    void LateUpdate() { 
        // Outside the running and won states the camera stays put and no shake is applied.
        if(game.IsGameRunning() ||game.gameStatus == Game.GameStatus.win)
        {
        }
        else
        {
            
            return;
        }
        // initp is the look-at target. The enemy orbit and the U attack orbit leave it at the
        // player's position, and the other modes raise it.
        Vector3 initp = playerTransform.position;
         if(GameDualYellow.active)
         {
            // This orbit turns at 80 degrees per second in the opposite direction to the player
            // orbits. The light stays red until the game-over or default mode resets it to white.
            transform.RotateAround(enermyTransform.transform.position, Vector3.up, -Time.deltaTime * 80);
             mLight.color = Color.red;
         }else if(IsUSkillPlay())
         {
             transform.RotateAround(playerTransform.transform.position, Vector3.up, Time.deltaTime * 40);
         }
        else if (pController1.NeedChangeView || pController2.NeedChangeView)
        {
            // Close view: 3 units up and 5 back, aiming 1.3 above the player. The default view
            // sits 3.6 up and 5.6 back and aims 1 above.
            Vector3 pos = playerTransform.position;
            pos.y += 3f;
            pos.z -= 5f;
            initp.y += 1.3f;
            transform.position = pos;
        }else if(IsGameOver())
        {
            mLight.color = Color.white;
            initp.y += 1.3f;
            transform.RotateAround(playerTransform.transform.position, Vector3.up, Time.deltaTime * 30);
        }else 
        {
            mLight.color = Color.white;
            Vector3 pos = playerTransform.position;
            pos.y += 3.6f;
            pos.z -= 5.6f;
            initp.y += 1;
            transform.position = pos;

        }
         transform.LookAt(initp);
        ShakeCamera();
    }

    public bool IsUSkillPlay()
    {
        if (pController1.fsm.CurrentStateID == StateID.Attack && pController1.CurrentAttackType == TAG.U)
            return true;
        else if (pController2.fsm.CurrentStateID == StateID.Attack && pController2.CurrentAttackType == TAG.U)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Calls are ignored while a shake is still running, so repeated hits neither restart nor stack
    /// it. The current pose is saved as the rest point.
    /// </summary>
    public void Shake()
    {
        if (shake_intensity <= 0)
        {
            originPosition = transform.position;
            originRotation = transform.rotation;
            shake_intensity = 0.16f;
            shake_decay = 0.003f;
        }
    }

} 
