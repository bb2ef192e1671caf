/*
 * Yes loads ShopScene after storing the current level name in DataManager.LastScene; No hides the
 * dialog and, if currentController is set, tells it to run DismissGoToShop.
 */
using UnityEngine;

public class GoToShop : MonoBehaviour
{
	public GameObject currentController;
		
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void OnYesTouch()
	{
		DataManager.GetInstance().LastScene = Application.loadedLevelName;
		Application.LoadLevel("ShopScene");
	}
	
	public void OnNoTouch()
	{
		this.transform.gameObject.SetActiveRecursively(false);
		gameObject.active = false;
		
		if (currentController)
			currentController.SendMessage("DismissGoToShop");
	}
}
