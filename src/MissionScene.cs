/*
 * On Android only, releasing the Escape key loads "Scene1".
 */
using UnityEngine;

public class MissionScene : MonoBehaviour 
{
    void Start()
    {
        
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                Application.LoadLevel("Scene1");
            }
        }
    }
}
