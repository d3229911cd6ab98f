/*
 * Tests drive the host with typed commands (click, pick, key, wait, drag, release, touch, send)
 * and check what is shown by capturing the console. They also check PlayerPrefs, Time.timeScale
 * and Application.quit. Open clears the capture and opens a scene, and Run returns only the text
 * written since it began. Shows then checks that the expected lines appear in order. Every test
 * resets this shared static state in the constructor before it runs.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of ../shared/JOBS.md: typed commands to the host, checked against what is shown.
public class JobTests {
    /// <summary>
    /// Console.Out is redirected here, so all host and stub logging lands in this buffer.
    /// </summary>
    private readonly StringWriter screen = new();

    /// <summary>
    /// xUnit builds a new instance per test, so this runs before each one and undoes what earlier
    /// tests changed.
    /// </summary>
    public JobTests() {
        Console.SetOut(screen);
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Application.quit = false;
    }

    /// <summary>
    /// The returned text covers the scene opening plus the commands, because the buffer is cleared
    /// before Host.Open.
    /// </summary>
    private string Open(int scene, params string[] commands) {
        screen.GetStringBuilder().Clear();
        Host.Open(scene);
        return screen.ToString() + Run(commands);
    }

    private string Run(params string[] commands) {
        // The current buffer length marks where this call's output starts, so earlier text is
        // sliced off.
        var from = screen.GetStringBuilder().Length;
        foreach (var command in commands) Host.Run(command);
        return screen.ToString()[from..];
    }

    /// <summary>
    /// Each search starts where the previous line was found, so order is enforced. A repeated
    /// expected line can match the same occurrence twice. The failure message is the line that was
    /// not found.
    /// </summary>
    private static void Shows(string shown, params string[] lines) {
        var at = 0;
        foreach (var line in lines) {
            at = shown.IndexOf(line, at);
            Assert.True(at >= 0, line);
        }
    }

    [Fact]
    public void FirstLaunchCreatesTheNineScoreKeysOnce() {
        Open(0);
        foreach (var mode in new[] { "easy", "nor", "hard" }) {
            for (var i = 1; i <= 3; i++) Assert.True(PlayerPrefs.HasKey(mode + "Score" + i));
        }
        PlayerPrefs.SetInt("easyScore1", 40);
        // Reopening must keep the stored 40, so the keys are created only when missing.
        Open(0);
        Assert.Equal(40, PlayerPrefs.GetInt("easyScore1"));
    }

    [Fact]
    public void StartScreenFadesAndQuitsThroughTheInterstitial() {
        Shows(Open(0, "click Play", "click Back", "click Quit"), "StartMenu: FadeOut", "StartMenu: FadeIn", "Interstitial", "The game quits");
        // Quitting through the interstitial leaves the "time" key at 2.
        Assert.Equal(2, PlayerPrefs.GetInt("time"));
        Assert.True(Application.quit);
    }

    [Fact]
    public void PlaySettingLaysOutChoosesDifficultyAndSlides() {
        var shown = Open(0, "click Play", "pick Difficulty 2", "click Back");
        Shows(shown, "Title size (640, 180)", "PlayGame size (270, 90)", "PlaySlideIn", "PlaySlideOut");
        Assert.Equal(2, PlayerPrefs.GetInt("Difficulty"));
        // Opening the start scene again resets the chosen difficulty to 0.
        Open(0);
        Assert.Equal(0, PlayerPrefs.GetInt("Difficulty"));
    }

    [Fact]
    public void StartingAGameLocksTheControlsAndFollowsTheLoad() {
        var shown = Open(0, "click PlayGame", "click Tutorial", "wait 1");
        Shows(shown, "PlayGame locked", "Back locked", "Difficulty locked", "Tutorial locked", "Loading at 0.6", "Scene 1 opened");
        // After PlayGame locks the controls, the Tutorial click must not start scene 2.
        Assert.DoesNotContain("Scene 2", shown);
    }

    [Fact]
    public void TheTutorialButtonOpensTheTutorialScene() {
        var shown = Open(0, "click Tutorial", "wait 1");
        Shows(shown, "PlayGame locked", "Scene 2 opened", "Welcome to");
        // A direct Tutorial click locks PlayGame but leaves Back usable.
        Assert.DoesNotContain("Back locked", shown);
    }

    [Fact]
    public void ScoreBoardShowsTheStoredTopThreeAndCycles() {
        Open(0);
        // The scores are set after the scene opens, so the board must read PlayerPrefs when it is
        // shown.
        PlayerPrefs.SetInt("norScore1", 120);
        PlayerPrefs.SetInt("hardScore2", 50);
        var shown = Run("click Scores", "click Next", "click Hard", "click Next", "click ScoresBack");
        // Next from Hard wraps back to Easy.
        Shows(shown, "SlideIn", "Easy mode", "Normal mode", "1st : Score 120", "Hard mode", "2nd : Score 50", "Easy mode", "SlideOut");
    }

    [Fact]
    public void PauseExpandsStopsTimeResumesAndLeavesThroughTheInterstitial() {
        Shows(Open(1, "key Escape", "send PauseManager StopTime"), "PausePanel: Expand");
        Assert.Equal(0, Time.timeScale);
        Shows(Run("key Escape"), "PausePanel: Shrink");
        Assert.Equal(1, Time.timeScale);
        // Replay reopens scene 1, and MainMenu opens scene 0.
        Shows(Run("click Replay", "click MainMenu"), "Scene 1 opened", "Scene 0 opened");
        Open(1, "click Exit");
        Assert.Equal(2, PlayerPrefs.GetInt("time"));
        Assert.True(Application.quit);
    }

    [Fact]
    public void PlayAreaIsSetFromTheScreenAndSpawningStarts() {
        Shows(Open(1, "wait 6"), "Main Camera moves to (5, 3.61, 7.89)", "Background moves to (-10, 4.31, 7.89)", "Background scales to (1.74, 1.83, 1)", "Militia(Clone) spawned at (0, 0, 16.78)");
    }

    [Fact]
    public void DragTurnsTheCannonAndReleaseFiresTheChosenWeapon() {
        // A drag to (244, 308) aims the cannon at 45 degrees. The bullet then leaves at -45 on x,
        // checked to three decimals.
        Shows(Open(1, "wait 0.2", "drag 244 308", "release"), "Rotate turns to (45, 0, 0)", "Bullet(Clone) spawned", "CannonSound sound plays");
        Assert.Equal(-45, GameObject.Find("Bullet(Clone)").transform.eulerAngles.x, 3);
        Shows(Run("click Bomb", "release"), "Bomb(Clone) spawned");
    }

    [Fact]
    public void WeaponStockFollowsBombsMinesAndItems() {
        // At Difficulty 2 the first release shows Bombs: 2 alongside Mines: 3.
        PlayerPrefs.SetInt("Difficulty", 2);
        var shown = Open(1, "wait 0.2", "click Bomb", "release", "release", "release");
        Shows(shown, "Bombs: 2", "Mines: 3", "Bombs: 0", "Bomb locked", "Bullet(Clone) spawned");
        shown = Run("click Mine", "send WeaponManager LockMineButton 0", "send WeaponManager IncreaseItem 1");
        Shows(shown, "Mines: 2", "Mine locked", "Mine unlocked", "Mines: 3", "WeaponManager sound plays");
        // Three more mine uses empty the restored stock of 3, so the button ends locked.
        for (var i = 0; i < 3; i++) Run("click Mine", "send WeaponManager LockMineButton 0");
        Assert.False(GameObject.Find("Mine").GetComponent<Button>().interactable);
    }

    [Fact]
    public void BulletHitFellsTheEnemyCreditsItsItemAndASecondHitKills() {
        var shown = Open(1, "wait 6", "release", "touch Bullet(Clone) Militia(Clone)/Head", "touch Bullet(Clone) Militia(Clone)/Body");
        Shows(shown, "Militia(Clone) animator off", "Militia(Clone) sound plays", "Bombs: 4", "WeaponManager sound plays");
        // IndexOf equals LastIndexOf only for a single occurrence, so the head and body hits
        // together play one sound.
        Assert.Equal(shown.IndexOf("Militia(Clone) sound"), shown.LastIndexOf("Militia(Clone) sound"));
        Shows(Run("wait 3"), "Militia(Clone) animator on");
        // A hit after recovery kills the enemy without crediting another item.
        shown = Run("touch Bullet(Clone) Militia(Clone)/Body", "wait 3");
        Assert.DoesNotContain("WeaponManager sound", shown);
        Shows(shown, "Militia(Clone) destroyed");
    }

    [Fact]
    public void BombBlastExplodesEnemiesInRadiusWithoutCredit() {
        // A bomb touching the player neither explodes nor fells anything.
        Assert.DoesNotContain("animator off", Open(1, "wait 6", "click Bomb", "release", "touch Bomb(Clone) Player"));
        var shown = Run("release", "touch Bomb(Clone) Militia(Clone)/Body");
        Shows(shown, "Militia(Clone) animator off", "Item hidden", "Body thrown", "Head thrown", "Explosion(Clone) spawned", "Bomb(Clone) destroyed");
        // A blast kill gives no item, so the bomb count does not rise back to 2.
        Assert.DoesNotContain("Bombs: 2", shown);
        Shows(Run("wait 3"), "Militia(Clone) destroyed");
    }

    [Fact]
    public void ATornLimbKillsAndScores() {
        Shows(Open(1, "wait 6", "send Militia(Clone)/Head OnJointBreak"), "Score: Score 10", "Militia(Clone) destroyed");
    }

    [Fact]
    public void EnemyWalksMovesSpeciallyOnlyWhileWalkingAndAttacksOnItsFeet() {
        Open(1, "wait 6");
        var enemy = GameObject.Find("Militia(Clone)").GetComponent<Enemy>();
        Assert.True(enemy.walk);
        // The second SpecialMove is ignored because the first one cleared walk.
        var shown = Run("send Militia(Clone) SpecialMove", "send Militia(Clone) SpecialMove");
        Assert.Equal(shown.IndexOf("SpecialMove"), shown.LastIndexOf("SpecialMove"));
        Assert.False(enemy.walk);
        // An enemy that has been felled does not attack.
        Assert.DoesNotContain("Attack", Run("release", "touch Bullet(Clone) Militia(Clone)/Body", "touch Militia(Clone)/Hand Player"));
        Run("wait 3");
        Assert.True(enemy.walk);
        Shows(Run("touch Militia(Clone)/Hand Player"), "Militia(Clone): Attack");
        Assert.False(enemy.walk);
    }

    [Fact]
    public void TutorialStepsThroughToTheGame() {
        Shows(Open(2, "click TutorialPanel", "wait 0.3"), "Drag around the bottom-left area", "AimImage alpha 0.8");
        Shows(Run("drag 244 308"), "Releash to fire");
        // The aim image's alpha stays put while the player keeps dragging.
        Assert.DoesNotContain("alpha", Run("wait 0.5"));
        Shows(Run("release", "click TutorialPanel", "click Mine"), "Tap on this to continue.", "yeallow band", "When your soldier is laying mine");
        Shows(Run("touch Player Note1"), "TestEnemy shown");
        Shows(Run("release", "touch Bullet(Clone) TestEnemy/Head", "send TestEnemy/Body OnJointBreak"), "Tap to continue.");
        Shows(Run("click TutorialPanel", "click TutorialPanel", "click TutorialEnd"), "TutorialEnd shown", "Scene 1 opened");
        // Finishing the tutorial stores Difficulty 1 before scene 1 opens.
        Assert.Equal(1, PlayerPrefs.GetInt("Difficulty"));
    }
}
