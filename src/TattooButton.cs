/*
 * List button for tattoos, working like the other item buttons. One is highlighted at a time
 * through the static, and the selection is stored as DataManager's shown tattoo. A touch is
 * forwarded to Dress.SetTattoo, and the equipped icon is refreshed each frame.
 */
using UnityEngine;

public class TattooButton : DressBaseButton
{
	public static TattooButton lastTattooButton;
	public GameObject moneyIcon;
	public UILabel moneyLabel;

	protected override void SetSelect ()
	{
		base.SetSelect ();
		if (lastTattooButton != null && lastTattooButton != this) {
			lastTattooButton.SetUnselect ();
		}
		lastTattooButton = this;
		DataManager.GetInstance ().SetCurrentShowTattooIndex (index);
	}
	
	protected override void Init ()
	{
		if (DataManager.GetInstance ().GetCurrentShowTattooIndex () == index) {
			SetSelect ();
		} else {
			SetUnselect ();
		}
	}

	public override void OnTouch ()
	{
		base.OnTouch ();
		dress.SetTattoo (index);
	}

	protected override void SetInfo ()
	{
		// Appends the tier line to the existing label text, then removes the price icon unless the
		// tattoo is still locked.
		suitInfo.text += "\nBeat Cage Tier " + index;
		suitInfo.fontSize = 20;
		int status = DataManager.GetInstance ().GetTattooStatus (index);
		if (status != taltanor.TAG.equipment_status_lock) {
			Destroy (moneyIcon);
		} else {
			moneyLabel.text = "" + DataManager.GetInstance ().GetTattooPrice (index);
		}
	}

	public void Update ()
	{
		if (DataManager.GetInstance ().GetEquippedTattooIndex () == index) {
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
