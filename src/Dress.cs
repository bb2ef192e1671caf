/*
 * Runs the dressing screen. It swaps textures on the taozhuang and tato meshes, toggles belt
 * objects, fills three stat bars and shows one buy-state button for the chosen item. Awake loads
 * textures and material instances and restores the shown items from DataManager. The list buttons
 * then call SetTaozhuang, SetBelt or SetTattoo, each of which refreshes the stats through
 * SetProValue and the button through UpdateBuyButton, GetStatus and SetBuyButtonUi. current_type,
 * set by those calls and by OnTypeTouch, decides which category Buy, Equip and GetPrice act on.
 */
using UnityEngine;
using taltanor;

public class Dress : MonoBehaviour
{
	/// <summary>
	/// Status whose button in buyButtons is currently shown; -1 until the first one is shown.
	/// </summary>
	private int lastBuyButtonStatus = -1;
	private const int taozhuang_number = 12;
	private const int tato_number = 7;
	private int currentTaozhuangIndex = 5;
	public GameObject taozhuang;
	public GameObject tato;
	
	public GameObject askGoToShop;
	//0:buy 1:new 2:equip 3:equipped 4:news 5:unlock
	public GameObject[] buyButtons;
	public GameObject[] belts;
	public UIToggle[] typeToggles;
	public UISprite damage;
	public UISprite blood;
	public UISprite defence;
	public Transform player;
	public Transform root;
	public GameObject[] news;

	private Texture[] taozhuangTexture;
	private Texture[] tatoTexture;
	private Material taozhuangMaterial;
	private Material tatoMaterial;
	private int current_type;
	private float xSpeed = -0.1f;
	private int currentTatoIndex;
	private int current_price;
	
	public UILabel price;
	public UISprite priceIcon;
	public UILabel moreCashDes;
	//cash or diamond
	void Awake ()
	{
		Init ();
	}

	private void InitBelt (int index)
	{
		// Index 1 to 6 shows belts[index - 1] and hides the rest; any other index, such as 0,
		// hides all six. An object is only touched when its state must change.
		for (int i = 0; i < 6; i++) {
			if (index == i + 1) {
				if (!belts [i].active) {
					belts [i].SetActiveRecursively (true);
					belts [i].active = true;
				}
			} else {
				if (belts [i].active) {
					belts [i].SetActiveRecursively (false);
					belts [i].active = false;
				}
			}
		}
	}
	
	void Init ()
	{
		taozhuangTexture = new Texture[taozhuang_number];
		tatoTexture = new Texture[tato_number];
		LoadTexture (taozhuangTexture, taozhuang_number, "Dress/taozhuang");
		LoadTexture (tatoTexture, tato_number, "Dress/tato");
		InitMaterial (taozhuang, ref taozhuangMaterial);
		InitMaterial (tato, ref tatoMaterial);
		current_type = TAG.equipment_dress;
		// Restores the shown taozhuang and belt from DataManager, then shows each new-item marker
		// whose flag is set and clears that flag.
		SetTaozhuang (DataManager.GetInstance ().GetCurrentShowTaozhuangIndex ());
		InitBelt (DataManager.GetInstance ().CurrentShowBeltIndex);
		if (DataManager.GetInstance ().HaveDressNewSuit) {
			DataManager.GetInstance ().HaveDressNewSuit = false;
			news [0].SetActiveRecursively (true);
		}
		if (DataManager.GetInstance ().HaveDressNewBelt) {
			DataManager.GetInstance ().HaveDressNewBelt = false;
			news [1].SetActiveRecursively (true);
		}
		if (DataManager.GetInstance ().HaveDressNewTattoo) {
			DataManager.GetInstance ().HaveDressNewTattoo = false;
			news [2].SetActiveRecursively (true);
		}
	}

	private void InitMaterial (GameObject go, ref Material material)
	{
		SkinnedMeshRenderer smr = go.GetComponent<SkinnedMeshRenderer> ();
		// Renderer.material gives this renderer its own material instance, so texture swaps here
		// affect only this mesh.
		material = smr.material;
	}

	private void LoadTexture (Texture[] des, int length, string path)
	{
		// Expects the folder to yield at least length objects, all of them textures; element i
		// fills slot i in load order.
		UnityEngine.Object[] uos = Resources.LoadAll (path);
		for (int i = 0; i < length; i++) {
			des [i] = (Texture)uos [i];
		}
	}
	
	public void DismissGoToShop ()
	{
		player.gameObject.active = true;
		player.gameObject.SetActiveRecursively (true);
	}

