/*
 * These xUnit tests drive the menu through Harness. Each test calls Harness.NewStart, gives
 * Harness.Run a script of wait, click and key commands, and checks the returned array of output
 * strings by position. The tests cover language and timing at start-up, main-menu navigation and
 * the quit dialog, saved settings, the help pages, and the level, country and opponent choice that
 * loads a match. A second Run without a new NewStart sees the preferences the first one saved.
 */
using System.IO;
using Xunit;

public class MenuTests
{
    [Theory]
    [InlineData("en_US.UTF-8", "Loading=Loading...", "Title=Table Tennis")]
    [InlineData("zh_CN.UTF-8", "Loading=加载中...", "Title=乒乓球")]
    public void StartUpKeepsTheSystemLanguagesUiAndLoadsTheMenuAboutThreeSecondsLater(string lang, string loading, string title)
    {
        Harness.NewStart(lang);
        // The menu scene must be absent in s[1] but present in s[2]. So after the 3 s and 1.5 s
        // waits, it shows up between 3 and 4.5 seconds in.
        string[] s = Harness.Run("wait 3", "wait 1.5");
        Assert.Contains(loading, s[0]);
        Assert.Contains("gui: texture Public/90", s[0]);
        Assert.DoesNotContain("scene Scene_UI", s[1]);
        Assert.Contains("log 2", s[2]);
        Assert.Contains("scene Scene_UI", s[2]);
        Assert.Contains(title, s[2]);
    }

    [Fact]
    public void MainMenuButtonsAndEscapeOpenTheirScreensAndTheQuitDialog()
    {
        // MoreBtn gives the android internalMoreGames output only on the Android platform. The
        // second start below, with no platform, checks that no android text appears.
        Harness.NewStart(platform: "Android");
        string[] s = Harness.Run("wait 4.5", "click PlayBtn", "click BackBtn", "wait 1", "click BackBtn", "wait 1",
            "click SetBtn", "wait 1", "key escape", "wait 1", "click HelpBtn", "wait 1", "key escape", "wait 1",
            "click MoreBtn", "key escape", "wait 1", "key escape", "wait 1", "key escape", "wait 1", "click CancelBtn", "wait 1",
            "key escape", "wait 1", "click ConfirmBtn", "wait 1");
        Assert.Contains("NoviceBtn", s[4]);
        Assert.Contains("PlayBtn", s[6]);
        Assert.Contains("SetTitle=Settings", s[8]);
        Assert.Contains("PlayBtn", s[10]);
        Assert.Contains("index=1/2", s[12]);
        Assert.Contains("PlayBtn", s[14]);
        Assert.Contains("android internalMoreGames", s[15]);
        // Escape on the main menu toggles the quit dialog: shown, hidden, shown, then hidden again
        // after CancelBtn. ConfirmBtn ends in quit.
        Assert.Contains("QuitTitle", s[17]);
        Assert.DoesNotContain("QuitTitle", s[19]);
        Assert.Contains("QuitTitle", s[21]);
        Assert.DoesNotContain("QuitTitle", s[23]);
        Assert.Contains("quit", s[26]);
        // This pins Run to exactly 27 outputs for the 27 commands.
        Assert.Equal(27, s.Length);

        Harness.NewStart();
        Assert.DoesNotContain("android", string.Concat(Harness.Run("wait 4.5", "click MoreBtn")));
    }

    [Fact]
    public void SettingsToggleAreSavedAndShownSoAfterARestart()
    {
        // NewStart returns the preferences file path. Each toggled setting is stored as 1, in
        // sound, vibrate, followCamera order.
        string prefs = Harness.NewStart();
        string[] s = Harness.Run("wait 4.5", "click SetBtn", "wait 1", "click SoundOnBtn", "click VibrateOffBtn", "click FollowCameraOffBtn");
        Assert.Contains("SoundOnBtn", s[3]);
        Assert.Contains("SoundOffBtn", s[4]);
        Assert.Contains("VibrateOnBtn", s[5]);
        Assert.Contains("FollowCameraOnBtn", s[6]);
        Assert.Equal(new[] { "PingPong_sound=1", "PingPong_vibrate=1", "PingPong_followCamera=1" }, File.ReadAllLines(prefs));

        // There is no NewStart here, so the settings screen reads the saved values back.
        s = Harness.Run("wait 4.5", "click SetBtn", "wait 1");
        Assert.Contains("SoundOffBtn(soundoff), VibrateOnBtn(vibrateon), FollowCameraOnBtn(followcameraon)", s[3]);
    }

    [Fact]
    public void HelpTurnsToItsSecondPageThenReturnsToTheMenu()
    {
        Harness.NewStart();
        // The first ClickArea click turns to page 2. The second click returns to the menu, so no
        // index text is left.
        string[] s = Harness.Run("wait 4.5", "click HelpBtn", "wait 1", "click ClickArea", "click ClickArea", "wait 1");
        Assert.Contains("index=1/2, Label1", s[3]);
        Assert.Contains("index=2/2, Label2", s[4]);
        Assert.Contains("PlayBtn", s[6]);
        Assert.DoesNotContain("index", s[6]);
    }

    [Fact]
    public void ChoosingLevelCountryAndOpponentLoadsTheMatchAndBackGoesOneStepAtATime()
    {
        Harness.NewStart();
        // Back and escape each step back one screen, from opponents to countries to levels to the
        // main menu.
        string[] s = Harness.Run("wait 4.5", "click PlayBtn", "wait 1", "click NoviceBtn", "wait 1", "click No1_Item3", "wait 1",
            "click BackBtn", "wait 1", "key escape", "wait 1", "key escape", "wait 1",
            "click PlayBtn", "wait 1", "click IntermediateBtn", "wait 1", "click No1_Item3", "wait 1", "click No2_Item2", "click No2_Item1", "wait 2");
        // In the novice opponent list, entries 2 to 10 carry the lock marker.
        for (int i = 2; i <= 10; i++) Assert.Contains($"No2_Lock{i}(lock)", s[7]);
        Assert.DoesNotContain("No1_Item", s[7]);
        Assert.Contains("No1_Item10", s[9]);
        Assert.DoesNotContain("No2_Item", s[9]);
        Assert.Contains("NoviceBtn", s[11]);
        Assert.Contains("PlayBtn", s[13]);
        // Clicking the locked No2_Item2 loads no scene. Only the No2_Item1 click, followed by a
        // wait of 2, loads the match.
        Assert.DoesNotContain("scene", s[20]);
        Assert.Equal(1, GameData.gameLevel);
        // The match opens with both scores at 0.
        Assert.Contains("scene Scene_Game_English", s[22]);
        Assert.Contains("PlayerCountry(p_flagBritish), EnemyCountry(p_flagAustria), Player_Score=0, Enemy_Score=0", s[22]);
    }
}
