/*
 * Register maps each scene name to a builder that creates that scene's objects, and Engine runs
 * the builder on LoadScene. Loading, Menu and Game assemble their object trees through small
 * helpers: Node creates and places a GameObject, Path finds or creates a nested chain of children,
 * and Label, Sprite, Button and Wired add widgets and colliders. Each per-language UI is built
 * once per entry of Languages, starts inactive and has its controller component disabled. Both
 * game scene names share the Game builder, which builds the table, paddles, ball template, audio
 * and the match UI for both languages.
 */
using System;
using UnityEngine;

/// <summary>
/// The game's scenes, built as the engine would load them: the objects, names, paths and components
/// that the scripts look up. UI sizes and positions are in screen pixels around the middle of a
/// 1280 x 720 screen; the table's sizes are in metres. Hidden panels wait at y 3000.
/// </summary>
static class Scenes
{
    /// <summary>
    /// Loading, Menu and MatchUI each build one UI tree per entry here, named with the language as
    /// a suffix.
    /// </summary>
    static readonly string[] Languages = { "English", "Chinese" };
    /// <summary>
    /// Menu's item loop runs i from 1 to 10 and reads Flags[i - 1], so this array needs at least
    /// ten entries.
    /// </summary>
    static readonly string[] Flags = { "p_flagAustria", "p_flaggerman", "p_flagBritish", "p_flagusa", "p_flagRomania",
                                       "p_flagswedish", "p_flagCzech", "p_flagitaly", "p_flagjapan", "p_flagchina" };

    public static void Register()
    {
        Engine.RegisterScene("Scene_Loading", Loading);
        Engine.RegisterScene("Scene_UI", Menu);
        Engine.RegisterScene("Scene_Empty", () => Node("EmptyScene").AddComponent<EmptyScene>());
        Engine.RegisterScene("Scene_Game_English", Game);
        Engine.RegisterScene("Scene_Game_Chinese", Game);
    }

    /// <summary>
    /// Any language other than exactly "English" gets the Chinese text.
    /// </summary>
    static string Text(string language, string english, string chinese) => language == "English" ? english : chinese;

