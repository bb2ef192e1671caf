/*
 * Fills one mission row. The object's name, a number starting at 1, gives the index, e.g. "3"
 * gives 2. Progress fills the bar: a progress of 1 enables the claim button, 2 shows it as
 * claimed, and any other value disables it. GetMisstion stores 2 and switches the row to claimed.
 */
using UnityEngine;

public class MissionItem : MonoBehaviour 
{
	public int index;
	public UILabel NameLabel;
	public UILabel DescriptionLabel;
	
	public UISprite process;
	
	public UIButton getButton;
	public UISprite getSprite;
	
	float missionProcess;
	
	public UILabel Cash;
	
	void Awake()
	{
		index = int.Parse(transform.name)-1;
		NameLabel.text = MissionSystem.GetInstance().GetMisstionName(index);
		DescriptionLabel.text = MissionSystem.GetInstance().GetMisstionDescription(index);
		
		Cash.text = "" + MissionSystem.GetInstance().GetReward(index);
		
		missionProcess = GetProcess();
		SetProcess(missionProcess);
		
		if(missionProcess == 1)
		{
			getButton.enabled = true;
			// The object is renamed to "a" (claimable), "b" (other) or "c" (claimed) only after
			// the index has been parsed from its name.
			transform.name = "a";
		}
		else if(missionProcess == 2)
		{
			SetGetStatus();
			transform.name = "c";
		}
		else
		{
			transform.name = "b";
			getButton.enabled = false;
			getSprite.spriteName = "CLAIM 1";
		}
	}
	
	void Start () 
	{
	
	}
	
	float GetProcess()
	{
		return MissionSystem.GetInstance().GetMisstionProcess(index);
	}
	
	void SetProcess(float per)
	{
		process.fillAmount = per;
	}
	
	void SetGetStatus()
	{
		getButton.enabled = false;
		getSprite.spriteName = "get";
	}
	
	public void GetMisstion()
	{
		// Progress 2 marks the mission as claimed, which Awake then shows as the "get" sprite with
		// the button disabled.
		MissionSystem.GetInstance().SetMisstionProcess(index, 2);
		SetGetStatus();
		DataManager.GetInstance().PlaySound("goumaichenggong");
	}
	
	void Update () 
	{
	
	}
}
