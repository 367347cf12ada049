// The engine editor's part: builds the objects, components and links that the levels "Menu",
// "Levels" and "Game" hold, with blank placeholder sprites, and registers them with the stand-in.
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Host calls the builder at the end of the frame in which LoadLevel named it, after destroying
    /// every object of the old level.
    /// </summary>
    public static void register()
    {
        Host.levels["Menu"] = buildMenu;
        Host.levels["Levels"] = buildLevels;
        Host.levels["Game"] = buildGame;
    }

    static Sprite blank(string name, int width, int height)
    {
        // The texture size is in pixels and the pivot is at the centre; the name is what show
        // prints for prizes.
        Sprite sprite = Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    // A named object under parent at a local position, with a blank sprite when a width is given.
    static GameObject make(string name, Transform parent, float x, float y, float z, int width, int height, params System.Type[] components)
    {
        GameObject go = new GameObject(name);
        // The parent is set before localPosition, so positions are relative to it; with no parent
        // they are world positions.
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        // The sprite goes on before the other components, so a BoxCollider2D added next takes the
        // sprite's size; with no width it keeps its default 1 by 1.
        if (width > 0)
            go.AddComponent<SpriteRenderer>().sprite = blank(name, width, height);
        foreach (System.Type type in components)
            go.AddComponent(type);
        return go;
    }

    static GameObject camera(string name, float x, float depth, params System.Type[] components)
    {
        GameObject go = make(name, null, x, 0, -10, 0, 0, components);
        go.AddComponent<Camera>().orthographicSize = 5;
        // Host tests cameras from the highest depth down and stops at the first one with a hit, so
        // popup (2) comes before GUI (1), and GUI before main (0).
        go.camera.depth = depth;
        return go;
    }

    static GameObject mainCamera(System.Type scene)
    {
        GameObject go = camera("Main Camera", 0, 0, scene);
        // Camera.main looks for an enabled camera with this tag, and MScene measures the view
        // through Camera.main.
        go.tag = "MainCamera";
        return go;
    }

    static MButton button(string name, Transform parent, float x, float y, float z, int width, int height)
    {
        return make(name, parent, x, y, z, width, height, typeof(MButton), typeof(BoxCollider2D)).GetComponent<MButton>();
    }

    static MLabel label(Transform parent, float x, float y)
    {
        // z -1 puts the text in front of its parent; MLabel reads the TextMesh on its own object,
        // so both go on the same one.
        return make("Label", parent, x, y, -1, 0, 0, typeof(TextMesh), typeof(MeshRenderer), typeof(MLabel)).GetComponent<MLabel>();
    }

    static MSound sound(string name, Transform parent)
    {
        return make(name, parent, 0, 0, 0, 0, 0, typeof(AudioSource), typeof(MSound)).GetComponent<MSound>();
    }

    static void buildMenu()
    {
        // back must be set before the first frame, since MScene.Start scales it once to cover the
        // view; at z 10 it lies behind the rest.
        mainCamera(typeof(Menu)).GetComponent<Menu>().back = make("Back", null, 0, 0, 10, 1024, 600);
        make("Logo", null, 0, 0, 0, 400, 150);
        make("Pers_left", null, 0, 0, 0, 200, 300);
        make("Pers_right", null, 0, 0, 0, 200, 300);
        // Scenes can look objects up by name with MScene.getButton and getSound, which use
        // GameObject.Find, so names must stay as written.
        button("PlayBtn", null, 0, -0.5f, 0, 200, 80);
        button("SettingsBtn", null, 0, -2, 0, 200, 80);
        sound("DownSnd", null);
        sound("UpSnd", null);
    }

    static void buildLevels()
    {
        Levels levels = mainCamera(typeof(Levels)).GetComponent<Levels>();
        MLevelButton tile = make("Tile", null, 0, 0, 0, 120, 120, typeof(MLevelButton), typeof(BoxCollider2D)).GetComponent<MLevelButton>();
        tile.stars = new SpriteRenderer[3];
        for (int i = 0; i < 3; i++)
            tile.stars[i] = make("Star", tile.transform, (i - 1) * 0.35f, -0.45f, -1, 30, 30).GetComponent<SpriteRenderer>();
        label(tile.transform, 0, 0.1f);
        levels.tile = tile.gameObject;
        levels.locked = blank("locked", 300, 200);
        levels.AreaBtns = new MButton[3];
        for (int i = 0; i < 3; i++)
            levels.AreaBtns[i] = button("Area" + (i + 1), null, 0, 0, 0, 300, 200);
        // With orthographic size 5 on the 800 by 480 screen the view spans about ±8.33 by ±5, so
        // (-7.5, 4.3) is near the top left corner.
        levels.BackBtn = button("BackBtn", null, -7.5f, 4.3f, 0, 100, 64);
        sound("DownSnd", null);
        sound("UpSnd", null);
    }

    static GameObject popup(string name, System.Type type, Camera cam, string resume)
    {
        // type must derive from MPopup, since its cam is set through GetComponent<MPopup>; local z
        // 10 under a camera at z -10 puts the popup at world z 0.
        GameObject go = make(name, cam.transform, 0, 0, 10, 0, 0, type, typeof(BoxCollider2D));
        MPopup popup = go.GetComponent<MPopup>();
        popup.cam = cam;
        popup.PopupBack = make("PopupBack", go.transform, 0, 0, 10, 800, 480);
        MLabel text = label(go.transform, 0, 1.5f);
        // The buttons at local z -1 end up at world z -1, lower than the popup's own collider at
        // 0; Host picks the hit with the lowest z, so they win clicks over it.
        MButton menu = button("MenuBtn", go.transform, -2.5f, -1, -1, 200, 80);
        MButton resumeBtn = button(resume, go.transform, 0, -1, -1, 200, 80);
        MButton replay = button("ReplayBtn", go.transform, 2.5f, -1, -1, 200, 80);
        MPause pause = go.GetComponent<MPause>();
        // The same label and three buttons are linked to whichever of MPause or MFinish type
        // added.
        if (pause != null)
        {
            pause.label = text; pause.menuBtn = menu; pause.resumeBtn = resumeBtn; pause.replayBtn = replay;
        }
        else
        {
            MFinish finish = go.GetComponent<MFinish>();
            finish.label = text; finish.menuBtn = menu; finish.resumeBtn = resumeBtn; finish.replayBtn = replay;
        }
        // Hidden until needed: inactive objects get no Start or Update, take no clicks and are
        // skipped by GameObject.Find.
        go.SetActive(false);
        return go;
    }

    static BoxCollider2D wall(string name)
    {
        return make(name, null, 0, 0, 0, 0, 0, typeof(BoxCollider2D)).GetComponent<BoxCollider2D>();
    }

    static void buildGame()
    {
        Game game = mainCamera(typeof(Game)).GetComponent<Game>();
        // The popup and GUI cameras stand at x 200 and 100, so their children lie far outside the
        // main camera's view around x 0.
        game.PopupCamera = camera("PopupCamera", 200, 2, typeof(PopupCamera)).camera;
        game.GUICamera = camera("GUICamera", 100, 1).camera;
        game.pause = popup("Pause", typeof(MPause), game.PopupCamera, "ResumeBtn");
        game.finish = popup("Finish", typeof(MFinish), game.PopupCamera, "LevelsBtn");
        game.PauseBtn = button("PauseBtn", game.GUICamera.transform, 0, 0, 10, 64, 64);
        game.HandBtn = button("HandBtn", game.GUICamera.transform, 0, 0, 10, 96, 96);
        game.FootBtn = button("FootBtn", game.GUICamera.transform, 0, 0, 10, 96, 96);
        // delayedButton lets these two be switched off for a while through PushTheButton.
        game.HandBtn.gameObject.AddComponent<delayedButton>();
        game.FootBtn.gameObject.AddComponent<delayedButton>();
        game.Left = wall("Left");
        game.Right = wall("Right");
        game.Top = wall("Top");
        game.Bottom = wall("Bottom");
        game.ArenaBack = make("ArenaBack", null, 0, 0, 10, 0, 0, typeof(SpriteRenderer));
        game.WinSnd = sound("WinSnd", null);
        game.LoseSnd = sound("LoseSnd", null);
        game.PunchSnd = new MSound[] { sound("PunchSnd", null) };
        game.BlockSnd = sound("BlockSnd", null);
        sound("DownSnd", null);
        sound("UpSnd", null);
        game.prizeimg = new Sprite[] { blank("heal", 64, 64), blank("shield", 64, 64), blank("power", 64, 64) };
        game.Char = fighter(new Camera[] { game.GUICamera, game.PopupCamera });
    }

    // The fighter template: six ragdoll parts, each with its own sprite and a child sprite.
    static GameObject fighter(Camera[] cams)
    {
        GameObject root = new GameObject("Char");
        // Made inactive before any part is added, so none of the parts runs Start or Update or
        // takes clicks while the root stays inactive.
        root.SetActive(false);
        FighterParams fighter = root.AddComponent<FighterParams>();
        GameObject body = part("body", root, 0, 0, 40, 60);
        GameObject head = part("head", root, 0, 0.6f, 40, 40);
        fighter.lefthand = limb("lefthand", root, -0.4f, 0.1f);
        fighter.righthand = limb("righthand", root, 0.4f, 0.1f);
        fighter.leftleg = limb("leftleg", root, -0.15f, -0.6f);
        fighter.rightleg = limb("rightleg", root, 0.15f, -0.6f);
        fighter.sr_power = make("power", body.transform, 0, 0, -1, 40, 60).GetComponent<SpriteRenderer>();
        fighter.sr_shield = new SpriteRenderer[] {
            make("shield", body.transform, 0, 0, -1, 50, 70).GetComponent<SpriteRenderer>(),
            make("shield", head.transform, 0, 0, -1, 50, 50).GetComponent<SpriteRenderer>() };
        make("bar", body.transform, 0.3f, 0, -1, 10, 50, typeof(fillerScript));
        make("bar", head.transform, 0.3f, 0, -1, 10, 30, typeof(fillerScript));
        // draggable on the body receives the GUI and popup cameras passed in; AIscript on the head
        // gets a link to the body.
        body.AddComponent<draggable>().cam = cams;
        head.AddComponent<AIscript>().body = body;
        fighter.healSnd = sound("HealSnd", root.transform);
        fighter.shieldSnd = sound("ShieldSnd", root.transform);
        fighter.powerSnd = sound("PowerSnd", root.transform);
        fighter.footSnd = sound("FootSnd", root.transform);
        fighter.fistSnd = sound("FistSnd", root.transform);
        return root;
    }

    static GameObject part(string name, GameObject root, float x, float y, int width, int height)
    {
        // The sprite goes on first so the collider matches it; Host moves a Rigidbody2D only by
        // its velocity. A child named sprite repeats the image at the same size.
        GameObject go = make(name, root.transform, x, y, 0, width, height, typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(RagdollPart));
        make("sprite", go.transform, 0, 0, 0, width, height);
        return go;
    }

    static HingeJoint2D limb(string name, GameObject root, float x, float y)
    {
        // Limbs are 16 by 50, and each swings at most 30 degrees either way on its hinge.
        HingeJoint2D joint = part(name, root, x, y, 16, 50).AddComponent<HingeJoint2D>();
        // JointAngleLimits2D is a struct, so it is read, changed and written back; in Unity, where
        // limits is a property, changing joint.limits.min in place would not compile.
        JointAngleLimits2D limits = joint.limits;
        limits.min = -30;
        limits.max = 30;
        joint.limits = limits;
        joint.useLimits = true;
        return joint;
    }
}
