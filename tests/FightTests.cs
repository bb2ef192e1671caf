/*
 * Plays whole matches of GameScene through scripted steps and checks the fight rules that result.
 * Each test opens a match through Match with a chosen experience. It then feeds taps, drags, keys
 * and frame counts to Do, and reads back the hero, the enemy, the GameUI component and the Data
 * values. Steps act on shared scene and Data state, so their order within a test matters: a tap
 * followed by frames lets the attack and its damage play out before the asserts. Jobs plays user
 * actions end to end, while Rules calls Player and MCharacter members directly to pin exact edges.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The match (GameScene): moving, attacking, combos, damage, the enemy, the pin and its result,
/// the first match's tutorial and the in-match shop.
/// </summary>
public class FightTests : Fresh
{
    /// <summary>
    /// Opens a match for a player with that experience (0 is the first match).
    /// </summary>
    private static Player Match(int exp)
    {
        // The experience is set before Open so the opened match starts with it; 0 gives the first
        // match, whose tutorial TutorialPausesUntilTheExpectedButton and
        // G1WaitsOutTheThrowHelpSteps depend on.
        Data.PlayerExp = exp;
        Open("GameScene");
        return Get<Player>("Hero");
    }

    /// <summary>
    /// Looked up again on every access, so after a second Match call it returns the enemy of the
    /// newly opened scene.
    /// </summary>
    private static MCharacter Enermy
    {
        get { return Get<MCharacter>("Enermy"); }
    }

    private static Game Game
    {
        get { return Get<Game>("GameUI"); }
    }

    #region Jobs

    [Fact]
    public void JoystickDragMovesHero()
    {
        Player hero = Match(100);

        // After nine frames of dragging, the hero faces +x (forward.x is 1) and its x lies between
        // -0.1 and 0; after release, x must not change over five frames.
        Do("drag:RedButton:0.1,0", "frames:9");

        Assert.InRange(hero.transform.position.x, -0.1f, 0f);
        Assert.Equal(1f, hero.transform.forward.x, 3);

        Do("release:RedButton");
        float x = hero.transform.position.x;
        Do("frames:5");

        Assert.Equal(x, hero.transform.position.x);
    }

    [Fact]
    public void SKeyAttacksWithG1()
    {
        Player hero = Match(100);

        // One S press starts attack type 1, puts the enemy into BeAttacked and leaves the hero
        // with 40 anger.
        Do("key:S");

        Assert.Equal(StateID.Attack, hero.fsm.CurrentStateID);
        Assert.Equal(1, hero.CurrentAttackType);
        Assert.Equal(StateID.BeAttacked, Enermy.fsm.CurrentStateID);
        Assert.Equal(40, hero.currentAnger);
    }

    [Fact]
    public void ComboGoesOnWhileEnemyReels()
    {
        Player hero = Match(100);

        // The second G1 tap comes 35 frames later while the enemy still reels, so it continues the
        // combo at attackStep 1. The Attack tap 35 frames after that reaches step 2, still as type
        // 1, pays 10 ComboGold and advances mission 0 by one.
        Do("tap:G1.OnG1ButtonTouchDown", "frames:35", "tap:G1.OnG1ButtonTouchDown");

        Assert.Equal(StateID.Attack, hero.fsm.CurrentStateID);
        Assert.Equal(1, hero.attackStep);

        Do("frames:35", "tap:Attack.OnAttackTouchDown");

        Assert.Equal(1, hero.CurrentAttackType);
        Assert.Equal(2, hero.attackStep);
        Assert.Equal(10, Data.ComboGold);
        Assert.Equal(1, MissionSystem.GetInstance().GetMisstionProcess(0));
    }

    [Fact]
    public void AttackOutOfRangeShowsMiss()
    {
        Player hero = Match(100);
        // 2.5 is past the 1.3 reach tested in AttackReachesFromPointTwoToOnePointThree, so the
        // attack is refused: type -1, label "miss" and no blood lost.
        Enermy.transform.position = new Vector3(2.5f, 0, 0);

        Do("tap:G1.OnG1ButtonTouchDown");

        Assert.Equal(-1, hero.CurrentAttackType);
        Assert.Equal("miss", Get<UILabel>("Miss").text);
        Assert.Equal(Enermy.maxBlood, Enermy.currentBlood);
    }

    [Fact]
    public void HitLowersEnemyBloodByAttackPlusBonusMinusDefence()
    {
        Player hero = Match(100);

        Do("tap:G1.OnG1ButtonTouchDown", "frames:35");

        // G1 10, level 2's attack bonus 22, the first enemy's defence 4
        Assert.Equal(10 + 22 - 4, hero.damage + hero.damageAdd - Enermy.defence);
        // 10 + 22 - 4 = 28, the blood one G1 hit takes.
        Assert.Equal(Enermy.maxBlood - 28, Enermy.currentBlood);
    }

    [Theory]
    [InlineData(2.5f)]
    [InlineData(-0.4f)]
    public void EnemyMovesIntoRangeAndAttacks(float x)
    {
        Match(100);
        MCharacter enermy = Enermy;
        // Both starting x values put the enemy outside the 0.2 to 1.3 band; within 45 frames it
        // must close to that band and idle, then attack within 25 more.
        enermy.transform.position = new Vector3(x, 0, 0);

        Do("frames:45");

        Assert.InRange(enermy.CalculateDistance(), 0.2f, 1.3f);
        Assert.Equal(StateID.Idle, enermy.fsm.CurrentStateID);

        Do("frames:25");

        Assert.Equal(StateID.Attack, enermy.fsm.CurrentStateID);
    }

    [Theory]
    [InlineData(6, false, "boss")]
    [InlineData(5, false, "john1")]
    [InlineData(6, true, "john1")]
    public void BossFightsAtLeagueLevelSix(int level, bool cage, string body)
    {
        // League level 6 brings the boss body unless cage mode is on; level 5, or cage mode at
        // level 6, keeps john1.
        Data.SetCurrentLeagueLevel(level);
        if (cage)
        {
            Data.SetGameModeCage();
        }

        Match(100);

        Assert.Equal(body, Enermy.john1.name);
    }

    [Fact]
    public void CageEnemyChangesDressWithEachAttack()
    {
        Data.SetGameModeCage();
        Match(100);
        Assert.Equal("bt1", Enermy.dressMaterial.mainTexture.name);

        // Within 65 frames the cage enemy starts an attack, and its dress texture moves from bt1
        // to bt2.
        Do("frames:65");

        Assert.Equal(StateID.Attack, Enermy.fsm.CurrentStateID);
        Assert.Equal("bt2", Enermy.dressMaterial.mainTexture.name);
    }

    [Fact]
    public void CageDressCycleStartsOverAfterSix()
    {
        Data.SetGameModeCage();
        Match(100);
        EnermySimple enermy = Get<EnermySimple>("Enermy");

        // Six ChangeDress calls bring the texture back to bt1.
        for (int i = 0; i < 6; i++)
        {
            enermy.ChangeDress();
        }
        Assert.Equal("bt1", enermy.dressMaterial.mainTexture.name);
    }

    [Fact]
    public void PinOnEmptyEnemyWinsAndRecordsResultOnce()
    {
        Player hero = Match(100);
        // With 1 blood, one 28-point G1 hit empties the enemy, and blood stops at 0 rather than
        // going negative; the pin button Yazhi then shows.
        Enermy.currentBlood = 1;

        Do("tap:G1.OnG1ButtonTouchDown", "frames:35");

        Assert.Equal(0, Enermy.currentBlood);
        Assert.True(Shown("Yazhi"));

        Do("tap:Yazhi.OnYazhiTouch");

        Assert.Equal(StateID.Win, hero.fsm.CurrentStateID);
        Assert.False(Shown("Yazhi"));

        // The win status must not come before frame 85 after the pin, and must be in place by
        // frame 95.
        Do("frames:85");
        Assert.Equal(Game.GameStatus.running, Game.gameStatus);
        Do("frames:10");
        Assert.Equal(Game.GameStatus.win, Game.gameStatus);

        Do("frames:60");
        // Gold starts at 1000 and gains 120 plus 60; experience goes from 100 to 150 and league
        // 1's progress reaches 2. The check comes 60 frames after the win, so the result counts
        // only once.
        Assert.Equal(1000 + 120 + 60, Data.gold);
        Assert.Equal(150, Data.PlayerExp);
        Assert.Equal(2, Data.GetCurrentLeagueProcess(1));
    }

    [Fact]
    public void TutorialPausesUntilTheExpectedButton()
    {
        // Experience 0 hides the U panel, shows Help0 and sets Time.timeScale to 0. Each expected
        // tap hides the help and restores timeScale 1 until the next help step pauses again.
        Player hero = Match(0);
        Game game = Game;

        Assert.False(Shown("U"));
        Assert.True(Shown("Help0"));
        Assert.Equal(0f, Time.timeScale);

        Do("tap:Attack.OnAttackTouchDown");
        Assert.False(Shown("Help0"));
        Assert.Equal(1f, Time.timeScale);

        Do("frames:60");
        Assert.True(Shown("Help1"));
        Assert.Equal(0f, Time.timeScale);

        Do("tap:Attack.OnAttackTouchDown", "frames:60", "tap:G1.OnG1ButtonTouchDown", "frames:60");
        Assert.True(Shown("Help2"));
        Assert.Equal(0f, Time.timeScale);

        Do("tap:G1.OnG1ButtonTouchDown", "frames:40");
        Assert.True(Shown("Help3"));
        Assert.Equal(0f, Time.timeScale);

        // This Attack tap ends the tutorial at combo step 2. The loop then checks frame by frame,
        // for 150 frames, that the enemy never enters Attack.
        Do("tap:Attack.OnAttackTouchDown");

        Assert.False(game.IsInHelp);
        Assert.Equal(2, hero.attackStep);
        for (int i = 0; i < 150; i++)
        {
            Do("frames:1");
            Assert.NotEqual(StateID.Attack, Enermy.fsm.CurrentStateID);
        }
    }

    [Fact]
    public void InMatchShopSellsPropOnceAndSendsShortPlayerToShop()
    {
        Match(100);

        // Prop0 costs 100 (1000 to 900) and sets its value to 20; a second buy in the same match
        // makes Runner.Do return false.
        Do("tap:Prop0.OnBuyTouch");

        Assert.Equal(900, Data.gold);
        Assert.Equal(20, Data.GetPropValue(0));
        Assert.False(Runner.Do("tap:Prop0.OnBuyTouch"));

        // 100 gold is left, which pays for Prop1 and brings gold to 0. Prop3 is then unaffordable,
        // so its value stays 0 and the GoToShop prompt shows. Yes loads ShopScene and records
        // GameScene as the last scene.
        Data.ReduceGold(800);
        Do("tap:Prop1.OnBuyTouch", "tap:Prop3.OnBuyTouch");

        Assert.Equal(0, Data.gold);
        Assert.Equal(20, Data.GetPropValue(1));
        Assert.Equal(0, Data.GetPropValue(3));
        Assert.True(Shown("GoToShop"));
        Do("tap:Yes.OnYesTouch");
        Assert.Equal("ShopScene", Application.loadedLevelName);
        Assert.Equal("GameScene", Data.LastScene);
    }

    [Fact]
    public void VideoRewardIsAskedOnlyWhenAVideoIsReady()
    {
        Match(100);
        // Requests are counted from this baseline. With no video ready, the tap sends no request
        // and Prop0 stays shown.
        int requests = Platform.vedioRequests;

        Do("tap:Video0.OnVedioButtonTouch");
        Assert.Equal(requests, Platform.vedioRequests);
        Assert.True(Shown("Prop0"));

        Platform.IsVedioReady = true;
        Do("tap:Video0.OnVedioButtonTouch");
        // Cleared right after the tap, so only that one tap sees a ready video.
        Platform.IsVedioReady = false;

        Assert.Equal(requests + 1, Platform.vedioRequests);
        Assert.False(Shown("Prop0"));
        Assert.False(Shown("Video0"));
    }

    [Fact]
    public void PropBoughtInMatchStrengthensTheNextMatch()
    {
        Player hero = Match(100);
        Do("tap:Prop0.OnBuyTouch", "tap:Prop2.OnBuyTouch");
        Enermy.currentBlood = 0;
        // Blood is set to 0 and the pin is called directly, then 100 frames let the win settle
        // before the next match opens.
        hero.OnYazhiTouch();
        Do("frames:100");
        Assert.Equal(Game.GameStatus.win, Game.gameStatus);

        hero = Match(Data.PlayerExp);

        // Integer math: 22 + 440 / 100 = 26 and -(10 + 300 / 100) = -13, the two bonuses bought in
        // the last match.
        Assert.Equal(22 + 22 * 20 / 100, hero.damageAdd);
        Assert.Equal(-(10 + 10 * 30 / 100), hero.angerAddValue);
    }

    [Fact]
    public void PropBoughtAgainInTheMatchThatUsesItCountsInTheNext()
    {
        // Prop0 is bought in two matches in a row: 1000 - 100 - 100 = 800. After EndMatch(false)
        // its value is still 20, so the second buy counts for the next match and does not stack.
        Match(100);
        Do("tap:Prop0.OnBuyTouch");
        Match(100);
        Do("tap:Prop0.OnBuyTouch");

        Data.EndMatch(false);

        Assert.Equal(800, Data.gold);
        Assert.Equal(20, Data.GetPropValue(0));
    }

    #endregion

    #region Rules

    [Theory]
    [InlineData(0.19f, false)]
    [InlineData(0.2f, true)]
    [InlineData(1.3f, true)]
    [InlineData(1.31f, false)]
    public void AttackReachesFromPointTwoToOnePointThree(float distance, bool hits)
    {
        Player hero = Match(100);
        // The hero is at the origin, so the enemy's x is the distance. Both ends of the range are
        // inclusive: 0.2 and 1.3 hit, 0.19 and 1.31 miss.
        hero.transform.position = Vector3.zero;
        Enermy.transform.position = new Vector3(distance, 0, 0);

        hero.UpdateAttackType(1);

        Assert.Equal(hits ? 1 : -1, hero.CurrentAttackType);
        Assert.Equal(hits ? StateID.BeAttacked : StateID.Idle, Enermy.fsm.CurrentStateID);
        Assert.Equal(hits ? "" : "miss", Get<UILabel>("Miss").text);
    }

    [Fact]
    public void OutOfRangeMissAfterARageMissShowsMiss()
    {
        Player hero = Match(100);
        // With 9 anger the attack fails with "not enough rage". The later out-of-range attempt
        // with 50 anger replaces that text with "miss".
        hero.currentAnger = 9;
        hero.UpdateAttackType(1);
        Assert.Equal("not enough rage", Get<UILabel>("Miss").text);

        hero.currentAnger = 50;
        Enermy.transform.position = new Vector3(2.5f, 0, 0);
        hero.UpdateAttackType(1);

        Assert.Equal("miss", Get<UILabel>("Miss").text);
    }

    [Theory]
    [InlineData(9, -1, 9, "not enough rage")]
    [InlineData(10, 1, 0, "")]
    public void AttackPaysRageOrMissesShortOfIt(int anger, int type, int angerLeft, string miss)
    {
        // An attack costs 10 rage: 9 is refused and kept, while 10 is spent in full, leaving 0 and
        // an empty label.
        Player hero = Match(100);
        hero.currentAnger = anger;

        hero.UpdateAttackType(1);

        Assert.Equal(type, hero.CurrentAttackType);
        Assert.Equal(angerLeft, hero.currentAnger);
        Assert.Equal(miss, Get<UILabel>("Miss").text);
    }

    [Theory]
    [InlineData(1, 0, 1, true)]
    [InlineData(1, 2, -1, false)]
    [InlineData(2, 0, 2, false)]
    [InlineData(-1, 0, -1, false)]
    public void ComboStepFollowsAttackTableUpToSkillLevel(int type, int step, int nextType, bool more)
    {
        // GetExpectType maps type and step to the next type. Type 1 at step 0 gives 1 with more to
        // come; at step 2 it gives -1 with none. Type 2 gives 2 with none, and -1 stays -1.
        Player hero = Match(100);
        hero.CurrentAttackType = type;
        hero.attackStep = step;

        Assert.Equal(nextType, hero.GetExpectType(type, step));
        Assert.Equal(more, hero.IsNextAttackIndexLessThanLimit());
    }

    [Fact]
    public void HitCostsAtLeastOneBlood()
    {
        // 10 + 5 - 15 = 0 damage, yet blood still falls from 100 to 99.
        Player hero = Match(100);
        hero.damage = 10;
        hero.damageAdd = 5;
        Enermy.defence = 15;
        Enermy.currentBlood = 100;

        Enermy.UpdateBlood();

        Assert.Equal(99, Enermy.currentBlood);
    }

    [Fact]
    public void BloodAndAngerStayInBounds()
    {
        Player hero = Match(100);
        // 50 damage against 2 blood clamps at 0. A negative UpdateAnger amount fills anger to
        // maxAnger, and +500 empties it to 0.
        hero.damage = 50;
        Enermy.currentBlood = 2;

        Enermy.UpdateBlood();
        hero.UpdateAnger(-500);

        Assert.Equal(0, Enermy.currentBlood);
        Assert.Equal(hero.maxAnger, hero.currentAnger);

        hero.UpdateAnger(500);
        Assert.Equal(0, hero.currentAnger);
    }

    [Fact]
    public void EnemyPinEndsMatchInALoss()
    {
        Match(100);
        // With the hero's blood at 0, the enemy's pin (type 5) puts it into Win after one frame.
        // After 100 frames the match is lost, and experience still grows by 10.
        Get<Player>("Hero").currentBlood = 0;

        Enermy.UpdateAttackType(5);
        Do("frames:1");

        Assert.Equal(StateID.Win, Enermy.fsm.CurrentStateID);
        Do("frames:100");
        Assert.Equal(Game.GameStatus.lose, Game.gameStatus);
        Assert.Equal(110, Data.PlayerExp);
    }

    [Fact]
    public void PinNeedsEmptyBlood()
    {
        Player hero = Match(100);

        // A pin against an enemy with blood left keeps the hero in Attack and the match running.
        hero.UpdateAttackType(5);
        Do("frames:1");

        Assert.Equal(StateID.Attack, hero.fsm.CurrentStateID);
        Assert.Equal(Game.GameStatus.running, Game.gameStatus);
    }

    [Fact]
    public void PinEndingOnTheGroundWaitsForTheBounce()
    {
        Player hero = Match(100);
        // The hero's root starts 0.2 up. At 45 frames the pin is still in Attack; by 90 frames the
        // enemy is in Tanqi and the hero in BeTanqi.
        hero.rootTransform.localPosition = new Vector3(0, 0.2f, 0);

        hero.UpdateAttackType(5);
        Do("frames:45");

        Assert.Equal(StateID.Attack, hero.fsm.CurrentStateID);
        Do("frames:45");
        Assert.Equal(StateID.Tanqi, Enermy.fsm.CurrentStateID);
        Assert.Equal(StateID.BeTanqi, hero.fsm.CurrentStateID);
    }

    [Fact]
    public void BloodBarFindsItsSpritesWhenTheListIsEmpty()
    {
        Player hero = Match(100);
        // An empty sprite list makes Reset find the bar's sprites itself, and the fill comes back
        // to 1.
        Get<Blood>("HeroBloodBar").bloodSprite = new UISprite[0];

        hero.Reset();

        Assert.Equal(1f, Get<UISprite>("HeroBloodBar").fillAmount);
    }

    [Fact]
    public void G1WaitsOutTheThrowHelpSteps()
    {
        Player hero = Match(0);

        // During help steps 0 and 1, a G1 tap leaves the step unchanged, time paused and the hero
        // idle. The Attack tap plus 60 frames then moves to the next step.
        for (int step = 0; step < 2; step++)
        {
            Do("tap:G1.OnG1ButtonTouchDown");
            Assert.Equal(step, Game.HelpStep);
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(StateID.Idle, hero.fsm.CurrentStateID);
            Do("tap:Attack.OnAttackTouchDown", "frames:60");
        }
    }

    #endregion
}
