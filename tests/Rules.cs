/*
 * Checks the rules behind the jobs: per-mode best scores and which achievements and leaderboards
 * get reported, bullet damage, spawn rates at 60 and 90 seconds, mixed-mode switching, the extra
 * cannons, and quitting. These tests usually set game fields such as the score or the bullet flags
 * by hand to reach a case quickly, then play on with Play's commands.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class Rules : Play
{
    [Fact]
    public void Timer_KeepsEachModesBestAndReportsOnlyTheAchievementsPassed()
    {
        StartRound("airstrike");
        // A score of 61 passes the 30 and 60 thresholds but not 150.
        game.timer.score = 61;
        RunUntil("game over");
        Assert.Contains("ACHIEVEMENT_ID_AIRSTRIKE_30 progress 100", said.ToString());
        Assert.Contains("ACHIEVEMENT_ID_AIRSTRIKE_60 progress 100", said.ToString());
        Assert.DoesNotContain("ACHIEVEMENT_ID_AIRSTRIKE_150", said.ToString());
        var best = PlayerPrefs.GetFloat("Airstrike Highscore");
        // Time keeps adding to the score until game over, so the saved best ends above 61.
        Assert.True(best > 61);
        // Each mode keeps its own key, and the unplayed mixed mode reads back GetFloat's default
        // of 0.
        Assert.Equal(0, PlayerPrefs.GetFloat("Mixed Highscore"));

        // said is cleared so that the check below sees only the second round.
        said.GetStringBuilder().Clear();
        Run("retry");
        var status = RunUntil("game over");
        // The retry scores below the first best, so the best stays the same and no leaderboard
        // report is made.
        Assert.Contains($"game over: score {game.timer.score:F2}, best {best:F2}", status);
        Assert.Equal(best, PlayerPrefs.GetFloat("Airstrike Highscore"));
        Assert.DoesNotContain("to leaderboard", said.ToString());
    }

    [Fact]
    public void BigBullets_TakeTwoHealthAndGreyTheBallFurther()
    {
        StartRound("airstrike");
        Run("wait 1");
        game.cannon.bigBullets = true;
        var sprite = Balls[0].GetComponent<SpriteRenderer>();
        Shoot(sprite.gameObject, () => sprite.color.r < 1);
        Assert.Equal(153, ((Color32)sprite.color).r);
    }

    [Fact]
    public void Waves_SpawnFasterAfterSixtyAndNinetySeconds()
    {
        StartRound("chaos");
        // Sets the score, then counts the balls spawned in the next six seconds; the counts from
        // 1, 61 and 91 seconds must rise strictly.
        int Spawned(float from)
        {
            game.timer.score = from;
            var before = game.spawn.spawnedBalls.Count;
            Run("wait 6");
            return game.spawn.spawnedBalls.Count - before;
        }
        var spawned = new[] { Spawned(1), Spawned(61), Spawned(91) };
        Assert.True(spawned[0] < spawned[1] && spawned[1] < spawned[2], string.Join(" ", spawned));
    }

    [Fact]
    public void Mixed_ChangesModeEveryTwentySecondsAndFlashesItsName()
    {
        StartRound("mixed");
        Run("wait 7");
        var first = game.spawn.setMode;
        // From 19.5 seconds, one more second crosses the 20-second mark, where mixed mode changes
        // and flashes the new mode name in upper case.
        game.timer.score = 19.5f;
        var status = Run("wait 1");
        Assert.NotEqual(first, game.spawn.setMode);
        Assert.Contains($"mode '{game.spawn.setMode.ToUpper()}'", status);
    }

    [Fact]
    public void ExtraCannonPowerup_SlidesInTwoCannonsThatFireThenSlidesThemOff()
    {
        StartRound("chaos");
        Run("wait 3");
        var powerup = PowerupOf("extraCannon");
        Shoot(powerup, () => game.cannon.extraCannon);
        var extra = GameObject.FindGameObjectWithTag("Extra2").GetComponent<extraCannon>();
        // When hit, the powerup slides the cannon tagged Extra2 to x = 2.53 and makes it active.
        Assert.Equal((2.53f, true), (extra.transform.localPosition.x, extra.active));
        extra.rotating = true;
        extra.rotationOffset = 90;
        Run("wait 2");
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Bullet"));
        Vector3 at = extra.transform.position, spot = extra.spawnPos.transform.position;
        var closest = Balls.Where(b => b.transform.position.y - at.y > 1.31f).OrderBy(b => (b.transform.position - at).sqrMagnitude).First().transform.position;
        // The cannon must point at the nearest ball that is more than 1.31 above it: the angle to
        // its spawnPos stays within 0.1 radians of the angle to that ball.
        Assert.InRange(Mathf.Atan2(spot.y - at.y, spot.x - at.x) - Mathf.Atan2(closest.y - at.y, closest.x - at.x), -0.1f, 0.1f);
        Run("wait 6");
        // After about eight more seconds the cannon has slid back out to x = 4 and is inactive.
        Assert.Equal((4f, false), (extra.transform.localPosition.x, extra.active));

        // the round ends while the cannons are out: with no ball left they hold fire
        Launch();
        StartRound("chaos");
        Run("wait 3");
        powerup = PowerupOf("extraCannon");
        Shoot(powerup, () => game.cannon.extraCannon);
        // Quitting from the pause screen leaves no balls, so the extra cannons must not fire or
        // throw.
        Run("pause", "quit", "wait 2");
        Assert.Empty(GameObject.FindGameObjectsWithTag("Bullet"));
        Assert.DoesNotContain("Exception", said.ToString());
    }

    [Fact]
    public void Quit_OnlyFromThePauseScreenEndsTheRound()
    {
        StartRound("chaos");
        Run("wait 1");
        // Quit is refused outside the pause screen, and the round only ends when quit follows
        // pause.
        Assert.Contains("not on the screen", Run("quit"));
        var status = Run("pause", "quit");
        Assert.Contains("state PRESTART", status);
        Assert.Contains("game over", status);
        Assert.Contains("balls 0", status);
        Assert.False(game.pauseScreen.activeSelf);
    }
}
