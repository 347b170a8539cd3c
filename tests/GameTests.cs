/*
 * Drives the player's scenes from xUnit with the same typed commands a user would give, then
 * checks the printed lines, the GUI controls of the last frame, the save file and the scripts'
 * static fields. The constructor gives each test a fresh temporary data folder and resets the
 * shared statics. Load and Round start a scene, which clears every object, while Run carries on in
 * whatever scene is loaded, so the steps of one test build on each other in order. Console output
 * is captured per call, so each returned string holds only that call's lines.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts share statics, as in Unity, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays the player's scenes with typed commands and reads what the game prints.</summary>
public class GameTests
{
    // GUI pixels, top left, on the player's 800 x 480 screen.
    const string Play = "click 200 115", Stats = "click 200 160", SoundButton = "click 200 210", Help = "click 200 260",
        MoreApps = "click 200 305", Back = "click 40 110", Reset = "click 760 60", Pause = "click 42 42", Ok = "click 200 400";
    /// <summary>
    /// Presses at the screen centre, drags 30 px right and 40 px up in one frame and releases,
    /// taking three frames in all.
    /// </summary>
    static readonly string[] Throw = { "down 400 240", "move 430 200", "up 430 200" };
    readonly string save;

    public GameTests()
    {
        // A new temporary folder per test, so Save.txt is missing unless the test writes it.
        Application.dataPath = Directory.CreateTempSubdirectory().FullName;
        save = Path.Combine(Application.dataPath, "Save.txt");
        // These statics outlive scene loads and earlier tests, so they are zeroed here.
        GameController.score = GameController.maxInSeq = 0;
        MainMenu.timeAd = 0;
        // Releases the button, so no press held over from an earlier test carries into this one.
        Input.Mouse(0, 0, false);
    }

    /// <summary>Loads the scene, runs the commands and returns what was printed.</summary>
    static string Load(string scene, params object[] commands)
    {
        var output = new StringWriter();
        // A fresh writer per call keeps each returned string to that call's output.
        Console.SetOut(output);
        if (scene != null) Program.Load(scene);
        // A command is either a string or an array such as Throw, flattened in order.
        foreach (string command in commands.SelectMany(c => c as string[] ?? new[] { (string)c })) Program.Run(command);
        return output.ToString();
    }

    static string Run(params object[] commands) => Load(null, commands);

    /// <summary>From the menu, with the settings in Save.txt, into a round, then the commands.</summary>
    static string Round(params object[] commands) => Load("MainMenu", new object[] { "wait 1", Play, "wait 2" }.Concat(commands).ToArray());

    /// <summary>Runs frames until the round's end clip plays, for at most the round's length and a second.</summary>
    static string UntilTheEnd()
    {
        string output = "";
        // 6100 frames of 0.02 s are 122 s; the Contains check looks at all the output gathered so
        // far.
        for (int frame = 0; frame < 6100 && !output.Contains("audio clipEnd"); frame++) output += Run("wait 0.02");
        return output;
    }

    static string Drawn(string start) => GUI.drawn.FirstOrDefault(line => line.StartsWith(start));
    /// <summary>
    /// TrimEnd drops a trailing carriage return, so only whole lines that match exactly are
    /// counted.
    /// </summary>
    static int Count(string output, string line) => output.Split('\n').Count(l => l.TrimEnd() == line);
    static GameObject Find(string name) => Engine.objects.First(o => o.name == name);
    static Vector3 BallAt => Find("ball").transform.position;
    static Rigidbody Ball => Find("ball").GetComponent<Rigidbody>();
    /// <summary>
    /// Read again on every use, so it shows the file as last written.
    /// </summary>
    string[] Saved => File.ReadAllLines(save);

    [Fact]
    public void PlayWorksOnlyOnceTheButtonsAreInAndLoadsTheRoundAfterTheySlideOut()
    {
        // At 0.7 s the buttons are not in yet, so this click loads nothing even 2 s later.
        Assert.DoesNotContain("load basketball", Load("MainMenu", "wait 0.7", Play, "wait 2"));
        Assert.Equal("Button bbtn_play \"\" (16, 96, 400, 42)", Drawn("Button bbtn_play"));
        // By 1 s they are in, and the click only plays its sound; the load waits for the
        // slide-out.
        Assert.Equal("audio clickSound 1", Run("wait 0.3", Play, "wait 0.1").Trim());
        Assert.NotEqual("Button bbtn_play \"\" (16, 96, 400, 42)", Drawn("Button bbtn_play"));
        Assert.Contains("load basketball", Run("wait 2"));
        Assert.Equal("Box time2D \"120\" (570, 29, 151, 38)", Drawn("Box time2D"));
        Assert.True(ball2.firstPlay);
    }

    [Fact]
    public void StatsMergeTheLastRoundSaveAndShowThemAndBackSlidesTheButtonsIn()
    {
        // Seven lines; the later asserts show the last four as gravity, speed, sensitivity and
        // sound.
        File.WriteAllLines(save, new[] { "5", "100", "3", "20", "1.4", "0.45", "1" });
        Round(Throw, "enter ScorePlaneBegin", "enter ScorePlaneEnd", Pause, "wait 0.1");
        Assert.Equal(new[] { "9", "109", "3" }, Saved.Take(3));
        Run("wait 1", Stats, "wait 2");
        // One label per stat in the right column, 72 px apart.
        foreach (string label in new[] { "Label - \"9\" (600, 168, 1200, 48)", "Label - \"109\" (600, 240, 1200, 48)", "Label - \"3\" (600, 312, 1200, 48)" })
            Assert.Contains(label, GUI.drawn);
        Run(Back, "wait 1");
        Assert.Equal("Button bbtn_play \"\" (16, 96, 400, 42)", Drawn("Button bbtn_play"));
    }

    [Fact]
    public void SaveFileGivesDefaultsWhenMissingOrBadAndIsReadBackWhenGood()
    {
        string[] defaults = { "0", "0", "0", "20", "1.4", "0.45", "1" }, good = { "7", "50", "2", "15", "1.2", "0.5", "0" };
        Load("MainMenu", "wait 0.1");
        Assert.Equal(defaults, Saved);
        File.WriteAllLines(save, good);
        Load("MainMenu", "wait 0.1");
        Assert.Equal(good, Saved);
        Assert.Equal((15f, 1.2f, 0.5f, 0), (MainMenu.gravity, MainMenu.speed, MainMenu.sensitivity, MainMenu.soundEnable));
        // A single unparsable value sends the whole file back to the defaults, not just that line.
        File.WriteAllLines(save, good.Select(line => line == "1.2" ? "fast" : line));
        Load("MainMenu", "wait 0.1");
        Assert.Equal(defaults, Saved);
    }

    [Fact]
    public void SoundButtonFlipsSavesAndMutesAndTheClickAndTheRoundFollowIt()
    {
        Load("MainMenu", "wait 1", SoundButton);
        Assert.Equal(("0", 0f), (Saved[6], Find("MainMenu").GetComponent<AudioSource>().volume));
        Run("wait 1", SoundButton);
        Assert.Equal(("1", 0.3f), (Saved[6], Find("MainMenu").GetComponent<AudioSource>().volume));
        // A third press mutes again, so the click and the round's start clip both play at volume
        // 0.
        Run("wait 1", SoundButton, "wait 1");
        Assert.Equal(1, Count(Run(Play, "wait 1"), "audio clickSound 0"));
        Assert.Contains("audio clipStart 0", Run("wait 1", Throw));
    }

    [Fact]
    public void SettingsSlidersAreSavedOnBackAndRuleTheRound()
    {
        // Help opens the settings page; each click sets a slider while the button is held inside
        // its rect, but nothing is saved before Back.
        Load("MainMenu", "wait 1", Help, "wait 2", "click 660 200", "click 540 270", "click 600 340");
        Assert.Equal(new[] { "20", "1.4", "0.45" }, Saved.Skip(3).Take(3));
        // x 660 is three quarters of the way across a slider running from 480 to 720.
        Assert.Equal("Slider - \"25\" (480, 178, 240, 48)", Drawn("Slider"));
        Run(Back, "wait 1", Play, "wait 2");
        Assert.Equal(new[] { "25", "1.25", "0.65" }, Saved.Skip(3).Take(3));
        // The round takes the saved values: gravity straight down at 25, and the two throw
        // factors.
        Assert.Equal((0f, -25f, 1.25f, 0.65f), (Physics.gravity.x, Physics.gravity.y, ball2.initVelocity, ball2.part));
    }

    [Fact]
    public void ThrowGrabsOnTheEnlargedColliderDragsOnThePlaneAndThrowsCapped()
    {
        Round();
        // A press at x 700 is off the ball, so nothing is grabbed, nothing prints and the clock
        // does not start.
        Assert.Empty(Run("wait 1", "down 700 240", "up 700 240"));
        Assert.Equal("Box time2D \"120\" (570, 29, 151, 38)", Drawn("Box time2D"));
        // The press at x 483 grabs the ball, and the clock starts with the grab: 0.9 s later it
        // reads 119.
        Assert.Contains("audio clipStart 1", Run("down 483 240", "wait 0.9"));
        Assert.Equal("Box time2D \"119\" (570, 29, 151, 38)", Drawn("Box time2D"));
        Vector3 before = BallAt;
        Run("move 513 200");
        Vector3 after = BallAt;
        // The drag moves the ball on a plane of fixed z.
        Assert.True(after.x > before.x && after.z == before.z);
        Run("up 513 200");
        // Release velocity is speed 1.4 times sensitivity 0.45 times the last frame's x step per
        // second, divided by 1.1.
        Assert.Equal(1.4f * 0.45f * (after.x - before.x) / Time.deltaTime / 1.1f, Ball.velocity.x, 3);
        Assert.True(Ball.useGravity);
        Assert.Contains("(0.0, 15.0, 0.0)", Run(Reset, "wait 0.5", "down 400 240", "move 400 120", "up 400 120"));
        // Dragging up to y 90 sets the ball falling before any release.
        Run(Reset, "wait 0.5", "down 400 240", "move 400 90");
        Assert.True(Ball.useGravity);
        Run("up 400 90", Reset, "wait 0.5");
        // While paused, a whole throw leaves the ball where it was and without gravity.
        GameController.pause = true;
        before = BallAt;
        Run("down 400 240", "move 430 200", "up 430 200");
        Assert.Equal((before, false), (BallAt, Ball.useGravity));
    }

    [Fact]
    public void ResetPutsTheBallBackGlidesTheCameraAndKeepsTheStreakOnlyAfterABasket()
    {
        Round(Throw);
        Assert.Contains("audio clipClick 0.2", Run(Reset));
        Vector3 at = BallAt;
        // The ball returns to z 5 at a random x and y, each in [0, 1), and at rest.
        Assert.True(at.x >= 0 && at.x < 1 && at.y >= 0 && at.y < 1 && at.z == 5);
        Assert.Equal((Vector3.zero, false), (Ball.velocity, Ball.useGravity));
        Run("wait 0.2");
        // The camera glides over 0.4 s: halfway in x after 0.2 s, and at (x, y, -x) after 0.4 s.
        Assert.Equal(at.x / 2, Camera.main.transform.position.x, 4);
        Run("wait 0.2");
        Assert.Equal(new Vector3(at.x, at.y, -at.x).ToString(), Camera.main.transform.position.ToString());
        // After a floor hit, gravity stays on for 0.4 s and is off by 0.6 s.
        Run(Throw, "hit floor", "wait 0.4");
        Assert.True(Ball.useGravity);
        Run("wait 0.2");
        Assert.False(Ball.useGravity);
        Run("wait 0.5", Throw, "enter ScorePlaneBegin", "enter ScorePlaneEnd", Reset);
        // A reset after a basket keeps the streak; after a throw that only entered ScorePlaneEnd,
        // the streak drops to 0.
        Assert.Equal(1, GameController.inSeq);
        Run("wait 0.5", Throw, "enter ScorePlaneEnd", Reset);
        Assert.Equal(0, GameController.inSeq);
    }

    [Fact]
    public void BasketsScoreOnceAThrowByStreakAndCleannessAndShowTheirPoints()
    {
        // Entering ScorePlaneEnd without ScorePlaneBegin first scores nothing.
        Round(Throw, "enter ScorePlaneEnd");
        Assert.Equal(0, GameController.score);
        // The second ScorePlaneEnd of the same throw must add nothing.
        string output = Run("enter ScorePlaneBegin", "enter ScorePlaneEnd", "enter ScorePlaneEnd", "wait 0.9");
        Assert.Equal((9, 1, 1, 1), (GameController.score, GameController.inSeq, GameController.maxInSeq, Count(output, "Clean Shot")));
        Assert.Equal("Box orange \"+3\" (240, 288, 48, 48)", Drawn("Box orange"));
        Assert.NotNull(Drawn("Box green \"x3\""));
        var gold = Find("GameController").GetComponent<GameController>().styleOrange.normal.textColor;
        Assert.Equal((184, 136, 11), ((int)Math.Round(gold.r * 255), (int)Math.Round(gold.g * 255), (int)Math.Round(gold.b * 255)));
        Run("wait 0.2");
        // The popups are gone 1.1 s after the basket.
        Assert.Null(Drawn("Box orange"));
        // A throw that hits the ring before scoring adds 6 at streak 2 and draws no green box.
        output = Run(Reset, "wait 0.5", Throw, "hit ring", "enter ScorePlaneBegin", "enter ScorePlaneEnd", "wait 0.1");
        Assert.Equal((15, 2, 2), (GameController.score, GameController.inSeq, GameController.maxInSeq));
        // The ring hit prints the collider's name, then plays its clip.
        Assert.Contains("ring\naudio clipCollision 1\n", output);
        Assert.Null(Drawn("Box green"));
        Assert.Equal("Box score2D \"15\" (410, 29, 151, 38)", Drawn("Box score2D"));
        // Hits on the plane and WebCollider play no collision clip; a hit on the glass does.
        Assert.DoesNotContain("clipCollision", Run("hit plane", "hit WebCollider"));
        Assert.Contains("audio clipCollision 1", Run("hit glass"));
    }

    [Fact]
    public void RoundRunsFromTheFirstGrabEndsWithItsSoundsAndReturnsToTheMenu()
    {
        Round("wait 1");
        Assert.Equal("Box time2D \"120\" (570, 29, 151, 38)", Drawn("Box time2D"));
        Run(Throw);
        Assert.Contains("audio clipEnd 1", UntilTheEnd());
        Assert.True(GameController.endGame && GameController.timer < 1);
        // The wow clip follows about 2 s after the end clip.
        Assert.DoesNotContain("clipWow", Run("wait 1.96"));
        Assert.Contains("audio clipWow 1", Run("wait 0.1"));
        // After the end the pause button does nothing, and the menu loads by itself about 2 s
        // after the wow clip.
        Assert.Empty(Run(Pause, "wait 1.8"));
        Assert.Contains("load MainMenu", Run("wait 0.2"));
        Run("wait 1", Play, "wait 2", Throw);
        UntilTheEnd();
        // In a second round, the Ok button returns to the menu at once.
        Assert.Contains("load MainMenu", Run(Ok));
    }

    [Fact]
    public void PauseButtonReturnsToTheMenuUnlessPaused()
    {
        Round();
        GameController.pause = true;
        Assert.Empty(Run(Pause, "wait 0.1"));
        GameController.pause = false;
        Assert.Contains("load MainMenu", Run(Pause));
    }

    [Fact]
    public void AdsStartAndShowOnTheirTimerAndTheRewardNeedsTwelvePoints()
    {
        // Each start-up call runs exactly once when the menu loads, and nothing is claimed at
        // score 0.
        string output = Load("MainMenu", "wait 0.1");
        foreach (string call in new[] { "ChartBoostAndroid.init(YOUR_CHARTBOOST_APP_ID, YOUR_CHARTBOOST_APP_SIGNATURE, True)", "ChartBoostAndroid.onStart()",
            "ChartBoostAndroid.cacheInterstitial()", "ChartBoostAndroid.cacheMoreApps()", "AdMobAndroid.createBanner(ADMOB_BANNER, BOTTOM_CENTER)" })
            Assert.Equal(1, Count(output, call));
        Assert.DoesNotContain("Giftiz", output);
        Assert.Contains("ChartBoostAndroid.showMoreApps()", Run("wait 1", MoreApps));
        // 0.1 s more takes the timer past its threshold, so one ad shows and the timer starts
        // over.
        MainMenu.timeAd = 449.95f;
        Assert.Equal(1, Count(Run("wait 0.1"), "AdBuddizBinding.showAd()"));
        Assert.True(MainMenu.timeAd < 0.1f);
        Round();
        // The same timer also runs during the round.
        MainMenu.timeAd = 449.95f;
        Assert.Equal(1, Count(Run("wait 0.1"), "AdBuddizBinding.showAd()"));
        // 11 points claim nothing on the next menu load; 12 points claim the reward.
        GameController.score = 11;
        Assert.DoesNotContain("Giftiz", Load("MainMenu", "wait 0.1"));
        GameController.score = 12;
        Assert.Contains("GiftizBinding.missionComplete()", Load("MainMenu", "wait 0.1"));
    }

    [Fact]
    public void StartMenuStartLoadsTheBallSceneAndStatisticDoesNothing()
    {
        Load("start", "wait 0.1");
        // The button at y 245 does nothing; the one at y 165 loads scene1.
        Assert.Empty(Run("click 300 245", "wait 0.1"));
        Assert.Contains("load scene1", Run("click 300 165", "wait 0.1"));
        Assert.NotNull(Find("ball").GetComponent<Ball>());
    }

    [Fact]
    public void PrototypeBallDragsThrowsWithItsSmoothedDragAndRestarts()
    {
        Load("scene1", "wait 0.1");
        Vector3 start = BallAt;
        Run("down 400 240", "move 440 240", "move 480 220");
        // An 80 px right, 20 px up drag ends 4 units right and 1 unit up.
        Assert.Equal(new Vector3(start.x + 4, start.y + 1, start.z).ToString(), BallAt.ToString());
        Run("up 480 220");
        Assert.Equal((52.5f, 17.5f, true), (Ball.velocity.x, Ball.velocity.y, Ball.useGravity));
        // The button at the top left restarts the ball: back at its start, at rest and without
        // gravity.
        Run("click 50 35");
        Assert.Equal((start, Vector3.zero, false), (BallAt, Ball.velocity, Ball.useGravity));
    }
}