	private void ShowGoToShop ()
	{
		// The player model is hidden while the dialog is open; DismissGoToShop, sent by GoToShop,
		// shows it again.
		askGoToShop.SetActiveRecursively (true);
		askGoToShop.active = true;
		player.gameObject.active = false;
		player.gameObject.SetActiveRecursively (false);
	}

	void SetProValue (float attack, float bloodP, float defenceP)
	{
		damage.fillAmount = attack;
		blood.fillAmount = bloodP;
		defence.fillAmount = defenceP;
	}

	public void SetTaozhuang (int index)
	{
		// Taozhuang indices start at 1: index 1 uses taozhuangTexture[0].
		taozhuangMaterial.mainTexture = taozhuangTexture [index - 1];
		SetDressCurrentShowInfo (index);
		UpdateBuyButton (TAG.equipment_dress, index);
	}

	void SetDressCurrentShowInfo (int index)
	{
		float attack = DataManager.GetInstance ().GetDressAttackPercentage (index);
		float blood = DataManager.GetInstance ().GetDressBloodPercentage (index);
		float defence = DataManager.GetInstance ().GetDressDefencePercentage (index);
		SetProValue (attack, blood, defence);
		UpdateBuyButton (TAG.equipment_dress, index);
	}

	void SetCurrentTattooInfo (int index)
	{	
		float attack = DataManager.GetInstance ().GetTattooAttackPercentage (index);
		float blood = DataManager.GetInstance ().GetTattooBloodPercentage (index);
		float defence = DataManager.GetInstance ().GetTattooDefencePercentage (index);
		SetProValue (attack, blood, defence);
		UpdateBuyButton (TAG.equipment_tattoo, index);
	}

	public void SetTattoo (int index)
	{
		DataManager.GetInstance ().SetCurrentShowTattooIndex (index);
		// The tattoo index is used as the array position directly.
		tatoMaterial.mainTexture = tatoTexture [index];
		SetCurrentTattooInfo (index);
	}

	public void SetBelt (int index)
	{
		SetCurrentBeltInfo (index);
		InitBelt (index);
	}

	public void OnTypeTouch ()
	{
		// The position of each active toggle is used as the type code and matched against the TAG
		// category constants; only the dress and tattoo cases change the price icon.
		for (int i = 0; i < 3; i++) {
			if (typeToggles [i].value) {
				current_type = i;
				switch (current_type) {
				case TAG.equipment_dress:
					SetDressCurrentShowInfo (DataManager.GetInstance ().GetCurrentShowTaozhuangIndex ());
					UpdateBuyButton (current_type, DataManager.GetInstance ().GetCurrentShowTaozhuangIndex ());
					priceIcon.spriteName = "reward";
					break;
				case TAG.equipment_belt:
					SetCurrentBeltInfo (DataManager.GetInstance ().CurrentShowBeltIndex);
					UpdateBuyButton (current_type, DataManager.GetInstance ().CurrentShowBeltIndex);
					break;
				case TAG.equipment_tattoo:
					SetCurrentTattooInfo (DataManager.GetInstance ().GetCurrentShowTattooIndex ());
					UpdateBuyButton (current_type, DataManager.GetInstance ().GetCurrentShowTattooIndex ());
					priceIcon.spriteName = "zuanshi";
					break;
				}
			}
		}
	}

	public void SetCurrentBeltInfo (int index)
	{	
		float attack = DataManager.GetInstance ().GetBeltAttackPercentage (index);
		float blood = DataManager.GetInstance ().GetBeltBloodPercentage (index);
		float defence = DataManager.GetInstance ().GetBeltDefencePercentage (index);
		SetProValue (attack, blood, defence);
		UpdateBuyButton (TAG.equipment_belt, index);
	}
	
	private void UpdateBuyButton (int type, int index)
	{
		current_type = type;
		int status;
		// The status read from DataManager picks which buy-state button appears.
		GetStatus (type, index, out status);
		SetBuyButtonUi (status);
	}

	private void UpdateCash (int status)
	{
		// Only the unlock status shows a price; other states leave the label as it was.
		if (status == TAG.equipment_status_unlock) {
			current_price = GetPrice ();
			price.text = "" + current_price;
		}
	}

	private void GetStatus (int type, int index, out int status)
	{
		status = TAG.equipment_status_lock;
		switch (type) {
		case TAG.equipment_dress:
			status = DataManager.GetInstance ().GetDressStatus (index);
			break;
		case TAG.equipment_belt:
			status = DataManager.GetInstance ().GetBeltStatus (index);
			break;
		case TAG.equipment_tattoo:
			status = DataManager.GetInstance ().GetTattooStatus (index);
			break;
		}
	}