    /// <summary>
    /// SetParent with false keeps local values, so the position given is relative to the parent; a
    /// null parent puts the node at the scene root.
    /// </summary>
    static GameObject Node(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    static T Widget<T>(string name, Transform parent, float x, float y, float z = 0) where T : UIWidget, new() =>
        Node(name, parent, x, y, z).AddComponent<T>();

    static UILabel Label(string name, Transform parent, float x, float y, string text)
    {
        UILabel label = Widget<UILabel>(name, parent, x, y);
        label.text = text;
        return label;
    }

    static UISprite Sprite(string name, Transform parent, float x, float y, string sprite, float z = 0)
    {
        UISprite s = Widget<UISprite>(name, parent, x, y, z);
        s.spriteName = sprite;
        return s;
    }

    /// <summary>A sprite with the collider that NGUI's clicks need, and a script that takes them.</summary>
    static GameObject Button<T>(string name, Transform parent, float x, float y, float z = 0, float w = 200, float h = 80) where T : Component, new()
    {
        // The sprite name comes from the object name with "Btn" removed and lower-cased: "PlayBtn"
        // gives "play" and "ClickArea" gives "clickarea". The collider defaults to 200 x 80
        // pixels.
        GameObject go = Sprite(name, parent, x, y, name.Replace("Btn", "").ToLower(), z).gameObject;
        go.AddComponent<BoxCollider>().size = new Vector3(w, h, 1);
        go.AddComponent<T>();
        return go;
    }

    /// <summary>A button whose click the scene wires to a handler, as NGUI's button message does.</summary>
    static GameObject Wired(string name, Transform parent, float x, float y, GameObject target, string function, float z = 0)
    {
        // NGUI's stub UIButtonMessage sends functionName to target when the button gets OnClick,
        // so each wired handler runs on the given target.
        UIButtonMessage message = Button<UIButtonMessage>(name, parent, x, y, z).GetComponent<UIButtonMessage>();
        message.target = target;
        message.functionName = function;
        return message.gameObject;
    }

    /// <summary>
    /// Existing children are reused by name, so a shared prefix such as Panel_Main is built only
    /// once. Only the last node of the path is moved: Path(t, "Panel_Set/SettingScene1/GameObject",
    /// 0, 3000) raises GameObject to y 3000 and leaves Panel_Set and SettingScene1 at 0.
    /// </summary>
    static Transform Path(Transform root, string path, float x = 0, float y = 0)
    {
        Transform t = root;
        foreach (string part in path.Split('/')) t = t.Find(part) ?? Node(part, t).transform;
        t.localPosition = new Vector3(x, y, 0);
        return t;
    }

    /// <summary>
    /// One inactive UI_ child per language goes under CheckUserLanguage, each with a disabled
    /// LoadingController and its own Loading label.
    /// </summary>
    static void Loading()
    {
        GameObject check = Node("CheckUserLanguage");
        check.AddComponent<CheckUserLanguage>();
        foreach (string language in Languages)
        {
            GameObject ui = Node("UI_" + language, check.transform, active: false);
            ui.AddComponent<LoadingController>().enabled = false;
            Label("Loading", ui.transform, 0, -200, Text(language, "Loading...", "加载中..."));
        }
        Node("SceneFadeIn").AddComponent<SceneFadeIn>();
        Node("Advertisement").AddComponent<Advertisement_Script>();
    }

    /// <summary>
    /// Only the Panel_Main content sits at y 0. Every other panel's content waits at y 3000, so the
    /// main screen alone is on screen at load.
    /// </summary>
    static void Menu()
    {
        GameObject check = Node("CheckUserLanguageSet");
        check.AddComponent<CheckUserLanguageSet>();
        foreach (string language in Languages)
        {
            GameObject ui = Node("UIController_" + language, check.transform, active: false);
            ui.AddComponent<UI_Playing>().enabled = false;
            Transform t = ui.transform;

            Transform main1 = Path(t, "Panel_Main/MainScene1/GameObject");
            Label("Title", main1, 0, 200, Text(language, "Table Tennis", "乒乓球"));
            Button<main_PlayBtn>("PlayBtn", main1, 0, 50);
            Button<main_SetBtn>("SetBtn", main1, 0, -50);
            Transform main2 = Path(t, "Panel_Main/MainScene2/GameObject");
            Button<main_HelpBtn>("HelpBtn", main2, 0, -150);
            Button<main_MoreBtn>("MoreBtn", main2, 0, -250);

            Transform set1 = Path(t, "Panel_Set/SettingScene1/GameObject", 0, 3000);
            Label("SetTitle", set1, 0, 250, Text(language, "Settings", "设置"));
            Wired("BackBtn", set1, -500, 300, ui, "set_backBtnClick");
            Transform set2 = Path(t, "Panel_Set/SettingScene2/GameObject", 0, 3000);
            string[] settings = { "Sound", "Vibrate", "FollowCamera" };
            // For i = 2 and "On" this makes FollowCameraOnBtn wired to set_followCameraOnBtnClick.
            // The On and Off buttons of a setting share one spot at y 100 - 120i, which gives 100,
            // -20 and -140.
            for (int i = 0; i < 3; i++)
                foreach (string state in new[] { "On", "Off" })
                    Wired(settings[i] + state + "Btn", set2, 0, 100 - 120 * i, ui,
                          "set_" + char.ToLower(settings[i][0]) + settings[i].Substring(1) + state + "BtnClick");

            Transform help = Path(t, "Panel_Help/Help/GameObject", 0, 3000);
            Label("index", help, 0, -300, "1/2");
            Label("Label1", help, 0, 0, Text(language, "Slide to move the paddle; tap or swipe to serve.", "滑动移动球拍，点击或滑动发球。"));
            Label("Label2", help, 0, 0, Text(language, "Double tap when the bar is full enough to spin.", "力量条足够时双击发出旋转球。"));
            // ClickArea's collider covers the whole 1280 x 720 screen whenever the help panel is
            // in view.
            Button<ClickBtn>("ClickArea", help, 0, 0, 0, 1280, 720);

            Transform level1 = Path(t, "Panel_LevelChoose/LevelChoose1/GameObject", 0, 3000);
            Button<NoviceBtn>("NoviceBtn", level1, 0, 100);
            Button<IntermediateBtn>("IntermediateBtn", level1, 0, 0);
            Button<HardBtn>("HardBtn", level1, 0, -100);
            Button<LevelChoose_backBtn>("BackBtn", Path(t, "Panel_LevelChoose/LevelChoose2/GameObject", 0, 3000), -500, 300);

            Transform quit = Path(t, "Panel_Quit/QuitScene/GameObject", 0, 3000);
            Label("QuitTitle", quit, 0, 100, Text(language, "Quit the game?", "退出游戏？"));
            // The quit buttons sit at z -6, in front of the full-screen black at z -5.
            // Program.Click picks the collider with the lowest z, so these buttons take clicks
            // over the black.
            Wired("ConfirmBtn", quit, -220, 0, ui, "quit_ConfirmBtnClick", -6);
            Wired("CancelBtn", quit, 0, 0, ui, "quit_CancelBtnClick", -6);
            Wired("QuitMoreBtn", quit, 220, 0, ui, "quit_MoreBtnClick", -6);
            // The black sprite hangs under QuitScene, not GameObject, so it stays at the screen's
            // middle. It starts inactive.
            UISprite black = Sprite("black", Path(t, "Panel_Quit/QuitScene"), 0, 0, "black", -5);
            black.gameObject.AddComponent<BoxCollider>().size = new Vector3(1280, 720, 1);
            black.gameObject.SetActive(false);

            Button<Select_backBtn>("BackBtn", Path(t, "Panel_SelectCountry/SeletCountry/GameObject", 0, 3000), -500, 300);
            // Both textures sit directly at y 3000, and the second Path call also reuses Panel.
            Widget<UITexture>("Texture", Path(t, "Panel"), 0, 3000);
            Widget<UITexture>("Bg", Path(t, "Panel"), 0, 3000);

            // The country chooser is a separate inactive tree with its own camera, beside
            // UIController_ under the same check node.
            GameObject country = Node("Country_UI_" + language, check.transform, active: false);
            GameObject camera = Node("Camera_viewUI", country.transform);
            camera.AddComponent<Camera>();
            GameObject own = Node("SelectCountOffset", camera.transform, 0, 3000);
            GameObject opponent = Node("SelectOpponentOffset", camera.transform, 0, 3000);
            for (int i = 1; i <= 10; i++)
            {
                // This makes a 5 x 2 grid: for i = 7, (6 % 5) * 200 - 400 gives x -200, and 6 / 5
                // = 1 gives y -100.
                float x = -400 + (i - 1) % 5 * 200, y = 100 - (i - 1) / 5 * 200;
                // The flag replaces the "no1_item" style name that Button derived. The collider is
                // 150 x 150.
                Button<ItemBtn>("No1_Item" + i, own.transform, x, y, 0, 150, 150).GetComponent<UISprite>().spriteName = Flags[i - 1];
                Button<ItemBtn>("No2_Item" + i, opponent.transform, x, y, 0, 150, 150).GetComponent<UISprite>().spriteName = Flags[i - 1];
                // Opponents 2 to 10 get a lock at z -1 with its own collider, in front of the item
                // at z 0, so a click on such an item lands on the lock.
                if (i > 1) Sprite("No2_Lock" + i, opponent.transform, x, y, "lock", -1).gameObject.AddComponent<BoxCollider>().size = new Vector3(150, 150, 1);
            }
        }
    }

    static void Game()
    {
        // The camera carries the MainCamera tag.
        GameObject cam = Node("Main Camera", null, 0, 2.65f, -2.55f);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraController>();

        GameObject model = Node("Model");
        model.AddComponent<CombineMeshRender>();
        foreach (string part in new[] { "Plane", "zhuomian" })
        {
            // Quad takes half extents, so the Plane is 20 m square at y 0 and zhuomian is 1.52 x
            // 2.74 m at y 1.25, both centred at z 0.6.
            GameObject go = Node(part, model.transform, 0, part == "Plane" ? 0 : 1.25f, 0.6f);
            go.AddComponent<MeshFilter>().mesh = new Mesh { name = part, vertices = Quad(part == "Plane" ? 10 : 0.76f, part == "Plane" ? 10 : 1.37f) };
            go.AddComponent<MeshRenderer>();
        }
        Node("Init_point_Player", model.transform, 0, 1.45f, -0.6f);
        Node("Init_point_Enemy", model.transform, 0, 1.45f, 1.9f);

        // The halves are centred at z -0.085 and 1.285 and are 1.37 deep, so they span -0.77 to
        // 0.6 and 0.6 to 1.97 and meet at the table's centre. Their y of 1.15 with height 0.2 puts
        // their tops at 1.25, level with zhuomian.
        Desk("PlayerSide", 1.15f, -0.085f, new Vector3(1.52f, 0.2f, 1.37f)).index = Index.index_01;
        Desk("EnemySide", 1.15f, 1.285f, new Vector3(1.52f, 0.2f, 1.37f)).index = Index.index_02;
        // A 1 m tall box centred at y -0.5 has its top at y 0, level with the Plane.
        Desk("Floor", -0.5f, 0, new Vector3(20, 1, 20)).isFloor = true;

        // Each paddle's tag equals its name, "Player" or "Enemy". The player stands at z -0.74,
        // behind its half, and the enemy at z 2.
        GameObject player = Paddle("Player", -0.74f);
        player.AddComponent<PlayerMoveController>();
        player.AddComponent<PlayerPosChangeController>();
        Paddle("Enemy", 2).AddComponent<EnemyController>();
        // DesPoint starts on the opponent's half at table-top height, and the shadow at that same
        // height of 1.25.
        Node("DesPoint", null, 0, 1.25f, 1.1f);
        Node("Shadow", null, 0, 1.25f, -0.6f).AddComponent<ShadowFollowBall>();

        // The ball template hangs under an inactive Prefabs node, so the template itself is never
        // active in the hierarchy. ObjectPool gets it as ballPrefab.
        GameObject ball = Node("Ball", Node("Prefabs", active: false).transform);
        ball.AddComponent<BallController>();
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<SphereCollider>().radius = 0.03f;
        ball.AddComponent<TrailRenderer>();
        ball.AddComponent<ParticleSystem>();
        Node("ObjectPool").AddComponent<ObjectPool>().ballPrefab = ball;

        GameController game = Node("GameController").AddComponent<GameController>();
        // Ten floor materials are named floor1 to floor10, and two table materials are named
        // table1 and table2.
        game.color = new Material[10];
        for (int i = 0; i < 10; i++) game.color[i] = new Material { name = "floor" + (i + 1) };
        game.color_zhuomian = new[] { new Material { name = "table1" }, new Material { name = "table2" } };

        GameObject audio = Node("AudioController");
        // Each AudioSource lives on a child named after its clip, under AudioController.
        foreach (string clip in new[] { "ball_paddle", "ball_table", "big_applause", "boo", "small_applause" })
            Node(clip, audio.transform).AddComponent<AudioSource>();
        audio.AddComponent<AudioController>();

        GameObject check = Node("CheckUserLanguageGame");
        check.AddComponent<CheckUserLanguageGame>();
        foreach (string language in Languages) MatchUI(check.transform, language);
    }

    /// <summary>
    /// The four corners lie in the XZ plane at local y 0, in the order (-,-), (+,-), (+,+), (-,+).
    /// </summary>
    static Vector3[] Quad(float halfX, float halfZ) =>
        new[] { new Vector3(-halfX, 0, -halfZ), new Vector3(halfX, 0, -halfZ), new Vector3(halfX, 0, halfZ), new Vector3(-halfX, 0, halfZ) };

    static DeskTrigger Desk(string name, float y, float z, Vector3 size)
    {
        GameObject go = Node(name, null, 0, y, z);
        go.AddComponent<BoxCollider>().size = size;
        return go.AddComponent<DeskTrigger>();
    }

    static GameObject Paddle(string name, float z)
    {
        GameObject go = Node(name, null, 0, 1.55f, z);
        go.tag = name;
        go.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.2f);
        return go;
    }

