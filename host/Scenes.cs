/*
 * Builds in code the objects of scene 0 (title), 1 (menu), 2 (loading) or 3 (game) each time a
 * scene loads, and fills the component fields that link them. Build first clears the name table
 * and prefab set and makes a fresh Canvas under which UI objects are placed. Obj creates each
 * object and records it by name. Prefab hands an object to Engine.Prefab, marks it as a prefab
 * root and drops its name. Find then answers that name, and names of a prefab's children, with
 * GameObject.Find. Most helpers return the object they were given so calls nest.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds, in code, the objects that each scene holds, with the fields that the scene sets.
/// </summary>
public static class Scenes
{
    /// <summary>Objects built for the current scene, by name, inactive ones included.</summary>
    public static Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();

    /// <summary>
    /// Prefab roots only; InPrefab walks up the parents, so a prefab's children count as prefab
    /// parts too.
    /// </summary>
    static HashSet<GameObject> prefabs = new HashSet<GameObject>();

    /// <summary>
    /// Parent of every UI panel of the current scene; replaced on each Build.
    /// </summary>
    static Transform canvas;

    public static void Register()
    {
        // Removing before adding keeps Build subscribed once even if Register runs twice.
        SceneManager.sceneLoaded -= Build;
        SceneManager.sceneLoaded += Build;
    }

    public static void Build(int scene)
    {
        // Cleared so that names from the previous scene no longer resolve.
        named.Clear();
        prefabs.Clear();
        canvas = Ui("Canvas", null).transform;
        canvas.position = new Vector3(640, 360, 0);
        // Any other scene number gets only the Canvas.
        if (scene == 0) Title();
        else if (scene == 1) Menu();
        else if (scene == 2) Obj("Loading", null, typeof(Loading));
        else if (scene == 3) Game();
    }

    /// <summary>A named object that is no prefab's part, or else an active one that the game made (a clone).</summary>
    public static GameObject Find(string name)
    {
        // A destroyed object compares equal to null, so its name also falls back to
        // GameObject.Find.
        return named.TryGetValue(name, out GameObject g) && g != null && !InPrefab(g.transform) ? g : GameObject.Find(name);
    }

    /// <summary>
    /// Recurses until a parent is null; true as soon as the object or any ancestor is a prefab
    /// root.
    /// </summary>
    static bool InPrefab(Transform t) { return t != null && (prefabs.Contains(t.gameObject) || InPrefab(t.parent)); }

    static GameObject Obj(string name, Transform parent, params Type[] types)
    {
        GameObject g = new GameObject(name, types);
        // A null parent leaves the object at the root.
        g.transform.SetParent(parent);
        // A later object with the same name replaces the earlier entry.
        named[name] = g;
        return g;
    }

    static GameObject Ui(string name, Transform parent, params Type[] types)
    {
        // RectTransform is appended after the given types, so every UI object gets a rect
        // transform.
        List<Type> list = new List<Type>(types) { typeof(RectTransform) };
        return Obj(name, parent, list.ToArray());
    }

    static GameObject Prefab(GameObject g)
    {
        Engine.Prefab(g);
        prefabs.Add(g);
        // The name is removed right after Obj recorded it, so no prefab is ever returned by the
        // table.
        named.Remove(g.name);
        return g;
    }

    static GameObject Off(GameObject g) { g.SetActive(false); return g; }

    static GameObject At(GameObject g, float x, float y, float z) { g.transform.localPosition = new Vector3(x, y, z); return g; }

    static GameObject Box(GameObject g, float x, float y, float z, bool trigger, float cy = 0)
    {
        // An existing BoxCollider is reused, so a second Box call reshapes it instead of adding
        // another.
        BoxCollider b = g.GetComponent<BoxCollider>() ?? g.AddComponent<BoxCollider>();
        b.size = new Vector3(x, y, z);
        // cy raises the box: the player's box of height 1 with cy 0.5 spans 0 to 1 above its
        // origin.
        b.center = new Vector3(0, cy, 0);
        b.isTrigger = trigger;
        return g;
    }

    static GameObject Tag(GameObject g, string tag) { g.tag = tag; return g; }

    static AudioClip[] Clips(int n)
    {
        AudioClip[] clips = new AudioClip[n];
        // Clips are named clip0, clip1 and so on, each 0.5 s long.
        for (int i = 0; i < n; i++) clips[i] = new AudioClip { name = "clip" + i, length = 0.5f };
        return clips;
    }

    static GameObject Sound(string name)
    {
        GameObject g = Prefab(Obj(name, null, typeof(AudioSource), typeof(auto_sound_dead)));
        g.GetComponent<AudioSource>().clip = Clips(1)[0];
        return g;
    }

    static void Sounds(int clips)
    {
        // Main_sound gets n clips: 3 in the menu, 6 in the game.
        Obj("Main_sound", null, typeof(AudioSource), typeof(Main_sound)).GetComponent<Main_sound>().C_Audio = Clips(clips);
    }

    static void Black()
    {
        Ui("black", canvas, typeof(Image), typeof(black));
    }

    // Scene 0: the title camera drifting through its shots.
    static void Title()
    {
        Obj("MainM_camera", null, typeof(Camera), typeof(MainM_camera));
        Black();
    }

    // Scene 1: the room with its clickable objects and every panel of the menu.
    static void Menu()
    {
        // The camera is placed before the rays below are cast, since ScreenPointToRay uses its
        // transform.
        GameObject cam = At(Obj("mainmenu_camera", null, typeof(Camera), typeof(mainmenu_camera)), 0, 10, -20);
        mainmenu_camera mc = cam.GetComponent<mainmenu_camera>();
        string[] tags = { "StartGame", "MakeCh", "Quit", "Credit", "basket" };
        // One screen point in pixels for each tag above, in the same order.
        float[,] screen = { { 320, 400 }, { 640, 400 }, { 960, 400 }, { 640, 600 }, { 640, 150 } };
        for (int i = 0; i < tags.Length; i++)
        {
            Ray ray = cam.GetComponent<Camera>().ScreenPointToRay(new Vector3(screen[i, 0], screen[i, 1], 0));
            // Each object goes 15 units along the ray through its screen point, so it lies under
            // that point in this camera's view.
            Vector3 p = ray.origin + ray.direction * 15;
            // Every clickable object is both named and tagged by its tag string, with a solid
            // 2×2×2 box.
            Tag(Box(At(Obj(tags[i], null), p.x, p.y, p.z), 2, 2, 2, false), tags[i]);
        }
        // The lookup works because the loop just recorded "basket".
        named["basket"].AddComponent<Animator>();
        mc.Basket = named["basket"];
        mc.Light = Off(Obj("Light", null));
        mc.Main_Icon = Ui("Main_Icon", canvas, typeof(Main_Icon));
        mc.Menu_button = Ui("Menu_button", canvas);
        Obj("Main_Window", null, typeof(Animator), typeof(Main_Window));
        Obj("Main_Door", null, typeof(Animator), typeof(Main_Door));
        Obj("spining_wheel", null, typeof(Animator), typeof(spining_wheel));
        Sounds(3);

        Start_Money money = Ui("Start_Money", canvas, typeof(Start_Money)).GetComponent<Start_Money>();
        money.num = Prefab(Ui("num", null, typeof(Image)));
        money.nums = Ui("nums", money.transform);

        Main_UI ui = Obj("Main_UI", null, typeof(Main_UI)).GetComponent<Main_UI>();
        // Game_Save is a prefab here, so Main_UI holds the template and not a live save.
        ui.m_Game_Save = Prefab(Obj("Game_Save", null, typeof(Game_Save)));

        // Start panel and its shop map.
        ui.GameStart_UI = Off(Ui("GameStart_UI", canvas, typeof(Start_UI)));
        Start_UI su = ui.GameStart_UI.GetComponent<Start_UI>();
        su.White = Ui("White", su.transform, typeof(Image)).GetComponent<Image>();
        su.Map = Off(Ui("Map", su.transform, typeof(Start_In_UI)));
        Start_In_UI shop = su.Map.GetComponent<Start_In_UI>();
        shop.Soldout = Prefab(Ui("Soldout", null, typeof(Image)));
        shop.Chk = (RectTransform)Ui("Chk", shop.transform).transform;
        shop.t_Sub = Ui("t_Sub", shop.transform, typeof(Text)).GetComponent<Text>();
        shop.t_Name = Ui("t_Name", shop.transform, typeof(Text)).GetComponent<Text>();
        shop.Buy = Ui("Buy", shop.transform, typeof(Button)).GetComponent<Button>();
        shop.Popup = Ui("Popup", shop.transform, typeof(Image)).GetComponent<Image>();
        Ui("Popup_Text", shop.Popup.transform, typeof(Text));
        // Three sold-out marks, one per shop item.
        shop.Soldouts = new Image[3];
        for (int i = 0; i < 3; i++) shop.Soldouts[i] = Ui("Soldout" + i, shop.transform, typeof(Image)).GetComponent<Image>();

        // Upgrade selection and its page.
        ui.Upgrade_UI = Off(Ui("Upgrade_Sel_UI", canvas, typeof(Upgrade_Sel_UI)));
        // The page is a child of the selection panel, and both start inactive.
        GameObject page = Off(Ui("Upgrade_UI", ui.Upgrade_UI.transform, typeof(Upgrade_UI)));
        ui.Upgrade_UI.GetComponent<Upgrade_Sel_UI>().Upgrade_UI = page;
        page.GetComponent<Upgrade_UI>().Levels = new Image[3];
        // Three level images, one per upgrade of a row, as Upgrade_UI.Set_Level loops over three.
        for (int i = 0; i < 3; i++) page.GetComponent<Upgrade_UI>().Levels[i] = Ui("Level" + i, page.transform, typeof(Image)).GetComponent<Image>();

        ui.Quit_UI = Off(Ui("Quit_UI", canvas, typeof(Quit_UI)));

        // Credits with the fan art pages.
        ui.Credit_UI = Off(Ui("Credit_UI", canvas, typeof(Credit_UI)));
        Fanart fan = Ui("Fanart", ui.Credit_UI.transform, typeof(Fanart)).GetComponent<Fanart>();
        // The two fan art pages are tagged "fanarts" and held by no field.
        for (int i = 0; i < 2; i++) Tag(Ui("fanart_page" + i, fan.transform, typeof(C_Fanart)), "fanarts");
        fan.Fanart_UI2 = Off(Ui("Fanart_UI2", fan.transform));
        fan.I_Fanart = Ui("I_Fanart", fan.Fanart_UI2.transform, typeof(Image)).GetComponent<Image>();
        fan.ft = Ui("ft", fan.Fanart_UI2.transform, typeof(Text)).GetComponent<Text>();

        // Menu: options with the pad layout, guide, credits.
        ui.Menu_UI = Off(Ui("Menu_UI", canvas, typeof(Menu_UI)));
        Menu_UI menu = ui.Menu_UI.GetComponent<Menu_UI>();
        menu.Option = Off(Ui("Option_UI", menu.transform, typeof(Option_UI)));
        menu.Credit = Off(Ui("Credit", menu.transform, typeof(Credit)));
        menu.Sul_UI = Off(Ui("Sul_UI", menu.transform, typeof(Sul_UI)));
        menu.Sul_UI.GetComponent<Sul_UI>().Sul = Ui("Sul", menu.Sul_UI.transform, typeof(Image)).GetComponent<Image>();
        Option_UI op = menu.Option.GetComponent<Option_UI>();
        op.Mutes = Ui("Mutes", op.transform);
        // The mute and language buttons are only children of their groups; no field refers to
        // them.
        for (int i = 0; i < 2; i++) Ui("Mute" + i, op.Mutes.transform, typeof(Button));
        op.Languages = Ui("Languages", op.transform);
        for (int i = 0; i < 3; i++) Ui("Language" + i, op.Languages.transform, typeof(Button));
        op.pad_Op = Off(Ui("Pad_Op", op.transform, typeof(Pad_Op)));
        op.pad_Op.GetComponent<Pad_Op>().Pad = Ui("Pad", op.pad_Op.transform, typeof(move_pad));
        // Pad and Skill both carry move_pad.
        op.pad_Op.GetComponent<Pad_Op>().Skill = Ui("Skill", op.pad_Op.transform, typeof(move_pad));

        Obj("Ads", null, typeof(Ads));
        Black();
    }

    static GameObject Item(string name, Transform parent, int state, GameObject shadow)
    {
        // Pickups are 0.5 trigger cubes tagged "item", with their state and the shared shadow
        // prefab.
        GameObject g = Tag(Box(Obj(name, parent, typeof(item)), 0.5f, 0.5f, 0.5f, true), "item");
        g.GetComponent<item>().state = state;
        g.GetComponent<item>().Item_Shadow = shadow;
        return g;
    }

    static GameObject Thunder()
    {
        // Each call makes a new, separate thunder prefab; the coil and the boss each get their
        // own.
        return Prefab(Box(Obj("thunder", null, typeof(thunder)), 1.5f, 2, 1.5f, true));
    }

    static GameObject Monster(string name, string tag, Type kind, Type ani, GameObject drop)
    {
        // Monster roots are triggers of 1×2×1 raised by 0.8 and carry the shared drop item. Their
        // _ani and _mark children stay in the table but Find skips them, because their root is a
        // prefab.
        GameObject m = Prefab(Tag(Box(Obj(name, null, typeof(AudioSource), typeof(monster), kind), 1, 2, 1, true, 0.8f), tag));
        m.GetComponent<monster>().Item = drop;
        Obj(name + "_ani", m.transform, typeof(Animator), typeof(SpriteRenderer), ani);
        Obj(name + "_mark", m.transform, typeof(mark));
        return m;
    }

    // Scene 3: the arena, the player, the waves, graves, coil, doors, bosses and the game UI.
    static void Game()
    {
        GamePlay gp = Obj("GamePlay", null, typeof(GamePlay)).GetComponent<GamePlay>();
        Sounds(6);
        GameObject efs = Obj("efs", null);
        UIhp hp = Ui("UIhp", canvas, typeof(UIhp)).GetComponent<UIhp>();
        hp.Heart = Prefab(Ui("Heart", null, typeof(Image)));

        // The player starts on the floor beyond the doors and walks in along -z.
        GameObject player = Tag(Box(At(Obj("player", null, typeof(AudioSource), typeof(ch), typeof(chtrigger)), 0, 0, 10.5f), 0.6f, 1, 0.6f, false, 0.5f), "Player");
        ch c = player.GetComponent<ch>();
        c.chani = Obj("ch_ani", player.transform, typeof(Animator), typeof(SpriteRenderer), typeof(chanimation)).GetComponent<Animator>();
        c.anicon = new[] { new RuntimeAnimatorController() };
        c.C_Audio = Clips(5);
        c.Skill2Box = Tag(Box(Obj("Skill2Box", player.transform), 2, 1, 2, true, 0.5f), "Skill2");
        c.WindEf = Prefab(Tag(Box(Obj("WindEf", null, typeof(SpriteRenderer), typeof(ch0ef)), 0.5f, 1, 0.5f, true), "Ef"));
        c.efs = efs;

        // The start position equals the player's position plus the offset below: (0,0,10.5) +
        // (0,16.8,-30) = (0,16.8,-19.5).
        camera_manager cm = At(Obj("camera_manager", null, typeof(Camera), typeof(AudioSource), typeof(camera_manager)), 0, 16.8f, -19.5f).GetComponent<camera_manager>();
        cm.Target = player;
        cm.offset = new Vector3(0, 16.8f, -30);
        cm.C_Audio = Clips(2);

        // Pad, stick and skill button, placed by Game_UI.
        Game_UI gu = Ui("Game_UI", canvas, typeof(Game_UI)).GetComponent<Game_UI>();
        gu.Pad1 = Ui("Pad1", canvas, typeof(joy_pad));
        ((RectTransform)gu.Pad1.transform).sizeDelta = new Vector2(200, 200);
        gu.Pad2 = Ui("Pad2", canvas);
        // Pad2 is the stick that joy_pad moves over Pad1.
        gu.Pad1.GetComponent<joy_pad>().Stick = gu.Pad2;
        gu.Skill = Ui("Skill", canvas);

        GameObject ring = Obj("UI_Skills", null, typeof(UI_Skills));
        // Three skill icons with state 0, 1 and 2, each with its under and lock images.
        for (int i = 0; i < 3; i++)
        {
            UI_Skill s = Ui("UI_Skill" + i, ring.transform, typeof(Image), typeof(UI_Skill)).GetComponent<UI_Skill>();
            s.state = i;
            s.under = Ui("under" + i, ring.transform, typeof(Image)).GetComponent<Image>();
            s.I_lock = Ui("lock" + i, ring.transform, typeof(Image)).GetComponent<Image>();
        }

        // Three groups of pickups in a ring round the coil.
        Item_manager im = Obj("Item_manager", null, typeof(Item_manager)).GetComponent<Item_manager>();
        im.Item_Effect = Prefab(Obj("Item_Effect", null));
        im.efs = efs;
        GameObject shadow = Prefab(Obj("Item_Shadow", null));
        im.m_Items = new items[3];
        for (int g = 0; g < 3; g++)
        {
            im.m_Items[g] = Obj("items" + g, im.transform, typeof(items)).GetComponent<items>();
            for (int k = 0; k < 5; k++)
            {
                // Five pickups per group, 72° apart, with each group turned by another 24°. Item
                // g=1, k=2 sits at 168°, about (0.62, 0.25, -2.93) at radius 3.
                float a = (72 * k + 24 * g) * Mathf.PI / 180;
                // The state reads k<3 ? 0 : (k==3 || g<2 ? 1 : 2). Groups 0 and 1 get states
                // 0,0,0,1,1 and group 2 gets 0,0,0,1,2.
                At(Item("item" + g + k, im.m_Items[g].transform, k < 3 ? 0 : k == 3 || g < 2 ? 1 : 2, shadow), 3 * Mathf.Sin(a), 0.25f, 3 * Mathf.Cos(a));
            }
        }
        for (int s = 0; s < 3; s++)
        {
            Item_num n = Ui("Item_num" + s, canvas, typeof(Item_num)).GetComponent<Item_num>();
            n.state = s;
            // Counters sit at x -100, 0 and 100.
            n.posx = -100 + 100 * s;
            // Every counter's digit prefab is named "Num", but Prefab drops each name, so none
            // clash in the table.
            n.Num = Prefab(Ui("Num", null, typeof(Image)));
            n.Back_img = Ui("Back" + s, canvas, typeof(Image)).GetComponent<Image>();
            n.Item_img = (RectTransform)Ui("Item_img" + s, canvas).transform;
        }
        c_items ci = Ui("c_items", canvas, typeof(c_items)).GetComponent<c_items>();
        ci.C_item = Prefab(Ui("C_item", null, typeof(c_item)));
        ci.Bonus = Off(Ui("Bonus", canvas, typeof(Image))).GetComponent<Image>();

        // Monsters and the eight graves that spawn them.
        monsters ms = Obj("monsters", null, typeof(monsters)).GetComponent<monsters>();
        ms.Dead_Effect = Prefab(Obj("Dead_Effect", null));
        ms.efs = efs;
        // One drop prefab of state 0 is shared by all three monster kinds.
        GameObject drop = Prefab(Item("Drop", null, 0, shadow));
        GameObject skull = Monster("skull", "skull", typeof(skull), typeof(skull_ani), drop);
        GameObject jumbo = Monster("jumbo", "jumbo", typeof(jumbo), typeof(jumboani), drop);
        jumbo.GetComponent<jumbo>().Jumbo_save = Prefab(Obj("Jumbo_save", null, typeof(NavMeshAgent)));
        GameObject fish = Monster("metalfish", "Untagged", typeof(metalfish), typeof(metalfishani), drop);
        // Ani is filled from the Animator that Monster put on the metalfish_ani child.
        fish.GetComponent<metalfish>().Ani = fish.GetComponentInChildren<Animator>();
        GameObject gs = Obj("graves", null, typeof(graves));
        gs.GetComponent<graves>().C_Audio = Clips(3);
        // Eight graves on a square of side 10 round the origin: its corners and the middles of its
        // sides.
        float[,] ringpos = { { -5, -5 }, { 0, -5 }, { 5, -5 }, { 5, 0 }, { 5, 5 }, { 0, 5 }, { -5, 5 }, { -5, 0 } };
        for (int i = 0; i < 8; i++)
        {
            GameObject g = Box(At(Obj("grave" + i, gs.transform, typeof(AudioSource), typeof(grave)), ringpos[i, 0], 0, ringpos[i, 1]), 2, 2, 2, true);
            grave gr = g.GetComponent<grave>();
            // Every grave holds the same three monster prefabs.
            gr.Monster = new[] { skull, jumbo, fish };
            gr.Bat = Obj("Bat" + i, g.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
            gr.ani = Obj("cofin" + i, g.transform, typeof(Animator), typeof(cofin_ani)).GetComponent<Animator>();
        }

        // The coil in the middle and its marker.
        Coil coil = Box(Obj("Coil", null, typeof(MeshRenderer), typeof(Coil)), 1.5f, 1, 1.5f, true).GetComponent<Coil>();
        coil.thunder = Prefab(Obj("thunderSD", null, typeof(thunderSD)));
        coil.thunder.GetComponent<thunderSD>().thunder = Thunder();
        coil.thunder.GetComponent<thunderSD>().thundersound = Sound("thundersound");
        coil.Ce1 = Obj("coil_effect", coil.transform, typeof(coil_effect)).GetComponent<coil_effect>();
        coil.Ce1.light = Obj("coil_light", coil.Ce1.transform);
        coil.Ce2 = Prefab(Obj("Ce2", null));
        coil.Coil2 = Obj("Coil2", null);

        // The doors stand at z 8, between the player's start and the arena.
        doors d = At(Obj("doors", null, typeof(AudioSource), typeof(doors)), 0, 0, 8).GetComponent<doors>();
        d.C_Audio = Clips(2);
        d.ldoorani = Obj("ldoor", d.transform, typeof(Animator)).GetComponent<Animator>();
        d.rdoorani = Obj("rdoor", d.transform, typeof(Animator)).GetComponent<Animator>();
        // A solid floor 4 wide and 3 deep spans z 9 to 12, with its top at 0.05, under the
        // player's start.
        Tag(Box(At(Obj("floor", null), 0, -0.25f, 10.5f), 4, 0.6f, 3, false), "floor");

        // The middle boss of level 5 and its needles.
        GameObject mb = Prefab(Box(At(Obj("middle_boss", null, typeof(AudioSource), typeof(NavMeshAgent), typeof(middle_boss)), 0, 0.5f, -3), 2, 3, 2, true));
        mb.GetComponent<middle_boss>().C_Audio = Clips(4);
        middle_boss_ani mba = Obj("middle_boss_ani", mb.transform, typeof(Animator), typeof(SpriteRenderer), typeof(middle_boss_ani)).GetComponent<middle_boss_ani>();
        mba.m_niddle = Prefab(Box(Obj("niddle", null, typeof(AudioSource), typeof(niddle)), 0.3f, 2, 0.3f, true));
        mba.m_niddle.GetComponent<niddle>().NiddleEf = Prefab(Obj("nid_ef", null, typeof(MeshRenderer), typeof(nid_ef)));
        mba.niddles = Prefab(Obj("niddles", null));
        gp.Middle_Boss = mb;

        // The lights of level 10 and the boss that they summon.
        GameObject boss = Prefab(Box(Obj("Boss", null, typeof(AudioSource), typeof(NavMeshAgent), typeof(Boss)), 2, 4, 2, true));
        Boss b = boss.GetComponent<Boss>();
        b.C_Audio = Clips(4);
        b.thunderSDB = Prefab(Obj("thunderSDB", null, typeof(thunderSDB)));
        b.thunderSDB.GetComponent<thunderSDB>().thunder = Thunder();
        b.Ball = Prefab(Box(Obj("bossball", null, typeof(bossball)), 0.6f, 2, 0.6f, true));
        b.Ball.GetComponent<bossball>().Ball = Prefab(Box(Obj("bossball_small", null, typeof(bossball)), 0.4f, 2, 0.4f, true));
        b.Ghost = Prefab(Box(Obj("ghost", null, typeof(ghost)), 0.8f, 2, 0.8f, true));
        Obj("ghost_ani", b.Ghost.transform, typeof(Animator));
        b.Ghost.GetComponent<ghost>().GhostSound = Sound("GhostSound");
        b.Etcs = Prefab(Obj("Etcs", null));
        Obj("Boss_ani", boss.transform, typeof(Animator), typeof(SpriteRenderer), typeof(Boss_ani));
        light_manager lm = Obj("light_manager", null, typeof(light_manager)).GetComponent<light_manager>();
        for (int i = 0; i < 6; i++) Obj("lamp" + i, lm.transform, typeof(MeshRenderer));
        lm.light_2 = Prefab(Obj("light2", null, typeof(MeshRenderer), typeof(light2)));
        // light2 holds the boss prefab that it summons.
        lm.light_2.GetComponent<light2>().Boss = boss;

        Obj("effect_manager", null, typeof(effect_manager)).GetComponent<effect_manager>().Hit_Ef = Prefab(Obj("Hit_Ef", null));
        Ui("level_manager", canvas, typeof(Image), typeof(level_manager));
        Ui("Alarm", canvas, typeof(Image), typeof(Alarm));

        // Lamps, candles and flickers.
        Obj("Candle_light", null, typeof(Light), typeof(Candle_light)).GetComponent<Candle_light>().maxtimer = 3;
        Obj("Lampfire", null, typeof(Lampfire)).GetComponent<Lampfire>().Camera = cm.gameObject;
        At(Obj("light", null, typeof(light)), -6, 2, 6);
        At(Obj("shadow", null, typeof(shadow)), 6, 0.5f, 6).GetComponent<shadow>().size = 1;
        Ui("alpha", canvas, typeof(Image), typeof(alpha));

        // Pause button and panel, result panel.
        Pause_B pb = Ui("Pause_B", canvas, typeof(Pause_B)).GetComponent<Pause_B>();
        // The pause panel and its inner pause2 both start inactive.
        pb.Pause = Off(Ui("Pause", canvas, typeof(Pause)));
        pb.Pause.GetComponent<Pause>().pause2 = Off(Ui("pause2", pb.Pause.transform));

        // The result panel starts inactive; GamePlay keeps it in Result.
        gp.Result = Off(Ui("Result", canvas, typeof(result_manager)));
        result_manager r = gp.Result.GetComponent<result_manager>();
        r.Num = Prefab(Ui("Num", null, typeof(Image)));
        r.Level = Prefab(Ui("Level", null, typeof(Image)));
        r.Money_Num = Prefab(Ui("Money_Num", null, typeof(Image)));
        r.Gold = Prefab(Ui("gold", null, typeof(Animator), typeof(gold)));
        r.O_Goldef = Prefab(Ui("gold_ef", null, typeof(Image), typeof(gold_ef)));
        r.Nums = Ui("Nums", r.transform);
        r.Stage_cf = Ui("Stage_cf", r.transform, typeof(Image)).GetComponent<Image>();
        r.Money_Nums = Ui("Money_Nums", r.transform);
        r.Golds = Ui("Golds", r.transform);
        r.O_Img_Golds = Ui("Img_Golds", r.transform, typeof(Image));
        r.O_Goldefs = Ui("Goldefs", r.transform);
        // Black is created last in each scene, so it is the canvas's final child.
        Black();
    }
}
