// The game's three scenes, built in code in build order as the Unity editor would have saved them (the
// scenes are engine assets and are not here): blank art and plain numbers. The table is 12 by 6 with a
// pocket at each corner and in the middle of each long side; a full pull crosses it in about two seconds.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder creates GameObjects through Make and wires the scripts' references by hand. Objects
/// passed to Host.Prefab become templates: they are left out of the scene and appear only through
/// Instantiate.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Pockets go clockwise from the top left: 0 top-left, 1 top-middle, 2 top-right, 3
    /// bottom-right, 4 bottom-middle, 5 bottom-left. The names pocket0 to pocket5 follow this
    /// order.
    /// </summary>
    static readonly Vector2[] PocketSpots = { new(-6, 3), new(0, 3), new(6, 3), new(6, -3), new(0, -3), new(-6, -3) };
    /// <summary>
    /// PEBalls.Restart puts one ball on each spot and numbers them 1 to 3 in this order.
    /// </summary>
    static readonly Vector2[] RackSpots = { new(3, 2), new(4, 0), new(-4, -2.3f) };
    /// <summary>
    /// PESoundManager.Play matches clips by name, so a name missing from this list plays nothing.
    /// </summary>
    static readonly string[] Sounds = { "hit_1", "pocket_2", "switch_0", "foul", "completed", "game_over" };

    /// <summary>
    /// Order of registration is the build index: 0 Launch, 1 SampleScene, 2 Consent. Boot's
    /// argument and LoadScene(int) use this index.
    /// </summary>
    public static void Register()
    {
        Host.AddScene("Launch", Launch);
        Host.AddScene("SampleScene", Table);
        Host.AddScene("Consent", Consent);
    }

    static void Launch()
    {
        Make<PEGameSettings>("settings");
        // PESoundManager's Awake keeps the first manager across loads. A manager built on a later
        // return to this scene destroys itself.
        var sound = Make("sound", 0, 0, null, typeof(AudioSource), typeof(PESoundManager)).GetComponent<PESoundManager>();
        sound.clips = Array.ConvertAll(Sounds, name => new AudioClip { name = name });
        Make<JumpScene>("launch");
        var age = Make("age", 0, 0, null, typeof(Text), typeof(ChangeAge)).GetComponent<ChangeAge>();
        age.text = age.GetComponent<Text>();
    }

    static void Consent()
    {
        var first = Make<FirstScript>("first");
        first.IsOn = Make<Toggle>("agree", 0, 0, first.transform);
        first.play = Make<Button>("play", 0, -1, first.transform);
    }

    static void Table()
    {
        // Only pockets may be children of this object. PEThemeContent calls SetColors on the
        // PEPocket of each child, and the labels take the children as pocket list.
        var pockets = Make("pockets").transform;
        for (var i = 0; i < PocketSpots.Length; i++)
        {
            var spot = PocketSpots[i];
            var pocket = Make<PEPocket>("pocket" + i, spot.x, spot.y, pockets);
            // Trigger colliders report overlaps without blocking the balls.
            pocket.GetComponent<CircleCollider2D>().isTrigger = true;
            pocket.GetComponent<CircleCollider2D>().radius = 0.3f;
            pocket.line = Make<SpriteRenderer>("line" + i, spot.x, spot.y, pocket.transform).gameObject;
            // Each pocket's line starts fully transparent.
            pocket.line.GetComponent<SpriteRenderer>().color = Color.clear;
        }

        var rotate = Make<PERotate>("rotate");
        var cue = Make<PECue>("cue", 0, 0, rotate.transform);
        cue.rotate = rotate;
        // PECue stays gap plus value times pullLength behind the aim point. At value 1 that is 0.3
        // + 1.5 = 1.8 units.
        cue.gap = 0.3f;
        cue.pullLength = 1.5f;
        cue.strikeTime = 0.1f;

        var balls = Make<PEBalls>("balls");
        // Rack balls collide on layer Ball. The cue ball, made below, is a trigger on layer
        // CueBall.
        balls.ballPrefab = Ball("ball", "Ball", false);
        balls.spots = Array.ConvertAll(RackSpots, spot => Make("spot", spot.x, spot.y).transform);
        var lives = Make<PELives>("lives", 8, 2);
        lives.ballPrefab = Ball("cueBall", "CueBall", true);
        lives.scale = 0.6f;
        lives.offset = 1.2f;

        var labelPrefab = Make("pocketLabel");
        Make<Text>("label", 0, 0, labelPrefab.transform);
        // Prefab marks the whole tree, so the Text child becomes part of the template too.
        Host.Prefab(labelPrefab);
        var labels = Make<PEPocketLabels>("labels");
        labels.labelPrefab = labelPrefab;
        labels.pockets = new List<Transform>();
        // Iterating a Transform walks its children in order, so labels.pockets[i] is pocket i of
        // PocketSpots.
        foreach (Transform pocket in pockets) labels.pockets.Add(pocket);

        var gamePlay = Make<PEGamePlay>("gamePlay");
        var soundButton = Make("soundButton", 0, 1, null, typeof(Text), typeof(PESoundButton)).GetComponent<PESoundButton>();
        soundButton.label = soundButton.GetComponent<Text>();
        // The three menus share the aim, the game and the sound button. The theme menu is
        // reachable from both the main menu and the game-over menu.
        var menu = Menu<PEGameMenu>("menu", rotate, gamePlay, soundButton);
        var themeMenu = Menu<PEGameTheme>("themeMenu", rotate, gamePlay, soundButton);
        var gameOver = Menu<PEGameOver>("gameOver", rotate, gamePlay, soundButton);
        menu.gameTheme = themeMenu;
        gameOver.gameTheme = themeMenu;
        gameOver.highScore = Make<Text>("bestScore", 0, 0, gameOver.content.transform);
        gameOver.totalWins = Make<Text>("wins", 0, 0, gameOver.content.transform);
        gameOver.totalGames = Make<Text>("games", 0, 0, gameOver.content.transform);
        gameOver.avgScore = Make<Text>("average", 0, 0, gameOver.content.transform);
        // The theme list sits under the theme menu's content but is referenced from gameOver.
        gameOver.themeContent = Make<PEThemeContent>("themes", 0, 0, themeMenu.content.transform);
        // All three themes share a green board and differ only in circle colours. Their other
        // colours stay at default(Color), all components zero.
        gameOver.themeContent.themes = new[] { Theme(Color.green, Color.red), Theme(Color.blue, Color.white), Theme(Color.red, Color.blue) };
        // PEThemeContent.Start instantiates this template once per theme.
        gameOver.themeContent.tablePrefab = MiniTable();
        gameOver.themeContent.group = gameOver.themeContent.gameObject.AddComponent<ToggleGroup>();
        gameOver.themeContent.pockets = pockets;

        var hud = Make<PEGameHud>("hud");
        hud.menu = menu;
        hud.scoreLabel = Make<Text>("score", -1, 3.5f, hud.transform);
        hud.highScoreLabel = Make<Text>("highScore", 1, 3.5f, hud.transform);
        hud.scoreLabel.text = "0";
        // The HUD row sits at y 3.5, just above the table's top edge at y 3.
        Make("menuButton", 5, 3.5f, hud.transform, typeof(Button), typeof(PEMenuBotton)).GetComponent<PEMenuBotton>().rotate = rotate;

        // Player's shoot command finds the slider by the name forceSlider. At x -7 it stands left
        // of the table, and its 6-unit height matches the table's.
        var force = Make("forceSlider", -7, 0, null, typeof(CanvasGroup), typeof(Slider), typeof(PECueForce)).GetComponent<PECueForce>();
        ((RectTransform)force.transform).sizeDelta = new Vector2(1, 6);
        force.cue = cue;
        force.rotate = rotate;
        force.gamePlay = gamePlay;
        force.speed = 0.5f;
        force.force = 12;
        var slider = force.GetComponent<Slider>();
        // Every change of the slider value is forwarded to PECueForce together with the slider.
        slider.onValueChanged.AddListener(value => force.OnValueChanged(slider));
        Make<AddBallPanelView>("addBallPanel", 0, -4);

        gamePlay.pockets = pockets;
        gamePlay.balls = balls;
        gamePlay.lives = lives;
        gamePlay.rotate = rotate;
        gamePlay.labels = labels;
        gamePlay.gameOver = gameOver;
        gamePlay.gameHud = hud;
        gamePlay.startPosition = Make("start", -3, 0).transform;
        gamePlay.lifeBallSpeed = 6;
    }

    static GameObject Ball(string name, string layer, bool trigger)
    {
        // Every ball, the cue ball included, is tagged Ball.
        var ball = Make(name, 0, 0, null, typeof(CircleCollider2D), typeof(Rigidbody2D), typeof(PEBall));
        ball.tag = "Ball";
        ball.layer = LayerMask.NameToLayer(layer);
        ball.GetComponent<CircleCollider2D>().radius = 0.25f;
        ball.GetComponent<CircleCollider2D>().isTrigger = trigger;
        ball.GetComponent<Rigidbody2D>().drag = 0.8f;
        // Settings are made before Prefab, so every clone copies the radius, trigger flag and
        // drag.
        Host.Prefab(ball);
        return ball;
    }

    static T Menu<T>(string name, PERotate rotate, PEGamePlay gamePlay, PESoundButton soundButton) where T : PEGameMenu
    {
        // A menu starts hidden, with a clear image and alpha 0. Its content sits 10 units below
        // the menu, and its destination is at the menu's own position.
        var menu = Make(name, 0, 0, null, typeof(Image), typeof(CanvasGroup), typeof(T)).GetComponent<T>();
        menu.GetComponent<Image>().color = Color.clear;
        menu.GetComponent<CanvasGroup>().alpha = 0;
        menu.content = Make(name + "Content", 0, -10, menu.transform);
        menu.destination = Make(name + "Destination", 0, 0, menu.transform).transform;
        menu.rotate = rotate;
        menu.gamePlay = gamePlay;
        menu.soundButton = soundButton;
        return menu;
    }

    static GameObject MiniTable()
    {
        var table = Make("theme", 0, 0, null, typeof(Toggle), typeof(PEMiniTable));
        var mini = table.GetComponent<PEMiniTable>();
        mini.board = Make<Image>("board", 0, 0, table.transform);
        mini.circle1 = Make<Image>("circle1", 0, 0, table.transform);
        mini.circle2 = Make<Image>("circle2", 0, 0, table.transform);
        mini.shadow = Make<Image>("shadow", 0, 0, table.transform);
        mini.border = Make<Image>("border", 0, 0, table.transform);
        mini.stripes = Make<Image>("stripes", 0, 0, table.transform);
        mini.inneredge = Make<Image>("inneredge", 0, 0, table.transform);
        Host.Prefab(table);
        return table;
    }

    static PETheme Theme(Color circle1, Color circle2) => new PETheme { board = Color.green, circle_1 = circle1, circle_2 = circle2 };

    /// <summary>
    /// Returns the component of type T that Make adds to the new object.
    /// </summary>
    static T Make<T>(string name, float x = 0, float y = 0, Transform parent = null) where T : Component =>
        Make(name, x, y, parent, typeof(T)).GetComponent<T>();

    static GameObject Make(string name, float x = 0, float y = 0, Transform parent = null, params Type[] types)
    {
        // Every object gets a RectTransform first, which the cast to RectTransform on the force
        // slider relies on.
        var go = new GameObject(name, new[] { typeof(RectTransform) }.Concat(types).ToArray());
        go.transform.SetParent(parent);
        // Position is set after parenting and in world space, so coordinates are table coordinates
        // whatever the parent.
        go.transform.position = new Vector3(x, y);
        return go;
    }
}
