/*
 * Drives the scenes as a player would. Open starts a scene and runs one frame, and Do sends
 * scripted taps, tab checks, swipes, keys and frame steps through Runner, failing unless each one
 * is handled; a bare Runner.Do that returns false shows a refused tap. The checks read labels,
 * sprites, buttons and toggles found by object name, along with DataManager's gold, diamonds and
 * statuses. Opening a scene twice shows what the first visit stored.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The screens around the match: start, loading, map, dress shop, skills, daily bonus, missions,
/// and what a run leaves for the next one.
/// </summary>
public class ScreenTests : Fresh
{
    /// <summary>
    /// The start button goes straight to GameScene, where the Hero object exists.
    /// </summary>
    [Fact]
    public void StartScreenButtonLoadsGameScene()
    {
        Open("Scene1");

        Do("gui:touch to play game");

        Assert.Equal("GameScene", Application.loadedLevelName);
        Assert.True(Shown("Hero"));
    }

    /// <summary>
    /// The Loading screen opens whatever scene Load's loadName holds.
    /// </summary>
    [Fact]
    public void LoadingScreenOpensLoadName()
    {
        Load.GetInstance().loadName = "Skill";

        Open("Loading");

        Assert.Equal("Skill", Application.loadedLevelName);
        Assert.True(Shown("RightInfo"));
    }

    #region Map

    /// <summary>
    /// Progress 3 leaves Level4 disabled with sprite button3. Picking Level3 makes it the current
    /// level with button2, while the cleared Level1 shows button1. A league level costs 0 money and
    /// 1 energy and offers 100 + 20 × level, which is 160 for level 3.
    /// </summary>
    [Fact]
    public void MapOpensLevelsUpToTheProgress()
    {
        PlayerPrefs.SetInt("LeagueProcess1", 3);
        Open("Map");

        Assert.False(Get<UIButton>("Level4").enabled);
        Assert.Equal("button3", Get<UISprite>("Level4").spriteName);
        Assert.False(Runner.Do("tap:Level4.MyOnTouch"));

        Do("tap:Level3.MyOnTouch");

        Assert.Equal(3, Data.GetCurrentLeagueLevel());
        Assert.Equal("button2", Get<UISprite>("Level3").spriteName);
        Assert.Equal("button1", Get<UISprite>("Level1").spriteName);
        Assert.Equal("0", Get<UILabel>("MoneyCost").text);
        Assert.Equal("1", Get<UILabel>("EnergyCost").text);
        Assert.Equal("" + (100 + 20 * 3), Get<UILabel>("Bonus").text);
    }

    /// <summary>
    /// On a fresh run, Next moves to tier 2, which is locked: it shows the lock text and the t2
    /// title, hides the league icon and disables Level1. Last returns to tier 1, where the lock is
    /// gone.
    /// </summary>
    [Fact]
    public void MapLocksTierWithoutProgress()
    {
        Open("Map");
        Assert.False(Shown("Lock"));

        Do("tap:Next.NextScene");

        Assert.Equal(2, Data.GetCurrentGameScene());
        Assert.Equal("Beat Uncle Sean \nto unlock this tier", Get<UILabel>("LockWord").text);
        Assert.Equal("t2", Get<UISprite>("SceneTitle").spriteName);
        Assert.False(Shown("LeagueIcon"));
        Assert.False(Get<UIButton>("Level1").enabled);

        Do("tap:Last.LastScene");

        Assert.False(Shown("Lock"));
        Assert.True(Shown("LeagueIcon"));
    }

    /// <summary>
    /// The cage icon needs progress 5, and its help shows on the first map visit only.
    /// </summary>
    [Theory]
    [InlineData(4, false)]
    [InlineData(5, true)]
    public void CageOpensFromProgressFiveWithHelpOnce(int progress, bool open)
    {
        PlayerPrefs.SetInt("LeagueProcess1", progress);

        Open("Map");

        Assert.Equal(open, Shown("CageIcon"));
        Assert.Equal(open, Shown("CageHelp"));
        if (open)
        {
            Open("Map");
            Assert.False(Shown("CageHelp"));
        }
    }

    /// <summary>
    /// With no cage level picked, the panel shows 200, 2 and 300. Cage3 shows its own name, a cost
    /// of 5 and a bonus of 10, each with the zuanshi sprite.
    /// </summary>
    [Fact]
    public void CageShowsItsCostEnergyAndReward()
    {
        PlayerPrefs.SetInt("LeagueProcess1", 5);
        Open("Map");

        Do("tap:CloseHelp.CloseHelp", "tap:CageIcon.OnCageIconTouch");

        Assert.Equal("200", Get<UILabel>("MoneyCost").text);
        Assert.Equal("2", Get<UILabel>("EnergyCost").text);
        Assert.Equal("300", Get<UILabel>("Bonus").text);
        Assert.False(Shown("LeagueInfo"));

        Do("tap:Cage3.OnMyTouch");

        Assert.Equal("Cage Match Master", Get<UILabel>("CageName").text);
        Assert.Equal("5", Get<UILabel>("MoneyCost").text);
        Assert.Equal("zuanshi", Get<UISprite>("MoneyCostIcon").spriteName);
        Assert.Equal("10", Get<UILabel>("Bonus").text);
        Assert.Equal("zuanshi", Get<UISprite>("BonusIcon").spriteName);
    }

    /// <summary>
    /// The match pays 120 + 10 + 60 onto the 1000, 10 of it combo gold, but the map's Bonus label
    /// shows only the level's 120.
    /// </summary>
    [Fact]
    public void MapRewardAfterAMatchIsTheLevelsAlone()
    {
        Data.StartMatch();
        Data.ComboGold = 10;
        Data.EndMatch(true);

        Open("Map");

        Assert.Equal(1000 + 120 + 10 + 60, Data.gold);
        Assert.Equal("120", Get<UILabel>("Bonus").text);
    }

    #endregion

    #region Dress

    /// <summary>
    /// Suit 2 and tattoo 1 start at status 1, on sale. Buying them takes 500 gold and 10 diamonds,
    /// equipping sets status 3 and leaves suit 1 at 2. GameScene then dresses Hero in textures b
    /// and tato1 with damageAdd 20 + 2 + 3.
    /// </summary>
    [Fact]
    public void DressBuysSuitWithGoldAndTattooWithDiamondsForTheNextFight()
    {
        PlayerPrefs.SetInt("DressStatus2", 1);
        PlayerPrefs.SetInt("TattooStatus1", 1);
        Open("Dress");
        Assert.Equal("lv.3 required", Get<SuitButton>("Suit3").desLabel.text);

        Do("tap:Suit2.OnTouch");
        Assert.Equal("500", Get<UILabel>("Price").text);
        Do("tap:Buy.Buy", "tap:Equip.Equip", "check:TattooTab", "tap:Tattoo1.OnTouch");
        Assert.Equal("10", Get<UILabel>("Price").text);
        Do("tap:Buy.Buy", "tap:Equip.Equip");

        Assert.Equal(500, Data.gold);
        Assert.Equal(10, Data.diamond);
        Assert.Equal(2, Data.GetDressStatus(1));
        Assert.Equal(3, Data.GetDressStatus(2));
        Assert.Equal(3, Data.GetTattooStatus(1));
        Assert.True(Shown("Equipped"));

        Open("GameScene");
        Player hero = Get<Player>("Hero");

        Assert.Equal("b", hero.dressMaterial.mainTexture.name);
        Assert.Equal("tato1", hero.tattooMaterial.mainTexture.name);
        Assert.Equal(20 + 2 + 3, hero.damageAdd);
    }

    /// <summary>
    /// Shop.type starts on the other tab, so the check after Yes proves the shortage chose the
    /// right one. The failed buy hides Person, keeps the item at status 1 and spends nothing, and
    /// Escape from the shop comes back to Dress.
    /// </summary>
    [Theory]
    [InlineData("Suit12", "DressStatus12", Shop.ShopType.cash, "Not enough cash. Get more?")]
    [InlineData("Tattoo6", "TattooStatus6", Shop.ShopType.diamond, "Not enough diamonds. Get more?")]
    public void DressShortOfMoneyAsksToGoToShop(string item, string key, Shop.ShopType type, string text)
    {
        PlayerPrefs.SetInt(key, 1);
        Shop.type = type == Shop.ShopType.cash ? Shop.ShopType.diamond : Shop.ShopType.cash;
        Open("Dress");

        Do("check:TattooTab", "check:SuitTab", "tap:" + item + ".OnTouch", "tap:Buy.Buy");

        Assert.Equal(text, Get<UILabel>("GoToShopText").text);
        Assert.False(Shown("Person"));
        Assert.Equal(1, key[0] == 'D' ? Data.GetDressStatus(12) : Data.GetTattooStatus(6));
        Assert.Equal(1000, Data.gold);
        Assert.Equal(20, Data.diamond);

        Do("tap:Yes.OnYesTouch", "frames:1");

        Assert.True(Get<UIToggle>(type == Shop.ShopType.cash ? "CashTab" : "DiamondTab").value);
        Assert.False(Get<UIToggle>(type == Shop.ShopType.cash ? "DiamondTab" : "CashTab").value);

        Do("key:Escape");

        Assert.Equal("Dress", Application.loadedLevelName);
    }

    /// <summary>
    /// Ten units give -1 radian, about -57.3 degrees, which eulerAngles reports as 302.7.
    /// </summary>
    [Fact]
    public void SwipeTurnsTheDressModel()
    {
        Open("Dress");

        Do("swipe:10");

        // -0.1 radians a unit of the swipe
        Assert.Equal(360 - 57.3f, GameObject.Find("Person").transform.eulerAngles.y, 1);
    }

    /// <summary>
    /// The 500 gold left buys the 500 suit, and 300 more pays the 300 upgrade down to 0, so a
    /// balance equal to the price is enough.
    /// </summary>
    [Fact]
    public void ExactlyThePriceIsEnough()
    {
        PlayerPrefs.SetInt("DressStatus2", 1);
        Data.ReduceGold(500);
        Open("Dress");
        Do("tap:Suit2.OnTouch", "tap:Buy.Buy");

        Assert.Equal(2, Data.GetDressStatus(2));

        Data.AddGold(300);
        Open("Skill");
        Do("check:BTab", "tap:Upgrade.OnBuyTouch");

        Assert.Equal(1, Data.GetSkillLevel(2, 0));
        Assert.Equal(0, Data.gold);
    }

    /// <summary>
    /// The suit and tattoo badges show on the first visit only; nothing set the belt badge.
    /// </summary>
    [Fact]
    public void DressNewBadgesShowOnce()
    {
        Data.HaveDressNewSuit = true;
        Data.HaveDressNewTattoo = true;

        Open("Dress");

        Assert.True(Shown("SuitTabNew"));
        Assert.False(Shown("BeltTabNew"));
        Assert.True(Shown("TattooTabNew"));

        Open("Dress");

        Assert.False(Shown("SuitTabNew"));
        Assert.False(Shown("TattooTabNew"));
    }

    #endregion

    #region Skills

    /// <summary>
    /// BTab selects skill type 2, and on a fresh run only skill 1 shows a star.
    /// </summary>
    [Fact]
    public void SkillTabListsFourSkillsOfItsType()
    {
        Open("Skill");

        Do("check:BTab");

        Assert.Equal(2, SkillTypeButton.type);
        Assert.Equal("Bell to back", Get<UILabel>("Skill1Name").text);
        Assert.Equal("Suplex", Get<UILabel>("Skill4Name").text);
        Assert.Equal("Skill_2_4", Get<UISprite>("Skill4Icon").spriteName);
        Assert.True(Shown("Skill1Star1"));
        Assert.False(Shown("Skill1Star2"));
        Assert.False(Shown("Skill2Star1"));
    }

    /// <summary>
    /// The first upgrade costs 300 and leaves 700. The next one costs 800, so the second tap
    /// changes nothing, asks for cash and switches Shop.type from diamond to cash.
    /// </summary>
    [Fact]
    public void SkillUpgradeTakesGoldOrAsksForMore()
    {
        Shop.type = Shop.ShopType.diamond;
        Open("Skill");
        Do("check:BTab");
        Assert.Equal("300", Get<UILabel>("Price").text);

        Do("tap:Upgrade.OnBuyTouch");

        Assert.Equal(700, Data.gold);
        Assert.Equal(1, Data.GetSkillLevel(2, 0));
        Assert.Equal("800", Get<UILabel>("Price").text);

        Do("tap:Upgrade.OnBuyTouch");

        Assert.Equal(700, Data.gold);
        Assert.Equal(1, Data.GetSkillLevel(2, 0));
        Assert.Equal("Not enough cash. Get more?", Get<UILabel>("ForMoreCashText").text);
        Assert.Equal(Shop.ShopType.cash, Shop.type);
    }

    /// <summary>
    /// Unlocking skill 2 spends all 20 starting diamonds, sets its level to 0 and equips it as
    /// index 1, and Skill1's Equip sets the index back to 0. Skill 3 then can't be paid for and
    /// stays at -1.
    /// </summary>
    [Fact]
    public void SkillUnlockTakesDiamondsAndEquipPicksTheSkill()
    {
        Open("Skill");
        Do("check:BTab", "tap:Skill2.OnSkillButtonTouch");
        Assert.Equal("Level 4 required to unlock this skill.", Get<UILabel>("BuySkillWord").text);
        Assert.False(Shown("Equip"));

        Do("tap:Upgrade.OnBuyTouch");
        Assert.Equal("20", Get<UILabel>("DiamondPrice").text);
        Do("tap:Unlock.OnBuySkillTouch");

        Assert.Equal(0, Data.diamond);
        Assert.Equal(0, Data.GetSkillLevel(2, 1));
        Assert.Equal(1, Data.GetPlayerAttackIndex(2));

        Do("tap:Skill1.OnSkillButtonTouch", "tap:Equip.EquipTouch");

        Assert.Equal(0, Data.GetPlayerAttackIndex(2));
        Assert.Equal("Equipped", Get<UILabel>("EquipWord").text);

        Do("tap:Skill3.OnSkillButtonTouch", "tap:Upgrade.OnBuyTouch", "tap:Unlock.OnBuySkillTouch");

        Assert.Equal(-1, Data.GetSkillLevel(2, 2));
        Assert.Equal("Not enough diamonds. Get more?", Get<UILabel>("ForMoreCashText").text);
    }

    #endregion

    /// <summary>
    /// Only Day1 is open on a first run. Two taps pay 100 once, and a later visit shows Day1
    /// disabled and marked get.
    /// </summary>
    [Fact]
    public void DailyBonusPaysTheDayOnce()
    {
        Open("Bonus");
        Assert.False(Get<UIButton>("Day2").enabled);

        Do("tap:Day1.OnGetBouns", "tap:Day1.OnGetBouns");

        Assert.Equal(1100, Data.gold);
        Assert.Equal("get", Get<UISprite>("Day1State").spriteName);

        Open("Bonus");

        Assert.False(Get<UIButton>("Day1").enabled);
        Assert.Equal("get", Get<UISprite>("Day1State").spriteName);
    }

    /// <summary>
    /// After the claim, BonusTime is moved back and NewRun drops the singletons so the next visit
    /// reads it again. One day later Day2 pays 200 for 1300; two days later Day1 pays 100 again for
    /// 1200.
    /// </summary>
    [Theory]
    [InlineData(1, "Day2", 1300)]
    [InlineData(2, "Day1", 1200)]
    public void DailyBonusGoesOnNextDayAndStartsOverAfterAMissedOne(int days, string day, int gold)
    {
        Open("Bonus");
        Do("tap:Day1.OnGetBouns");
        PlayerPrefs.SetString("BonusTime", "" + (Platform.GetServerTime() - days * 86400L));
        NewRun();

        Open("Bonus");
        Do("tap:" + day + ".OnGetBouns");

        Assert.Equal(gold, Data.gold);
        Assert.Equal("get", Get<UISprite>(day + "State").spriteName);
    }

    /// <summary>
    /// Buying suit 2 leaves 500 gold while Get1 stays disabled. Get2's 200 is paid once, and a
    /// second tap is refused.
    /// </summary>
    [Fact]
    public void MissionOfAPurchaseIsClaimedOnce()
    {
        PlayerPrefs.SetInt("DressStatus2", 1);
        Open("Dress");
        Do("tap:Suit2.OnTouch", "tap:Buy.Buy");

        Open("MissionScene");
        Assert.False(Get<UIButton>("Get1").enabled);

        Do("tap:Get2.GetMisstion");

        Assert.Equal(500 + 200, Data.gold);
        Assert.False(Runner.Do("tap:Get2.GetMisstion"));
        Assert.Equal(700, Data.gold);
    }

    /// <summary>
    /// Clearing PlayerPrefs' static values and the singletons after Quit leaves only what Quit
    /// saved: the claimed gold, the cage mode and the day's claim, which GetBonusCount reads as -1.
    /// </summary>
    [Fact]
    public void ValuesSetInOneRunAreReadInTheNext()
    {
        Open("Bonus");
        Do("tap:Day1.OnGetBouns");
        Data.SetGameModeCage();
        Application.Quit();

        Field(typeof(PlayerPrefs), "values").SetValue(null, null);
        NewRun();

        Assert.Equal(1100, Data.gold);
        Assert.True(Data.IsGameTypeIsCage());
        Assert.Equal(-1, DoodlePreferences.GetBonusCount());
    }
}
