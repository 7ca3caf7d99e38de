// The example's stand-in for the engine's scene files: each of the game's scenes built in code and
// registered under the name that the scripts load. Art is blank: a sprite is a named box and a
// sound is a named, empty clip.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each of the game's scenes in code when Host loads it: a builder creates game objects,
/// adds script components and sets the fields that join them, and the scripts wake on the next
/// frame. Label, Sprite, Death, Music and Clip make the repeated shapes, and Register ties each
/// builder to the name passed to LoadScene.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These names must match what the scripts load; a path such as "Scenes/MapScene" is cut to its
    /// last part, and an unregistered name throws ArgumentException when requested.
    /// </summary>
    public static void Register()
    {
        Host.Register("TitleScreen", Title);
        Host.Register("MapScene", Map);
        Host.Register("LevelMain", Level);
        Host.Register("HighScoreTable", Scores);
        Host.Register("EndingScene", Ending);
    }

    private static void Title()
    {
        Label("Title", "Space: start   Return: high scores   Escape: quit").AddComponent<MainMenu>();
        Music("TitleSong");
        new GameObject("Timer").AddComponent<Timer>();
        new GameObject("DeathCounter").AddComponent<DeathCounter>();
        new GameObject("HighScoreTable").AddComponent<HighScoreTable>();
        Label("BestTime").AddComponent<BestTimeTextController>();
    }

    private static void Map()
    {
        GameObject map = Label("Map", "Cross to the exit on the right. Arrows move; bushes hide you; water keeps you alive. Space: go   Escape: back");
        map.AddComponent<StartGame>();
        map.AddComponent<SubMenuController>();
    }

    private static void Level()
    {
        new GameObject("GameState").AddComponent<GameStateController>();
        Music("LevelSong");

        // Player starts at the origin, tagged "Player", with a solid collider; sortingOrder 1 puts
        // it ahead of the other sprites, which keep 0.
        GameObject player = Sprite("Player", 0, 0, "Player");
        player.GetComponent<SpriteRenderer>().sortingOrder = 1;
        Rigidbody2D body = player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        player.AddComponent<PlayerController>().MAX_SPEED = 3;
        player.AddComponent<StealthController>();
        HydrationController hydration = player.AddComponent<HydrationController>();
        hydration.initMaxHydration = 4;
        // Death objects are prefabs, so they only enter the scene when a script instantiates them.
        hydration.dehydrationDeathObject = Death("ThirstDeath");
        hydration.criticalSound = Clip("Alarm");
        hydration.consumeSounds = new[] { Clip("Drink1"), Clip("Drink2"), Clip("Drink3") };
        CaughtScript caught = player.AddComponent<CaughtScript>();
        caught.caughtDeathObject = Death("CaughtDeath");
        caught.caughtSound = Clip("Caught");
        player.AddComponent<CharacterAnimController>();
        player.AddComponent<DeathController>();
        // The jug controller gets the same array instance as the hydration controller, not a copy.
        player.AddComponent<WaterJugAudioController>().consumeSounds = hydration.consumeSounds;

        // Camera.main takes the first live, active camera; this is the only one, so it also
        // decides what Renderer.isVisible treats as on screen.
        GameObject camera = new GameObject("Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraController>().player = body;

        // The guard starts turned 90° about z, so the screen lists it with "facing 90°".
        GameObject guard = Sprite("Guard", 10, 2.5f, "Guard");
        guard.transform.rotation = Quaternion.Euler(0, 0, 90);
        guard.AddComponent<Animator>();
        GuardController sight = guard.AddComponent<GuardController>();
        sight.visionCone = new GameObject("VisionCone").AddComponent<MeshFilter>();
        sight.exclamation = Host.Prefab("Exclamation");
        sight.exclamation.AddComponent<SpriteRenderer>();
        PatrolAiController patrol = guard.AddComponent<PatrolAiController>();
        // The guard goes back and forth between (10, 6) and its own starting point (10, 2.5).
        patrol.waypoints = new[] { new GameObject("Waypoint1").transform, new GameObject("Waypoint2").transform };
        patrol.waypoints[0].position = new Vector3(10, 6, 0);
        patrol.waypoints[1].position = new Vector3(10, 2.5f, 0);
        patrol.speed = 1.5f;
        patrol.turnSpeed = 360;
        guard.AddComponent<CharacterAnimController>();

        // A null tag leaves the object untagged; every object from here to the end of the level is
        // a trigger collider.
        GameObject enemy = Sprite("Enemy", -6, -4, null, 1, 1, true);
        EnemyMove chase = enemy.AddComponent<EnemyMove>();
        chase.moveSpeed = 2;
        chase.rotationSpeed = 5;
        enemy.AddComponent<EnemyController>();

        Sprite("Bush", 10, 0, "Bush", 2, 2, true);
        Sprite("WaterJug", 6, 0, "Water", 1, 1, true);
        GameObject tree = Sprite("Tree", 3, 0, null, 2, 2, true);
        tree.AddComponent<DecorController>().decor = tree.GetComponent<SpriteRenderer>();
        // The exit is one unit wide and three tall at x = 18.
        Sprite("Exit", 18, 0, null, 1, 3, true).AddComponent<FinishGame>();
        Sprite("BackToMap", -4, 4, null, 1, 1, true).AddComponent<ExitLevel>().SceneLevel = "MapScene";
        Sprite("ToEnding", 4, 4, null, 1, 1, true).AddComponent<EndLevelScript>();

        Label("Time").AddComponent<TimerTextController>();
        Label("Deaths").AddComponent<DeathCountController>();
        Label("Missing").AddComponent<MissingCountController>();

        // The tree is dialog, then Panel, then RunTime and Name below it, so the panel's text and
        // the field can be found under the tagged object.
        GameObject dialog = new GameObject("HighScoreDialog") { tag = "HighScoreDialog" };
        HighScoreDialogue dialogue = dialog.AddComponent<HighScoreDialogue>();
        dialogue.dialog = Label("Panel", "New best run! Type your name, then Return.");
        dialogue.dialog.transform.SetParent(dialog.transform);
        dialogue.timeText = Label("RunTime").GetComponent<Text>();
        dialogue.timeText.transform.SetParent(dialogue.dialog.transform);
        dialogue.nameField = new GameObject("Name").AddComponent<InputField>();
        dialogue.nameField.transform.SetParent(dialogue.dialog.transform);
        // This is the only InputField the scenes build, so it is the only target for the example's
        // type command.
        dialogue.nameField.gameObject.AddComponent<AutoFocus>();

        new GameObject("QuickReset").AddComponent<QuickReset>();
    }

    private static void Scores()
    {
        GameObject content = new GameObject("Content");
        RectTransform area = content.AddComponent<RectTransform>();
        GameObject header = Label("Header", "Name   Deaths   Time");
        RectTransform headerArea = header.AddComponent<RectTransform>();
        // The header sits 10 units down from the top of the content area, 400 by 50.
        headerArea.anchoredPosition = new Vector2(0, -10);
        headerArea.sizeDelta = new Vector2(400, 50);
        header.transform.SetParent(area);

        // Row is a prefab template of 400 by 40 with three Text cells as children.
        GameObject row = Host.Prefab("Row");
        row.AddComponent<RectTransform>().sizeDelta = new Vector2(400, 40);
        HighScoreEntry entry = row.AddComponent<HighScoreEntry>();
        entry.name = Cell(row, "Name");
        entry.deaths = Cell(row, "Deaths");
        entry.time = Cell(row, "Time");

        // The populator is given the header area and the row template.
        HighScoreTablePopulator populator = content.AddComponent<HighScoreTablePopulator>();
        populator.header = headerArea;
        populator.entryObject = row;
        Label("Back", "Escape: back").AddComponent<SubMenuController>();
    }

    private static void Ending()
    {
        Label("Toll").AddComponent<DeathTollController>();
        GameObject keys = Label("Keys", "Space: title   Escape: quit");
        keys.AddComponent<RestartGame>();
        keys.AddComponent<ExitGame>();
    }

    /// <summary>
    /// With no text the label stays off the screen until a script fills it.
    /// </summary>
    private static GameObject Label(string name, string text = null)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<Text>().text = text;
        return go;
    }

    private static Text Cell(GameObject row, string name)
    {
        GameObject cell = Label(name);
        cell.transform.SetParent(row.transform);
        return cell.GetComponent<Text>();
    }

    /// <summary>
    /// Only Player and Guard keep the default solid collider; everything else passes trigger =
    /// true. The size is the collider's size; z is always 0.
    /// </summary>
    private static GameObject Sprite(string name, float x, float y, string tag, float width = 1, float height = 1, bool trigger = false)
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<SpriteRenderer>();
        Collider2D box = go.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return go;
    }

    private static GameObject Death(string name)
    {
        GameObject death = Host.Prefab(name);
        death.AddComponent<SpriteRenderer>();
        death.AddComponent<Animator>();
        return death;
    }

    /// <summary>
    /// Title and Level each build their own Music object with an AudioSource.
    /// </summary>
    private static void Music(string song)
    {
        GameObject music = new GameObject("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<MusicPlayer>().initSong = Clip(song);
        music.AddComponent<MusicController>();
    }

    private static AudioClip Clip(string name)
    {
        // A clip has a name and no sound data.
        return new AudioClip { name = name };
    }
}
