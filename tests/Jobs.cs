/*
 * Each test drives a freshly launched game through Play's text commands and then checks four
 * things: the status string that Run returns, the console text gathered in said, PlayerPrefs, and
 * the state of the scene objects. The stubs print their answers to the console, so said is where
 * sign-in, achievements, leaderboards, ads and sounds show up. A test that calls Launch again gets
 * a new Game but keeps the PlayerPrefs written so far, because only Play's constructor deletes the
 * prefs file.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// One test for each of the game's jobs, from launch to the colours.
public class Jobs : Play
{
    [Fact]
    public void Launch_OpensTheMenuSetsTheBestScoresThenReadsThemBack()
    {
        Assert.Equal(Cannon.gameState.MENU, game.cannon.state);
        Assert.True(Advertisement.IsReady());
        // The Play Games stub prints every request prefixed with "Play Games: ", so the launch's
        // sign-in and its start achievement appear in said.
        Assert.Contains("Play Games: sign in", said.ToString());
        Assert.Contains("achievement ACHIEVEMENT_ID_START progress 100", said.ToString());
        // Play deletes playerprefs.txt before launching, so this key can only exist because the
        // launch itself wrote it.
        Assert.True(PlayerPrefs.HasKey("Shape Highscore"));

        // The score is stored before the relaunch so that the new Game reads it: the chaos page
        // then shows 12.5 as '12.50', with an empty score because no round was played.
        PlayerPrefs.SetFloat("Chaos Highscore", 12.5f);
        Launch();
        Assert.Contains("page chaos | score '' | best '12.50'", Run("right", "wait 0.5"));
    }

    [Fact]
    public void Arrows_SlideThroughThePagesInOrderAndEscapeSlidesBackNotPastMixed()
    {
        var pages = game.menu.menuObject.transform;
        Run("right", "wait 0.5");
        // Each right slides the pages 800 units left, so the chaos page, one step from mixed, sits
        // at x = -800.
        Assert.Equal(("chaos", -800f), (game.menu.menuMode, pages.localPosition.x));
        Run("right", "wait 0.5");
        Assert.Equal("airstrike", game.menu.menuMode);
        Run("right", "wait 0.5");
        Assert.Equal("shape", game.menu.menuMode);
        // Shape is the last page, so a fourth right is refused with the status "not on the
        // screen".
        Assert.Contains("not on the screen", Run("right"));
        // Three backs would already reach mixed from shape; the fourth checks that the pages do
        // not slide past mixed and that no exception is printed.
        for (int i = 0; i < 4; i++)
            Run("back", "wait 0.5");
        Assert.Equal(("mixed", 0f), (game.menu.menuMode, pages.localPosition.x));
        Assert.DoesNotContain("Exception", said.ToString());
    }

    [Fact]
    public void Menu_LoopsThePagesColoursAndDropsBallsThatFadeOut()
    {
        Run("wait 1");
        var first = game.menuBalls.menuBalls[0];
        // The background colour is read after each of 480 zero-length waits and cast to Color32,
        // so its channels are bytes that can be compared exactly.
        var colours = Enumerable.Range(0, 480).Select(_ => { Run("wait 0"); return (Color32)Camera.main.backgroundColor; }).ToList();
        Assert.Contains(colours, c => c.r == 160 && c.g == 114 && c.b == 176);
        // Skipping the first 100 samples requires the second colour to appear later, which shows
        // that the colours move on and loop.
        Assert.Contains(colours.Skip(100), c => c.r == 72 && c.g == 154 && c.b == 98);
        Run("wait 20");
        Assert.DoesNotContain(first, game.menuBalls.menuBalls);
        Assert.Equal(0, first.GetComponent<SpriteRenderer>().color.a);

        // Three rights end on the shape page, where new menu balls use the Square or Triangle
        // sprites.
        Run("right", "wait 0.5", "right", "wait 0.5", "right", "wait 2");
        Assert.Contains(game.menuBalls.menuBalls.Last().GetComponent<SpriteRenderer>().sprite.name, new[] { "Square", "Triangle" });
    }

    [Fact]
    public void Play_CountsDownWithADingThenStartsTheRound()
    {
        Assert.Contains("countdown '3'", Run("play"));
        Assert.Contains("sound: ding", said.ToString());
        // Playing from the mixed page gives the spawner all three other modes.
        Assert.Equal(new[] { "chaos", "airstrike", "shape" }, game.spawn.gameModes);
        Assert.Contains("countdown '2'", Run("wait 1"));
        Assert.Contains("countdown '1'", Run("wait 1"));
        Assert.Contains("countdown 'GO!'", Run("wait 1"));
        // Three one-second countdown steps plus half a second reach INGAME, which is why
        // StartRound waits 3.6 seconds.
        Assert.Contains("state INGAME", Run("wait 0.5"));
        Assert.True(game.cannon.canFire && game.cannon.pauseButton.activeSelf);
    }

    [Fact]
    public void Cannon_FiresTowardThePointerWhileItIsHeld()
    {
        StartRound("chaos");
        // The pointer at screen pixel (480, 400) lies up and to the right of the cannon, so every
        // bullet must move with x and y speeds above 1.
        Run("aim 480 400", "press", "wait 0.5");
        var bullets = GameObject.FindGameObjectsWithTag("Bullet");
        Assert.NotEmpty(bullets);
        Assert.All(bullets, b => Assert.True(b.GetComponent<Rigidbody2D>().velocity.x > 1 && b.GetComponent<Rigidbody2D>().velocity.y > 1));
        Run("release", "wait 2");
        Assert.Empty(GameObject.FindGameObjectsWithTag("Bullet"));
    }

    [Fact]
    public void Waves_SpawnEachModesBallsAndDropStrayOnes()
    {
        StartRound("chaos");
        Run("wait 3");
        Assert.Equal(new[] { "chaos" }, game.spawn.gameModes);
        Assert.True(Balls.Select(b => b.transform.localScale.x).Distinct().Count() > 1);
        var stray = Balls[0];
        // Moving the ball to x = 6 puts it out of play, and a single zero wait is enough for the
        // spawner to drop it.
        stray.transform.localPosition = new Vector3(6, 0);
        Run("wait 0");
        Assert.DoesNotContain(stray, game.spawn.spawnedBalls);

        Launch();
        StartRound("airstrike");
        Run("wait 3");
        // Airstrike balls are all at scale 1 and fall faster than 0.6 units per second.
        Assert.All(Balls, b => Assert.True(b.transform.localScale.x == 1 && b.GetComponent<Rigidbody2D>().velocity.y < -0.6f));

        Launch();
        StartRound("shape");
        Run("wait 3");
        Assert.All(Balls, b => Assert.True(b.name.StartsWith("Square") || b.name.StartsWith("Triangle")));
        Assert.Contains(Balls, b => b.transform.rotation.z != 0);
    }

    [Fact]
    public void Bullets_GreyABallThenPopIt()
    {
        StartRound("airstrike");
        Run("wait 1");
        var ball = Balls[0];
        var sprite = ball.GetComponent<SpriteRenderer>();
        Shoot(ball, () => sprite.color.r < 1);
        // One normal hit greys the red channel from 255 to 204; big bullets in Rules take it to
        // 153.
        Assert.Equal(204, ((Color32)sprite.color).r);
        Shoot(ball, () => !game.spawn.spawnedBalls.Contains(ball));
        Assert.DoesNotContain(ball, Balls);
        Assert.Contains("sound: pop", said.ToString());
    }

    [Fact]
    public void BallOnTheTrack_EndsTheRoundSavesAndReportsTheBestAndShowsAnAd()
    {
        StartRound("airstrike");
        // Nothing is shot, so a ball reaches the track and the round ends.
        var status = RunUntil("game over");
        var best = PlayerPrefs.GetFloat("Airstrike Highscore").ToString("F2");
        Assert.Contains("state PRESTART", status);
        // On the first airstrike round the saved best equals the score, so the same F2 text
        // appears twice.
        Assert.Contains($"game over: score {best}, best {best} | balls 0", status);
        Assert.Contains("to leaderboard LEADERBOARD_ID_AIRSTRIKE", said.ToString());
        Assert.Contains("ad: a video ad was shown", said.ToString());
        Run("wait 1");
        // A second after game over the screens have slid to y ≈ 1333.3, which is compared to one
        // decimal place.
        Assert.Equal(1333.3f, game.menu.menuObject.transform.localPosition.y, 1);
    }

    [Fact]
    public void AfterGameOver_RetryPlaysTheSameModesAndEscapeSlidesBackUp()
    {
        StartRound("airstrike");
        // The test waits frame by frame, so the back command arrives on the first frame that shows
        // game over, while the screens are still sliding.
        for (int frame = 0; frame < 2000 && !Run("wait 0").Contains("game over"); frame++) { }
        Assert.Contains("game over", Run("back", "wait 1")); // Escape while the screens still slide down is let go
        Assert.Equal(1333.3f, game.menu.menuObject.transform.localPosition.y, 1);
        Assert.Contains("state START", Run("retry"));
        Assert.Equal(new[] { "airstrike" }, game.spawn.gameModes);
        Assert.False(game.menu.gameOverScreen.activeSelf);
        RunUntil("game over");
        // The first back leaves the game-over screen and the second returns to the menu at y = 0,
        // still on the airstrike page.
        Run("back", "back", "wait 1");
        Assert.Equal(("airstrike", 0f), (game.menu.menuMode, game.menu.menuObject.transform.localPosition.y));
        Assert.DoesNotContain("game over", Run("wait 0"));
    }

    [Fact]
    public void ShotPowerup_SlowsTheBallsAndStopsSpawningForEightSeconds()
    {
        StartRound("chaos");
        var powerup = PowerupOf("slowMotion");
        Shoot(powerup, () => game.cannon.slowMotion);
        Assert.Contains("on: slow motion", Run("wait 3"));
        // The flag is set by hand to check that the end of slow motion leaves fast bullets on.
        game.cannon.fastBullets = true; // as a fast bullets powerup shot now does
        var balls = Balls.Count;
        Assert.All(Balls, b => Assert.Equal(3, b.GetComponent<Rigidbody2D>().drag));
        Run("wait 4");
        // The ball count does not grow while slow motion is on, which shows that spawning has
        // stopped.
        Assert.True(Balls.Count <= balls);
        // Waits of 3 + 4 + 2 = 9 seconds since the shot pass the 8 seconds of slow motion, so the
        // drag is back to 0.
        Run("wait 2");
        Assert.False(game.cannon.slowMotion);
        Assert.True(game.cannon.fastBullets);
        Assert.All(Balls, b => Assert.Equal(0, b.GetComponent<Rigidbody2D>().drag));
    }

    [Fact]
    public void Pause_FreezesTheRoundAndResumeGivesEachBallItsVelocity()
    {
        StartRound("mixed");
        Run("wait 2");
        var velocities = game.spawn.spawnedBalls.Select(b => b.GetComponent<Rigidbody2D>().velocity.y).ToList();
        // Pressing while paused must not start a mode flash.
        Assert.DoesNotContain("mode '", Run("pause", "press", "wait 2"));
        var score = game.timer.score;
        Run("wait 1");
        Assert.Equal(score, game.timer.score);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Bullet"));
        Assert.Equal(velocities.Count, game.spawn.spawnedBalls.Count);
        // While paused every ball has vertical speed 0, and after resume each ball gets back its
        // own speed, in the same order.
        Assert.All(game.spawn.spawnedBalls, b => Assert.Equal(0, b.GetComponent<Rigidbody2D>().velocity.y));
        Run("release", "pause");
        Assert.Equal(velocities, game.spawn.spawnedBalls.Select(b => b.GetComponent<Rigidbody2D>().velocity.y));
    }

    [Fact]
    public void Mute_TogglesAllSoundAndDimsTheIcon()
    {
        var icon = GameObject.Find("Mute").GetComponent<Image>();
        // Muting before play keeps the countdown ding out of said, and the icon is fully opaque
        // while muted.
        Run("mute", "play");
        Assert.DoesNotContain("sound:", said.ToString());
        Assert.Equal(255, ((Color32)icon.color).a);
        // Unmuting restores sound, so the ding is printed, and the icon alpha drops to 45.
        Run("mute", "wait 1");
        Assert.Contains("sound: ding", said.ToString());
        Assert.Equal(45, ((Color32)icon.color).a);
    }

    [Fact]
    public void PlayGamesButtons_ShowThePagesLeaderboardAndTheAchievements()
    {
        // Two rights reach the airstrike page, and its leaderboard button shows that page's board.
        Run("right", "wait 0.5", "right", "wait 0.5", "leaderboard", "achievements");
        Assert.Contains("show leaderboard YOUR_LEADERBOARD_AIRSTRIKE_ID", said.ToString());
        Assert.Contains("show the achievements", said.ToString());
    }

    [Fact]
    public void Colours_FadeThroughTheModesColoursInGameAndLoopOnThePanel()
    {
        StartRound("chaos");
        Run("wait 10");
        Color32 now = Camera.main.backgroundColor;
        Assert.InRange(now.g, 160, 200);
        // The panel alpha is sampled every half second for six seconds, and it must both rise and
        // fall.
        var alphas = Enumerable.Range(0, 12).Select(_ => { Run("wait 0.5"); return game.panel.color.a; }).ToList();
        var steps = alphas.Zip(alphas.Skip(1), (a, b) => b - a).ToList();
        Assert.Contains(steps, step => step > 0);
        Assert.Contains(steps, step => step < 0);
    }
}
