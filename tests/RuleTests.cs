/*
 * Calls the game rules directly, without opening scenes: the state machine that MakeFSM builds,
 * DataManager's match results, prices and daily bonus, DoodlePreferences' streak and sale read
 * from PlayerPrefs, and MissionSystem's claims. Each test seeds PlayerPrefs or DataManager on the
 * fresh run Fresh prepares, makes one call and checks the stored results. Tests that expect a
 * logged error reset Debug.errorCount themselves, since Fresh's Dispose fails any test that leaves
 * it above zero.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules under the jobs: the fighters' state machine, DataManager's progress and prices,
/// DoodlePreferences' bonus streak and sale, MissionSystem's claims.
/// </summary>
public class RuleTests : Fresh
{
    /// <summary>
    /// A fighter with the state machine of MCharacter.MakeFSM and the few links its states touch.
    /// </summary>
    private static MCharacter Fighter()
    {
        MCharacter fighter = new GameObject("Fighter").AddComponent<MCharacter>();
        fighter.rootTransform = new GameObject("Root").transform;
        fighter.game = new GameObject("GameUI").AddComponent<Game>();
        fighter.game.yazhi = new GameObject("Yazhi");
        fighter.MakeFSM();
        return fighter;
    }

    #region State machine

    /// <summary>
    /// Going from Idle to Attack and back must run both sides of each change. Leaving Attack resets
    /// its NextTransition to NullTransition and clears isDAttackApproachingOver, and entering Idle
    /// turns shouldPlayAnimation back on, which is why the test clears it first.
    /// </summary>
    [Fact]
    public void MappedTransitionLeavesOldStateAndEntersNew()
    {
        MCharacter fighter = Fighter();
        FSMState idle = fighter.fsm.CurrentState;
        idle.shouldPlayAnimation = false;
        fighter.CurrentAttackType = -1;

        fighter.SetTransition(Transition.Attack);
        FSMState attack = fighter.fsm.CurrentState;
        Assert.Equal(StateID.Attack, fighter.fsm.CurrentStateID);
        Assert.Equal(Transition.AnimationOver, attack.NextTransition);

        fighter.CurrentAttackType = 3;
        fighter.isDAttackApproachingOver = true;
        fighter.SetTransition(Transition.AnimationOver);

        Assert.Same(idle, fighter.fsm.CurrentState);
        Assert.Equal(Transition.NullTransition, attack.NextTransition);
        Assert.False(fighter.isDAttackApproachingOver);
        Assert.True(idle.shouldPlayAnimation);
    }

    /// <summary>
    /// Neither transition is mapped from Idle, so the state stays as it was and exactly one error
    /// is logged.
    /// </summary>
    [Theory]
    [InlineData(Transition.NullTransition)]
    [InlineData(Transition.StandUp)]
    public void UnmappedTransitionChangesNothing(Transition transition)
    {
        MCharacter fighter = Fighter();
        FSMState idle = fighter.fsm.CurrentState;

        fighter.SetTransition(transition);

        Assert.Same(idle, fighter.fsm.CurrentState);
        Assert.Equal(StateID.Idle, fighter.fsm.CurrentStateID);
        Assert.Equal(1, Debug.errorCount);
        Debug.errorCount = 0;
    }

    /// <summary>
    /// The second AttackState is refused with one logged error, and the Attack transition still
    /// lands on the state MakeFSM made.
    /// </summary>
    [Fact]
    public void DuplicateStateIsIgnored()
    {
        MCharacter fighter = Fighter();
        fighter.fsm.CurrentState.shouldPlayAnimation = false;
        fighter.CurrentAttackType = -1;
        AttackState duplicate = new AttackState(fighter);

        fighter.fsm.AddState(duplicate);
        Assert.Equal(1, Debug.errorCount);
        fighter.SetTransition(Transition.Attack);

        Assert.Equal(StateID.Attack, fighter.fsm.CurrentStateID);
        Assert.NotSame(duplicate, fighter.fsm.CurrentState);
        Debug.errorCount = 0;
    }

    #endregion

    #region Progress

    /// <summary>
    /// Winning level 1 at progress 3, or losing level 2 at progress 2, leaves progress as it was; a
    /// win leaves PlayerExp at 50 and a loss at 10.
    /// </summary>
    [Theory]
    [InlineData(3, 1, true, 3)]
    [InlineData(2, 2, false, 2)]
    public void LeagueProgressRisesOnlyWhenTheLevelWonEqualsIt(int progress, int level, bool win, int expected)
    {
        PlayerPrefs.SetInt("LeagueProcess1", progress);
        Data.SetCurrentLeagueLevel(level);

        Data.EndMatch(win);

        Assert.Equal(expected, Data.GetCurrentLeagueProcess(1));
        Assert.Equal(win ? 50 : 10, Data.PlayerExp);
    }

    /// <summary>
    /// Tier 1 stays at 6, tier 2 opens at 1, and only tier 1's belt moves to status 2.
    /// </summary>
    [Fact]
    public void WinningLevelSixOpensNextTierAndWinsBelt()
    {
        PlayerPrefs.SetInt("LeagueProcess1", 6);
        Data.SetCurrentLeagueLevel(6);

        Data.EndMatch(true);

        Assert.Equal(6, Data.GetCurrentLeagueProcess(1));
        Assert.Equal(1, Data.GetCurrentLeagueProcess(2));
        Assert.Equal(2, Data.GetBeltStatus(1));
        Assert.Equal(0, Data.GetBeltStatus(2));
        Assert.True(Data.HaveDressNewBelt);
    }

    /// <summary>
    /// A cage win unlocks tattoo 1 alone and leaves league progress and the starting 1000 gold
    /// untouched.
    /// </summary>
    [Fact]
    public void CageWinUnlocksTattooAndPaysDiamondsAtLevelThree()
    {
        PlayerPrefs.SetInt("LeagueProcess1", 5);
        Data.SetGameModeCage();
        Data.SetCurrentCageMatchLevel(3);
        Data.StartMatch();

        Data.EndMatch(true);

        Assert.Equal(1, Data.GetTattooStatus(1));
        Assert.Equal(0, Data.GetTattooStatus(2));
        Assert.True(Data.HaveDressNewTattoo);
        Assert.Equal(5, Data.GetCurrentLeagueProcess(1));
        Assert.Equal(20 + 10 + 5, Data.diamond);
        Assert.Equal(1000, Data.gold);
    }

    /// <summary>
    /// A win from 150 experience puts suit 3 on sale, and one from 250 puts suit 4 on sale. The And
    /// check and the Or check together prove the four skill badges are set all at once or not at
    /// all.
    /// </summary>
    [Theory]
    [InlineData(150, 3, false)]
    [InlineData(250, 4, true)]
    public void LevelUpPutsSuitOnSaleAndFlagsNewSkills(int exp, int suit, bool newSkills)
    {
        Data.PlayerExp = exp;

        Data.EndMatch(true);

        Assert.Equal(1, Data.GetDressStatus(suit));
        Assert.Equal(0, Data.GetDressStatus(suit + 1));
        Assert.True(Data.HaveDressNewSuit);
        Assert.Equal(newSkills, Data.HaveG1New && Data.HaveG2New && Data.HaveG3New && Data.HaveUNew);
        Assert.Equal(newSkills, Data.HaveG1New || Data.HaveG2New || Data.HaveG3New || Data.HaveUNew);
    }

    /// <summary>
    /// The skill starts locked at price 0. The three upgrades read 500 and then 1200, and end at
    /// level 2, where the price is 0 again.
    /// </summary>
    [Fact]
    public void SkillPriceRisesByLevelAndIsZeroWhenLockedOrMax()
    {
        int[] prices = new int[4];
        for (int i = 0; i < 3; i++)
        {
            prices[i] = Data.GetSkillPrice(2, 1);
            Data.UpgradeSkill(2, 1);
        }
        prices[3] = Data.GetSkillPrice(2, 1);

        Assert.Equal(new int[] { 0, 500, 1200, 0 }, prices);
        Assert.Equal(2, Data.GetSkillLevel(2, 1));
    }

    /// <summary>
    /// From 1000 gold and 20 diamonds, count 6 adds 10 diamonds only, and count 8 adds 200 gold
    /// only.
    /// </summary>
    [Theory]
    [InlineData(6, 1000, 30)]
    [InlineData(8, 1200, 20)]
    public void DailyBonusGivesGoldByDayAndDiamondsOnTheSeventh(int count, int gold, int diamond)
    {
        Data.DailyBonusGet(count);

        Assert.Equal(gold, Data.gold);
        Assert.Equal(diamond, Data.diamond);
    }

    #endregion

    #region DoodlePreferences

    /// <summary>
    /// BonusTime is stored as seconds set that many days back. Count 2 reads -1 after two days, 3
    /// after three days and 0 after five; count 6 reads 0 after seven.
    /// </summary>
    [Theory]
    [InlineData(2, 5, 0)]
    [InlineData(2, 3, 3)]
    [InlineData(6, 7, 0)]
    [InlineData(2, 2, -1)]
    public void BonusStreakRestartsAdvancesOrIsClaimed(int count, int daysSinceStreakStart, int expected)
    {
        PlayerPrefs.SetInt("BonusCount", count);
        PlayerPrefs.SetString("BonusTime", "" + (Platform.GetServerTime() - daysSinceStreakStart * 86400L));

        Assert.Equal(expected, DoodlePreferences.GetBonusCount());
    }

    /// <summary>
    /// The first init sets a two-day sale of 172800 seconds. Clearing the static flag lets init run
    /// again and read the stored end, one hour of DateTime ticks ahead, as about 3600 seconds.
    /// </summary>
    [Fact]
    public void SaleRunsTwoDaysFromFirstOpen()
    {
        DoodlePreferences.init();

        Assert.InRange(DoodlePreferences.GetTimeOnSaleLeft(), 2 * 86400 - 5, 2 * 86400);

        PlayerPrefs.SetString("timeOnSale", "" + (DateTime.Now.Ticks + TimeSpan.TicksPerHour));
        Field(typeof(DoodlePreferences), "initiliazed").SetValue(null, false);
        DoodlePreferences.init();

        Assert.InRange(DoodlePreferences.GetTimeOnSaleLeft(), 3600 - 5, 3600);
    }

    #endregion

    /// <summary>
    /// Across both missions, two CheckBuy1Suit calls and a repeated setting of mission 1, only 200
    /// gold is paid in all, and mission 1's process stays at 2.
    /// </summary>
    [Fact]
    public void MissionPaysOnlyWhenClaimedFromClaimable()
    {
        MissionSystem missions = MissionSystem.GetInstance();

        missions.SetMisstionProcess(0, 2);
        missions.CheckBuy1Suit();
        missions.SetMisstionProcess(1, 2);
        missions.SetMisstionProcess(1, 2);
        missions.CheckBuy1Suit();

        Assert.Equal(1000 + 200, Data.gold);
        Assert.Equal(2, missions.GetMisstionProcess(1));
    }
}
