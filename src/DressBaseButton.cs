/*
 * Base class for the item list buttons. Start derives the index, finds the Dress on "UI Root",
 * then runs the subclass Init for the highlight state and SetInfo for the labels. A touch
 * highlights the button.
 */
using UnityEngine;

public abstract class DressBaseButton : MonoBehaviour
{
	public const string stringNull = "";
	public const string equippedIconName = "equipped_icon";
	public int index;
	public UISprite equipIcon;
	public UISprite equippedIcon;
	protected Dress dress;
	public UILabel suitInfo;
	public	UISprite selectBg;
	private UIButton button;

	protected abstract void SetInfo ();

	protected abstract void Init ();

	public virtual void OnTouch ()
	{
		SetSelect ();
	}

	protected virtual void SetSelect ()
	{
		selectBg.spriteName = "white";
	}

	protected virtual void SetUnselect ()
	{
		selectBg.spriteName = stringNull;
	}
	
	void Awake ()
	{
	}

	void Start ()
	{
		if (index < 10) {
			// An index below 10 comes from the last character of the object name, so "Belt3" gives
			// 3; a non-digit there throws.
			index = int.Parse (name [name.Length - 1].ToString ());
		}
		button = GetComponent<UIButton> ();
		GameObject uiRoot = GameObject.Find ("UI Root");
		dress = uiRoot.GetComponent<Dress> ();
		Init ();
		SetInfo ();
	}
}
