/*
 * Draws the loaded scene's name and a button that loads "GameScene".
 */
using UnityEngine;

public class Main0 : MonoBehaviour 
{
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}

	void OnGUI()
	{
		GUILayout.Label("scene name=" + Application.loadedLevelName);
        if(GUILayout.Button(" touch to play game"))
        {
            Application.LoadLevel("GameScene");
        }
	}
}