    static void MatchUI(Transform parent, string language)
    {
        GameObject ui = Node("UIController_" + language, parent, active: false);
        ui.AddComponent<UIController>().enabled = false;
        Transform t = ui.transform;
        Node("Camera", t).AddComponent<Camera>();

        // (-640, 360) is the top-left corner of a 1280 x 720 screen, so the children are offsets
        // from it: PauseBtn at 1220, -60 lands at 580, 300.
        Transform top = Path(t, "Panel/Anchor_TopLeft", -640, 360);
        Sprite("PlayerCountry", top, 60, -40, "");
        Sprite("EnemyCountry", top, 60, -100, "");
        Label("Player_Score", top, 140, -40, "");
        Label("Enemy_Score", top, 140, -100, "");
        Sprite("Player_spin_white", top, 250, -40, "bar");
        Sprite("Enemy_spin_white", top, 250, -100, "bar");
        // The SPIN labels wait at y 3000, off screen.
        Label("Player_spin", top, 180, 3000, Text(language, "SPIN!", "旋转！"));
        Label("Enemy_spin", top, 180, 3000, Text(language, "SPIN!", "旋转！"));
        Button<Pause_PauseBtn>("PauseBtn", top, 1220, -60, 0, 80, 80);

        Transform center = Path(t, "Panel/Anchor_Center");
        Transform win = Panel(center, "Win", Text(language, "You win!", "你赢了！"));
        Button<Win_NextBtn>("NextBtn", win, -220, -100, -2);
        Button<Win_RetryBtn>("RetryBtn", win, 0, -100, -2);
        Button<Win_MainMenuBtn>("MainMenuBtn", win, 220, -100, -2);
        Transform complete = Panel(center, "WinComplete", Text(language, "Every opponent beaten!", "击败了所有对手！"));
        Button<Win_MainMenuBtn>("MainMenuBtn", complete, 0, -100, -2);
        Transform lose = Panel(center, "Lose", Text(language, "You lose.", "你输了。"));
        Button<Lose_RetryBtn>("RetryBtn", lose, -110, -100, -2);
        Button<Lose_MainMenuBtn>("MainMenuBtn", lose, 110, -100, -2);
        Transform pause = Panel(center, "Pause", Text(language, "Paused", "暂停"));
        // When the pause tween ends, the NGUI stub sends ShowAds to the pause object itself, which
        // carries pauseTweenOverShowAds.
        pause.gameObject.AddComponent<pauseTweenOverShowAds>();
        pause.GetComponent<TweenPosition>().eventReceiver = pause.gameObject;
        pause.GetComponent<TweenPosition>().callWhenFinished = "ShowAds";
        Wired("ResumeBtn", pause, -220, -100, ui, "pause_resumeBtnClick", -2);
        Wired("RetryBtn", pause, 0, -100, ui, "pause_retryBtnClick", -2);
        Button<Pause_MainMenuBtn>("MainMenuBtn", pause, 220, -100, -2);

        Transform warning = Path(t, "Panel/Anchor_Center/Warning");
        foreach (string name in new[] { "changeService", "gameStart", "gamePoint" })
            Sprite(name, warning, 0, 100, name).color = new Color(1, 1, 1, 0);
        Label("UnlockNext", warning, 0, 3000, Text(language, "Next opponent unlocked!", "解锁了下一个对手！"));
        Label("AllUnlock", warning, 0, 3000, Text(language, "Every opponent unlocked!", "解锁了所有对手！"));
        // At y 1000, past the screen's half height of 360, black_bg and its full-screen collider
        // stay off screen.
        Sprite("black_bg", warning, 0, 1000, "black").gameObject.AddComponent<BoxCollider>().size = new Vector3(1280, 720, 1);
    }

    /// <summary>A panel that waits above the screen, with its title and its own tween, disabled.</summary>
    static Transform Panel(Transform parent, string name, string title)
    {
        // The tween is disabled because the stub's tweens play on their own once enabled. The
        // panel starts at y 3000 and its title sits 100 above the panel's centre.
        GameObject go = Node(name, parent, 0, 3000);
        TweenPosition tween = go.AddComponent<TweenPosition>();
        tween.duration = 0.5f;
        tween.enabled = false;
        Label(name + "Title", go.transform, 0, 100, title);
        return go.transform;
    }
}
