/*
 * Drives the map screen for the current game scene, numbered 1 to 6 and stored in DataManager. It
 * sets the scene texture, lock overlay, title and boss icon. It also shows either the cage or the
 * league panel, with their level buttons reset. Start builds everything once. NextScene and
 * LastScene change the scene number, rebuild the screen and switch to league mode. The league
 * panel is hidden while the scene's league progress is 0, and the cage panel while it is below 5.
 * The mode icons swap between colored and gray sprites to mark the selected mode.
 */
using UnityEngine;

public class Map : MonoBehaviour 
{
	public GameObject info;
	public GameObject cage;
	public GameObject league;
	public GameObject help;
	
	public GameObject[] cageInfo;
	
	public GameObject[] leagueInfo;
	
	public UISprite sceneTitle;
	public UISprite bossIcon;
	
	public UITexture mTexture;
	
	public GameObject lockOb;
	public UILabel lockWord;
	
	public UISprite cageIcon;
	public UISprite leagueIcon;
	
	public UIButton cageButton;
	public UIButton leagueButton;
	
	Texture2D[] textures;
	
	/// <summary>
	/// Indexed by scene number minus one for the lock text, e.g. scene 2 uses the second entry.
	/// </summary>
	string[] scenename = {
		"North",
		"Uncle Sean",
		"Yukichi",
		"Cooper",
		"Odol",
		"Gustavo",
	};
	
	public LevelButton[] leagueLevelButtons;
	public CageButton[] cageLevelButtons;
	
	void Awake () 
	{
		LoadMapTextures();
	}
	
	/// <summary>
	/// Textures are stored in Resources.LoadAll order, and SetMapTexture picks entry scene minus
	/// one, so scene 1 shows the first loaded texture.
	/// </summary>
	void LoadMapTextures()
	{
		Object[] objs = Resources.LoadAll("MapTexture");
		textures = new Texture2D[objs.Length + 1];
		int i = 0;
		foreach(Object obj in objs)
		{
			textures[i++] = (Texture2D)obj;
		}
	}

	void Start () 
	{
		Init();
	}
	
	void Init()
	{		
		SetMapUI();
		UpdateIcon();
		SetRightInfo();
		UpdateBossIcon();
	}
	
	void UpdateIcon()
	{
		if(DataManager.GetInstance().IsGameTypeIsCage())
		{	
			cageIcon.spriteName = "longdou";
			cageButton.normalSprite = "longdou";
			
			leagueIcon.spriteName = "career_gray";
			leagueButton.normalSprite = "career_gray";
		}
		else
		{
			cageIcon.spriteName = "longdou_gray";
			cageButton.normalSprite = "longdou_gray";
			
			leagueIcon.spriteName = "career";
			leagueButton.normalSprite = "career";
		}
	}
	
	void SetRightInfo()
	{
		if( DataManager.GetInstance().IsGameTypeIsCage())
		{
			SetCageInfo(true);
			ResetCageLevelButton();
			
			SetLeagueInfo(false);
		}
		else
		{
			SetCageInfo(false);
			
			SetLeagueInfo(true);
			ResetLeagueLevelButton();
			
		}
	}
	
	void SetCageInfo(bool flag)
	{
		foreach(GameObject obj in cageInfo)
		{
			obj.SetActiveRecursively(flag);
			// Both the recursive and the object's own active flag are set, here and in the other
			// show/hide helpers.
			obj.active = flag;
		}
	}
	
	void SetLeagueInfo(bool flag)
	{
		foreach(GameObject obj in leagueInfo)
		{
			obj.SetActiveRecursively(flag);
			obj.active = flag;
		}
	}
	
	void SetMapUI()
	{
		SetMapTexture();
		
		if(IsCurrentSceneLock())
		{
			ShowLock();
			SetLeague(false);
			SetSceneTitle(false);
		}
		else
		{
			DissmissLock();
			SetSceneTitle(true);
			SetLeague(true);
		}
		
		SetCage();
	}
	
	void SetSceneTitle(bool unlock)
	{
		if(unlock)
		{
			sceneTitle.spriteName = string.Empty;
		}
		else
		{			
			// A locked scene shows the title sprite "t" plus the scene number, e.g. "t3".
			sceneTitle.spriteName = "t" + DataManager.GetInstance().GetCurrentGameScene();
		}
	}
	
	void SetMapTexture()
	{
		mTexture.mainTexture = textures[DataManager.GetInstance().GetCurrentGameScene()-1];
	}
	
