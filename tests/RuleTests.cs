/*
 * Unit tests that run the game's own classes and pin down the rules they depend on. Score and
 * brick arithmetic is checked on PlayerKernalDataProxy. State entry, exit and rejection are
 * checked on FSMSystem. Leaderboard and best-score files are checked on RecordData. Each
 * RecordData test gets a fresh temporary data folder, so saved files never carry over between
 * tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Model;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on, through the game's own classes in this process.
/// </summary>
public class PlayerKernalDataProxyTests
{
    [Fact]
    public void StaticBrickHighIsTheHighestCornerOfTheShapeTurnedOrNot()
    {
        PlayerKernalDataProxy proxy = new PlayerKernalDataProxy(0, 11);
        // Assert.Equal with precision 3 compares after rounding to three decimals.
        Assert.Equal(0.25f, proxy.RecordStaticBrickHigh(0, 0), 3);
        // A quarter-turn of the first shape gives 0.25 × √2 ≈ 0.3536, which rounds to 0.354.
        Assert.Equal(0.354f, proxy.RecordStaticBrickHigh(0, Mathf.PI / 4), 3);
        Assert.Equal(0.25f, proxy.RecordStaticBrickHigh(4, 0), 3);
        // Shape 4 turned by π/2 reports 1.25 instead of its unturned 0.25.
        Assert.Equal(1.25f, proxy.RecordStaticBrickHigh(4, Mathf.PI / 2), 3);
    }

    [Fact]
    public void AGainRaisesTheHeightAndNoGainMarksTheBrickToVanish()
    {
        PlayerKernalDataProxy proxy = new PlayerKernalDataProxy(3, 11);
        // The proxy starts at height 3 and a brick lands at 5. The result is a gain of 2, posY and
        // endX of 4, and a high score of 5.
        proxy.JudgeIsIncreaseHighScore(5, out bool vanish, out float gain, out float posY, out float endX);
        Assert.Equal((false, 2f, 4f, 4f, 5f), (vanish, gain, posY, endX, proxy.GetHighScore()));
        // The same landing height of 5 now gives no gain, so vanish is true and posY and endX both
        // equal 5.
        proxy.JudgeIsIncreaseHighScore(5, out vanish, out gain, out posY, out endX);
        Assert.Equal((true, 0f, 5f, 5f, 5f), (vanish, gain, posY, endX, proxy.GetHighScore()));
    }

    [Fact]
    public void BrickCountsAfterAGoalAnAdAndARestore()
    {
        PlayerKernalDataProxy proxy = new PlayerKernalDataProxy(0, 1);
        // One brick is spent and the reward is then taken, leaving 11.
        proxy.DecreaseRemainBricks();
        proxy.AccessRewardBricks();
        Assert.Equal(11, proxy.CurrentRemainBricks());
        // The ad reward adds 5, taking 11 to 16.
        proxy.RewardAdsBricks();
        Assert.Equal(16, proxy.CurrentRemainBricks());
        // Both restores must run to bring the counts back to 11 bricks and a 0 high score.
        proxy.RestoreRemainBricks();
        proxy.RestoreHighScore();
        Assert.Equal((11, 0f), (proxy.CurrentRemainBricks(), proxy.GetHighScore()));
    }
}

public class FSMSystemTests
{
    /// <summary>
    /// A state that counts how often it is entered and left.
    /// </summary>
    public class CountingState : FSMState
    {
        public int entered;
        public int left;

        /// <summary>
        /// Returns this so the call can be chained straight after AddComponent.
        /// </summary>
        public CountingState Set(StateID id, Transition trans, StateID to)
        {
            stateID = id;
            AddTransition(trans, to);
            return this;
        }

        public override void DoBeforeEntering()
        {
            entered++;
        }

        public override void DoBeforeLeaving()
        {
            left++;
        }
    }

    private static CountingState State(StateID id, Transition trans, StateID to)
    {
        // CountingState is a component, so it is made through AddComponent on a GameObject named
        // after its id.
        return new GameObject(id.ToString()).AddComponent<CountingState>().Set(id, trans, to);
    }

    [Fact]
    public void ATransitionLeavesTheCurrentStateAndEntersTheTarget()
    {
        FSMSystem fsm = new FSMSystem();
        CountingState menu = State(StateID.Menu, Transition.OnClickStartPlay, StateID.Play);
        CountingState play = State(StateID.Play, Transition.OnClickPlayToPause, StateID.Pause);
        fsm.AddState(menu, null);
        fsm.AddState(play, null);
        fsm.SetCurrentState(menu);
        fsm.PerformTransition(Transition.OnClickStartPlay);
        Assert.Equal((StateID.Play, 1, 1, 1), (fsm.CurrentStateID, menu.entered, menu.left, play.entered));
    }

    [Fact]
    public void ADuplicateOrNullStateIsNotAddedAndAWrongOrNullTransitionChangesNothing()
    {
        FSMSystem fsm = new FSMSystem();
        CountingState menu = State(StateID.Menu, Transition.OnClickStartPlay, StateID.Play);
        CountingState play = State(StateID.Play, Transition.OnClickPlayToPause, StateID.Pause);
        // This state shares StateID.Play with play. The later transition must land on play and
        // never enter this one.
        CountingState duplicate = State(StateID.Play, Transition.EnterGameOver, StateID.Gameover);
        fsm.AddState(null, null);
        fsm.AddState(menu, null);
        fsm.AddState(play, null);
        fsm.AddState(duplicate, null);
        fsm.SetCurrentState(menu);
        // Menu has no OnClickPlayToPause transition, and NullTransition is also refused. So the
        // state stays Menu and menu.left stays 0.
        fsm.PerformTransition(Transition.OnClickPlayToPause);
        fsm.PerformTransition(Transition.NullTransition);
        Assert.Equal((StateID.Menu, 0), (fsm.CurrentStateID, menu.left));
        fsm.PerformTransition(Transition.OnClickStartPlay);
        Assert.Same(play, fsm.CurrentState);
        Assert.Equal(0, duplicate.entered);
    }
}

/// <summary>
/// RecordData on a data folder of its own (persistentDataPath follows XDG_DATA_HOME).
/// </summary>
public class RecordDataTests : IDisposable
{
    private readonly string data;
    private readonly string folder;

    public RecordDataTests()
    {
        // xUnit builds a new instance for each test, so every test gets its own GUID-named folder.
        data = Path.Combine(Path.GetTempPath(), "tower-rules-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", data);
        // The subfolder is created up front so the test can write the rank file before RecordData
        // loads.
        folder = Path.Combine(data, "RainbowTower");
        Directory.CreateDirectory(folder);
    }

    public void Dispose()
    {
        // A recursive delete also removes whatever files RecordData wrote.
        Directory.Delete(data, true);
    }

    private static RecordData Load()
    {
        GameObject go = new GameObject("RecordData", typeof(RecordData));
        Engine.Load(go);
        return go.GetComponent<RecordData>();
    }

    [Fact]
    public void TheLeaderboardIsSavedHighestFirstAndKeepsSeven()
    {
        // Eight scores go in. Keeping seven drops the lowest, 1, and the rest are saved in
        // descending order.
        IEnumerable<int> scores = new[] { 3, 9, 1, 12, 7, 5, 2, 8 };
        File.WriteAllLines(Path.Combine(folder, "newRankjson.txt"), scores.Select(s => "{\"name\":\"p" + s + "\",\"score\":" + s + "}"));
        Load().OnClickRank();
        string[] saved = File.ReadAllLines(Path.Combine(folder, "newRankjson.txt"));
        Assert.Equal(new[] { 12, 9, 8, 7, 5, 3, 2 }, saved.Select(l => JsonUtility.FromJson<Score>(l).score));
        // The first line must match the exact JSON text, so field order and formatting are
        // checked.
        Assert.Equal("{\"name\":\"p12\",\"score\":12}", saved[0]);
    }

    [Fact]
    public void TheBestOnlyRisesAndEveryGameCounts()
    {
        RecordData record = Load();
        record.SaveData(5);
        // The lower score of 3 leaves the best at 5 but still counts as a game.
        record.SaveData(3);
        Assert.Equal((5, 2), (record.HistoryHighScore, record.NumbersGame));
        // A second, freshly loaded instance reads the same values, which shows they were saved to
        // disk.
        RecordData next = Load();
        Assert.Equal((5, 2), (next.HistoryHighScore, next.NumbersGame));
    }
}
