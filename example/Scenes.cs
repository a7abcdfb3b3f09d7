// The engine's part of loading a scene: each scene is built in code as its scene file would hold it
// (objects named as the scripts look them up, components added, inspector fields set before
// Awake, prefabs registered under their Resources paths). No game logic lives here.
using System.Reflection;
using CB_Managers.MEnum;
using OurGamesAPI;
using UnityEngine;

/// <summary>
/// Start hands Host the level list and Build as the builder, then loads the chosen scene. Build
/// receives a scene name and creates that scene's objects, components and prefabs in code.
/// </summary>
public static class Scenes
{
    public static readonly string[] Levels = { "Select_Menu", "Global_Map", "Level_1", "Level_2", "Level_3", "inventory", "sandbox" };

    /// <summary>Starts the game at a scene; side is the player's side for a level, as the side-select screen hands it over.</summary>
    public static bool Start(string scene, string side)
    {
        // An unknown name returns false before any host state is set, and Program then prints the
        // usage.
        if (System.Array.IndexOf(Levels, scene) < 0) return false;
        Host.SetLevels(Levels);
        Host.Builder = Build;
        // Any side other than "ru" gives UA. The side is set before LoadLevelNow because
        // BotManager.Awake reads PlayerSide to choose the opposite side for the bot.
        GamePlayManager.PlayerSide = side == "ru" ? SIDE_TYPE.ST_RU : SIDE_TYPE.ST_UA;
        Host.LoadLevelNow(scene);
        return true;
    }

    /// <summary>
    /// Every "Level_&lt;id&gt;" shares one layout. A name that matches no branch builds nothing.
    /// </summary>
    static void Build(string name)
    {
        if (name.StartsWith("Level_")) Level();
        else if (name == "Select_Menu") SelectMenu();
        else if (name == "inventory") Inventory();
        else if (name == "sandbox") Sandbox();
    }

