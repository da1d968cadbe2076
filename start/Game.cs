// The start: the engine's part for Blitz on a console, standing in for the Unity player. It builds the scene as
// the Unity scene held it, runs the frames, and turns a user's typed commands into clicks, pointer moves and keys.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Game
{
    /// <summary>
    /// The array's order is the page order: Page turns menu.menuMode back into an index, and the
    /// constructor puts page i's play button 800 × i to the right under menu.menuObject, so "shape"
    /// at index 3 sits at x = 2400.
    /// </summary>
    public static readonly string[] Pages = { "mixed", "chaos", "airstrike", "shape" };
    /// <summary>
    /// Returned instead of a status for a blank or unknown command and when an argument is missing
    /// or not a number; Main prints it once at the start.
    /// </summary>
    const string Help = "commands: wait S | aim X Y (screen pixels, 480 x 800) | press | release | left | right | back | play | retry | pause | quit | mute | leaderboard | achievements";

    public Cannon cannon;
    public BallSpawn spawn;
    public Timer timer;
    public MenuNavigation menu;
    public menuBallSpawn menuBalls;
    public Image panel;
    public GameObject pauseScreen;
    playButton[] playButtons;
    RetryButton retry;
    pauseButton pause;
    quitButton quit;
    muteButton mute;
    leaderboardButton leaderboard;
    achievementButton achievements;
    Text countdown, mode, score, best, overScore, overBest;

    public Game()
    {
        // Each new GameObject adds itself to the engine's static object list, so the scene is
        // cleared before anything is built; Reset also seeds the random generator with 0, which
        // Main replaces afterwards.
        Engine.Reset();
        // the Timer's object updates before the camera's; on the camera Cannon and ColourBlend before BallSpawn
        timer = new GameObject("Timer", typeof(Timer)) { tag = "Timer" }.GetComponent<Timer>();
        // The MainCamera tag is what Camera.main looks up; Status reads the background colour and
        // turns powerup positions into pixels through it.
        var camera = new GameObject("Main Camera", typeof(Camera), typeof(AudioSource), typeof(Cannon), typeof(ColourBlend), typeof(BallSpawn)) { tag = "MainCamera" };
        // Only x and y matter to the pixel mapping: with the camera at the origin, world (0, 0) is
        // pixel (240, 400), and the barrel at y = -5.5 lands near pixel y 72, since 5.5 / (13.4 /
        // 800) ≈ 328.
        camera.transform.localPosition = new Vector3(0, 0, -10);
        // Playing this source prints "sound: pop" unless AudioListener.volume is 0 or less.
        camera.GetComponent<AudioSource>().clip = new AudioClip { name = "pop" };
        cannon = camera.GetComponent<Cannon>();
        spawn = camera.GetComponent<BallSpawn>();
        var colours = camera.GetComponent<ColourBlend>();

        var barrel = Place(new GameObject("Cannon", typeof(CannonRotate)), 0, -5.5f);
        barrel.GetComponent<CannonRotate>().target = barrel;
        // The spot is a child one unit along the barrel's local y, and a child's position is
        // turned by its parent's rotation, so the spot follows the barrel as it rotates.
        Place(new GameObject("FireSpot"), 0, 1, barrel);
        // The track's box is 9 by 0.4 units, wider than the screen, which spans 480 × 13.4 / 800 ≈
        // 8 units across.
        Place(new GameObject("Track", typeof(Collider2D)) { tag = "Track" }, 0, -4.2f).GetComponent<Collider2D>().size = new Vector2(9, 0.4f);

        // Every prefab gets gravity scale 0, so its copies move only by the velocity or forces
        // scripts give them; the last number is the side of its collider box.
        var ball = Prefab("Ball", "Ball", 0, 0.6f, typeof(BallCollision));
        // Both shapes share the Ball tag with the plain ball, so Status counts their copies as
        // balls too.
        var shapes = new List<GameObject> { Prefab("Square", "Ball", 0, 0.6f, typeof(BallCollision)), Prefab("Triangle", "Ball", 0, 0.6f, typeof(BallCollision)) };
        var bullet = Prefab("Bullet", "Bullet", 0, 0.2f);
        var powerup = Prefab("Powerup", "Untagged", 0, 1, typeof(Powerup));
        // A Sprite carries only a name, so the powerup's sprite list is just these four names.
        powerup.GetComponent<Powerup>().Sprites = new[] { "bigBullets", "fastBullets", "slowMotion", "extraCannon" }.Select(n => new Sprite { name = n }).ToList();
        var menuBall = Prefab("Menu Ball", "Untagged", 0, 0.6f, typeof(MenuBall));

        pauseScreen = new GameObject("Paused");
        // Starting inactive hides the Quit child as well, so Click refuses "quit" until something
        // activates this object.
        pauseScreen.SetActive(false);
        quit = Place(new GameObject("Quit", typeof(quitButton)), 0, 0, pauseScreen).GetComponent<quitButton>();
        // Two extra cannons at x = -4 and 4, level with the barrel; each tag also names the object
        // and its spawn spot, which sits one unit above it.
        foreach (var (tag, x) in new[] { ("Extra1", -4f), ("Extra2", 4f) })
        {
            var extra = Place(new GameObject(tag, typeof(extraCannon)) { tag = tag }, x, -5.5f).GetComponent<extraCannon>();
            extra.spawnPos = Place(new GameObject(tag + " Spot"), 0, 1, extra.gameObject);
            extra.bullet = bullet;
            extra.pauseMenu = pauseScreen;
        }

        var ding = new GameObject("Ding", typeof(AudioSource)).GetComponent<AudioSource>();
        ding.clip = new AudioClip { name = "ding" };
        // Texts with a null parent are roots, so they stay in the hierarchy and Status can always
        // read them; only Mode's activeness is checked there.
        countdown = NewText("Countdown", null);
        mode = NewText("Mode", null);
        score = NewText("Score", null);
        best = NewText("Best Score", null);
        var pauseObject = new GameObject("Pause", typeof(pauseButton));
        pause = pauseObject.GetComponent<pauseButton>();

        var mainMenu = new GameObject("Main Menu", typeof(RectTransform), typeof(MenuNavigation));
        menu = mainMenu.GetComponent<MenuNavigation>();
        menu.menuObject = Place(new GameObject("Pages", typeof(RectTransform)), 0, 0, mainMenu);
        menu.startScreen = Place(new GameObject("Start Screen", typeof(RectTransform)), 0, 0, mainMenu);
        menu.scoreRow = Place(new GameObject("Score Row", typeof(RectTransform)), 0, 0, mainMenu);
        menu.gameOverScreen = Place(new GameObject("Game Over", typeof(RectTransform)), 0, -1333.333f, mainMenu);
        // Hiding this also hides Retry and the two game-over texts under it, so "retry" is refused
        // and Status leaves out the game-over part.
        menu.gameOverScreen.SetActive(false);
        overScore = NewText("Game Over Score", menu.gameOverScreen);
        overBest = NewText("Game Over Best", menu.gameOverScreen);
        retry = Place(new GameObject("Retry", typeof(RetryButton)), 0, 0, menu.gameOverScreen).GetComponent<RetryButton>();
        // Leaderboard, Achievements and Mute have no parent, so Click finds them on screen
        // whenever their own objects are active.
        var leaderboardObject = new GameObject("Leaderboard", typeof(Image), typeof(leaderboardButton));
        leaderboard = leaderboardObject.GetComponent<leaderboardButton>();
        achievements = new GameObject("Achievements", typeof(Image), typeof(achievementButton)).GetComponent<achievementButton>();
        mute = new GameObject("Mute", typeof(Image), typeof(muteButton)).GetComponent<muteButton>();
        playButtons = new playButton[Pages.Length];
        for (int i = 0; i < Pages.Length; i++)
        {
            var play = playButtons[i] = Place(new GameObject("Play " + Pages[i], typeof(playButton)), 800 * i, 0, menu.menuObject).GetComponent<playButton>();
            play.Camera = camera;
            play.mainMenu = mainMenu;
            play.countdownText = countdown.gameObject;
            play.leaderboardButton = leaderboardObject;
            // Page 0 ("mixed") turns all three modes on; any other page turns on only the flag
            // named like it, e.g. i = 2 sets airstrike alone.
            play.chaos = i == 0 || Pages[i] == "chaos";
            play.airstrike = i == 0 || Pages[i] == "airstrike";
            play.shape = i == 0 || Pages[i] == "shape";
        }
        menuBalls = new GameObject("UI", typeof(menuBallSpawn)) { tag = "UI" }.GetComponent<menuBallSpawn>();
        var panelFade = new GameObject("Panel", typeof(Image), typeof(bgPanelFade)).GetComponent<bgPanelFade>();
        panel = panelFade.GetComponent<Image>();
        panelFade.startColour = new Color32(255, 255, 255, 40);
        panelFade.endColour = new Color32(255, 255, 255, 120);

        // The first Engine.Frame, run by Main's "wait 0", calls Start on each enabled behaviour of
        // an active object, so every reference below is in place before any Start or Update runs.
        timer.scoreText = score;
        timer.bestScoreText = best;
        timer.pauseMenu = pauseScreen;
        timer.gameoverScoreText = overScore;
        timer.gameoverHighScoreText = overBest;
        timer.menuScript = menu;
        cannon.bullet = bullet;
        cannon.cannon = barrel;
        cannon.pauseButton = pauseObject;
        cannon.leaderboardButton = leaderboardObject;
        cannon.mainMenu = mainMenu;
        cannon.pauseMenu = pauseScreen;
        cannon.countdownText = countdown;
        cannon.dingSound = ding;
        cannon.ballSpawnScript = spawn;
        colours.pauseMenu = pauseScreen;
        colours.menuScript = menu;
        spawn.ball = ball;
        spawn.powerup = powerup;
        spawn.pauseMenu = pauseScreen;
        spawn.cannon = barrel;
        spawn.Shapes = shapes;
        spawn.timer = timer;
        spawn.modeText = mode;
        pause.pausedScreen = pauseScreen;
        pause.pauseSprite = new Sprite { name = "pause" };
        pause.modeText = mode.gameObject;
        pause.spawnScript = spawn;
        retry.Camera = camera;
        retry.gameOverScreen = menu.gameOverScreen;
        retry.countdownText = countdown.gameObject;
        retry.mainMenu = mainMenu;
        retry.menuScript = menu;
        leaderboard.menuScript = menu;
        menuBalls.menuScript = menu;
        menuBalls.ball = menuBall;
        // Menu balls take the Square and Triangle sprites, which Prefab named after their prefabs.
        menuBalls.Shapes = shapes.Select(s => s.GetComponent<SpriteRenderer>().sprite).ToList();
    }

    /// <summary>
    /// Sets the local position before the parent; assigning the parent keeps the local offset, so x
    /// and y are relative to the parent, or world coordinates when parent is null.
    /// </summary>
    static GameObject Place(GameObject g, float x, float y, GameObject parent = null)
    {
        g.transform.localPosition = new Vector3(x, y);
        g.transform.parent = parent?.transform;
        return g;
    }

    static Text NewText(string name, GameObject parent) => Place(new GameObject(name, typeof(Text)), 0, 0, parent).GetComponent<Text>();

    // a prefab stays out of the scene (inactive) until Instantiate makes an active copy of it
    static GameObject Prefab(string name, string tag, float gravityScale, float size, params Type[] scripts)
    {
        // Instantiate copies every component and the tag, so each clone of Ball, Square or
        // Triangle is tagged "Ball".
        var prefab = new GameObject(name, new[] { typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(CircleCollider2D) }.Concat(scripts).ToArray()) { tag = tag };
        prefab.GetComponent<Rigidbody2D>().gravityScale = gravityScale;
        prefab.GetComponent<CircleCollider2D>().size = new Vector2(size, size);
        prefab.GetComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        // While inactive, the prefab is skipped by Start, Update, physics and the tag searches, so
        // Status's ball count sees only the clones.
        prefab.SetActive(false);
        return prefab;
    }

    /// <summary>
    /// Gives -1 when menu.menuMode names no page; then "left" is refused and "play" throws
    /// IndexOutOfRangeException, which Run turns into Help.
    /// </summary>
    int Page => Array.IndexOf(Pages, menu.menuMode);

    // runs a command, then a frame, and tells what the screen shows
    public string Run(string command)
    {
        // Extra spaces are dropped, so "  aim 10   20" parses; a blank line leaves no words,
        // FirstOrDefault gives null and the default case returns Help without running a frame.
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string said = "";
        try
        {
            switch (words.FirstOrDefault())
            {
                case "wait":
                    // Runs round(S × 60) − 1 frames here and the last one below, so "wait 1" runs
                    // 59 + 1 = 60 frames of 1/60 s; "wait 0" or a negative S runs just the single
                    // frame.
                    for (var frames = Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 60); frames > 1; frames--)
                        Engine.Frame();
                    break;
                // Pixel y grows upward: pixel (240, 800) is 6.7 units above the camera. Both
                // numbers are parsed before the assignment, so a missing or bad one changes
                // nothing.
                case "aim": Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)); break;
                // The button stays held across frames and waits until "release".
                case "press": Input.mouseDown = true; break;
                case "release": Input.mouseDown = false; break;
                // On the first page Page is 0 and Click gets null, reporting the button absent;
                // "right" does the same on the last page, index 3.
                case "left": said = Click(Page > 0 ? menu.menuObject : null, menu.slideLeft); break;
                case "right": said = Click(Page < Pages.Length - 1 ? menu.menuObject : null, menu.slideRight); break;
                // Frame clears keyDown at its end, so Escape is seen only by the one frame this
                // command runs.
                case "back": Input.keyDown = KeyCode.Escape; break;
                // playButtons[Page] is read before Click is called, so a Page of -1 throws here
                // and the catch below answers with Help.
                case "play": said = Click(playButtons[Page].gameObject, playButtons[Page].onHit); break;
                case "retry": said = Click(retry.gameObject, retry.onHit); break;
                case "pause": said = Click(pause.gameObject, pause.Pause); break;
                case "quit": said = Click(quit.gameObject, quit.onHit); break;
                case "mute": said = Click(mute.gameObject, mute.Mute); break;
                case "leaderboard": said = Click(leaderboard.gameObject, leaderboard.displayLeaderboard); break;
                case "achievements": said = Click(achievements.gameObject, achievements.onHit); break;
                default: return Help;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { return Help; }
        // Every command that gets this far, a refused click included, runs exactly one more frame
        // before the status line.
        Engine.Frame();
        return said + Status();
    }

    static string Click(GameObject button, Action onHit)
    {
        // activeInHierarchy walks up the parents, so a hidden parent is enough to refuse a button.
        if (button == null || !button.activeInHierarchy)
            return "that button is not on the screen now\n";
        // The handler runs between frames, so its effects show in the frame Run runs next; its
        // exception becomes one line, without the stack line Engine adds.
        try { onHit(); }
        catch (Exception e) { return e.GetType().Name + ": " + e.Message + "\n"; } // printed, as the engine does
        return "";
    }

    string Status()
    {
        // Texts are quoted so that an empty one shows as ''.
        var line = $"state {cannon.state} | page {menu.menuMode} | score '{score.text}' | best '{best.text}' | countdown '{countdown.text}'";
        if (mode.gameObject.activeInHierarchy)
            line += $" | mode '{mode.text}'";
        // The game-over part needs both the menu's flag and a visible game-over screen.
        if (menu.onGameOver && menu.gameOverScreen.activeInHierarchy)
            line += $" | game over: score {overScore.text}, best {overBest.text}";
        // Counts active objects tagged Ball, shape clones included; the inactive prefabs are left
        // out.
        line += $" | balls {GameObject.FindGameObjectsWithTag("Ball").Length}";
        // Only spawned objects with a Powerup and an enabled renderer are listed, each at its
        // screen pixel; one at world (0, 0) shows as pixel 240 400.
        foreach (var p in spawn.spawnedBalls.Select(b => b.GetComponent<Powerup>()).Where(p => p != null && p.GetComponent<SpriteRenderer>().enabled))
        {
            var at = Camera.main.WorldToScreenPoint(p.transform.position);
            line += $" | powerup {p.type} at pixel {at.x:F0} {at.y:F0}";
        }
        var on = new[] { ("big bullets", cannon.bigBullets), ("fast bullets", cannon.fastBullets), ("slow motion", cannon.slowMotion), ("extra cannons", cannon.extraCannon) };
        // The 'on' part appears only when at least one of the four flags is set, listed in this
        // order.
        if (on.Any(p => p.Item2))
            line += " | on: " + string.Join(", ", on.Where(p => p.Item2).Select(p => p.Item1));
        // Converting to Color32 clamps each channel to 0–1, scales by 255 and rounds, so 0.5
        // prints as 128, since 127.5 rounds to even.
        Color32 background = Camera.main.backgroundColor;
        return line + $" | background {background.r} {background.g} {background.b}";
    }

    public static void Main()
    {
        var game = new Game();
        // Seeded after the constructor, because Engine.Reset there seeds with 0.
        UnityEngine.Random.InitState(Environment.TickCount);
        Console.WriteLine(Help);
        // One frame runs every Start and prints the opening status before any input is read.
        Console.WriteLine(game.Run("wait 0"));
        string line;
        // Stops at end of input, when ReadLine gives null.
        while ((line = Console.ReadLine()) != null)
            Console.WriteLine(game.Run(line));
    }
}
