// The host: stands in for Unity's player and the game's three scenes, which are not here. It
// builds each scene's objects and wires them as the scene would (art is blank), reads one command
// a line from standard input and runs a frame after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host {
    /// <summary>
    /// These are the delegates that the drag and release commands call. Build clears both for each
    /// scene, Play points them at the cannon, and the tutorial adds its own handlers. In the menu
    /// they stay null, so those commands throw and Main prints the error.
    /// </summary>
    private static Action<Vector2> drag;
    private static Action release;

    /// <summary>
    /// Opens scene 0, then runs one command a line until input ends or the game quits. A failing
    /// command is printed after "? " and the loop goes on. The inner exception is shown because
    /// Engine.Call runs game methods through reflection, which wraps what they throw.
    /// </summary>
    public static void Main() {
        Open(0);
        string line;
        while (!Application.quit && (line = Console.ReadLine()) != null) {
            try {
                Run(line);
            }
            catch (Exception e) {
                Console.WriteLine("? " + (e.InnerException ?? e).Message);
            }
        }
    }

    /// <summary>
    /// Sets the screen size that Camera.WorldToScreenPoint reads and installs Build as the scene
    /// builder. LoadScene only records the index, so the Step here is what builds the scene before
    /// the first command.
    /// </summary>
    public static void Open(int scene) {
        Screen.width = 1280;
        Screen.height = 720;
        SceneManager.build = Build;
        SceneManager.LoadScene(scene);
        Engine.Step();
    }

    // Runs one typed command, then one frame.
    public static void Run(string line) {
        // Tokens are split on runs of spaces. An empty line leaves no w[0], and a missing argument
        // makes N throw; Main reports both.
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float N(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        switch (w[0]) {
            case "click":
                var button = GameObject.Find(w[1]).GetComponent<Button>();
                if (button.interactable) button.onClick();
                break;
            case "pick":
                var dropdown = GameObject.Find(w[1]).GetComponent<Dropdown>();
                if (dropdown.interactable) dropdown.value = (int)N(2);
                break;
            case "key":
                // The key stays in Input.down through the frame run below, and Step clears it at
                // its end, so GetKeyDown sees it in that one frame. A name that KeyCode lacks
                // throws.
                Input.down.Add(Enum.Parse<KeyCode>(w[1]));
                break;
            case "drag":
                drag(new Vector2(N(1), N(2)));
                break;
            case "release":
                release();
                break;
            case "touch":
                GameObject a = GameObject.Find(w[1]), b = GameObject.Find(w[2]);
                // No physics runs, so touch first moves a onto b, which lets position-based code
                // see them together. Then each side gets both the collision and the trigger
                // message naming the other; components without those methods are skipped.
                a.transform.position = b.transform.position;
                a.SendMessage("OnCollisionEnter", new Collision { gameObject = b });
                b.SendMessage("OnCollisionEnter", new Collision { gameObject = a });
                a.SendMessage("OnTriggerEnter", b.GetComponent<Collider>());
                b.SendMessage("OnTriggerEnter", a.GetComponent<Collider>());
                break;
            case "send":
                // An optional fourth token goes as a truncated int, which Engine.Call converts to
                // the method's parameter type; without it, null is passed.
                GameObject.Find(w[1]).SendMessage(w[2], w.Length > 3 ? (int)N(3) : null);
                break;
            case "wait":
                // Counts frames as seconds divided by the 0.1 s frame, stopping one short because
                // the Step after the switch adds the last. For "wait 1": 1 / 0.1 = 10, so nine
                // steps here plus one, one second. For "wait 0.25": 2.5, so two plus one, 0.3 s.
                for (var i = 1; i < N(1) / Engine.frame; i++) Engine.Step();
                break;
        }
        Engine.Step();
    }

    private static void Build(int scene) {
        // SceneManager.Advance calls this after clearing every object, so the old cannon's
        // handlers must be dropped here. The previous AdManager is destroyed, so the new one's
        // Awake takes the static instance. Index 0 builds the menu, 2 the tutorial, and any other
        // index the plain play scene.
        drag = null;
        release = null;
        new GameObject("AdManager").AddComponent<AdManager>();
        if (scene == 0) {
            Menu();
        }
        else {
            Play(scene == 2);
        }
    }

    private static void Menu() {
        var start = new GameObject("StartScreen").AddComponent<StartScreen>();
        var setting = new GameObject("PlaySetting").AddComponent<PlaySetting>();
        var scores = new GameObject("ScoreScreen").AddComponent<ScoreScreen>();
        start.anim = UI<Animator>("StartMenu");
        setting.anim = UI<Animator>("PlayMenu");
        scores.anim = UI<Animator>("ScoreMenu");
        Click("Play", start.FadeOut, setting.SlideIn);
        Click("Scores", start.FadeOut, scores.SlideIn, scores.Easy);
        Click("Quit", start.Quit);

        setting.title = UI<RectTransform>("Title");
        setting.panel = UI<RectTransform>("Panel");
        setting.texTransform = UI<RectTransform>("DifficultyLabel");
        setting.difficultyList = UI<Dropdown>("Difficulty");
        setting.difficultyList.onValueChanged = setting.ChangeDifficulty;
        setting.dropTransform = Rect(setting.difficultyList);
        setting.tutorial = Rect(setting.tutorialButton = Click("Tutorial", setting.LoadTutor));
        setting.play = Rect(setting.playButton = Click("PlayGame", setting.LoadPlay));
        setting.back = Rect(setting.BackButton = Click("Back", setting.SlideOut, start.FadeIn));
        setting.sliderContainer = UI<Slider>("Loading").gameObject;
        setting.sliderContainer.SetActive(false);

        scores.text = new[] { "ScoreMode", "First", "Second", "Third" }.Select(UI<Text>).ToArray();
        Click("Easy", scores.Easy);
        Click("Normal", scores.Normal);
        Click("Hard", scores.Hard);
        scores.next = Rect(Click("Next", scores.Next));
        scores.back = Rect(Click("ScoresBack", scores.SlideOut, start.FadeIn));
    }

    private static void Play(bool tutorial) {
        // The tag lets Camera.main find this camera. With orthographicSize 5 and a 720-pixel
        // screen, one pixel is 10 / 720 world units in WorldToScreenPoint.
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>().orthographicSize = 5;
        var screen = new GameObject("ScreenController").AddComponent<ScreenController>();
        screen.plane = new GameObject("Background");
        screen.UIHeight = 100;
        new GameObject("ScoreManager").AddComponent<ScoreManager>().scoreText = UI<Text>("Score");

        var weapons = new GameObject("WeaponManager").AddComponent<WeaponManager>();
        var switcher = new GameObject("BulletSwitchManager").AddComponent<BulletSwitchManager>();
        weapons.source = weapons.gameObject.AddComponent<AudioSource>();
        weapons.explode = weapons.mine = 3;
        // bullets below holds the bomb at 0 and the bullet at 1, so Bomb picks 0 and Bullet picks
        // 1. Mine calls DecreaseMine and then LockMineButton(true).
        weapons.btnExplode = Click("Bomb", () => switcher.SwitchWeapon(0));
        weapons.btnMine = Click("Mine", weapons.DecreaseMine, () => weapons.LockMineButton(true));
        Click("Bullet", () => switcher.SwitchWeapon(1));
        (weapons.txtExplode = UI<Text>("Bombs")).text = "3";
        (weapons.txtMine = UI<Text>("Mines")).text = "3";

        var pause = new GameObject("PauseManager").AddComponent<PauseManager>();
        pause.anim = UI<Animator>("PausePanel");
        Click("Resume", pause.Resume);
        Click("Replay", pause.Resume, pause.Replay);
        Click("MainMenu", pause.Resume, pause.MainMenu);
        Click("Exit", pause.Exit);

        // Prefab takes these out of Engine.objects, so they get no frames and Find misses them
        // until Instantiate copies them back in.
        var bullet = Prefab(Body("Bullet"));
        bullet.tag = "Bullet";
        var bomb = Prefab(Body("Bomb"));
        var blast = bomb.AddComponent<TriggerFX_fire>();
        // Bit 8 matches the layer that Limb gives each enemy limb, so an overlap test with this
        // mask finds only limbs.
        blast.layer = 1 << 8;
        blast.power = 800;
        blast.radius = 2;
        new GameObject("FXManager").AddComponent<FXManager>().explosion = Prefab(new GameObject("Explosion"));
        new GameObject("SpawnManage").AddComponent<SpawnManage>().enemy = Prefab(Militia("Militia"));

        var cannon = new GameObject("Cannon").AddComponent<Cannon>();
        cannon.transform.position = new Vector3(0, 1, 1);
        cannon.rotate = Child(cannon.gameObject, "Rotate", 0.5f);
        cannon.muzzle = Child(cannon.rotate, "Muzzle", 0.5f);
        var shooting = cannon.muzzle.AddComponent<Shooting>();
        shooting.bullet = bullet;
        shooting.fireFX = Prefab(new GameObject("Flash"));
        shooting.rotate = cannon.rotate;
        shooting.sound = new GameObject("CannonSound");
        shooting.sound.AddComponent<AudioSource>();
        shooting.sound.AddComponent<FireSound>();
        screen.cannon = cannon.gameObject;
        switcher.shooting = shooting;
        switcher.bullets = new[] { bomb, bullet };
        drag = cannon.Aim;
        release = cannon.Fire;
        Body("Player", 2).tag = "Player";

        if (tutorial) {
            var tutor = new GameObject("Tutorial").AddComponent<Tutorial>();
            tutor.textPanel = Rect(Click("TutorialPanel", tutor.Tap));
            tutor.text = UI<Text>("TutorialText");
            tutor.aimImage = UI<Image>("AimImage");
            tutor.button = Click("TutorialEnd", tutor.LoadScene).gameObject;
            tutor.button.SetActive(false);
            // The test enemy is built in the scene rather than as a prefab. While hidden, it gets
            // no frames and Find misses it.
            tutor.test = Militia("TestEnemy");
            tutor.test.AddComponent<Note2>().tutor = tutor;
            tutor.test.SetActive(false);
            Body("Note1", 5).AddComponent<Note1>().tutor = tutor;
            // These are added after the cannon's handlers, so Aim and Fire run before the
            // tutorial's. MineTutor likewise runs after the mine button's two calls.
            drag += point => tutor.StopTutor1();
            release += tutor.FirstShot;
            weapons.btnMine.onClick += tutor.MineTutor;
        }
    }

    private static GameObject Militia(string name) {
        var root = new GameObject(name);
        var militia = root.AddComponent<MilitiaLogic>();
        militia.anim = root.AddComponent<Animator>();
        militia.anim.behaviours.Add(new SetWalk());
        militia.hitSound = root.AddComponent<AudioSource>();
        militia.carryItem = true;
        militia.itemHovering = Child(root, "Item", 2.2f);
        militia.joints = new[] { Limb(militia, "Body", false, 1), Limb(militia, "Head", true, 1.7f) };
        var hand = Child(root, "Hand", 1.2f);
        hand.AddComponent<Collider>();
        hand.AddComponent<WeaponHand>().parent = militia;
        return root;
    }

    /// <summary>
    /// Each limb is a layer-8 hit box whose OnHit points back at the enemy. The returned Joint
    /// keeps an infinite breakForce until SetJoints lowers it.
    /// </summary>
    private static Joint Limb(Enemy enemy, string name, bool head, float height) {
        var limb = Child(enemy.gameObject, name, height);
        limb.layer = 8;
        limb.AddComponent<Collider>();
        limb.AddComponent<Rigidbody>();
        var hit = limb.AddComponent<OnHit>();
        hit.parent = enemy;
        hit.head = head;
        return limb.AddComponent<Joint>();
    }

    /// <summary>
    /// The parent is set first so that the position is stored as an offset from it. Set before, the
    /// full world position would be kept and then added to the parent's again. For example, Rotate
    /// sits 0.5 above the cannon at (0, 1, 1), at y 1.5.
    /// </summary>
    private static GameObject Child(GameObject parent, string name, float height) {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        child.transform.position = parent.transform.position + new Vector3(0, height, 0);
        return child;
    }

    private static GameObject Body(string name, float z = 0) {
        var body = new GameObject(name);
        body.AddComponent<Collider>();
        body.transform.position = new Vector3(0, 0, z);
        return body;
    }

    // Takes the object and its children out of the scene, as an asset to instantiate.
    private static GameObject Prefab(GameObject g) {
        // The destroyed flag is left unset, so the prefab still counts as alive when Instantiate
        // copies it.
        Engine.objects.Remove(g);
        foreach (Transform child in g.transform) Prefab(child.gameObject);
        return g;
    }

    private static T UI<T>(string name) where T : Component, new() {
        var g = new GameObject(name);
        g.AddComponent<RectTransform>();
        // The RectTransform replaces the plain Transform, so asking for RectTransform returns it
        // instead of adding a second one.
        return g.GetComponent<T>() ?? g.AddComponent<T>();
    }

    private static Button Click(string name, params Action[] calls) {
        var button = UI<Button>(name);
        foreach (var call in calls) button.onClick += call;
        return button;
    }

    private static RectTransform Rect(Component c) => (RectTransform)c.transform;
}