	void SetLeague(bool unlock)
	{
		if(unlock)
		{
			league.SetActiveRecursively(true);
			league.active = true;
		}
		else
		{
			league.SetActiveRecursively(false);
			league.active = false;
		}
	}
	
	void SetCage()
	{
		if(IsCageLock())
		{
			cage.SetActiveRecursively(false);
			cage.active = false;
		}
		else
		{
			cage.SetActiveRecursively(true);
			cage.active = true;
		}
	}
	
	public void NextScene()
	{
		int sceneNumber = DataManager.GetInstance().GetCurrentGameScene();
		// Kept within 1 to 6: NextScene at 6 and LastScene at 1 do nothing.
		if(sceneNumber < 6)
		{
			++sceneNumber;
			UpdateSceneData(sceneNumber);
			// Changing scene always switches to league mode and refreshes its panel.
			OnLeagueIconTouch();
		}
	}
	
	public void LastScene()
	{
		int sceneNumber = DataManager.GetInstance().GetCurrentGameScene();
		if(sceneNumber > 1)
		{
			--sceneNumber;
			UpdateSceneData(sceneNumber);
			OnLeagueIconTouch();
		}
	}
	
	void UpdateSceneData(int currentScene)
	{
		DataManager.GetInstance().SetCurrentGameScene(currentScene);
		SetMapUI();
		ResetButton();
		UpdateBossIcon();
	}
	
	void UpdateBossIcon()
	{
		bossIcon.spriteName = "boss" + DataManager.GetInstance().GetCurrentGameScene();
	}
	
	void ResetButton()
	{
		ResetLeagueLevelButton();
		ResetCageLevelButton();
	}
	
	void ResetLeagueLevelButton()
	{
		// A stored level of 0 is raised to 1 before the buttons reset, so they always see a level
		// of at least 1.
		if(DataManager.GetInstance().GetCurrentLeagueLevel() == 0)
		{
			DataManager.GetInstance().SetCurrentLeagueLevel(1);
		}
		foreach(LevelButton button in leagueLevelButtons)
		{
			button.ResetStatus();
		}
	}
	
	public void ResetCageLevelButton()
	{
		if(DataManager.GetInstance().GetCurrentCageMatchLevel() == 0)
		{
			DataManager.GetInstance().SetCurrentCageMatchLevel(1);
		}
		foreach(CageButton button in cageLevelButtons)
		{
			button.ResetStatus();
		}
	}
	
	void ShowLock()
	{
		lockOb.SetActiveRecursively(true);
		lockOb.active = true;
		lockWord.text = "Beat " + scenename[DataManager.GetInstance().GetCurrentGameScene()-1] + " \nto unlock this tier"; 
	}
	
	void DissmissLock()
	{
		lockOb.SetActiveRecursively(false);
		lockOb.active = false;
	}
	
	/// <summary>
	/// Locked while league progress is below 5, e.g. 4 locks and 5 unlocks. On scene 1 the first
	/// unlocked check also opens the help panel and saves the PlayerPrefs key "cage" as 1, so the
	/// help panel opens only once.
	/// </summary>
	bool IsCageLock()
	{
		int process = DataManager.GetInstance().GetCurrentLeagueProcess(DataManager.GetInstance().GetCurrentGameScene());
		if(process < 5)
		{
			return true;
		}
		
		if(DataManager.GetInstance().GetCurrentGameScene() == 1)
		{
			int helpShown = PlayerPrefs.GetInt("cage",0);
			if(helpShown == 0)
			{
				help.SetActiveRecursively(true);
				help.active = true;
				
				PlayerPrefs.SetInt("cage",1);
				
				PlayerPrefs.Save();
			}
		}
		
		return false;
	}
	
	bool IsCurrentSceneLock()
	{
		int nowProcess = DataManager.GetInstance().GetCurrentLeagueProcess(DataManager.GetInstance().GetCurrentGameScene());
		if(nowProcess == 0)
		{
			return true;
		}
		
		return false;
	}
	
	public void CloseHelp()
	{
		help.SetActiveRecursively(false);
		help.active = false;
	}
	
	public void OnCageIconTouch()
	{
		DataManager.GetInstance().SetGameModeCage();
		UpdateIcon();
		SetRightInfo();
	}
	
	public void OnLeagueIconTouch()
	{
		DataManager.GetInstance().SetGameModeLeague();
		UpdateIcon();
		SetRightInfo();
	}
}
