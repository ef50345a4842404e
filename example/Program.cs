// The engine's part for the game in src/: builds the scene that the scripts find (in code, with
// blank art), loads it through the stand-in engine, runs frames and takes typed commands, one a
// line: wait S, click PATH, type TEXT, drag X1 X2, back, show.
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Holds the Canvas and the controller from BuildScene for the commands, so BuildScene must run
/// before any command or UI helper reads them.
/// </summary>
static class Program
{
    /// <summary>
    /// Root of every slash path used by click, type, show, UI and Wire; it is set in BuildScene
    /// before the first UI call.
    /// </summary>
    static GameObject canvas;
    /// <summary>
    /// The scene's controller, read only by Show for the paddle, bricks, target line, camera and
    /// audio.
    /// </summary>
    static Ctr ctr;

    static void Main()
    {
        // Invariant culture makes float.Parse in wait and drag take a point as the decimal
        // separator, and makes F print one, whatever the machine's locale.
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        // The screen size is set before the scene is built, because BuildScene centres the Canvas
        // from it and Drag touches at half its height.
        Screen.width = 1080;
        Screen.height = 1920;
        // Only the five roots come back; the rank line and brick templates are made with no parent
        // and are left out of what Load gets.
        GameObject[] scene = BuildScene();
        Engine.Load(scene);
        Engine.Frame();
        string line;
        // Reading stops at end of input or once Engine.quit is set; each line is echoed with "> "
        // so the output reads as a transcript.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Command(line.Trim());
        }
    }

    static void Command(string line)
    {
        // Empty entries are dropped, so runs of spaces make no empty words; a blank line gives no
        // words and returns.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        // rest drops the first word and the one character after it, keeping inner spaces: "type
        // Ann Lee" gives "Ann Lee". Main has trimmed the line, so that character is a space
        // whenever there is more text.
        string rest = line.Length > words[0].Length ? line.Substring(words[0].Length + 1) : "";
        switch (words[0])
        {
            case "wait":
                // Seconds become whole frames, rounded to the nearest: a wait under half of
                // frameTime runs none. A missing or non-numeric S throws out of Main.
                Frames((int)Math.Round(float.Parse(words[1]) / Engine.frameTime));
                break;
            case "click":
                Click(rest);
                break;
            case "type":
                // The path is fixed, and the text is set directly, with no focus, no per-character
                // input and no frame run.
                canvas.transform.Find("RankUI/InputUI/Input/InputField").GetComponent<InputField>().text = rest;
                break;
            case "drag":
                // Both values are screen pixels along x; y is fixed by Drag.
                Drag(float.Parse(words[1]), float.Parse(words[2]));
                break;
            case "back":
                // The last SetFrame flag is raised with no touch for exactly one frame and then
                // cleared, so the game sees a single press rather than a held key.
                Input.SetFrame(false, false, new Vector3(), null, true);
                Frames(1);
                Input.SetFrame(false, false, new Vector3(), null, false);
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("commands: wait S, click PATH, type TEXT, drag X1 X2, back, show");
                break;
        }
    }

    static void Frames(int count)
    {
        // The loop stops early once a frame sets Engine.quit; a count of zero or less runs no
        // frame.
        for (int i = 0; i < count && !Engine.quit; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// A button that is inactive or scaled to nothing is not on screen and takes no click.
    /// </summary>
    static void Click(string path)
    {
        // An unknown path gives null here and is reported below, not thrown.
        Transform t = canvas.transform.Find(path);
        Button button = t == null ? null : t.GetComponent<Button>();
        bool onScreen = button != null;
        // activeSelf covers only one object, so each level up to the Canvas is checked; the Canvas
        // itself is not. RainbowUI/Rainbow1/RainbowGoHomeUI is built with scale 0, so it is not
        // there until something scales it up. Position is not checked, so a button placed off
        // screen still takes clicks.
        for (Transform p = t; onScreen && p != canvas.transform; p = p.parent)
        {
            onScreen = p.gameObject.activeSelf && p.localScale.x != 0;
        }
        if (!onScreen)
        {
            Console.WriteLine(path + " is not there");
            return;
        }
        // The listeners run through Engine.Run, and one frame follows so the next command sees
        // what the click changed.
        Engine.Run(button.onClick.Invoke);
        Frames(1);
    }

    /// <summary>
    /// One finger touches at column x1, half the screen's height, moves to x2 and lifts.
    /// </summary>
    static void Drag(float x1, float x2)
    {
        const int steps = 10;
        // There are steps + 1 = 11 touch frames. With x1 100 and x2 600, the touch goes 100, 150,
        // …, 600.
        for (int i = 0; i <= steps; i++)
        {
            // Screen.height / 2 is integer division: 1920 gives 960.
            Vector3 at = new Vector3(x1 + (x2 - x1) * i / steps, Screen.height / 2, 0);
            // The first flag is true only on the touch-down frame, and the second stays true while
            // the finger is held.
            Input.SetFrame(i == 0, true, at, i == 0 ? TouchPhase.Began : TouchPhase.Moved, false);
            Frames(1);
        }
        // One frame reports the lift at x2 with phase Ended. The no-touch state set next stays in
        // place for the frames that later commands run.
        Input.SetFrame(false, false, new Vector3(x2, Screen.height / 2, 0), TouchPhase.Ended, false);
        Frames(1);
        Input.SetFrame(false, false, new Vector3(x2, Screen.height / 2, 0), null, false);
    }

    static void Show()
    {
        Console.WriteLine("time scale " + Time.timeScale);
        ShowUI(canvas.transform, "", 0);
        // The paddle is marked hidden by activeInHierarchy, so an inactive parent also counts.
        Console.WriteLine("paddle x " + F(ctr.plant.position.x) + (ctr.plant.gameObject.activeInHierarchy ? "" : " (hidden)"));
        // Bricks still in the clone pool are listed first, then those stacked under the paddle's
        // BrickTogether.
        foreach (BrickManager brick in ctr.brickClonePool.GetComponentsInChildren<BrickManager>().Concat(ctr.brickTogether.GetComponentsInChildren<BrickManager>()))
        {
            Vector3 p = brick.transform.position;
            string state = brick.isbrickStatic ? "settled" : "falling";
            LineRenderer line = brick.GetComponent<LineRenderer>();
            // The rainbow is printed only while isDrawing is set and the LineRenderer holds
            // exactly two points, start and end.
            if (brick.isDrawing && line.positions.Length == 2)
            {
                state += " rainbow from " + F(line.positions[0].x) + "," + F(line.positions[0].y) + " to " + F(line.positions[1].x) + "," + F(line.positions[1].y)
                    + " width " + F(line.startWidth) + "-" + F(line.endWidth);
            }
            Console.WriteLine("brick " + brick.BrickNum + " x " + F(p.x) + " y " + F(p.y) + " " + state);
        }
        // The label is the TextMesh text, "5m" as built. The line is marked hidden by its own
        // active flag only.
        Console.WriteLine("target line x " + F(ctr.targetLine.position.x) + " y " + F(ctr.targetLine.position.y) + " label " + ctr.targetLineHighText.text + (ctr.targetLine.gameObject.activeSelf ? "" : " (hidden)"));
        Console.WriteLine("camera size " + F(ctr.mainCamera.orthographicSize) + " y " + F(ctr.mainCamera.transform.position.y));
        // There is one line per entry of AudioManager's audioSource array, in index order.
        for (int i = 0; i < ctr.audioManager.audioSource.Length; i++)
        {
            AudioSource source = ctr.audioManager.audioSource[i];
            Console.WriteLine("audio " + i + ": " + (source.clip == null ? "none" : source.clip.name) + " volume " + F(source.volume)
                + (source.isPlaying ? " playing" : " stopped") + (source.enabled ? " enabled" : " disabled"));
        }
    }

    static void ShowUI(Transform parent, string path, int depth)
    {
        // Only children that are active themselves are printed and descended into, so an inactive
        // panel hides its whole subtree. Children scaled to 0 are still printed, with scale 0.
        foreach (Transform t in Enumerable.Range(0, parent.childCount).Select(parent.GetChild).Where(c => c.gameObject.activeSelf))
        {
            // childPath is the same slash path that click takes, such as
            // RainbowUI/Rainbow1/RainbowGoHomeUI.
            string childPath = path + t.gameObject.name;
            Text text = t.GetComponent<Text>();
            InputField field = t.GetComponent<InputField>();
            Image image = t.GetComponent<Image>();
            // The indent is two spaces per level. A Text shows its text in quotes and an
            // InputField its text in brackets. An Image shows its alpha only below 1: QuitUI,
            // built with alpha 0, prints alpha 0.
            Console.WriteLine(new string(' ', depth * 2) + childPath
                + (text != null ? " \"" + text.text + "\"" : "") + (field != null ? " [" + field.text + "]" : "")
                + " at " + F(t.localPosition.x) + "," + F(t.localPosition.y) + " scale " + F(t.localScale.x) + (image != null && image.color.a < 1 ? " alpha " + F(image.color.a) : ""));
            ShowUI(t, childPath + "/", depth + 1);
        }
    }

    static string F(float value)
    {
        // The format gives at most two decimals and drops trailing zeros: 3.14159 gives 3.14, 2.50
        // gives 2.5, and 4.0 gives 4.
        return value.ToString("0.##");
    }

    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        // The constructor adds the listed components. A null parent leaves the object at the root.
        GameObject go = new GameObject(name, components);
        if (parent != null)
        {
            // With worldPositionStays false, the new object's zero position and unit scale become
            // local to the parent.
            go.transform.SetParent(parent, false);
        }
        return go;
    }

    /// <summary>
    /// A UI object at a slash path under the Canvas, its parents made before it.
    /// </summary>
    static T UI<T>(string path, float x = 0, float y = 0, float scale = 1, bool active = true) where T : Component
    {
        int slash = path.LastIndexOf('/');
        // The parent is found by its path, so a parent must be made before its children. If the
        // parent's path is unknown, Find gives null and Make puts the object at the root.
        Transform parent = slash < 0 ? canvas.transform : canvas.transform.Find(path.Substring(0, slash));
        GameObject go = Make(path.Substring(slash + 1), parent, typeof(RectTransform), typeof(T));
        go.transform.localPosition = new Vector3(x, y, 0);
        // A scale of 0 makes Click treat the button as not there until something scales it up; z
        // stays 1.
        go.transform.localScale = new Vector3(scale, scale, 1);
        // active false makes the object inactive itself, so ShowUI skips it and click reports it
        // missing.
        go.SetActive(active);
        return go.GetComponent<T>();
    }

    static void Wire(string path, Action onClick)
    {
        // The path must exist and carry a Button, or the chained call throws. AddListener adds to
        // any listeners already there.
        canvas.transform.Find(path).GetComponent<Button>().onClick.AddListener(onClick);
    }

    static AudioClip Clip(string name, float seconds)
    {
        // This makes a mono clip, not streamed, at 44100 samples a second: 0.5 s gives 22050
        // samples. No sample data is set here.
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }

    static GameObject[] BuildScene()
    {
        GameObject mainCamera = Make("Main Camera", null, typeof(Camera));
        // In Unity, MainCamera is the tag that Camera.main looks up.
        mainCamera.tag = "MainCamera";
        mainCamera.transform.position = new Vector3(0, 3, -10);
        GameObject eventSystem = Make("EventSystem", null, typeof(EventSystem));

        // The world: pools, target line, paddle and the two backgrounds.
        GameObject findManager = Make("FindManager", null);
        Make("BrickClonePool", findManager.transform);
        Make("ReplaceBrickClonePool", findManager.transform);
        GameObject targetLine = Make("TargetLine", findManager.transform);
        // FindManager is at the origin, so this local position is also the world position. The
        // line starts inactive.
        targetLine.transform.localPosition = new Vector3(0, 10, 15);
        targetLine.SetActive(false);
        GameObject lineBackGround = Make("BackGround", targetLine.transform);
        lineBackGround.transform.localPosition = new Vector3(0.5f, -0.625f, 0);
        Make("TargetLineHigh", lineBackGround.transform, typeof(TextMesh)).GetComponent<TextMesh>().text = "5m";
        GameObject plant = Make("Plant", findManager.transform, typeof(PlantManager));
        // position is world space, and under FindManager at the origin it equals the local
        // position. The paddle starts inactive.
        plant.transform.position = new Vector3(2, -4, 0);
        plant.SetActive(false);
        GameObject cube = Make("Cube", plant.transform, typeof(MeshRenderer), typeof(BoxCollider2D));
        cube.GetComponent<MeshRenderer>().enabled = false;
        // With the renderer off, this 2 by 0.2 collider alone gives the paddle its size.
        cube.GetComponent<BoxCollider2D>().size = new Vector2(2, 0.2f);
        Make("BrickTogether", plant.transform);
        // Two background sets, suffixed "" and "2", are built. Only the first rainbow starts
        // opaque; the second has alpha 0.
        foreach (string suffix in new[] { "", "2" })
        {
            GameObject background = Make("Background" + suffix, findManager.transform);
            Make("BackgroundCamera" + suffix, background.transform, typeof(Camera));
            SpriteRenderer rainbowBackground = Make("rainbowBackground" + suffix, background.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
            rainbowBackground.color.a = suffix == "" ? 1 : 0;
        }

        // The Canvas: every path that View finds, in a screen of 1080 x 1920 pixels.
        canvas = Make("Canvas", null, typeof(RectTransform));
        // This puts the Canvas at (540, 960), the screen centre. Children are offset from it, so
        // MenuStartUI at y 3450 sits far above the 1920-pixel screen.
        canvas.transform.position = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        UI<Image>("MenuUI");
        UI<Image>("MenuUI/MenuBgImage");
        UI<Image>("MenuUI/MenuNameUI", 0, 4270);
        UI<Button>("MenuUI/MenuStartUI", 0, 3450);
        UI<Button>("MenuUI/MenuAudioUI", -720, 2800);
        UI<Image>("MenuUI/MenuAudioUI/MenuAudio");
        UI<Image>("MenuUI/MenuAudioUI/MenuUnAudio", active: false);
        UI<Button>("MenuUI/MenuRankUI", -240, 2800);
        UI<Button>("MenuUI/MenuShareUI", 720, 2800);
        UI<Button>("MenuUI/MenuStarUI", 240, -1289);
        // Built at scale 0, so it prints with scale 0 until something scales it up.
        UI<Image>("MenuUI/MenuBestScoreImage", 0, 300, 0);
        UI<Text>("MenuUI/MenuBestScoreImage/MenuHistoryhigh");
        UI<Image>("MenuUI/MenuFadeImg");
        UI<Image>("PlayUI", active: false);
        UI<Text>("PlayUI/PlayUIRemainBricksScore", -400, 850);
        UI<Text>("PlayUI/PlayUIHighScore", 0, 850);
        UI<Button>("PlayUI/PlayPauseUI", 450, 850);
        UI<Image>("PauseUI", active: false);
        UI<Button>("PauseUI/PauseContinueGameUI", 0, 2900);
        UI<Button>("PauseUI/PauseRainbowUI", 0, 2400);
        UI<Button>("PauseUI/PauseShareUI", 0, 1900);
        UI<Image>("GameOverUI", active: false);
        UI<Button>("GameOverUI/GameOverRewardAdsUI", 0, 2900);
        UI<Button>("GameOverUI/GameOverRainbowUI", 0, 2400);
        UI<Image>("RainbowUI", active: false);
        UI<Image>("RainbowUI/Rainbow1");
        // The three Rainbow1 buttons start at scale 0, so click reports them missing until
        // something scales them up.
        UI<Button>("RainbowUI/Rainbow1/RainbowGoHomeUI", -300, -600, 0);
        UI<Button>("RainbowUI/Rainbow1/RainbowStarUI", 0, -600, 0);
        UI<Button>("RainbowUI/Rainbow1/RainbowShareUI", 300, -600, 0);
        UI<Image>("RainbowUI/Rainbow2");
        UI<Button>("RainbowUI/Rainbow2/RainbowRestartGameUI", 0, -300, 0);
        UI<Image>("RainbowUI/Rainbow3");
        UI<Image>("RainbowUI/Rainbow3/RainbowHistoryhigh", 0, 500, 0);
        UI<Text>("RainbowUI/Rainbow3/RainbowHistoryhigh/Historyhigh");
        UI<Image>("RainbowUI/Rainbow3/RainbowCurrentScore", 0, 300, 0);
        UI<Text>("RainbowUI/Rainbow3/RainbowCurrentScore/CurrentScore");
        // RainbowNameUI is both scaled to 0 and inactive, so both would have to change before it
        // takes a click.
        UI<Button>("RainbowUI/Rainbow3/RainbowNameUI", 0, 100, 0, false);
        UI<Image>("RankUI", active: false);
        UI<Image>("RankUI/RankNameUI", 0, 800);
        UI<Button>("RankUI/RankCloseUI", 450, 800);
        UI<Image>("RankUI/InputUI", 0, 800);
        UI<Image>("RankUI/InputUI/InputImage");
        UI<Text>("RankUI/InputUI/InputImage/InputHighText");
        UI<Image>("RankUI/InputUI/Input");
        UI<InputField>("RankUI/InputUI/Input/InputField");
        UI<Button>("RankUI/InputUI/Input/InputButton", 300);
        UI<Image>("RankUI/RankUI");
        UI<Image>("RankUI/RankUI/SetInfo");
        UI<Image>("RankUI/RankShareUI", 0, -800);
        UI<Text>("RankUI/RankShareUI/GameNums");
        UI<Button>("RankUI/RankShareUI/RankShare", 300);
        Image quitHint = UI<Image>("QuitUI");
        // The quit hint is active but fully transparent from the start.
        quitHint.color.a = 0;
        Text tipText = UI<Text>("QuitUI/TipText");
        Image rewardByTarget = UI<Image>("RewardBricksByTarget", active: false);
        // AddTextDisappear is added to the inactive image after it is made; the same is done for
        // the ads reward below.
        rewardByTarget.gameObject.AddComponent<AddTextDisappear>();
        Image rewardByAds = UI<Image>("RewardBricksByAds", active: false);
        rewardByAds.gameObject.AddComponent<AddTextDisappear>();

        // Templates outside the scene: a leaderboard row and the five brick shapes.
        GameObject rankLine = Make("RankLine", null, typeof(RectTransform));
        // The row template carries the "Clone" tag and stays inactive and outside the loaded
        // roots.
        rankLine.tag = "Clone";
        rankLine.SetActive(false);
        Make("Name", rankLine.transform, typeof(RectTransform), typeof(Text));
        Make("Score", rankLine.transform, typeof(RectTransform), typeof(Text));
        BrickManager[] bricks = new BrickManager[5];
        for (int i = 0; i < bricks.Length; i++)
        {
            GameObject brick = Make("Brick" + i, null, typeof(BrickManager), typeof(Rigidbody2D), typeof(MeshRenderer), typeof(LineRenderer), typeof(BoxCollider2D));
            // Collider widths are 0.5 × (i + 1): 0.5, 1, 1.5, 2 and 2.5, so Brick4 is wider than
            // the paddle's 2.
            brick.GetComponent<BoxCollider2D>().size = new Vector2(0.5f * (i + 1), 0.5f);
            // Light enough that a caught brick lands slower than BrickManager's removal speed of 10.
            brick.GetComponent<Rigidbody2D>().gravityScale = 0.4f;
            bricks[i] = brick.GetComponent<BrickManager>();
        }

        // The controller, its managers and states, and the services behind the buttons.
        GameObject ctrObject = Make("Ctr", null, typeof(Ctr), typeof(GameManager), typeof(AudioManager), typeof(AudioSource), typeof(AudioSource),
            typeof(CameraManager), typeof(ManuState), typeof(PlayState), typeof(PauseState), typeof(GameOverState), typeof(RainbowState), typeof(RecordData), typeof(View));
        ctrObject.tag = "Ctr";
        GameObject services = Make("Services", ctrObject.transform, typeof(QuitCheck), typeof(BannerAds), typeof(AdmobRewardAds), typeof(ShareButton), typeof(StarApp));
        ctr = ctrObject.GetComponent<Ctr>();
        // These links are set before Main calls Engine.Load with the roots.
        ctr.FindManager = findManager;
        ctr.view = ctrObject.GetComponent<View>();
        ctr.view.Canvas = canvas;
        GameManager gameManager = ctrObject.GetComponent<GameManager>();
        gameManager.bricks = bricks;
        // The five materials and three sprites carry names only, with no content.
        gameManager.brickMaterials = Enumerable.Range(0, 5).Select(i => new Material { name = "brick" + i }).ToArray();
        gameManager.backgroundSprites = Enumerable.Range(0, 3).Select(i => new Sprite { name = "background" + i }).ToArray();
        gameManager.rewardBricksByTarget = rewardByTarget;
        gameManager.rewardBricksByAds = rewardByAds;
        AudioManager audio = ctrObject.GetComponent<AudioManager>();
        audio.audMenuMusic = Clip("menu music", 30);
        audio.audPlayMusic = Clip("play music", 30);
        audio.audBrickStatic = Clip("brick landing", 0.3f);
        audio.audAddScore = Clip("add score", 0.5f);
        audio.audOnClickUI = Clip("click", 0.2f);
        audio.audSpawnUI = Clip("spawn UI", 0.5f);
        ctrObject.GetComponent<RecordData>().rankLine = rankLine;
        QuitCheck quitCheck = services.GetComponent<QuitCheck>();
        quitCheck.tipTextBox = tipText;
        quitCheck.quiteGameUI = quitHint;
        // The reward ads service gets the controller directly, unlike the other services.
        services.GetComponent<AdmobRewardAds>().ctr = ctr;

        // The buttons' onClick, as the scene wires them.
        ManuState menu = ctrObject.GetComponent<ManuState>();
        PauseState pause = ctrObject.GetComponent<PauseState>();
        RainbowState rainbow = ctrObject.GetComponent<RainbowState>();
        StarApp star = services.GetComponent<StarApp>();
        ShareButton share = services.GetComponent<ShareButton>();
        Wire("MenuUI/MenuStartUI", menu.OnClickStartPlay);
        // Both star buttons share one handler.
        Wire("MenuUI/MenuStarUI", star.OnRateToHuawei);
        Wire("RainbowUI/Rainbow1/RainbowStarUI", star.OnRateToHuawei);
        Wire("MenuUI/MenuAudioUI", audio.OnClickCloseAllAudio);
        Wire("MenuUI/MenuRankUI", menu.OnClickRank);
        Wire("RankUI/RankCloseUI", menu.OnClickHideRank);
        // All four share buttons call the same handler.
        foreach (string path in new[] { "MenuUI/MenuShareUI", "PauseUI/PauseShareUI", "RainbowUI/Rainbow1/RainbowShareUI", "RankUI/RankShareUI/RankShare" })
        {
            Wire(path, share.ClickShare);
        }
        Wire("PlayUI/PlayPauseUI", ctrObject.GetComponent<PlayState>().OnClickPlayToPause);
        Wire("PauseUI/PauseContinueGameUI", pause.OnClickPauseToPlay);
        Wire("PauseUI/PauseRainbowUI", pause.OnClickPauseToRainbow);
        Wire("GameOverUI/GameOverRewardAdsUI", services.GetComponent<AdmobRewardAds>().OnClickUserOptToWatchAd);
        Wire("GameOverUI/GameOverRainbowUI", ctrObject.GetComponent<GameOverState>().OnClickGameOverToRainbow);
        Wire("RainbowUI/Rainbow2/RainbowRestartGameUI", rainbow.OnClickRainbowToPlay);
        Wire("RainbowUI/Rainbow1/RainbowGoHomeUI", rainbow.OnClickRainbowToMenu);
        Wire("RainbowUI/Rainbow3/RainbowNameUI", rainbow.OnClickShowNameRankUI);
        Wire("RankUI/InputUI/Input/InputButton", rainbow.OnClickAddName);
        // The Services object sits under Ctr, and the background cameras sit under FindManager, so
        // every scene object is reached through these five roots.
        return new[] { mainCamera, eventSystem, findManager, canvas, ctrObject };
    }
}
