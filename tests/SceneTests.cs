/*
 * End-to-end tests that drive the game through Player command lines such as "click menu OnResume",
 * "send launch jump2CallBack", "toggle agree on", "aim x y", "shoot pull" and "wait seconds". They
 * then check the printed output and component state. LaunchTests cover the launch buttons, the
 * delayed load after a video and the consent scene. TableTests cover racking, aiming, shooting,
 * scoring, spares and winning. MenuTests cover the pause menu, themes and sound.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LaunchTests : GameTest
{
    [Fact]
    public void PlayLoadsTheTableWithOneSpareAndTheOtherButtonsReachOut()
    {
        // Each button's output appears in click order. Jump, clicked last, ends with the
        // SampleScene load, a score of 0 and one spare.
        Run("click launch MoreGame", "click launch CCTS", "click launch yinsi", "click launch Jump", "wait 0.1");
        Assert.Contains("activity: MoreGame\nactivity: CCTS\nopen: https://privacy.example/x1/njmksite.html\nactivity: ChaPing\nscore: 0\nscene: SampleScene", Output);
        Assert.Equal(1, Find<PELives>().Count);
    }

    [Fact]
    public void TheWatchedVideoLoadsTheTableTwoSecondsLaterWithThreeSpares()
    {
        // The load comes two seconds after the video callback: it has not happened by 1.9 s, it
        // has by 2.1 s, and it brings three spares instead of one.
        Run("click launch jump2", "send launch jump2CallBack", "wait 1.9");
        Assert.Contains("activity: jumpShowVD", Output);
        Assert.DoesNotContain("SampleScene", Output);
        Run("wait 0.2");
        Assert.Contains("scene: SampleScene", Output);
        Assert.Equal(3, Find<PELives>().Count);
    }

    [Fact]
    public void TheAgeLabelShowsTheActivitysAnswer()
    {
        // Everything after the method name, here "18+ only", is passed on as the argument.
        Run("send age AgeCallBack 18+ only");
        Assert.Contains("activity: ChangeAgeText", Output);
        Assert.Contains("age: 18+ only", Output);
    }

    [Fact]
    public void TheConsentScreenWaitsForPlayWhichFollowsTheToggleAndIsSkippedOnceAgreed()
    {
        // Scene 2 prints as Consent. Wait(0) lets it start before the toggles are used.
        SceneManager.LoadScene(2);
        Player.Wait(0);
        Run("toggle agree off", "click first Privace");
        Assert.False(Find<FirstScript>().play.interactable);
        Run("toggle agree on");
        Assert.True(Find<FirstScript>().play.interactable);
        Assert.EndsWith("scene: Consent\nopen: http://203.0.113.10/x1/askj.html\n", Output);

        // PlayClick stores isFirst = 1, so a later load of scene 2 passes straight on to Launch.
        Run("click play PlayClick");
        Assert.Equal(1, PlayerPrefs.GetInt("isFirst"));
        Clear();
        SceneManager.LoadScene(2);
        Run("wait 0.1");
        Assert.Contains("scene: Consent\nscene: Launch\n", Output);
    }
}

public class TableTests : GameTest
{
    [Fact]
    public void TheAddBallPanelHidesOnYesAndClose()
    {
        Run("click launch Jump");
        var panel = GameObject.Find("addBallPanel");
        Run("click addBallPanel ButtonClick");
        Assert.False(panel.activeSelf);
        panel.SetActive(true);
        Run("click addBallPanel Close");
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void ANewGameRacksTheBallsAndPutsTheCueBallAtTheStart()
    {
        // The saved highscore is set before launch, so the HUD must show 70.
        PEGameSettings.instance.data.highscore = 70;
        Run("click launch Jump", "wait 0.1");
        Assert.Equal(new[] { 1, 2, 3 }, Find<PEBalls>().transform.Cast<Transform>().Select(b => b.GetComponent<PEBall>().number));
        Assert.Contains("score: 0\nscene: SampleScene\nhighScore: 70", Output);
        Assert.Equal(1, Find<PELives>().Count);
        Assert.Equal(6, All<Text>().Count(t => t.name == "label"));
        AssertNear(At("start"), CueBall().transform.position);
        AssertNear(At("start"), At("rotate"));
    }

    [Fact]
    public void ThePointerTurnsTheAimButAPressOnTheMenuButtonDoesNot()
    {
        // The expected (0, 1) holds only if the start point lies straight below (-3, 5). The later
        // menu click must leave the aim unchanged.
        Run("click launch Jump", "aim -3 5");
        AssertNear(new Vector3(0, 1), Find<PERotate>().GetDirection());
        Run("click menuButton OnMenu");
        AssertNear(new Vector3(0, 1), Find<PERotate>().GetDirection());
    }

    [Fact]
    public void APullFiresTheCueBallWithPullTimesForceAndASmallOneGivesTheAimBack()
    {
        // A pull of 0.05 is too small: the cue ball stays still and aiming stays enabled. A pull
        // of 0.5 must then send the ball straight down at 5.5 to 6 units per second after 0.15 s.
        Run("click launch Jump", "aim -3 -5", "shoot 0.05", "wait 0.5");
        Assert.Equal(0, CueBall().GetComponent<Rigidbody2D>().velocity.magnitude);
        Assert.True(Find<PERotate>().enable);
        Run("shoot 0.5", "wait 0.15");
        Assert.InRange(CueBall().GetComponent<Rigidbody2D>().velocity.magnitude, 5.5f, 6);
        AssertNear(new Vector3(0, -1), CueBall().GetComponent<Rigidbody2D>().velocity.normalized);
    }

    [Fact]
    public void TheFirstPotScoresTenTimesTheNumberAndALaterOneThePocketsMultiplier()
    {
        Run("click launch Jump");
        // The first pot gives 10, and the second brings the total to 22, so it adds 12.
        Shot(6, 3);
        Assert.Contains("score: 10\n", Output);
        Shot(6, -3);
        Assert.Contains("score: 22\n", Output);
    }

    [Fact]
    public void TheMultipliersMoveOnAfterEachScoringTurnAndTheTwoBestPocketsShowTheirLines()
    {
        Run("click launch Jump");
        // After the first scoring turn, x1 to x10 still sit over pockets 0 to 5. After the second,
        // each has moved one pocket on, with x10 wrapping round to pocket 0.
        Shot(6, 3);
        AssertLabels(0, 1, 2, 3, 4, 5);
        Shot(6, -3);
        AssertLabels(1, 2, 3, 4, 5, 0);
    }

    static void AssertLabels(params int[] pockets)
    {
        var labels = All<Text>().Where(t => t.name == "label").ToArray();
        string[] texts = { "x1", "x2", "x4", "x6", "x8", "x10" };
        for (var i = 0; i < 6; i++)
        {
            Assert.Equal(texts[i], labels[i].text);
            AssertNear(At("pocket" + pockets[i]), labels[i].transform.position);
            // Only the lines of the two largest multipliers, x8 and x10, are fully opaque; the
            // rest have alpha 0.
            Assert.Equal(i >= 4 ? 1 : 0, GameObject.Find("line" + pockets[i]).GetComponent<SpriteRenderer>().color.a);
        }
    }

    [Fact]
    public void AFoulOrALaterMissCostsASpareThatRollsInAndWithNoneLeftTheGameIsOver()
    {
        PlayerPrefs.SetInt("aaa", 0);
        Run("click launch Gojump2");
        var lives = Find<PELives>();
        // The opening miss costs nothing. Its stop point is kept to compare with a later miss.
        Shot(-3, -10);
        var stop = CueBall().transform.position;
        Assert.Equal(3, lives.Count);
        // This shot is a foul. It costs a spare, plays the foul sound and puts the cue ball back
        // at the start at full scale.
        Shot(-6, -3);
        Assert.Equal(2, lives.Count);
        Assert.Contains("sound: foul", Output);
        AssertNear(At("start"), CueBall().transform.position);
        Assert.Equal(Vector3.one, CueBall().transform.localScale);
        // A later miss costs a spare but leaves the cue ball where it stopped. Two more misses
        // then use up the last spare, end the game and stop time.
        Shot(-3, -10);
        Assert.Equal(1, lives.Count);
        AssertNear(stop, CueBall().transform.position, 0.1f);
        Shot(-3, -20);
        Shot(-3, -30);
        Assert.Contains("activity: ShowWin\nbestScore: 最高得分: 0", Output);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void AClearedTableWinsAndThePanelSavesTheStatsAndRestarts()
    {
        // Three pots clear the table with running totals of 10, 22 and 46. The saved file must
        // then count one win.
        Run("click launch Jump");
        Shot(6, 3);
        Shot(6, -3);
        Shot(-6, -3);
        Assert.Contains("activity: ShowWin\nbestScore: 最高得分: 46\nwins: 获胜场次: 1\ngames: 游戏场次: 1\naverage: 平均得分: 46\nsound: completed", Output);
        PEGameSettings.instance.Load();
        Assert.Equal(1, PEGameSettings.instance.totalwin);

        // OnPlay restarts at once with one spare, a full rack and time running. OnPlay2 with its
        // video callback restarts with three spares.
        Run("click gameOver OnPlay", "wait 0.5");
        Assert.Equal(1, Find<PELives>().Count);
        Assert.Equal(3, Find<PEBalls>().count);
        Assert.Equal(0, Find<PEGameHud>().score);
        Assert.Equal(1, Time.timeScale);
        Run("click gameOver OnPlay2", "send gameOver OnPlay2CallBack", "wait 0.5");
        Assert.Contains("activity: OnPlayShowVD", Output);
        Assert.Equal(3, Find<PELives>().Count);
    }
}

public class MenuTests : GameTest
{
    [Fact]
    public void ThePauseMenuStopsTimeAndItsButtonsWork()
    {
        Run("click launch Jump");
        // The menu is moved first, so the later check passes only if opening it brings menuContent
        // to menuDestination.
        GameObject.Find("menu").transform.position = new Vector3(0, 1);
        Run("click menuButton OnMenu", "wait 0.5");
        Assert.Contains("activity: ShowPause", Output);
        Assert.Equal(0, Time.timeScale);
        AssertNear(At("menuDestination"), At("menuContent"));
        Run("click menu OnResume", "wait 0.5");
        Assert.Equal(1, Time.timeScale);

        Shot(6, 3);
        // A new game chosen from the menu clears the score, re-racks three balls and returns the
        // aim to the start.
        Run("click menuButton OnMenu", "click menu OnNewGame", "wait 0.5");
        Assert.Equal(0, Find<PEGameHud>().score);
        Assert.Equal(3, Find<PEBalls>().count);
        AssertNear(At("start"), At("rotate"));
        Run("click menu ExitGame", "click menu Menu");
        Assert.EndsWith("quit\nscene: Launch\n", Output);
    }

    [Fact]
    public void TheChosenThemeIsStoredAndColoursThePockets()
    {
        Run("click launch Jump");
        Shot(6, 3);
        Run("click menuButton OnMenu", "click menu OnTheme", "toggle theme2 on");
        Assert.Equal(3, All<PEMiniTable>().Length);
        Assert.False(GameObject.Find("theme0").GetComponent<Toggle>().isOn);
        Assert.Equal(2, PEGameSettings.instance.theme);
        // After one scoring turn, x10 is over pocket 5 and x8 over pocket 4, as AssertLabels
        // shows. Theme 2 therefore colours those two lines red and blue.
        Assert.Equal(Color.red, GameObject.Find("line5").GetComponent<SpriteRenderer>().color);
        Assert.Equal(Color.blue, GameObject.Find("line4").GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void TheSoundButtonTurnsTheSoundOverAndSavesIt()
    {
        // The output is cleared after switching sound off, so the later shot can be checked for
        // sound lines alone.
        Run("click launch Jump", "click soundButton OnClick");
        Assert.Contains("soundButton: OFF", Output);
        PEGameSettings.instance.Load();
        Assert.False(PEGameSettings.instance.sound);
        Clear();
        Shot(6, 3);
        Assert.Contains("score: 10", Output);
        Assert.DoesNotContain("sound:", Output);
    }
}
