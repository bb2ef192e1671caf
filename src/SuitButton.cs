/*
 * List button for taozhuang items. Selecting one records its index as the shown taozhuang and
 * unhighlights the previous button, and a touch makes Dress apply it. Each frame, the equipped
 * icon follows DataManager's equipped dress index.
 */
using UnityEngine;

public class SuitButton : DressBaseButton
{
	public static SuitButton lastSuitButton;

	public UILabel moneyLabel;
	public UILabel desLabel;
	public UILabel nameLabel;
	public GameObject moneyIcon;


	protected override void SetSelect ()
	{
		base.SetSelect ();
		if (lastSuitButton != null && lastSuitButton != this) {
			lastSuitButton.SetUnselect ();
		}
		lastSuitButton = this;
		DataManager.GetInstance ().SetCurrentShowTaozhuangIndex (index);
	}

	protected override void SetInfo ()
	{
		// Index 3 shows sprite "s3" and dress_names[2]. An unlocked item loses its price and
		// description objects; a locked one shows its price and, as the required level, one more
		// than GetDressLevel.
		int status = DataManager.GetInstance ().GetDressStatus (index);
		//normal
		equipIcon.spriteName = "s" + index;
		nameLabel.text = taltanor.TAG.dress_names [index - 1];
		if (status != taltanor.TAG.equipment_status_lock) {
			Destroy (moneyIcon);
			Destroy (desLabel.gameObject);
		} else {
			desLabel.text = "lv." + (DataManager.GetInstance ().GetDressLevel (index) + 1) + " required";
			desLabel.fontSize = 22;
			moneyLabel.text = "" + DataManager.GetInstance ().GetDressPrice (index);
		}
	}

	protected override void Init ()
	{
		if (DataManager.GetInstance ().GetCurrentShowTaozhuangIndex () == index) {
			SetSelect ();
		} else {
			SetUnselect ();
		}
	}

	public override void OnTouch ()
	{
		base.OnTouch ();
		dress.SetTaozhuang (index);
	}
	
	public void Update ()
	{
		if (DataManager.GetInstance ().GetEquippedDressIndex () == index) {
			// Assigns only when the name differs, so the sprite is not reset every frame.
			if (equippedIcon.spriteName.CompareTo (equippedIconName) != 0) {
				equippedIcon.spriteName = equippedIconName;
			}
		} else {
			if (equippedIcon.spriteName.CompareTo (stringNull) != 0) {
				equippedIcon.spriteName = stringNull;
			}
		}
	}
}
