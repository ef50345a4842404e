/*
 * Drives the example through GameRun the way a player would: each fact starts its own process,
 * sends commands such as click, drag, type, wait and back, and reads the printed screen dump that
 * Show returns. The Seen helpers parse that dump by matching lines on their leading path, taking
 * positions from the token after " at " and text from the first quoted field. The wait commands
 * before each assertion decide which stage of a slide, fade or fall the test sees, so changing a
 * duration changes what the assertions meet. Two facts pass first.Data to a second GameRun so the
 * saved records carry over; the first run owns the folder and deletes it last, because using
 * declarations are disposed in reverse order.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// Reads what the example's show printed, and plays the common openings of the jobs below:
/// jobs 1 to 20 of shared/JOBS.md, each in its own run of the example, as a player types them.
/// </summary>
static class Seen
{
    public static bool Has(List<string> show, string text)
    {
        // A plain substring test over every line, so a short fragment such as "MenuUnAudio" or
        // "RewardBricksByTarget" matches wherever it appears, including inside longer paths.
        return show.Any(l => l.Contains(text));
    }

    public static bool Panel(List<string> show, string name)
    {
        // Only a line that begins with the name followed by a space counts, with no trimming;
        // child lines begin with "name/" or are indented, so they never match.
        return show.Any(l => l.StartsWith(name + " "));
    }

    public static float Y(List<string> show, string path)
    {
        // The trailing space keeps "MenuUI/MenuNameUI" from matching a longer path that shares the
        // prefix; First throws when no line matches, which fails the test.
        string line = show.First(l => l.TrimStart().StartsWith(path + " "));
        // For "MenuUI/MenuBestScoreImage at 0,300 scale 1" the token after " at " is "0,300", and
        // the line below returns 300.
        string at = line.Substring(line.IndexOf(" at ") + 4).Split(' ')[0];
        return float.Parse(at.Split(',')[1], CultureInfo.InvariantCulture);
    }

    public static string Text(List<string> show, string path)
    {
        // Requires the path to be followed by a space and a quote, so only text lines match; for
        // PlayUI/PlayUIHighScore "0.6" the split on quotes gives 0.6.
        string line = show.First(l => l.TrimStart().StartsWith(path + " \""));
        return line.Split('"')[1];
    }

    /// <summary>
    /// Catches count bricks, then lets every brick fall past until the round is over.
    /// </summary>
    public static void PlayToGameOver(GameRun game, int count)
    {
        // Each Catch returns only after its brick has landed or left, so the next one starts on a
        // fresh brick.
        for (int i = 0; i < count; i++)
        {
            game.Catch();
        }
        // Dodge does the work, so the body is empty; it returns false after about 50 polls,
        // roughly 10 s, with no falling brick, which is taken as the round having run out.
        while (game.Dodge())
        {
        }
        // Gives the screen that follows the last brick time to arrive; Job07 reads GameOverUI
        // positions right after this returns.
        game.Send("wait 1.3");
    }

    /// <summary>
    /// Starts a round, catches count bricks and gives up from the pause screen into the rainbow.
    /// </summary>
    public static void GiveUp(GameRun game, int count)
    {
        // StartRound waits 2 s on the menu before clicking start, because Job02 shows that a click
        // any earlier is ignored.
        game.StartRound();
        for (int i = 0; i < count; i++)
        {
            game.Catch();
        }
        game.Send("click PlayUI/PlayPauseUI");
        // The pause panel slides in; Job13 shows that a click made before the slide ends does
        // nothing, so the wait comes before clicking the rainbow button.
        game.Send("wait 1.3");
        game.Send("click PauseUI/PauseRainbowUI");
        // Lets the rainbow screen come up, so callers can read RainbowUI entries straight away.
        game.Send("wait 3.5");
    }
}

public class MenuJobs
{
    [Fact]
    public void Job01_LaunchShowsTheMenuWithTheBestHeightAndABobbingStartButton()
    {
        using GameRun game = new GameRun();
        List<string> first = game.Show();
        // The title starts at 4270 and the best-score image at scale 0; two seconds later they sit
        // at 900 and scale 1, so this first show sees them before they have moved.
        Assert.Equal(4270, Seen.Y(first, "MenuUI/MenuNameUI"));
        Assert.True(Seen.Has(first, "MenuUI/MenuBestScoreImage at 0,300 scale 0"));
        game.Send("wait 2");
        List<string> show = game.Show();
        Assert.Equal("最佳:0m", Seen.Text(show, "MenuUI/MenuBestScoreImage/MenuHistoryhigh"));
        Assert.True(Seen.Has(show, "MenuUI/MenuBestScoreImage at 0,300 scale 1"));
        Assert.Equal(900, Seen.Y(show, "MenuUI/MenuNameUI"));
        Assert.True(Seen.Has(show, "audio 0: menu music volume 1 playing enabled"));
        // Output keeps every printed line, including those printed at launch before any command
        // echo, which Send's returned list would skip.
        Assert.Contains("Banner shown: TJZBanner", game.Output);
        Assert.Contains("Advertisement initialized: YOUR_UNITY_ADS_GAME_ID", game.Output);
        // Two samples one second apart must differ, and the later one must lie between -740 and
        // -700.
        float bob = Seen.Y(show, "MenuUI/MenuStartUI");
        game.Send("wait 1");
        float later = Seen.Y(game.Show(), "MenuUI/MenuStartUI");
        Assert.NotEqual(bob, later);
        Assert.InRange(later, -740, -700);
    }

    [Fact]
    public void Job02_StartingARoundShowsThePlayUIAndTheFirstBrick()
    {
        using GameRun game = new GameRun();
        // This click comes before the 2 s wait, and no PlayUI line follows, so the start button
        // does not react yet.
        game.Send("click MenuUI/MenuStartUI");
        game.Send("wait 2");
        Assert.DoesNotContain(game.Show(), l => l.StartsWith("PlayUI"));
        game.Send("click MenuUI/MenuStartUI");
        List<string> show = game.Show();
        Assert.Equal("11", Seen.Text(show, "PlayUI/PlayUIRemainBricksScore"));
        Assert.Equal("0.0", Seen.Text(show, "PlayUI/PlayUIHighScore"));
        Assert.False(Seen.Has(show, "MenuUI/MenuNameUI"));
        Assert.True(Seen.Has(show, "audio 0: play music volume 1 playing"));
        Assert.True(Seen.Has(show, "label 5m") && !Seen.Has(show, "(hidden)"));
        game.Send("wait 1.6");
        show = game.Show();
        Assert.Equal("10", Seen.Text(show, "PlayUI/PlayUIRemainBricksScore"));
        // Number takes the fourth space-separated word of the trimmed "target line x" line.
        Assert.Equal(-2.81f, GameRun.Number(show, "target line x", 3));
        string[] brick = Assert.Single(GameRun.Bricks(show, "falling"));
        // Bricks splits each brick line on spaces: word 3 is x and word 5 is y, the same indexes
        // GameRun uses; a new brick starts above y 8.
        Assert.True(float.Parse(brick[5], CultureInfo.InvariantCulture) > 8);
    }

    [Fact]
    public void Job15_TheRankScreenListsTheBundledEntriesAndClosesToTheMenu()
    {
        using GameRun game = new GameRun();
        game.Send("wait 2");
        game.Send("click MenuUI/MenuRankUI");
        List<string> show = game.Show();
        // Scores are collected in the order the lines appear, so the assertion also checks the
        // ranking order.
        string[] scores = show.Where(l => l.Contains("/Score \"")).Select(l => l.Split('"')[1]).ToArray();
        Assert.Equal(new[] { "15m", "10m", "5m" }, scores);
        Assert.True(Seen.Has(show, "/Name \"彩虹宝宝\""));
        Assert.Equal("0", Seen.Text(show, "RankUI/RankShareUI/GameNums"));
        Assert.False(Seen.Has(show, "MenuUI/MenuNameUI"));
        game.Send("click RankUI/RankCloseUI");
        show = game.Show();
        Assert.False(Seen.Panel(show, "RankUI"));
        Assert.True(Seen.Has(show, "MenuUI/MenuNameUI"));
    }

    [Fact]
    public void Job16_MuteDisablesBothSourcesAfterTheClickAndUnmuteEnablesThem()
    {
        using GameRun game = new GameRun();
        game.Send("wait 2");
        game.Send("click MenuUI/MenuAudioUI");
        List<string> show = game.Show();
        Assert.True(Seen.Has(show, "MenuUI/MenuAudioUI/MenuUnAudio"));
        Assert.True(Seen.Has(show, "audio 1: click volume 0.5 playing enabled"));
        game.Send("wait 0.3");
        show = game.Show();
        Assert.True(Seen.Has(show, "audio 0: menu music volume 1 stopped disabled"));
        Assert.True(Seen.Has(show, "audio 1: click volume 0.5 stopped disabled"));
        game.Send("click MenuUI/MenuAudioUI");
        show = game.Show();
        Assert.False(Seen.Has(show, "MenuUnAudio"));
        // Exactly two audio lines, one per source, must end with " enabled" after the second
        // click.
        Assert.Equal(2, show.Count(l => l.StartsWith("audio") && l.EndsWith(" enabled")));
    }

    [Fact]
    public void Job17_ShareWritesAPngAndHandsItOn()
    {
        using GameRun game = new GameRun();
        game.Send("wait 2");
        List<string> printed = game.Send("click MenuUI/MenuShareUI");
        // The file lands under tmp because GameRun points TMPDIR at Data/tmp.
        string file = Path.Combine(game.Data, "tmp", "RainbowTower", "shared img.png");
        Assert.Contains("Share: file " + file + " subject \"Subject goes here\" text \"Hello world!\"", printed);
        // These four bytes begin the PNG file signature.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(file).Take(4));
    }

    [Fact]
    public void Job18_RatingSendsAViewIntentForTheStoreToTheActivity()
    {
        using GameRun game = new GameRun();
        game.Send("wait 2");
        // Assert.Single also checks that the click prints exactly one line.
        string intent = Assert.Single(game.Send("click MenuUI/MenuStarUI"));
        Assert.Contains("currentActivity startActivity: android.content.Intent (action android.content.Intent.ACTION_VIEW, "
            + "data android.net.Uri (value taptap://taptap.com/app?YOUR_TAPTAP_APP_ID), package com.taptap)", intent);
    }

    [Fact]
    public void Job19_BackShowsTheHintAndTwiceWithinTwoSecondsQuits()
    {
        using GameRun game = new GameRun();
        game.Send("back");
        Assert.Equal("再按一次退出游戏", Seen.Text(game.Show(), "QuitUI/TipText"));
        // After 3.2 s the hint panel has gone, so the next back starts a new pair rather than
        // quitting.
        game.Send("wait 3.2");
        Assert.False(Seen.Panel(game.Show(), "QuitUI"));
        game.Send("back");
        game.Send("wait 1");
        game.Send("back");
        // Exited waits up to 5 s for the process to end after the second back, sent one second
        // after the first.
        Assert.True(game.Exited);
    }
}

public class PlayJobs
{
    [Fact]
    public void Job03_DragMovesThePaddleByTheWorldDistanceClampedAndNotWhilePaused()
    {
        using GameRun game = new GameRun();
        game.StartRound();
        game.Send("wait 1");
        // With camera size 5, Catch's formula gives 1080 / (2 × 5 × 0.5625) = 192 pixels per world
        // unit; 732 − 540 = 192, so the paddle moves to x 1.
        game.Send("drag 540 732");
        Assert.Equal(1, GameRun.Number(game.Show(), "paddle x", 2));
        // 3000 − 540 = 2460 pixels is about 12.8 units, but the paddle stops at 2.81.
        game.Send("drag 540 3000");
        Assert.Equal(2.81f, GameRun.Number(game.Show(), "paddle x", 2));
        game.Send("click PlayUI/PlayPauseUI");
        // While paused, a drag to the far left leaves the paddle where it was.
        game.Send("drag 540 0");
        Assert.Equal(2.81f, GameRun.Number(game.Show(), "paddle x", 2));
    }

    [Fact]
    public void Job04_ACaughtBrickSettlesAndTheCameraZoomsOutAboveOnePointOne()
    {
        using GameRun game = new GameRun();
        game.StartRound();
        // Catch returns the screen from after the brick has landed.
        List<string> show = game.Catch();
        Assert.Single(GameRun.Bricks(show, "settled"));
        Assert.Equal("0.6", Seen.Text(show, "PlayUI/PlayUIHighScore"));
        Assert.True(Seen.Has(show, "audio 1: brick landing"));
        game.Catch();
        game.Catch();
        game.Send("wait 1");
        show = game.Show();
        Assert.Equal("1.6", Seen.Text(show, "PlayUI/PlayUIHighScore"));
        // Three catches and a second's wait bring the camera size from 5 to 5.25.
        Assert.Equal(5.25f, GameRun.Number(show, "camera size", 2));
        Assert.Equal(-2.95f, GameRun.Number(show, "target line x", 3));
    }

    [Fact]
    public void Job05_ReachingFiveMetresGivesElevenBricksAndRaisesTheGoal()
    {
        using GameRun game = new GameRun();
        game.StartRound();
        List<string> show = null;
        for (int i = 0; i < 10; i++)
        {
            show = game.Catch();
        }
        Assert.Equal("5.1", Seen.Text(show, "PlayUI/PlayUIHighScore"));
        Assert.True(int.Parse(Seen.Text(show, "PlayUI/PlayUIRemainBricksScore")) >= 11);
        Assert.True(Seen.Has(show, "RewardBricksByTarget"));
        Assert.True(Seen.Has(show, "audio 1: add score"));
        Assert.True(Seen.Has(show, "label 10m"));
        game.Send("wait 1.6");
        show = game.Show();
        // Word 5 of the trimmed "target line x" line, compared after the label has changed to 10m.
        Assert.Equal(10.13f, GameRun.Number(show, "target line x", 5));
        Assert.False(Seen.Has(show, "RewardBricksByTarget"));
    }

    [Fact]
    public void Job06_AMissedBrickIsRemovedAndStillCounted()
    {
        using GameRun game = new GameRun();
        game.StartRound();
        game.Send("wait 1.6");
        string[] brick = Assert.Single(GameRun.Bricks(game.Show(), "falling"));
        // Word 3 is x; the paddle is dragged to the opposite edge so the brick misses.
        bool right = float.Parse(brick[3], CultureInfo.InvariantCulture) > 0;
        game.Send(right ? "drag 540 -3000" : "drag 540 3000");
        game.Send("wait 2.1");
        List<string> show = game.Show();
        // After 2.1 s the missed brick is still listed as falling, below y 0.
        Assert.Contains(GameRun.Bricks(show, "falling"), b => b[3] == brick[3] && float.Parse(b[5], CultureInfo.InvariantCulture) < 0);
        game.Send("wait 0.3");
        show = game.Show();
        // An empty state string matches every brick line, since Contains("") is always true, so
        // the brick must be gone in any state.
        Assert.DoesNotContain(GameRun.Bricks(show, ""), b => b[3] == brick[3] && float.Parse(b[5], CultureInfo.InvariantCulture) < 0);
        Assert.Equal("9", Seen.Text(show, "PlayUI/PlayUIRemainBricksScore"));
    }

    [Fact]
    public void Job13_PauseStopsTimeAndContinueResumesOnceTheSlideHasEnded()
    {
        using GameRun game = new GameRun();
        game.StartRound();
        game.Send("wait 1.8");
        game.Send("click PlayUI/PlayPauseUI");
        game.Send("click PauseUI/PauseContinueGameUI");
        List<string> show = game.Show();
        string y = GameRun.Bricks(show, "falling")[0][5];
        float paddle = GameRun.Number(show, "paddle x", 2);
        game.Send("wait 1");
        game.Send("drag 540 900");
        show = game.Show();
        Assert.True(Seen.Has(show, "time scale 0") && Seen.Has(show, "PauseUI/PauseContinueGameUI at 0,-370"));
        Assert.Equal(y, GameRun.Bricks(show, "falling")[0][5]);
        Assert.Equal(paddle, GameRun.Number(show, "paddle x", 2));
        // A second Continue after the slide has ended does resume, and the brick moves again.
        game.Send("click PauseUI/PauseContinueGameUI");
        game.Send("wait 0.2");
        show = game.Show();
        Assert.True(Seen.Has(show, "time scale 1") && !Seen.Panel(show, "PauseUI"));
        Assert.NotEqual(y, GameRun.Bricks(show, "falling")[0][5]);
    }
}

public class RoundEndJobs
{
    [Fact]
    public void Job07_OutOfBricksShowsTheGameOverScreenAndStopsTime()
    {
        using GameRun game = new GameRun();
        game.StartRound();
        // Zero catches, so every brick is dodged until they run out.
        Seen.PlayToGameOver(game, 0);
        List<string> show = game.Show();
        Assert.True(Seen.Has(show, "time scale 0"));
        Assert.Equal("0", Seen.Text(show, "PlayUI/PlayUIRemainBricksScore"));
        Assert.Equal(-370, Seen.Y(show, "GameOverUI/GameOverRewardAdsUI"));
        Assert.Equal(-870, Seen.Y(show, "GameOverUI/GameOverRainbowUI"));
    }

    [Fact]
    public void Job08_ARewardAdGrantsFiveBricksOnceARound()
    {
        using GameRun game = new GameRun();
        game.StartRound();
        Seen.PlayToGameOver(game, 0);
        List<string> printed = game.Send("click GameOverUI/GameOverRewardAdsUI");
        // printed[0] is the first line after the click's echo.
        Assert.Equal("Rewarded video shown: YOUR_ADMOB_REWARDED_AD_UNIT_ID", printed[0]);
        Assert.Contains("Rewarded video loaded: YOUR_ADMOB_REWARDED_AD_UNIT_ID", printed);
        game.Send("wait 0.6");
        List<string> show = game.Show();
        Assert.True(Seen.Has(show, "time scale 1") && !Seen.Panel(show, "GameOverUI"));
        Assert.Equal("5", Seen.Text(show, "PlayUI/PlayUIRemainBricksScore"));
        Assert.True(Seen.Has(show, "RewardBricksByAds"));
        // A second game over in the same round must show the rainbow button but no reward-ad
        // button.
        Seen.PlayToGameOver(game, 0);
        show = game.Show();
        Assert.True(Seen.Has(show, "GameOverUI/GameOverRainbowUI"));
        Assert.False(Seen.Has(show, "GameOverRewardAdsUI"));
    }

    [Fact]
    public void Job09_TheRainbowEndsTheRoundAndSavesTheRecords()
    {
        using GameRun game = new GameRun();
        game.StartRound();
        // One catch gives a score of 1, as the saved HistoryHighScore shows.
        Seen.PlayToGameOver(game, 1);
        game.Send("click GameOverUI/GameOverRainbowUI");
        List<string> show = game.Show();
        Assert.NotEmpty(GameRun.Bricks(show, "rainbow from"));
        Assert.DoesNotContain(GameRun.Bricks(show, "settled"), b => b.Length == 7);
        // The whole prefs file must hold exactly these two lines in this order.
        Assert.Equal(new[] { "HistoryHighScore=1", "NumbersGame=1" }, File.ReadAllLines(game.SaveFile("PlayerPrefs.txt")));
        game.Send("wait 1.5");
        show = game.Show();
        Assert.Equal(2, GameRun.Number(show, "paddle x", 2));
        // In "audio 0: menu music volume 1 ..." word 5 is the volume, so this checks the music is
        // fading.
        Assert.True(GameRun.Number(show, "audio 0:", 5) < 1);
        game.Send("wait 2.5");
        show = game.Show();
        Assert.Equal("1", Seen.Text(show, "RainbowUI/Rainbow3/RainbowHistoryhigh/Historyhigh"));
        Assert.Equal("1", Seen.Text(show, "RainbowUI/Rainbow3/RainbowCurrentScore/CurrentScore"));
        Assert.True(Seen.Has(show, "RainbowUI/Rainbow3/RainbowNameUI at 0,100 scale 1"));
        Assert.True(Seen.Has(show, "audio 0: menu music volume 1 playing"));
    }

    [Fact]
    public void Job09_AfterASaveTheNameButtonMeasuresTheRoundAgainstTheNewLastPlace()
    {
        using GameRun first = new GameRun();
        // Two backs within the hint time quit the first run, as Job19 shows, before its data
        // folder is edited.
        first.Send("back");
        first.Send("back");
        // Seven ranking entries, six at 5 and a last one at 0, so a round of 1 beats last place.
        File.WriteAllLines(first.SaveFile("newRankjson.txt"), Enumerable.Repeat("{\"name\":\"p\",\"score\":5}", 6).Append("{\"name\":\"z\",\"score\":0}"));
        using GameRun game = new GameRun(first.Data);
        Seen.GiveUp(game, 1);
        game.Send("wait 0.5");
        Assert.True(Seen.Has(game.Show(), "RainbowUI/Rainbow3/RainbowNameUI at 0,100 scale 1"));
        game.Send("click RainbowUI/Rainbow1/RainbowGoHomeUI");
        // Going home stores the default name with score 1 in the seventh slot, where the entry
        // with score 0 was.
        Assert.Equal("{\"name\":\"彩虹宝宝\",\"score\":1}", File.ReadAllLines(game.SaveFile("newRankjson.txt"))[6]);
        Seen.GiveUp(game, 0);
        List<string> show = game.Show();
        Assert.Equal("0", Seen.Text(show, "RainbowUI/Rainbow3/RainbowCurrentScore/CurrentScore"));
        // A round of 0 no longer beats the new last place of 1, so the name button stays at scale
        // 0; the four spaces are the dump's indent for child lines.
        Assert.Contains("    RainbowUI/Rainbow3/RainbowNameUI at 0,100 scale 0", show);
    }

    [Fact]
    public void Job10_ANameGoesOnTheLeaderboard()
    {
        using GameRun game = new GameRun();
        // Three catches give a score of 2, as Job12's saved entry also shows.
        Seen.GiveUp(game, 3);
        game.Send("click RainbowUI/Rainbow3/RainbowNameUI");
        game.Send("type Ann");
        game.Send("click RankUI/InputUI/Input/InputButton");
        string[] saved = File.ReadAllLines(game.SaveFile("newRankjson.txt"));
        // The three bundled entries plus the new one; Ann's score of 2 is placed after the bundled
        // 5m entry.
        Assert.Equal(4, saved.Length);
        Assert.Equal("{\"name\":\"彩虹宝宝\",\"score\":5}", saved[2]);
        Assert.Equal("{\"name\":\"Ann\",\"score\":2}", saved[3]);
        List<string> show = game.Show();
        Assert.True(Seen.Has(show, "/Name \"Ann\"") && Seen.Has(show, "/Score \"2m\""));
        Assert.False(Seen.Has(show, "InputButton"));
        // After submitting, the input field shows empty brackets and its button line is gone.
        Assert.True(Seen.Has(show, "RankUI/InputUI/Input/InputField [] "));
    }

    [Fact]
    public void Job11_RainbowToMenuSavesTheDefaultNameAndClearsTheRainbow()
    {
        using GameRun game = new GameRun();
        Seen.GiveUp(game, 1);
        Assert.NotEmpty(GameRun.Bricks(game.Show(), "rainbow from"));
        game.Send("click RainbowUI/Rainbow1/RainbowGoHomeUI");
        Assert.Contains("{\"name\":\"彩虹宝宝\",\"score\":1}", File.ReadAllLines(game.SaveFile("newRankjson.txt")));
        game.Send("wait 2");
        List<string> show = game.Show();
        // Two seconds after going home, not a single brick line is left, in any state.
        Assert.Empty(GameRun.Bricks(show, ""));
        Assert.False(Seen.Panel(show, "RainbowUI"));
        Assert.Equal(900, Seen.Y(show, "MenuUI/MenuNameUI"));
    }

    [Fact]
    public void Job12_RainbowToANewRoundSavesAndRestoresBricksAndCamera()
    {
        using GameRun game = new GameRun();
        Seen.GiveUp(game, 3);
        // Three catches have zoomed the camera out to 5.25, and the restart must bring it back.
        Assert.Equal(5.25f, GameRun.Number(game.Show(), "camera size", 2));
        game.Send("click RainbowUI/Rainbow2/RainbowRestartGameUI");
        Assert.Contains("{\"name\":\"彩虹宝宝\",\"score\":2}", File.ReadAllLines(game.SaveFile("newRankjson.txt")));
        game.Send("wait 0.6");
        List<string> show = game.Show();
        Assert.Equal("11", Seen.Text(show, "PlayUI/PlayUIRemainBricksScore"));
        Assert.Equal(5, GameRun.Number(show, "camera size", 2));
        // Both checked values come from the same "camera size" line, words 2 and 4.
        Assert.Equal(3, GameRun.Number(show, "camera size", 4));
        game.Send("wait 1");
        show = game.Show();
        // After one more second the new round's first brick is falling and the count has dropped
        // by one.
        Assert.Single(GameRun.Bricks(show, "falling"));
        Assert.Equal("10", Seen.Text(show, "PlayUI/PlayUIRemainBricksScore"));
    }

    [Fact]
    public void Job14_GivingUpFromThePauseScreenEndsTheRoundInARainbow()
    {
        using GameRun game = new GameRun();
        Seen.GiveUp(game, 0);
        List<string> show = game.Show();
        Assert.Equal("0", Seen.Text(show, "RainbowUI/Rainbow3/RainbowCurrentScore/CurrentScore"));
        // Giving up with no catches still counts as a game played.
        Assert.Contains("NumbersGame=1", File.ReadAllLines(game.SaveFile("PlayerPrefs.txt")));
        Assert.False(Seen.Panel(show, "PauseUI") || Seen.Panel(show, "PlayUI"));
    }

    [Fact]
    public void Job20_ASecondLaunchShowsTheSavedRecords()
    {
        using GameRun first = new GameRun();
        Seen.GiveUp(first, 1);
        first.Send("click RainbowUI/Rainbow3/RainbowNameUI");
        first.Send("type Ann");
        first.Send("click RankUI/InputUI/Input/InputButton");
        // The double back quits the first run so that the second run starts from the saved files.
        first.Send("back");
        first.Send("back");
        using GameRun game = new GameRun(first.Data);
        game.Send("wait 2");
        Assert.Equal("最佳:1m", Seen.Text(game.Show(), "MenuUI/MenuBestScoreImage/MenuHistoryhigh"));
        game.Send("click MenuUI/MenuRankUI");
        List<string> show = game.Show();
        Assert.Equal("1", Seen.Text(show, "RankUI/RankShareUI/GameNums"));
        Assert.True(Seen.Has(show, "/Name \"Ann\""));
        game.Send("click RankUI/RankCloseUI");
        Seen.GiveUp(game, 0);
        // The best of 1 from the first run stays even after a round scoring 0.
        Assert.Equal("1", Seen.Text(game.Show(), "RainbowUI/Rainbow3/RainbowHistoryhigh/Historyhigh"));
    }
}
