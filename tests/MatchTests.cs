/*
 * Plays whole matches and single rules of the game through Harness. Commands are fed one at a
 * time: s[i] is what command i printed, s[0] is the start, and the last entry is what came after
 * the final command, so s[^2] holds the last command's output. Bot.Play drives rallies until a
 * Done check returns true, and Time.time caps end a match that stalls. Do blocks set state or
 * assert between frames without taking a command index. Settings come from the prefs lines passed
 * to NewStart, and on Android the phone calls are printed and checked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Harness;

public class MatchTests
{
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TheBallIsServedAndReturnedWithSoundsVibrationShadowAndFollowCamera(bool soundOn)
    {
        // Sound is stored inverted, so a stored 0 turns it on, while vibration and the follow
        // camera are on with 1; Android makes vibration print as android calls.
        NewStart(platform: "Android", prefsLines: new[] { "PingPong_sound=" + (soundOn ? 0 : 1), "PingPong_vibrate=1", "PingPong_followCamera=1" });
        int returns = 0;
        bool cameBack = false;
        float camera = 0, shadowGap = 0;
        // A return is counted once the ball has come back over the player's half (z < 0 and moving
        // towards negative z) and then moves away again; a serve clears that. The largest camera
        // offset in x and the largest shadow gap are also tracked, and the run stops after one
        // return or 120 seconds.
        bool Done()
        {
            Transform ball = GameController.instance.pingpong, shadow = GameObject.Find("Shadow").transform;
            float vz = ball.GetComponent<Rigidbody>().velocity.z;
            if (BallController.Is_MoveUpDown) cameBack = false;
            else if (vz < 0 && ball.position.z < 0) cameBack = true;
            if (cameBack && vz > 0) { returns++; cameBack = false; }
            camera = Math.Max(camera, Math.Abs(Camera.main.transform.position.x));
            shadowGap = Math.Max(shadowGap, Math.Abs(shadow.position.x - ball.position.x) + Math.Abs(shadow.position.z - ball.position.z));
            return returns == 1 || Time.time > 120;
        }
        // The nine ToMatch commands take s[1] to s[9], the touch at 1024 is s[10], its lift is
        // s[11], and the wait, touch, move and lift after the Do are s[12] to s[15]; the Do itself
        // uses no index.
        string[] s = Run(ToMatch.Concat(new[] { "touch 1024 360", "lift" }).Concat(Do(() => Assert.True(BallController.Is_MoveUpDown)))
            .Concat(new[] { "wait 1.5", "touch 640 360", "move 900 360", "lift" }).Concat(Bot.Play(true, Done)));

        Assert.Contains("gameStart(gameStart)", s[10]);
        // Screen x 1024 of 1280 is 0.8 of the width, which as -1..1 is 0.6, and times 0.85 gives x
        // 0.51, as Bot.ScreenX maps it.
        Assert.Contains("player (0.51, 1.55, -0.74)", s[10]);
        // The first lift, while the ball is still held for the serve, calls no phone method.
        Assert.DoesNotContain("android", s[11]);
        Assert.Contains("android internalVibration", s[15]);
        string all = string.Concat(s);
        Assert.Equal(1, returns);
        // With sound on, both the paddle and the table sound play; with it off, no sound line is
        // printed at all.
        Assert.Equal(soundOn, all.Contains("sound ball_paddle") && all.Contains("sound ball_table"));
        Assert.Equal(soundOn, all.Contains("sound"));
        Assert.True(Count(all, "android internalVibration") >= 2);
        // The shadow follows the ball in x and z within 1e-4 on every checked frame.
        Assert.True(shadowGap < 1e-4f);
        // The follow camera moves sideways, but by at most 0.25 in x.
        Assert.InRange(camera, 0.01f, 0.25f);
    }

    [Fact]
    public void PlayingToAWinScoresServesInTurnUnlocksTheNextOpponentAndNextPlaysIt()
    {
        string prefs = NewStart();
        bool won = false;
        // While the match runs the time cap decides; once the state falls back to empty the match
        // is over, and the scores show who won.
        bool Done()
        {
            if (GameState.state != GameState.State.empty) return Time.time > 900;
            won = GameController.instance.playerScore > GameController.instance.enemyScore;
            return true;
        }
        string[] s = Run(ToMatch.Concat(Bot.Play(true, Done)).Concat(new[] { "wait 1", "click NextBtn", "wait 3" }));

        string all = string.Concat(s);
        Assert.True(won);
        foreach (string seen in new[] { "Player_Score=1,", "Enemy_Score=1,", "changeService(changeService)", "gamePoint(gamePoint)",
                                        "sound small_applause", "sound big_applause", "UnlockNext=Next opponent unlocked!" })
            Assert.Contains(seen, all);
        // s[^4] is the first wait after the match, so the win panel is already up.
        Assert.Contains("WinTitle=You win!, NextBtn(next), RetryBtn(retry), MainMenuBtn(mainmenu)", s[^4]);
        // Beating opponent 1 writes lockNovice0, the key that makes opponent 2 selectable.
        Assert.Contains("PingPong_lockNovice0=1", File.ReadAllLines(prefs));
        Assert.Contains("scene Scene_Empty", s[^2]);
        Assert.Contains("scene Scene_Game_English", s[^2]);
        // NextBtn loads the game scene again against the next opponent, with both scores back to
        // 0.
        Assert.Contains("EnemyCountry(p_flaggerman), Player_Score=0, Enemy_Score=0", s[^2]);
    }

    [Fact]
    public void LosingShowsTheLosePanelWhoseRetryAndMainMenuWork()
    {
        string prefs = NewStart();
        // A bot that never returns loses every point, so the state comes back to empty once the
        // opponent reaches 11.
        Func<bool> over = () => GameState.state == GameState.State.empty || Time.time > 900;
        string[] s = Run(ToMatch.Concat(Bot.Play(false, over)).Concat(new[] { "wait 1", "click RetryBtn", "wait 3" })
            .Concat(Bot.Play(false, over)).Concat(new[] { "wait 1", "click MainMenuBtn", "wait 1" }));

        string all = string.Concat(s);
        Assert.Contains("Enemy_Score=11", all);
        Assert.Contains("sound boo", all);
        Assert.Contains("LoseTitle=You lose., RetryBtn(retry), MainMenuBtn(mainmenu)", s[^4]);
        Assert.Contains("scene Scene_Empty", all);
        // Only the text after the empty scene is searched, where the retried match starts again at
        // 0 to 0.
        Assert.Contains("Player_Score=0, Enemy_Score=0", all[all.IndexOf("scene Scene_Empty")..]);
        Assert.Contains("scene Scene_UI", s[^2]);
        Assert.Contains("Title=Table Tennis", s[^2]);
        // A loss unlocks nothing.
        Assert.DoesNotContain("PingPong_lockNovice0=1", File.ReadAllLines(prefs));
    }

    [Fact]
    public void PauseFreezesTheMatchUntilResumedCountsButtonPausesAndOffersRetryAndMainMenu()
    {
        string prefs = NewStart(platform: "Android");
        // Commands 10 to 27 follow ToMatch: pause at 11, waits at 12 and 13, resume at 14, escape
        // at 16 and 18, pause at 20, retry at 22, pause at 24 and main menu at 26.
        string[] s = Run(ToMatch.Concat(new[] { "wait 1", "click PauseBtn", "wait 1", "wait 1", "click ResumeBtn", "wait 1",
            "key escape", "wait 1", "key escape", "wait 1", "click PauseBtn", "wait 1", "click RetryBtn", "wait 3",
            "click PauseBtn", "wait 1", "click MainMenuBtn", "wait 1" }));

        Assert.Contains("PauseTitle=Paused, ResumeBtn(resume), RetryBtn(retry), MainMenuBtn(mainmenu)", s[12]);
        // The ball's last printed line is the same in both waits, so the match is frozen while
        // paused.
        Assert.Equal(Line(s[12], "ball"), Line(s[13], "ball"));
        Assert.DoesNotContain("android", s[12]);
        Assert.DoesNotContain("PauseTitle", s[15]);
        Assert.NotEqual(Line(s[14], "ball"), Line(s[15], "ball"));
        Assert.Contains("PauseTitle", s[17]);
        // Escape pauses just as the button does, freezing the ball again.
        Assert.Equal(Line(s[17], "ball"), Line(s[16], "ball"));
        Assert.DoesNotContain("PauseTitle", s[19]);
        // The interstitial is asked for in the wait after the second PauseBtn press.
        Assert.Contains("android interShowAdmobIntertitial", s[21]);
        Assert.Contains("scene Scene_Game_English", s[23]);
        Assert.Contains("scene Scene_UI", s[27]);
        // The stored count of 3 matches the three PauseBtn presses, so the escape pause is not
        // counted.
        Assert.Contains("PingPong_pauseCount=3", File.ReadAllLines(prefs));
    }

    [Fact]
    public void ADoubleTapFromTheSpinMarkSpendsTheBarAndCurvesTheNextReturn()
    {
        NewStart();
        var bot = new Bot();
        bool spun = false, curved = false;
        float before = 0, after = 0;
        float? lastVx = null;
        string label = "";
        // After ToMatch, the loop plays rallies until a curve is seen or 300 seconds pass.
        IEnumerable<string> Play()
        {
            foreach (string c in ToMatch) yield return c;
            while (!curved && Time.time < 300)
            {
                GameController game = GameController.instance;
                Transform ball = game.pingpong, bar = GameObject.Find("Player_spin_white").transform;
                Vector3 v = ball.GetComponent<Rigidbody>().velocity;
                bool flying = !BallController.Is_MoveUpDown && GameState.state == GameState.State.inGame && v.z > 0;
                // A tap is sent only while the ball flies towards the opponent over its half, the
                // bar allows a spin and spin mode is still off.
                if (!game.Player_SpinMode_On && UIController.instance.canSpin_PlayerForce && flying && ball.position.z > 0)
                {
                    float width = bar.localScale.x;
                    // Clearing down keeps the bot's next command a fresh touch, since the tap ends
                    // with the finger up.
                    bot.down = false;
                    yield return "tap " + Bot.ScreenX(ball.position.x) + " 360";
                    // The bar width is read before and after the tap, and the printed text is kept
                    // for the label check.
                    if (game.Player_SpinMode_On) { spun = true; before = width; after = bar.localScale.x; label = Printed; }
                    continue;
                }
                // Only the player's spin return flies towards the opponent with its trail on.
                if (flying && ball.GetComponent<TrailRenderer>().enabled)
                {
                    // The return curves if its x velocity changes between two consecutive checks
                    // of the same flight; a break in the flight clears lastVx so two flights are
                    // never compared.
                    curved = lastVx.HasValue && Math.Abs(v.x - lastVx.Value) > 1e-3f;
                    lastVx = v.x;
                }
                else lastVx = null;
                yield return bot.Next(true);
            }
        }
        Run(Play());

        Assert.True(spun);
        // Only the last screen print, from its last "== " on, is searched.
        Assert.Contains("Player_spin=SPIN!", label[label.LastIndexOf("== ")..]);
        // One spin costs 41 of the bar's width, within 1.
        Assert.Equal(before - 41, after, 1f);
        Assert.True(curved);
    }

    [Fact]
    public void TheOpponentGivesUpABallOutOfReachAndGoesBackToItsStart()
    {
        NewStart();
        string[] s = Run(ToMatch.Concat(Do(() =>
        {
            // x 3 puts the ball out of the opponent's reach before setDes is called.
            GameController.instance.pingpong.position = new Vector3(3, 1.5f, 1);
            EnemyController.instance.setDes(0.8f);
        })).Append("wait 2"));

        // Two seconds later the opponent is back at its start, (0, 1.55, 2).
        Assert.Contains("enemy (0.00, 1.55, 2.00)", s[^2]);
    }

    [Fact]
    public void AnInterstitialIsAskedForOnTheThirdMatchEndAndFromTheFifthOn()
    {
        NewStart(platform: "Android");
        IEnumerable<string> Ends()
        {
            foreach (string c in ToMatch) yield return c;
            for (int i = 0; i < 6; i++)
            {
                // Each loop forces a match end, so match ends come in threes of commands: a wait
                // at 10 + 3i, the retry and the wait for the reload.
                GameState.state = GameState.State.gameOver;
                yield return "wait 1";
                yield return "click RetryBtn";
                yield return "wait 3";
            }
        }
        string[] s = Run(Ends());

        bool[] asked = Enumerable.Range(0, 6).Select(i => s[10 + 3 * i].Contains("android interShowAdmobIntertitial")).ToArray();
        // The interstitial is asked for at the third, fifth and sixth end, not the first, second
        // or fourth.
        Assert.Equal(new[] { false, false, true, false, true, true }, asked);
        Assert.Equal(6, GameData.adsCount);
    }

    [Fact]
    public void WhetherInitBallEndsAtElevenOrTwoClearAndTurnsServiceEveryTwoServesThenEveryPoint()
    {
        NewStart();
        Run(ToMatch.Concat(Do(() =>
        {
            GameController game = GameController.instance;
            // Next sets the scores, marks the game in play and runs whetherInitBall, then gives
            // the new state if the match ended, else who serves.
            string Next(int player, int enemy)
            {
                game.playerScore = player;
                game.enemyScore = enemy;
                GameState.state = GameState.State.inGame;
                game.whetherInitBall();
                return GameState.state != GameState.State.inGame ? GameState.state.ToString() : game.player_order ? "player" : "enemy";
            }
            // Before deuce the serve changes every two points: totals 1 and 4 and 5 give the
            // player, totals 2, 3 and 6 give the opponent.
            Assert.Equal(new[] { "player", "enemy", "enemy", "player", "player", "enemy" },
                         new[] { Next(1, 0), Next(1, 1), Next(2, 1), Next(2, 2), Next(3, 2), Next(3, 3) });
            // From 10 to 10 the serve changes every point, and the match goes on until one side
            // leads by two, so 13 to 11 ends it.
            Assert.Equal(new[] { "enemy", "player", "enemy", "player", "nextLevel" },
                         new[] { Next(10, 10), Next(11, 10), Next(11, 11), Next(12, 11), Next(13, 11) });
            // 11 to 9 is a win, while 9 to 11 and 10 to 12 end the match as lost.
            Assert.Equal(new[] { "nextLevel", "gameOver", "gameOver" }, new[] { Next(11, 9), Next(9, 11), Next(10, 12) });
        })));
    }

    [Fact]
    public void AddScoreScoresAgainstTheSideOfTheBounceOrOfTheShotThatFellWithoutOne()
    {
        NewStart();
        Run(ToMatch.Concat(Do(() =>
        {
            GameController game = GameController.instance;
            BallController ball = BallController.instance;
            // Point runs one rally step, judges and scores, and returns the change of each score
            // as player-enemy.
            string Point(Action rally)
            {
                int player = game.playerScore, enemy = game.enemyScore;
                rally();
                ball.JudgeIllegal();
                ball.AddScore();
                return (game.playerScore - player) + "-" + (game.enemyScore - enemy);
            }
            // A bounce on the opponent's half scores for the player, and one on the player's half
            // scores for the opponent.
            Assert.Equal("1-0", Point(ball.enterEnemySide));
            Assert.Equal("0-1", Point(ball.enterPlayerSide));
            // With no bounce, the side whose shot was last heading out loses: moving towards
            // positive z costs the player, towards negative z costs the opponent.
            Assert.Equal("0-1", Point(() => ball.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 1)));
            Assert.Equal("1-0", Point(() => ball.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, -1)));
            // The same rules hold at 10 to 10.
            game.playerScore = game.enemyScore = 10;
            Assert.Equal("1-0", Point(ball.enterEnemySide));
            Assert.Equal("0-1", Point(() => ball.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 1)));
        })));
    }

    [Fact]
    public void WinsUnlockTheNextOpponentOnceAllTenAfterTheNinthAndTheTenthShowsTheCompletionPanel()
    {
        string prefs = NewStart(platform: "Android");
        Func<int, IEnumerable<string>> win = opponent => Do(() => { GameData.oppCountry = opponent; GameState.state = GameState.State.nextLevel; });
        // Commands: waits at 10 and 11, retry at 12, wait at 13, after the second win over 9 waits
        // and main menu at 14 to 16, the trimmed ToMatch from 17 to 22 without the first wait and
        // the opponent pick, No2_Item10 at 23, and after the win over 10 the wait, main menu and
        // wait at 25 to 27.
        string[] s = Run(ToMatch.Concat(win(9)).Concat(new[] { "wait 1", "wait 3", "click RetryBtn", "wait 3" })
            .Concat(win(9)).Concat(new[] { "wait 1.2", "click MainMenuBtn", "wait 1" })
            .Concat(ToMatch.Skip(1).SkipLast(2)).Concat(new[] { "click No2_Item10", "wait 2" })
            .Concat(win(10)).Concat(new[] { "wait 1", "click MainMenuBtn", "wait 1" }));

        Assert.Contains("AllUnlock=Every opponent unlocked!", s[10]);
        Assert.Contains("android internalflurrylogeventLevelNum 110", s[10]);
        // Beating opponent 9 writes lockNovice8.
        Assert.Contains("PingPong_lockNovice8=1", File.ReadAllLines(prefs));
        Assert.Contains("NextBtn(next)", s[11]);
        Assert.Contains("scene Scene_Game_English", s[13]);
        Assert.Contains("WinTitle=You win!", s[14]);
        // A second win over 9 shows the win panel without any unlock text.
        Assert.DoesNotContain("Unlock", s[14]);
        Assert.Contains("scene Scene_UI", s[16]);
        // s[22] is the opponent list after a country is picked, where opponent 10 no longer shows
        // a lock.
        Assert.DoesNotContain("No2_Lock10", s[22]);
        // Beating opponent 10 shows the completion panel, which offers only the main menu.
        Assert.Contains("WinCompleteTitle=Every opponent beaten!, MainMenuBtn(mainmenu)", s[25]);
        Assert.Contains("scene Scene_UI", s[27]);
    }

    [Fact]
    public void TheForceBarsGrowToTheirEndAllowASpinFromTheMarkAndTheOpponentSpinsAtRandom()
    {
        NewStart();
        Transform bar = null;
        UIController ui = null;
        void Width(float x) => bar.localScale = new Vector3(x, 16.5f, 1);
        Run(ToMatch.Concat(Do(() =>
        {
            ui = UIController.instance;
            bar = GameObject.Find("Player_spin_white").transform;
            // 40.9 is just below the spin mark and 41 reaches it, as the next two checks show.
            Width(40.9f);
        })).Append("wait 0.1").Concat(Do(() =>
        {
            Assert.False(ui.canSpin_PlayerForce);
            Width(41);
        })).Append("wait 0.1").Concat(Do(() =>
        {
            Assert.True(ui.canSpin_PlayerForce);
            // Spending the force drops the bar below the mark, so a spin is no longer allowed.
            ui.minusPlayerForce();
        })).Append("wait 0.1").Concat(Do(() =>
        {
            Assert.False(ui.canSpin_PlayerForce);
            Width(123);
            ui.increasePlayerForce = true;
        })).Append("wait 1").Concat(Do(() =>
        {
            // Growing from 123 for a second stops at 124, the bar's end.
            Assert.Equal(124, bar.localScale.x);
            Transform enemyBar = GameObject.Find("Enemy_spin_white").transform;
            enemyBar.localScale = new Vector3(124, 16.5f, 1);
            ui.canSpin_EnemyForce = true;
            int tries = 0;
            // The opponent's spin is random, so the call is repeated until it takes, giving up
            // after 1000 tries.
            while (!GameController.instance.changeEnemySpinState() && tries++ < 1000) { }
            Assert.InRange(tries, 0, 999);
            Assert.True(GameController.instance.Enemy_SpinMode_On);
            // The opponent's bar drops from 124 to 83, the same 41 that a player spin costs.
            Assert.Equal(83, enemyBar.localScale.x);
            Assert.Equal(-287, GameObject.Find("Enemy_spin").transform.localPosition.y);
            ui.canSpin_EnemyForce = false;
            // With spinning not allowed, none of 200 tries turns the opponent's spin on.
            Assert.DoesNotContain(true, Enumerable.Range(0, 200).Select(_ => GameController.instance.changeEnemySpinState()));
        })));
    }
}
