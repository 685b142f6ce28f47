// Scene 0, built in code: the objects, components and field values that the engine would load
// from the scene file, and that the scripts read.
using UnityEngine;
using UnityEngine.UI;

static class Scene
{
    /// <summary>
    /// The index is ignored, so every load builds the same scene. PlayerLoop awakes the new objects
    /// only after this returns, so every field set here is already in place when the scripts' Awake
    /// runs.
    /// </summary>
    public static void Build(int index)
    {
        // MainScript starts first: it sets the level that LevelManager and TemelHareket read.
        MainScript main = New("MainScript").AddComponent<MainScript>();
        LevelManager levels = New("LevelManager").AddComponent<LevelManager>();
        New("AdsManager").AddComponent<AdsManager>();
        GameObject music = New("BackMusic");
        // The tag is what FindGameObjectWithTag and FindGameObjectsWithTag match.
        music.tag = "BackMusic";
        music.AddComponent<SingletonMuzik>();
        music.AddComponent<AudioSource>();

        // Of the canvases, only MainCanvas and CanvasMainButton start enabled; the scripts enable
        // the others when they are needed.
        Canvas menu = NewCanvas("MainCanvas", true);
        Canvas game = NewCanvas("CanvasOyun", false);
        Canvas notice = NewCanvas("NotificationCanvas", false);
        Canvas settings = NewCanvas("SettingsCanvas", false);
        Canvas lose = NewCanvas("YanmaCanvas", false);
        Canvas watch = NewCanvas("WatchVideoCanvas", false);
        Canvas carryOn = NewCanvas("ContiuneGameCanvas", false);
        Canvas win = NewCanvas("KazanmaCanvas", false);
        // The full-screen Play button and jump area.
        Canvas mainButton = NewCanvas("CanvasMainButton", true);
        // The canvas is enabled but its object is inactive, so Game.Command refuses the jump-area
        // controls until a script calls SetActive on this object.
        mainButton.gameObject.SetActive(false);
        GameObject touchParent = New("TouchPosParent");
        // While this holder is inactive, the touch marker and its image below it are not active in
        // the hierarchy either.
        touchParent.SetActive(false);
        GameObject touch = New("TouchPos", touchParent.transform);
        // Adding a RectTransform replaces the object's Transform, so touchImage is that object's
        // transform and can take SetParent.
        var touchImage = new GameObject("TouchPosImage").AddComponent<RectTransform>();
        touchImage.SetParent(touch.transform);

        // The Rigidbody makes Physics.Step move this object. Its unit BoxCollider is what lands on
        // road parts and touches triggers. TemelHareket, Dead and WonScript all sit here and share
        // the one body.
        GameObject player = New("PlayerParent", null, 0, 1, 8);
        Rigidbody body = player.AddComponent<Rigidbody>();
        player.AddComponent<BoxCollider>();
        TemelHareket move = player.AddComponent<TemelHareket>();
        Dead dead = player.AddComponent<Dead>();
        WonScript won = player.AddComponent<WonScript>();
        player.AddComponent<AudioSource>().clip = new AudioClip { name = "Pit" };
        Animator playerAnimator = player.AddComponent<Animator>();
        GameObject ball = New("Ball", player.transform);
        // HedefPoint is a child 4 units back on z, so its world position follows the player's.
        Transform target = New("HedefPoint", player.transform, 0, 0, -4).transform;
        MoveCam follow = New("Main Camera", null, 0, 5, 0).AddComponent<MoveCam>();
        follow.Target = player.transform;
        follow.HedefPoint = target;

        // Prefabs wait under an inactive holder; PrefabYolUzunluk gives the path parts' lengths.
        Transform prefabs = New("Prefabs").transform;
        // The inactive holder keeps the templates out of Find, FindObjectsOfType, physics and
        // Awake. Copies made by Instantiate keep each part's own active flag, which is true, and
        // are put under another parent, so the copies are live.
        prefabs.gameObject.SetActive(false);
        GameObject road = Part(prefabs, "Road", 10);
        GameObject obstacle = Part(prefabs, "EngelRoad", 10);
        // A solid box 4 wide, 1 high and 0.5 deep at local y 0.5 and z 3. It spans y 0 to 1 above
        // the road top and z 2.75 to 3.25 of its part.
        Box(New("Engel", obstacle.transform, 0, 0.5f, 3), new Vector3(4, 1, 0.5f), false).gameObject.tag = "Engel";
        // Gap has no collider, so nothing in it holds the ball up. Its length is 4 in
        // PrefabYolUzunluk.
        GameObject gap = New("Gap", prefabs);
        GameObject portal = Part(prefabs, "Portal", 10);
        // The trigger stands 3 units before the portal's centre on z; TeleportPos sits 3 units
        // past it.
        Teleport teleport = Box(New("Teleport", portal.transform, 0, 1, -3), new Vector3(4, 4, 0.5f), true).gameObject.AddComponent<Teleport>();
        teleport.TeleportPos = New("TeleportPos", portal.transform, 0, 1, 3).transform;
        GameObject finish = Part(prefabs, "Finish", 10);
        GameObject finishLine = Box(New("FinishLine", finish.transform, 0, 1, -3), new Vector3(4, 4, 0.5f), true).gameObject;
        finishLine.tag = "WonTag";
        finishLine.AddComponent<ParticleSystem>();
        // The star is a tall trigger box tagged "Star", kept as a template in LevelManager.StarGm.
        GameObject star = Box(New("Star", prefabs), new Vector3(2, 8, 2), true).gameObject;
        star.tag = "Star";

        levels.Player = player;
        levels.StarGm = star;
        levels.StainMat = new Material();
        levels.UIImages = new[] { Add<Image>(menu, "Panel") };
        levels.ScoreText = Add<Text>(game, "Score");
        levels.UITTexts = new[] { levels.ScoreText };
        // PrefabYol and PrefabYolUzunluk are read by index together: 0 road 10, 1 obstacle 10, 2
        // gap 4, 3 portal 10, 4 finish 10.
        levels.PrefabYol = new[] { road, obstacle, gap, portal, finish };
        levels.PrefabYolUzunluk = new float[] { 10, 10, 4, 10, 10 };
        levels.PathParent = New("PathParent").transform;
        // Each entry rotates one triple. Colors(0.9f, 0.2f, 0.3f) gives colorMain1 (0.9, 0.2,
        // 0.3), colorMain2 (0.3, 0.9, 0.2) and BallColor (0.2, 0.3, 0.9).
        levels.LevelRenkIkilileri = new[] { Colors(0.9f, 0.2f, 0.3f), Colors(0.2f, 0.6f, 0.9f), Colors(0.3f, 0.9f, 0.4f), Colors(0.9f, 0.8f, 0.1f) };
        // The numbers index PrefabYol. The first level is road, road, finish; the third is road,
        // portal, gap, road, finish. Each level ends with part 4.
        levels.LevellerVeAyarlar = new[] { Level(0, 0, 4), Level(0, 1, 0, 4), Level(0, 3, 2, 0, 4) };
        levels.NowLevelText = Add<Text>(game, "NowLevel");
        levels.NextLevelText = Add<Text>(game, "NextLevel");
        // One Text object serves both LevelManager.HighScoreText0 and MainScript.HighScoreText.
        levels.HighScoreText0 = main.HighScoreText = Add<Text>(menu, "HighScore");
        levels.HighScoreText1 = Add<Text>(menu, "HighScoreLabel");
        levels.LevelSeeSlider = Add<Slider>(game, "LevelSeeSlider");
        levels.LevelSeeSliderImage = Add<Image>(game, "LevelSeeSliderFill");
        levels.NextLevelButtonImage = Add<Image>(win, "NextLevelButton");
        levels.GameTextMaterial = new Material();
        levels.GameCubeMap = new Material();
        levels.PartMaterialOfPath = new Material();
        levels.BallMaterial = new Material();
        levels.TapToPlayText = Add<Text>(menu, "TapToPlay");
        levels.myTrail = ball.AddComponent<TrailRenderer>();

        main.MainCanvas = menu;
        main.CanvasOyun = game;
        main.NotificationCanvas = notice;
        // Made as a child of the notice canvas, because Game.Status reads the notice through
        // GetComponentInChildren<Text>.
        Add<Text>(notice, "NotificationText");
        main.SettingsCanvas = settings;
        main.SoundCrossImage = Add<Image>(settings, "SoundCross");
        main.MusicCrossImage = Add<Image>(settings, "MusicCross");
        main.CamSettings = Add<Image>(settings, "CamSettings");
        main.PlayerAnimator = playerAnimator;
        main.HedefPoint = target;
        main.CanvasMainButton = mainButton.gameObject;
        main.TouchPosParent = touchParent;
        main.Scripts.Add(move);

        move.TouchPosGm = touch;
        move.TouchPosImageRect = touchImage;
        move.Hiz = 10;
        move.ForcePower = 3;
        // Half a unit below the player's centre and a child of it, so the point moves with the
        // ball.
        move.CreateDust = New("CreateDust", player.transform, 0, -0.5f, 0).transform;
        // Made under the inactive Prefabs holder, so the dust stays a template and is not live.
        move.DustObject = New("Dust", prefabs);
        move.Player = player;
        move.PlayerObj = ball;

        dead.YanmaCanvas = lose;
        dead.OyunCanvas = game;
        dead.WatchVideoCanvas = watch;
        dead.ContiuneGameCanvas = carryOn;
        dead.CanvasMainButton = mainButton.gameObject;
        dead.parentRG = body;
        dead.YanmaAnimator = lose.gameObject.AddComponent<Animator>();
        dead.myScroll = Add<Scrollbar>(watch, "Countdown");
        dead.ScoreText = Add<Text>(lose, "Score");
        dead.YouLoseText = Add<Text>(lose, "YouLose");
        // The BestScore marks start inactive under their canvases and stay hidden until a script
        // activates them.
        dead.BestScore = New("BestScore", lose.transform);
        dead.BestScore.SetActive(false);

        won.parentRG = body;
        won.KazanmaCanvas = win;
        won.OyunCanvas = game;
        won.KazanmaAnimator = win.gameObject.AddComponent<Animator>();
        won.PlayerAnimator = playerAnimator;
        won.ScoreText = Add<Text>(win, "Score");
        won.BestScore = New("BestScore", win.transform);
        won.BestScore.SetActive(false);
    }
    /// <summary>
    /// The parent is set before localPosition, so x, y and z are relative to the parent, or world
    /// coordinates when there is none.
    /// </summary>
    static GameObject New(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        var made = new GameObject(name);
        made.transform.SetParent(parent);
        made.transform.localPosition = new Vector3(x, y, z);
        return made;
    }
    static Canvas NewCanvas(string name, bool shown)
    {
        Canvas canvas = New(name).AddComponent<Canvas>();
        canvas.enabled = shown;
        return canvas;
    }
    /// <summary>
    /// The component goes on a new child of the canvas, so its object is active only as long as the
    /// canvas object is.
    /// </summary>
    static T Add<T>(Canvas canvas, string name) where T : Component, new()
    {
        return New(name, canvas.transform).AddComponent<T>();
    }
    static BoxCollider Box(GameObject holder, Vector3 size, bool trigger)
    {
        BoxCollider box = holder.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }
    /// <summary>
    /// A road part: its top at y 0, centred on its own z.
    /// </summary>
    static GameObject Part(Transform prefabs, string name, float length)
    {
        GameObject part = New(name, prefabs);
        // The box is 4 wide, 1 high and length long, and the centre at y -0.5 puts it between y -1
        // and 0. A length of 10 spans z -5 to 5 about the part's position.
        Box(part, new Vector3(4, 1, length), false).center = new Vector3(0, -0.5f, 0);
        part.AddComponent<MeshRenderer>().materials = new[] { new Material() };
        return part;
    }
    /// <summary>
    /// The params array itself becomes LevelParts.
    /// </summary>
    static LevelSettings Level(params int[] parts)
    {
        return new LevelSettings { LevelParts = parts };
    }
    static LevelColors Colors(float r, float g, float b)
    {
        return new LevelColors { colorMain1 = new Color(r, g, b), colorMain2 = new Color(b, r, g), BallColor = new Color(g, b, r), ExposureLevel = 1 };
    }
}