    /// <summary>
    /// Position and scale are set after parenting, so they are local to the parent. z is always 0.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y, 0);
        g.transform.localScale = Vector3.one;
        return g;
    }

    static UISprite Sprite(string name, GameObject parent, string sprite, float x = 0, float y = 0)
    {
        UISprite s = Obj(name, parent, x, y).AddComponent<UISprite>();
        s.spriteName = sprite;
        return s;
    }

    static UILabel Label(string name, GameObject parent, string text = "", float x = 0, float y = 0)
    {
        UILabel l = Obj(name, parent, x, y).AddComponent<UILabel>();
        l.text = text;
        return l;
    }

    static T Button<T>(string name, GameObject parent, float x = 0, float y = 0) where T : Component
    {
        return Obj(name, parent, x, y).AddComponent<T>();
    }

    /// <summary>
    /// A UILabel is added only when absent, so objects made by Label don't get a second one. The
    /// key is stored in Label_Text_Geters.Text_Name.
    /// </summary>
    static void Text(GameObject g, string key)
    {
        if (g.GetComponent<UILabel>() == null) g.AddComponent<UILabel>();
        g.AddComponent<Label_Text_Geters>().Text_Name = key;
    }

    /// <summary>
    /// A scale of 2/768 on each axis makes 768 UI units span 2 world units: a child at y 384 sits
    /// at world y 1. The camera is a child named "Camera".
    /// </summary>
    static GameObject Root()
    {
        GameObject root = Obj("UIRoot", null);
        root.transform.localScale = new Vector3(2f / 768, 2f / 768, 2f / 768);
        Obj("Camera", root).AddComponent<Camera>();
        return root;
    }

    /// <summary>
    /// Shared by the level and the select menu. MusicManager is registered as the
    /// "Preff/MusicManager" prefab, and MMCheck is added as a scene object.
    /// </summary>
    static void MusicPrefab()
    {
        GameObject music = Obj("MusicManager", null);
        music.AddComponent<MusicManager>();
        Host.RegisterPrefab("Preff/MusicManager", music);
        Obj("MMCheck", null).AddComponent<MMCheck>();
    }

    /// <summary>
    /// Objects are named and nested as the scripts look them up. For example,
    /// GamePlayManager.TowerClick finds "obj_Cell" by name.
    /// </summary>
    static void Level()
    {
        GameObject root = Root();
        GameObject point = Obj("GamePoint", root, 0, 350);
        point.AddComponent<BUI_Game_Point>();
        Sprite("lp_l", point, "lp_left", -364);
        Sprite("lp_r", point, "lp_right", 364);
        Label("text_l", point, "", -380);
        Label("text_r", point, "", 380);

        GameObject map = Obj("Map", root);
        map.AddComponent<MapManager>();
        map.AddComponent<BotManager>();
        // The towers must be children of Map, because BotManager finds them with
        // GetComponentsInChildren. The UA and RU towers start with 20 and the neutral ones with 5.
        Tower(map, "Tower_UA", SIDE_TYPE.ST_UA, 20, -200, 0);
        Tower(map, "Tower_RU", SIDE_TYPE.ST_RU, 20, 200, 0);
        Tower(map, "Tower_N1", SIDE_TYPE.ST_NO, 5, 0, 150);
        Tower(map, "Tower_N2", SIDE_TYPE.ST_NO, 5, 0, -150);
        // The cell starts at x 10000, away from the towers, until TowerClick calls Show with the
        // selected tower's position.
        GameObject cell = Obj("obj_Cell", map, 10000, 0);
        cell.AddComponent<obj_Cell>();
        Sprite("Cell", cell, "cell");

        // CenterMenu starts at y 2000, far from the play area.
        GameObject center = Obj("CenterMenu", root, 0, 2000);
        center.AddComponent<UI_Center_Menu>();
        Button<BasicControl>("b_Next", center, 150, -100);
        Button<BasicControl>("b_Restart", center, 0, -100);
        Button<BasicControl>("b_Menu", center, -150, -100);
        Label("LabelText", center, "", 0, 100).gameObject.AddComponent<StringLocalizationEnd>();
        Sprite("face", center, "");

        GameObject menu = Obj("Menu", root);
        UI_Menu_In_Game inGame = menu.AddComponent<UI_Menu_In_Game>();
        GameObject items = Obj("menu_obj", menu, 541, 0);
        // Inspector fields are assigned right after AddComponent, as a scene file would hold them.
        inGame.menu_obj = items.transform;
        Button<BasicControl>("b_Open_Menu", items, -100, 0);
        Button<BasicControl>("b_Restart", items, 0, 100);
        Button<BasicControl>("b_Menu", items, 0, 0);
        GameObject musik = Obj("b_Musik", items, 0, -100);
        musik.AddComponent<BasicControl>();
        musik.AddComponent<UI_CheckBox>();
        Sprite("SlicedSprite", musik, "b_music_on");
        GameObject sound = Obj("b_Sound", items, 0, -200);
        sound.AddComponent<BasicControl>();
        sound.AddComponent<UI_Sound_Box>();
        Sprite("SlicedSprite", sound, "b_sound_on");
        UISprite shadow = Sprite("shadow", menu, "shadow");
        // An alpha of 0 makes the shadow fully transparent. Its collider starts disabled.
        shadow.color = new Color(0.5f, 0.5f, 0.7f, 0f);
        shadow.gameObject.AddComponent<Collider>().enabled = false;
        inGame.shadow_obj = shadow.transform;

        // AdMob is a scene root, not under UIRoot.
        Obj("AdMob", null).AddComponent<AdMobBanerShow>();
        GameObject popup = Obj("MobPanel", root);
        Text(popup, "addsmsg");
        Text(Button<BasicControl>("b_Buy", popup, -100, -100).gameObject, "buy_adds");
        Text(Button<BasicControl>("b_Close", popup, 100, -100).gameObject, "closeadds");

        Obj("Sky", root).AddComponent<SkySystem>();
        Text(Obj("t_move", root, 0, -330), "t_move");
        // Both language texts are set, and the title flashes between white and red.
        StringLocalization title = Label("Title", root, "", 0, 300).gameObject.AddComponent<StringLocalization>();
        title.text_eng = "Battle";
        title.text_rus = "Битва";
        title.FxIs_Color_Flashing = true;
        title.clr_f_1 = Color.white;
        title.clr_f_2 = new Color(1, 0, 0);
        Obj("Statistic", null).AddComponent<StatisticWork>();

        // Each prefab is registered under its Resources path.
        Prefab("Preff/solder", typeof(UISprite), typeof(test_Solder));
        Prefab("Preff/spirit", typeof(UISprite), typeof(obj_Spirit)).GetComponent<UISprite>().spriteName = "spirit";
        Prefab("Preff/sky_obj", typeof(UISprite), typeof(obj_Sky_Mover));
        Prefab("Preff/WinGameBanner", typeof(UISprite)).GetComponent<UISprite>().spriteName = "win_game";
        MusicPrefab();
    }

    /// <summary>
    /// isProduce and isProduceAfter are always opposite: sided towers produce from the start and
    /// neutral ones only afterwards.
    /// </summary>
    static void Tower(GameObject map, string name, SIDE_TYPE side, int count, float x, float y)
    {
        GameObject t = Obj(name, map, x, y);
        obj_Tower tower = t.AddComponent<obj_Tower>();
        tower.side = side;
        tower.inside_count = count;
        tower.isProduce = side != SIDE_TYPE.ST_NO;
        tower.isProduceAfter = side == SIDE_TYPE.ST_NO;
        Sprite("Base_Sprite", t, "");
        Label("CounterText", t, "", 0, -40);
    }

    /// <summary>
    /// The object is named after the last path segment: "Preff/solder" gives "solder". For a path
    /// with no '/', LastIndexOf returns -1, so the whole path is kept.
    /// </summary>
    static GameObject Prefab(string path, params System.Type[] components)
    {
        GameObject g = Obj(path.Substring(path.LastIndexOf('/') + 1), null);
        foreach (System.Type c in components) g.AddComponent(c);
        Host.RegisterPrefab(path, g);
        return g;
    }

    static void SelectMenu()
    {
        GameObject root = Root();
        GameObject games = Obj("OurGames", root);
        games.AddComponent<ui_panelScaler>();
        GameObject view = Obj("GridView", games);
        // A 600 by 400 clip area centred on the view.
        view.AddComponent<UIPanel>().clipRange = new Vector4(0, 0, 600, 400);
        UIGrid grid = Obj("Grid", view, -250, 0).AddComponent<UIGrid>();
        // The grid starts at x -250 with 100-unit cells. Once repositionNow is set, its third
        // child goes to local x 200.
        grid.cellWidth = 100;
        games.AddComponent<ui_OurGameManager>();
        games.AddComponent<ui_movement>();

        // StatsPanel starts at x -10000, away from the view.
        GameObject stats = Obj("StatsPanel", root, -10000, 0);
        Text(Obj("Title", stats), "statistic");
        UILabel title = Label("OurGamesLabel", root, "", 0, 300);
        Text(title.gameObject, "ourgame");
        UIButton statButton = Button<UIButton>("b_Stats", root, 300, -300);
        UIButton backButton = Button<UIButton>("b_Back", root, -300, -300);
        // The stats button's script moves StatsPanel and the title and is given both buttons. Both
        // scripts store (300, -300), which is where b_Stats is placed.
        ui_statButtons toStats = statButton.gameObject.AddComponent<ui_statButtons>();
        toStats.ObjectThatWillBeMoved = stats;
        toStats.appButton = backButton;
        toStats.statButton = statButton;
        toStats.lableThatWillBeMoved = title;
        toStats.here = new Vector3(300, -300, 0);
        ui_buttons back = backButton.gameObject.AddComponent<ui_buttons>();
        back.isShowNow = false;
        back.move_object = stats;
        back.button = statButton;
        back.stats = statButton;
        back.statsPos = new Vector3(300, -300, 0);
        back.lable = title;
        // This is the title's own starting position, (0, 300).
        back.to_label = new Vector3(0, 300, 0);
        SetPosShow pos = view.AddComponent<SetPosShow>();
        pos.s_panel = new[] { stats.transform };
        pos.isZero = true;

        OurGameManagerWorker worker = Obj("OurGameManagerWorker", null).AddComponent<OurGameManagerWorker>();
        worker.URLRequest = "http://games.example/GetApps.php";
        // The request address and the platform are set as inspector fields before Awake.
        worker.platform = Platforms.p_Android;

        // Each app entry prefab holds a label, a background sprite and an image texture.
        GameObject app = Prefab("Preff/AppObj", typeof(ui_AppObject));
        Label("lb_01", app);
        Sprite("Background", app, "app_bg");
        Obj("img", app).AddComponent<UITexture>();
        GameObject indicator = Prefab("Preff/ScreenIndicator", typeof(ui_indicator));
        Sprite("Indicator", indicator, "indicator");
        MusicPrefab();
    }

    static void Inventory()
    {
        InvDatabase db = Obj("Database", null).AddComponent<InvDatabase>();
        string[] names = { "Sword", "Shield", "Helmet", "Armor", "Boots" };
        InvBaseItem.Slot[] slots = { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield, InvBaseItem.Slot.Head, InvBaseItem.Slot.Body, InvBaseItem.Slot.Feet };
        for (int i = 0; i < names.Length; i++)
        {
            GameObject look = Obj(names[i] + "Model", null);
            look.AddComponent<UISprite>().spriteName = names[i].ToLower();
            Host.RegisterPrefab("Items/" + names[i], look);
            // Ids run 0 to 4, and level bounds grow by 5 per item: Helmet (i 2) gets 11 to 20.
            // Each item's registered model is also its attachment.
            db.items.Add(new InvBaseItem { id = i, name = names[i], slot = slots[i], minItemLevel = 1 + i * 5, maxItemLevel = 10 + i * 5, attachment = look });
        }

        GameObject hero = Obj("Hero", null);
        InvEquipment equipment = hero.AddComponent<InvEquipment>();
        // Id 99 matches no item, so InvDatabase.FindByID returns null for it.
        hero.AddComponent<EquipItems>().itemIDs = new[] { 0, 2, 99 };
        for (int i = 0; i < names.Length; i++)
        {
            // The attachment points must sit under Hero, since InvEquipment.Replace searches its
            // children for them. The slot labels are scene roots.
            Obj("Point_" + slots[i], hero).AddComponent<InvAttachmentPoint>().slot = slots[i];
            UIEquipmentSlot slot = Label("Slot_" + slots[i], null).gameObject.AddComponent<UIEquipmentSlot>();
            slot.equipment = equipment;
            slot.slot = slots[i];
            slot.label = slot.GetComponent<UILabel>();
        }
        // This slot is given no equipment.
        UIEquipmentSlot loose = Label("Slot_Unbound", null).gameObject.AddComponent<UIEquipmentSlot>();
        loose.slot = InvBaseItem.Slot.Weapon;
        loose.label = loose.GetComponent<UILabel>();
        Obj("b_Random", null).AddComponent<EquipRandomItem>().equipment = equipment;

        UIItemStorage storage = Obj("Storage", null).AddComponent<UIItemStorage>();
        // Four slots, 0 to 3, match maxItemCount. UIItemStorage.Replace hands back an item given
        // for slot 4 or more.
        storage.maxItemCount = 4;
        for (int i = 0; i < 4; i++)
        {
            UIStorageSlot s = Label("Storage_" + i, storage.gameObject).gameObject.AddComponent<UIStorageSlot>();
            s.storage = storage;
            s.slot = i;
            s.label = s.GetComponent<UILabel>();
        }
    }

    static void Sandbox()
    {
        Obj("MainCamera", null).AddComponent<Camera>();
        GameObject target = Obj("Target", null, 300, 200);
        Obj("Ball", null).AddComponent<ParabolaTest>().to_move = target;

        GameObject field = Obj("Field", null);
        Sprite("Spawner", field, "RU_man_1", 0, 120).gameObject.AddComponent<TestSpawner>();
        // This looks the spawner up again by name under Field and gets the same component that was
        // just added.
        TestSpawner spawner = field.transform.FindChild("Spawner").GetComponent<TestSpawner>();
        spawner.side = 1;
        spawner.enemyPos = Obj("Enemy", field, 400, 0).transform;
        GameObject man = Obj("test_man", null);
        man.AddComponent<UISprite>().spriteName = "UA_man_1";
        Host.RegisterPrefab("Preff/test_man", man);
        spawner.spawn_obj = man;

        GameObject inspector = Obj("Inspector", null);
        MowerInterface mower = inspector.AddComponent<MowerInterface>();
        InspectorInterfaceWork work = inspector.AddComponent<InspectorInterfaceWork>();
        // The field is non-public, so reflection sets it. If the name matches no field, GetField
        // returns null and SetValue throws.
        typeof(InspectorInterfaceWork).GetField("test_interface_object", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(work, mower);

        GameObject view = Obj("ViewCamera", null);
        view.AddComponent<Camera>();
        UIViewport port = view.AddComponent<UIViewport>();
        // The corners sit at ±0.5 on x and y around the origin.
        port.topLeft = Obj("TopLeft", null, -0.5f, 0.5f).transform;
        port.bottomRight = Obj("BottomRight", null, 0.5f, -0.5f).transform;
    }
}
