/*
 * Sets up each test: it sends the console output into said, drops the saved preferences, creates a
 * Game and runs one zero wait, so every test starts from a launched menu. The helpers turn text
 * commands into game steps and return the status of the last command. StartRound, RunUntil, Shoot
 * and PowerupOf combine those commands for the common moves. Tests run one at a time because they
 * all share the console and the prefs file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test launches the start's scene afresh, with no saved scores, and plays it with the user's commands.
public class Play : IDisposable
{
    protected readonly StringWriter said = new StringWriter();
    protected Game game;
    readonly TextWriter console = Console.Out;

    public Play()
    {
        // File.Delete does nothing when the file is missing, so the first test also starts
        // cleanly.
        File.Delete("playerprefs.txt");
        Console.SetOut(said);
        Launch();
    }

    protected void Launch()
    {
        game = new Game();
        Run("wait 0");
    }

    public void Dispose() => Console.SetOut(console);

    protected string Run(params string[] commands)
    {
        string status = null;
        foreach (var command in commands)
            status = game.Run(command);
        // Only the last command's status is returned, and it is null when no command is given.
        return status;
    }

    protected static List<GameObject> Balls => GameObject.FindGameObjectsWithTag("Ball").ToList();

    protected void StartRound(string page)
    {
        // The page must be one of the menu's pages, or this keeps pressing right.
        while (game.menu.menuMode != page)
            Run("right", "wait 0.5");
        Run("play", "wait 3.6");
    }

    protected string RunUntil(string seen)
    {
        // This gives up after 240 half-second waits, which is 120 seconds of game time.
        for (int i = 0; i < 240; i++)
        {
            var status = Run("wait 0.5");
            if (status.Contains(seen))
                return status;
        }
        throw new Exception("never showed " + seen);
    }

    // fires at the target, aiming where it will be when a bullet gets there, until done
    protected void Shoot(GameObject target, Func<bool> done)
    {
        Run("press");
        for (int i = 0; i < 100 && !done(); i++)
        {
            Vector3 at = target.transform.position, from = GameObject.Find("FireSpot").transform.position;
            // The lead assumes bullets travel 6 units per second: for a target 3 units away, the
            // aim moves ahead by half a second of the target's velocity.
            var lead = target.GetComponent<Rigidbody2D>().velocity * (Mathf.Sqrt((at - from).sqrMagnitude) / 6);
            var pixel = Camera.main.WorldToScreenPoint(at + (Vector3)lead);
            Run($"aim {pixel.x} {pixel.y}", "wait 0.05");
        }
        Run("release");
    }

    protected GameObject PowerupOf(string type)
    {
        // Only the named powerup sprite is kept, and the score is set to 14.9, so the powerup
        // spawned within the next 0.2 seconds has that type; Single fails unless exactly one
        // exists.
        game.spawn.powerup.GetComponent<Powerup>().Sprites.RemoveAll(s => s.name != type);
        game.timer.score = 14.9f;
        Run("wait 0.2");
        return game.spawn.spawnedBalls.Single(b => b.GetComponent<Powerup>() != null);
    }
}
