/*
 * Each frame, shows "dot" when index equals the current game scene, otherwise "gray_dot".
 */
using UnityEngine;

public class Dot : MonoBehaviour 
{
	UISprite sprite;
	public int index;
	
	void Start () 
	{
		sprite = transform.GetComponent<UISprite>();
	}
	
	void Update () 
	{
		if(index == DataManager.GetInstance().GetCurrentGameScene())
		{
			sprite.spriteName = "dot";
		}
		else
		{
			sprite.spriteName = "gray_dot";
		}
	}
}
