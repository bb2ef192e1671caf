/*
 * A DressBaseButton for belts. Selecting one unhighlights the previous belt button through the
 * shared static, and records its index as DataManager's shown belt. A touch makes Dress show that
 * belt. Each frame, the equipped icon appears only while this index is the equipped belt.
 */
using UnityEngine;

public class BeltButton : DressBaseButton
{

	/// <summary>
	/// Shared by all belt buttons, so only one stays highlighted.
	/// </summary>
	public static BeltButton lastBeltButton;

	protected override void SetSelect ()
	{
		base.SetSelect ();
		if (lastBeltButton != null && lastBeltButton != this) {
			lastBeltButton.SetUnselect ();
		}
		lastBeltButton = this;
		DataManager.GetInstance ().CurrentShowBeltIndex = index;
	}

	protected override void Init ()
	{
		if (DataManager.GetInstance ().CurrentShowBeltIndex == index) {
			SetSelect ();
		} else {
			SetUnselect ();
		}
	}

	public override void OnTouch ()
	{
		base.OnTouch ();
		dress.SetBelt (index);
	}
	
	protected override void SetInfo ()
	{
		suitInfo = GetComponentInChildren<UILabel> ();
		suitInfo.text += "\nBeat League Tier " + index;
		suitInfo.fontSize = 20;
	}

	public void Update ()
	{
		if (DataManager.GetInstance ().CurrentEquippedBeltIndex == index) {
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
