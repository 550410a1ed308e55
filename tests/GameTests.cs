using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

// Plays the host's scenes through the engine stand-in's frame loop, whose state is static.
public class GameTests
{
    List<Transform> prefabs;

    /// <summary>
    /// Engine state is static and each test gets a fresh instance, so the constructor resets time
    /// scale, axis and quit, and reloads the title.
    /// </summary>
    public GameTests()
    {
        // A lost round leaves the time scale at 0.
        Time.timeScale = 1;
        Input.horizontal = 0;
        Engine.quit = false;
        Host.Begin();
    }

    static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Command(command);
        }
    }

    static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    static string TextOf(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    static string SpritesOf(string name)
    {
        return Find(name).tag + Find("Body").GetComponent<SpriteRenderer>().sprite.name + Find("Head").GetComponent<SpriteRenderer>().sprite.name;
    }

    static List<GameObject> Waste()
    {
        return Engine.Active().Where(o => o.GetComponent<Rubbish>() != null).ToList();
    }

    static int Score()
    {
        return Find("Player").GetComponent<Player>().score;
    }

    static void Load(int scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame(0.02f);
    }

    // The game with its spawner and first waste gone, so that only dropped waste falls.
    void LoadQuietGame()
    {
        Load(1);
        // The prefabs are kept before RubbishHome goes, so Drop can still copy them.
        prefabs = Find("RubbishHome").GetComponent<RubbishHome>().rubbish;
        UnityEngine.Object.Destroy(Find("RubbishHome"));
        Waste().ForEach(UnityEngine.Object.Destroy);
        // Destroyed objects leave the scene only at the end of a frame, so this frame clears them.
        Engine.Frame(0.02f);
    }

    GameObject Drop(int type, float x)
    {
        // Types 1 to 4 copy prefabs 0 to 3 into the scene at height 0.
        return UnityEngine.Object.Instantiate(prefabs[type - 1], new Vector3(x, 0, 0), Quaternion.identity).gameObject;
    }

    [Fact]
    public void TitleTypesIntroFadesCoverAndShowsInstructions()
    {
        Run("click Start", "wait 1");
        Assert.InRange(TextOf("IntroText").Length, 1, 5);
        Assert.InRange(Find("Cover").GetComponent<Image>().color.a, 0.7f, 0.9f);
        Run("wait 9");
        Assert.Equal("Sort the falling waste into the right bin.", TextOf("IntroText"));
        Assert.Null(Find("Cover"));
        Run("click Instruction");
        Assert.NotNull(Find("Help"));
        Run("click Hide", "click Next", "wait 0.24");
        Assert.Null(Find("Help"));
        Assert.Equal(1, Engine.scene);
    }

    [Fact]
    public void SignInLogsProfileOrCancellation()
    {
        TextWriter console = Console.Out;
        StringWriter signedIn = new StringWriter(), cancelled = new StringWriter();
        Console.SetOut(signedIn);
        Host.Begin();
        // This is set between the two Begin calls, so only the second sign-in is cancelled; it is
        // cleared so that later tests sign in as usual.
        Environment.SetEnvironmentVariable("TAPTAP_LOGIN", "cancel");
        Console.SetOut(cancelled);
        Host.Begin();
        Environment.SetEnvironmentVariable("TAPTAP_LOGIN", null);
        Console.SetOut(console);
        Assert.Contains("TapTap 登录成功 profile: {\"name\":\"" + Environment.UserName + "\"}", signedIn.ToString());
        Assert.Contains("登录取消", cancelled.ToString());
        Assert.DoesNotContain("nobody is signed in", cancelled.ToString());
    }

    [Fact]
    public void KeysAndHeldBinButtonsSwitchBin()
    {
        Load(1);
        // One 0.02 s wait is one frame, and a key is held only for that frame.
        Run("key UpArrow", "wait 0.02");
        Assert.Equal("Type3body1head1", SpritesOf("Player"));
        Run("down Bin3", "wait 0.02", "up Bin3");
        Assert.Equal("Type1body3head3", SpritesOf("Player"));
        // Exit comes before the frame and ends the hold, so no switch happens.
        Run("down Bin4", "exit Bin4", "wait 0.02");
        Assert.Equal("Type1body3head3", SpritesOf("Player"));
    }

    [Fact]
    public void AxisAndMoveButtonsMoveThePlayerWithinBounds()
    {
        Load(1);
        Run("axis 1", "wait 1", "axis 0");
        Assert.Equal(1.95f, Find("Player").transform.position.x);
        Run("down Left", "wait 0.2", "up Left", "wait 0.2");
        Assert.Equal(0.95f, Find("Player").transform.position.x, 3);
        Run("down Left", "wait 1");
        // The player stops at 1.95 and -1.95 on either side.
        Assert.Equal(-1.95f, Find("Player").transform.position.x);
    }

    [Fact]
    public void WasteFallsFromRandomPlaces()
    {
        Load(1);
        Run("wait 1.1");
        List<GameObject> waste = Waste();
        Assert.Equal(2, waste.Count);
        Assert.All(waste, w => Assert.InRange(w.transform.position.x, -2.3f, 2.3f));
        Assert.NotEqual(waste[0].transform.position.x, waste[1].transform.position.x);
        Assert.True(waste[0].transform.position.y < waste[1].transform.position.y);
    }

    [Fact]
    public void CatchingMatchingWasteScoresOnceAndRemovesIt()
    {
        LoadQuietGame();
        // At x 0.5 the 1 wide waste box still overlaps the player at x 0; falling from 0, it
        // reaches y -2 after about 0.64 s, since 2 = 9.81 t² / 2.
        GameObject waste = Drop(3, 0.5f);
        Run("wait 1.5");
        Assert.Equal("Score100", TextOf("Score"));
        Assert.DoesNotContain(waste, Engine.Active());
        Assert.True(Find("GM").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void WrongBinCosts50ThenNothingAndAMissCosts10()
    {
        LoadQuietGame();
        GameObject wrong = Drop(1, 0);
        // By 0.75 s the waste has met the player; the next 0.5 s shows it is charged once, with
        // its tag now Rubbish.
        Run("wait 0.75");
        Assert.Equal(-50, Score());
        Run("wait 0.5");
        Assert.Equal(("Rubbish", -50), (wrong.tag, Score()));
        // At x 2 the waste misses the player and reaches the ground box after about 0.9 s, so the
        // score goes from -50 to -60.
        Drop(1, 2);
        Run("wait 1.5");
        Assert.Equal("Score-60", TextOf("Score"));
    }

    [Fact]
    public void ClockLosesAtTheTargetScoreAndWinsAboveIt()
    {
        LoadQuietGame();
        Assert.Equal("90", TextOf("Time"));
        Find("Player").GetComponent<Player>().score = 8000;
        // This is the 90 s clock plus a margin; a score of exactly 8000 loses.
        Run("wait 92.1");
        Assert.Equal(("0", "得分：8000", 0f), (TextOf("Time"), TextOf("RetryScore"), Time.timeScale));
        Assert.Null(Find("End"));

        Time.timeScale = 1;
        LoadQuietGame();
        Find("Player").GetComponent<Player>().score = 8001;
        Run("wait 92.1");
        Assert.Null(Find("Retry"));
        Assert.Null(Find("GM").GetComponent<AudioSource>().clip);
        Run("wait 10");
        Assert.Equal("Well sorted! The town is clean.", TextOf("EndText"));
    }

    [Fact]
    public void RestartReloadsTheGameAtFullSpeed()
    {
        LoadQuietGame();
        // The 51 frames after the restart take the new clock from 90 to 89.
        Run("wait 92.1", "click Restart", "wait 1.02");
        Assert.Equal(("89", 0), (TextOf("Time"), Score()));
        Assert.Null(Find("Retry"));
    }

    [Fact]
    public void MuteHoldsIntoTheNextScene()
    {
        Run("click Audio");
        Load(1);
        Assert.Equal((0f, "off"), (Find("GM").GetComponent<AudioSource>().volume, Find("Audio").GetComponent<Image>().sprite.name));
        Run("click Audio");
        Assert.Equal((1f, "on"), (Find("GM").GetComponent<AudioSource>().volume, Find("Audio").GetComponent<Image>().sprite.name));
    }

    [Fact]
    public void CloudChangesSpriteEvery1Point5Seconds()
    {
        Load(1);
        Run("wait 1.52");
        Assert.Equal("cloud2", Find("Cloud").GetComponent<SpriteRenderer>().sprite.name);
        Run("wait 1.5");
        Assert.Equal("cloud1", Find("Cloud").GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void TallScreenWidensTheCamera()
    {
        Load(1);
        // At 600 by 1200 the size grows by 1200 / 800, so 3.75 × 1.5 = 5.625. The screen is
        // restored afterwards because the constructor does not reset it.
        Run("screen 600 1200", "wait 0.02", "screen 600 800");
        Assert.Equal(5.625f, Find("Camera").GetComponent<Camera>().orthographicSize);
    }

    [Fact]
    public void EndingPanelLoadsScene2()
    {
        Load(1);
        // The panel is shown directly rather than after 90 s of play.
        Find("GM").GetComponent<TimeController>().end.gameObject.SetActive(true);
        Run("click Next", "wait 0.02");
        Assert.Equal(2, Engine.scene);
    }

    [Fact]
    public void ExitEndsTheProgram()
    {
        Load(2);
        Run("click Exit");
        Assert.True(Engine.quit);
    }
}
