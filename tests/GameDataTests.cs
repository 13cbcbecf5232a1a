/*
 * Saves sound, vibration, follow camera and one Novice unlock through GameData, restarts the
 * engine and runs GameData.init again, then checks the flags it reads back and the lines it wrote
 * to the prefs file.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class GameDataTests
{
    [Fact]
    public void SettingsSavedWithGameDataAreReadBackAfterARestartAndStandInThePrefsFile()
    {
        string prefs = Harness.NewStart();
        GameData.saveSound(false);
        GameData.saveVibrate(true);
        GameData.saveFollowCamera(true);
        GameData.unlockLockNovice(3);

        Engine.Reset();
        GameData.init();

        Assert.False(GameData.soundOn);
        Assert.True(GameData.vibrateOn);
        Assert.True(GameData.followCameraOn);
        Assert.False(GameData.locksNovice[2]);
        Assert.True(GameData.locksNovice[3]);
        string[] lines = File.ReadAllLines(prefs);
        // Sound off is written as 1, so the stored value is the inverse of soundOn.
        Assert.Contains("PingPong_sound=1", lines);
        Assert.Contains("PingPong_vibrate=1", lines);
        Assert.Contains("PingPong_followCamera=1", lines);
        // Unlocking 3 writes the key lockNovice2, yet it is read back into locksNovice[3].
        Assert.Contains("PingPong_lockNovice2=1", lines);
    }
}