	private void SetBuyButtonNewUi (int status)
	{
		//close the last bug button.
		//如果上一次的按钮非第一次按
		if (lastBuyButtonStatus != -1 && lastBuyButtonStatus < 4) {
			buyButtons [lastBuyButtonStatus].SetActiveRecursively (false);
			buyButtons [lastBuyButtonStatus].active = false;
		}
		lastBuyButtonStatus = status;
		buyButtons [lastBuyButtonStatus].SetActiveRecursively (true);
		buyButtons [lastBuyButtonStatus].active = true;
		UpdateCash (status);
	}
	

	private int GetPrice ()
	{
		// The price comes from the item DataManager currently shows for the category, not from an
		// index passed in.
		switch (current_type) {
		case TAG.equipment_dress:
			return DataManager.GetInstance ().GetDressPrice (DataManager.GetInstance ().GetCurrentShowTaozhuangIndex ());
		case TAG.equipment_belt:
			return DataManager.GetInstance ().GetBeltPrice (DataManager.GetInstance ().CurrentShowBeltIndex);
		case TAG.equipment_tattoo:
			return DataManager.GetInstance ().GetTattooPrice (DataManager.GetInstance ().GetCurrentShowTattooIndex ());
		default:
			return 0;
		}
	}

	public void Buy ()
	{
		//此时判断钻石是否够，不够则提示去兑换
		int price = GetPrice ();
		// Dress items cost gold and tattoos cost diamonds; belts have no branch here, so nothing
		// happens for them. When funds fall short, Shop.type is set for the shop scene and the
		// confirmation dialog replaces the player view.
		switch (current_type) {
		case TAG.equipment_dress:
			if (DataManager.GetInstance ().gold >= price) {
				MissionSystem.GetInstance ().CheckBuy1Suit ();
				DataManager.GetInstance ().BuyDress (price);
				SetBuyButtonUi (TAG.equipment_status_equip);
			} else {
				Shop.type = Shop.ShopType.cash;
				moreCashDes.text = "Not enough cash. Get more?";
				ShowGoToShop ();
				//提示去兑换
			}
			break;
		case TAG.equipment_tattoo:
			if (DataManager.GetInstance ().diamond >= price) {
				MissionSystem.GetInstance ().CheckUnlockTattoo ();
				DataManager.GetInstance ().BuyTattoo (price);
				SetBuyButtonUi (TAG.equipment_status_equip);
			} else {
				Shop.type = Shop.ShopType.diamond;
				moreCashDes.text = "Not enough diamonds. Get more?";
				ShowGoToShop ();
				//提示去兑换
			}
			break;
		}
	}

	void SetBuyButtonUi (int status)
	{
		// A change of status hides the old button and shows the new one; the same status only
		// refreshes the price.
		if (lastBuyButtonStatus != -1) {
			//如果和上一次的不是一样的状态
			if (status != lastBuyButtonStatus) {
				buyButtons [lastBuyButtonStatus].SetActiveRecursively (false);
				buyButtons [lastBuyButtonStatus].active = false;
				SetBuyButtonNewUi (status);
			//如果是一样状态则只简单更新下价格
			} else {
				UpdateCash (status);
			}
		//如果是第一次
		} else {
			SetBuyButtonNewUi (status);
		}
	}

	public void Equip ()
	{
		switch (current_type) {
		case TAG.equipment_dress:
			DataManager.GetInstance ().SetEquippedDressIndex ();
			break;
		case TAG.equipment_belt:
			DataManager.GetInstance ().CurrentEquippedBeltIndex = DataManager.GetInstance ().CurrentShowBeltIndex;
			MissionSystem.GetInstance ().CheckUnlockBelt ();
			break;
		case TAG.equipment_tattoo:
			DataManager.GetInstance ().SetEquippedTattooIndex ();
			break;
		}
		// Runs after the DataManager update, so the equipped button replaces whatever was shown.
		SetBuyButtonNewUi (TAG.equipment_status_equipped);
	}

	void Start ()
	{
		System.GC.Collect ();
	}

	void Update ()
	{
		// A one-finger drag spins the player around its own up axis; the negative xSpeed reverses
		// the horizontal direction.
		if (Input.touchCount == 1) {
			if (Input.GetTouch (0).phase == TouchPhase.Moved) {
				player.RotateAround (player.up, Input.GetAxis ("Mouse X") * xSpeed);
			}
		}
	}
}
