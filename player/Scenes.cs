// The player's scenes: "main" and every "T<theme>_L<nn>" level, built from the game's own classes with the
// objects named as the scripts look them up and the fields set as Unity's inspector would.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Build is handed to Engine.SceneLoader by Shell.Start, so every scene load goes through it. The
/// builders below look objects up by the names they gave them (GameObject.Find, target names), so
/// an object has to exist, and usually be active, before the code that finds it runs.
/// </summary>
public static class Scenes
{
    /// <summary>serverstatics' server and install addresses: settings, empty by default.</summary>
    public static string serverUrl = "", installServerUrl = "";
    /// <summary>
    /// Obj puts every new object on this layer. The cameras, the showroom and the world are then
    /// set back to layer 0 by hand.
    /// </summary>
    const int UILayer = 8;

    /// <summary>
    /// Any name that starts with "T" and contains "_L" gets the same level scene, because the theme
    /// and level number are never read. For example "T2_L07" and "T_L" both build LevelScene, while
    /// "X_L1" only logs and builds nothing.
    /// </summary>
    public static void Build(string level)
    {
        // Each load is printed, so a transcript shows where one scene's output ends and the next
        // begins.
        Console.WriteLine("scene " + level);
        if (level == "main") MainScene();
        else if (level.StartsWith("T") && level.Contains("_L")) LevelScene();
        else Debug.Log("Scene '" + level + "' couldn't be loaded because it has not been added to the build settings.");
    }

    /// <summary>
    /// With no parent, x, y and z are the world position. The active flag is applied before the
    /// caller adds any component, so an object made with active false gets its components while
    /// already inactive.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        // Parenting comes before the position is set, so x, y and z are taken relative to the
        // parent rather than the world.
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        go.layer = UILayer;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Adds nothing beyond AddComponent except the new() constraint. It lets the builders nest
    /// creation and adding in one expression.
    /// </summary>
    static T Add<T>(GameObject go) where T : Component, new() { return go.AddComponent<T>(); }

    /// <summary>
    /// Creates a child object of parent holding a UILabel. The text is empty unless one is given.
    /// </summary>
    static UILabel Label(string name, GameObject parent, string text = "")
    {
        UILabel label = Add<UILabel>(Obj(name, parent));
        label.text = text;
        return label;
    }

    /// <summary>A button that sends its click to a method of target, wired in the inspector.</summary>
    static GameObject Button(string name, GameObject parent, GameObject target, string function)
    {
        // The UISprite goes on first and the bybutton on the same object. The object is returned
        // rather than the button so that callers can fetch the sprite (the size buttons) or add
        // more parts (the gear).
        bybutton b = Add<bybutton>(Add<UISprite>(Obj(name, parent)).gameObject);
        b.target = target;
        b.function = function;
        return b.gameObject;
    }

    /// <summary>A button that finds its target by name when clicked.</summary>
    static GameObject InplayButton(string name, GameObject parent, string targetName, string function)
    {
        // Only the name is stored, so the target may be created later or replaced between levels.
        // Every button in the level scene names "LevelManager" or "direksiyonControl".
        inplayButtons b = Add<inplayButtons>(Add<UISprite>(Obj(name, parent)).gameObject);
        b.targetName = targetName;
        b.function = function;
        return b.gameObject;
    }

    /// <summary>
    /// The widget and its TweenAlpha start at the same alpha, and the tween is disabled, so the
    /// panel is at rest until a script starts the tween. With active true and alpha 0, as the
    /// success and crash panels are built, the panel exists and is found but is transparent.
    /// </summary>
    static GameObject Panel(string name, GameObject parent, bool active, float alpha = 1)
    {
        GameObject go = Obj(name, parent, active);
        Add<UIWidget>(go).alpha = alpha;
        TweenAlpha tween = Add<TweenAlpha>(go);
        tween.enabled = false;
        tween.value = alpha;
        return go;
    }

    /// <summary>
    /// Items keep the order given, and Shell's pick command sets the value to one of these strings.
    /// </summary>
    static UIPopupList Popup(string name, GameObject parent, params string[] items)
    {
        UIPopupList popup = Add<UIPopupList>(Obj(name, parent));
        popup.items = new List<string>(items);
        return popup;
    }

    /// <summary>The sound effects and music popups, with sfx and setMusic beside them.</summary>
    static UIPopupList[] SoundPopups(GameObject parent, string sfxTarget, string musicTarget, Action sfxChanged = null, Action musicChanged = null)
    {
        // sfx and setMusic are each given a target name and their ON/OFF method names.
        // ChangeCombobox is added to onChange first, and the optional extra handler is appended
        // after it. The main scene passes empty target names and no extra handlers.
        UIPopupList sfxList = Popup("sfx", parent, "On", "Off");
        sfx s = Add<sfx>(sfxList.gameObject);
        s.targetName = sfxTarget;
        s.functionON = "SfxON";
        s.functionOFF = "SfxOFF";
        sfxList.onChange.Add(s.ChangeCombobox);
        if (sfxChanged != null) sfxList.onChange.Add(sfxChanged);
        UIPopupList musicList = Popup("music", parent, "On", "Off");
        setMusic m = Add<setMusic>(musicList.gameObject);
        m.targetName = musicTarget;
        m.functionON = "ON";
        m.functionOFF = "OFF";
        musicList.onChange.Add(m.ChangeCombobox);
        if (musicChanged != null) musicList.onChange.Add(musicChanged);
        return new[] { sfxList, musicList };
    }

    /// <summary>The loading screen and the UI camera, which both scenes have.</summary>
    static void LoaderAndUICamera()
    {
        // Both scenes get a "LOADER" whose progress bar sits on the inactive loaderBack child. The
        // loader stays hidden until loadingCode shows it.
        GameObject loader = Obj("LOADER");
        loadingCode code = Add<loadingCode>(loader);
        code.loaderBack = Obj("loaderBack", loader, false);
        code.ldr = Add<UIProgressBar>(code.loaderBack);
        // The UI camera stays on UILayer, unlike the main cameras, which are moved to layer 0.
        GameObject uiCamera = Obj("UI Camera", null, true, 0, 0, -10);
        Add<Camera>(uiCamera);
    }

    /// <summary>
    /// Build order matters here. The static fields must already hold Program's addresses when
    /// addStatics is made, and the theme buttons must exist before the menu and the store are
    /// handed them.
    /// </summary>
    static void MainScene()
    {
        LoaderAndUICamera();
        // Obj put the camera on UILayer, so it is set back to layer 0 after tagging. The tag is
        // what Camera.main-style lookups by "MainCamera" match.
        GameObject mainCamera = Obj("Main Camera", null, true, 0, 0, -10);
        mainCamera.tag = "MainCamera";
        mainCamera.layer = 0;
        Add<Camera>(mainCamera);

        // Copies the addresses that Program read from the environment or the arguments. Because
        // this happens at build time, a later change to Scenes.serverUrl only reaches the next
        // "main" load.
        serverstatics statics = Add<serverstatics>(Obj("addStatics"));
        statics.serverUrl = serverUrl;
        statics.installServerUrl = installServerUrl;

        GameObject menuObject = Obj("menu");
        mainmenu menu = Add<mainmenu>(menuObject);
        menu.settingPanel = Panel("settingPanel", menuObject, false);
        menu.infoPanel = Panel("infoPanel", menuObject, false);
        menu.levelSelectPanel = Panel("levelSelectPanel", menuObject, false);
        menu.ratePopup = Obj("ratePopup", menuObject, false);
        UILabel[] infos = new UILabel[7];
        thmButton[] themes = new thmButton[7];
        GameObject themesPanel = Obj("themes", menuObject);
        // Builds seven buttons, theme1 to theme7. For example, i = 3 gives "theme4", thmIndex 4,
        // an info label "theme4Info", a lock "theme4Lock" and purchasesID "theme_4". Only theme1
        // gets an empty purchasesID.
        for (int i = 0; i != 7; i++)
        {
            GameObject button = Obj("theme" + (i + 1), themesPanel);
            infos[i] = Label("theme" + (i + 1) + "Info", button);
            themes[i] = Add<thmButton>(button);
            themes[i].thmIndex = i + 1;
            themes[i].menuItem = menu;
            themes[i].lookObj = Obj("theme" + (i + 1) + "Lock", button);
            themes[i].purchasesID = i == 0 ? "" : "theme_" + (i + 1);
        }
        // All seven info labels go to the menu, but only themes 2 to 7 are handed to the menu and
        // the store. theme1's button is referenced by neither.
        menu.tm01_info = infos[0]; menu.tm02_info = infos[1]; menu.tm03_info = infos[2]; menu.tm04_info = infos[3];
        menu.tm05_info = infos[4]; menu.tm06_info = infos[5]; menu.tm07_info = infos[6];
        menu.thm_02 = themes[1]; menu.thm_03 = themes[2]; menu.thm_04 = themes[3];
        menu.thm_05 = themes[4]; menu.thm_06 = themes[5]; menu.thm_07 = themes[6];

        purchAndroid store = Add<purchAndroid>(Obj("store"));
        store.thm_2 = themes[1]; store.thm_3 = themes[2]; store.thm_4 = themes[3];
        store.thm_5 = themes[4]; store.thm_6 = themes[5]; store.thm_7 = themes[6];

        // The top-level menu buttons and the close buttons inside the panels all target
        // menuObject, where mainmenu lives.
        Button("settingsButton", menuObject, menuObject, "Click_OpenSetting");
        Button("infoButton", menuObject, menuObject, "Click_OpenInfo");
        Button("fastStart", menuObject, menuObject, "ClickFastStart");
        Button("moreGames", menuObject, menuObject, "clickMoreGame");
        Button("exButton", menuObject, menuObject, "clickExbutton");
        Button("exit", menuObject, menuObject, "clicExit");
        Button("closeInfo", menu.infoPanel, menuObject, "Click_CloseInfo");
        Button("closeLevels", menu.levelSelectPanel, menuObject, "Click_CloseLevelSelect");
        Button("rate", menu.ratePopup, menuObject, "clickRate");
        Button("rateClose", menu.ratePopup, menuObject, "clickRateClose");

        // The 70 level buttons are named "1" to "70", each with a "levelNumber<n>" label and an
        // orange child sprite (255, 140, 0). They sit under the inactive levelSelectPanel, so
        // Shell's click reaches them only after the panel is shown.
        for (int n = 1; n <= 70; n++)
        {
            GameObject button = Obj(n.ToString(), menu.levelSelectPanel);
            levelButton level = Add<levelButton>(button);
            level.levelLB = Label("levelNumber" + n, button);
            Add<UISprite>(Obj("Sprite", button)).color = new Color32(255, 140, 0, 255);
        }

        // mainsetting is added to the settings panel itself, and the size buttons target that
        // panel, so clickSize1 to clickSize3 reach mainsetting. Each popup's onChange calls the
        // matching Select method.
        GameObject settings = menu.settingPanel;
        mainsetting setting = Add<mainsetting>(settings);
        setting.small = Button("small", settings, settings, "clickSize1").GetComponent<UISprite>();
        setting.medium = Button("medium", settings, settings, "clickSize2").GetComponent<UISprite>();
        setting.big = Button("big", settings, settings, "clickSize3").GetComponent<UISprite>();
        setting.qualityPopup = Popup("quality", settings, "Low", "Medium", "High");
        setting.qualityPopup.onChange.Add(setting.SelectQuality);
        setting.rtsPopup = Popup("shadows", settings, "On", "Off");
        setting.rtsPopup.onChange.Add(setting.SelectRTS);
        setting.controlStyle = Popup("controlStyle", settings, "Left", "Right");
        setting.controlStyle.onChange.Add(setting.SelectControlStyle);
        setting.controlSelect = Popup("controlSelect", settings, "Wheel", "Tilt", "Buttons");
        setting.controlSelect.onChange.Add(setting.SelectControlSelect);
        SoundPopups(settings, "", "");
        Button("closeSetting", settings, menuObject, "Click_CloseSetting");

        // autoUpdate gets version 1 and a message box that starts inactive. The close and go
        // buttons target the updater object that holds autoUpdate.
        GameObject updater = Obj("autoUpdate");
        autoUpdate update = Add<autoUpdate>(updater);
        update.bundleVersion = 1;
        update.messageBox = Obj("messageBox", updater, false);
        update.messageLB = Label("message", update.messageBox);
        Button("updateClose", update.messageBox, updater, "clickClose");
        Button("updateGo", update.messageBox, updater, "clickGo");

        // The banner panel starts inactive, with the UITexture on its bannerImage child for
        // inBanner to fill.
        GameObject bannerObject = Obj("banner");
        inBanner banner = Add<inBanner>(bannerObject);
        banner.bannerPanel = Obj("bannerPanel", bannerObject, false);
        banner.bannerTexture = Add<UITexture>(Obj("bannerImage", banner.bannerPanel));

        // The showroom sits at z 1000, back on layer 0. The single LightmapData is set before the
        // cars are built, so the lightmap array exists when sceneManager runs.
        GameObject room = Obj("showroom", null, true, 0, 0, 1000);
        room.layer = 0;
        sceneManager showroom = Add<sceneManager>(room);
        LightmapSettings.lightmaps = new[] { new LightmapData() };
        showroom.car01_obj = Obj("car1", room);
        showroom.car02_obj = Obj("car2", room);
        // Each body uses a quarter of its lightmap: scale 0.5 × 0.5, with the offset in the last
        // two values. car1 takes the quarter at (0.5, 0.5) and car2 the one at (0.5, 0).
        showroom.car01 = new List<myLightMapData> { Lightmapped("car1Body", showroom.car01_obj, 0.5f, 0.5f) };
        showroom.car02 = new List<myLightMapData> { Lightmapped("car2Body", showroom.car02_obj, 0.5f, 0) };
        // Only two cars are built. The lists for cars 3 to 6 are empty but not null.
        showroom.car03 = new List<myLightMapData>(); showroom.car04 = new List<myLightMapData>();
        showroom.car05 = new List<myLightMapData>(); showroom.car06 = new List<myLightMapData>();
        // Two 512 × 512 textures, named so that Shell's show prints them by name.
        showroom.car01_lightmap = new Texture2D(512, 512) { name = "car1_lightmap" };
        showroom.car02_lightmap = new Texture2D(512, 512) { name = "car2_lightmap" };

        GameObject viewport = Obj("viewport", null, true, 0, 0, -10);
        Add<Camera>(viewport);
        UIViewport view = Add<UIViewport>(viewport);
        // The viewport's corners are children of the themes panel at (320, 600) and (960, 240),
        // which spans a rectangle 640 wide and 360 high.
        view.topLeft = Obj("viewTopLeft", themesPanel, true, 320, 600).transform;
        view.bottomRight = Obj("viewBottomRight", themesPanel, true, 960, 240).transform;

        // The level label hangs directly under the menu object rather than inside a panel, so it
        // is active from the start.
        Add<levelLB>(Label("levelLabel", menuObject).gameObject);
    }

    /// <summary>
    /// Adds the MeshRenderer that the lightmap is applied to, and pairs that body with its scale
    /// and offset.
    /// </summary>
    static myLightMapData Lightmapped(string name, GameObject parent, float offsetX, float offsetY)
    {
        GameObject body = Obj(name, parent);
        Add<MeshRenderer>(body);
        return new myLightMapData { prob = body, tOfset = new Vector4(0.5f, 0.5f, offsetX, offsetY) };
    }

    /// <summary>
    /// The "LevelManager" name is fixed, because the in-play buttons and the settings sound popups
    /// find levelControl by it when clicked.
    /// </summary>
    static void LevelScene()
    {
        LoaderAndUICamera();
        GameObject managerObject = Obj("LevelManager");
        levelControl manager = Add<levelControl>(managerObject);
        manager.GUI_playscreen = Obj("playScreen", managerObject);
        // The success and crash panels are active but transparent (alpha 0). The pause and setting
        // panels start inactive.
        manager.GUI_onsuccess = Panel("successPanel", managerObject, true, 0);
        manager.GUI_oncrash = Panel("crashPanel", managerObject, true, 0);
        manager.GUI_onpause = Panel("pausePanel", managerObject, false);
        manager.GUI_setting = Panel("levelSettingPanel", managerObject, false);
        // All four panels get guiAnm_panel on top of the UIWidget and TweenAlpha that Panel
        // already gave them.
        foreach (GameObject panel in new[] { manager.GUI_onsuccess, manager.GUI_oncrash, manager.GUI_onpause, manager.GUI_setting })
            Add<guiAnm_panel>(panel);
        manager.blinkMaterial = new Material("blink");

        // Made through Engine.Prefab rather than Obj, so this object gets no parent, no UILayer
        // and no position from Obj. The music popup finds it by the name "DontDestroySound".
        GameObject sound = Engine.Prefab(new GameObject("DontDestroySound"));
        SoundOnOFF music = Add<SoundOnOFF>(sound);
        // SoundOnOFF is given "MUSIC" as its KEY, along with its own AudioSource.
        music.KEY = "MUSIC";
        music.audioSource = Add<AudioSource>(sound);
        Add<dntDestroyed>(sound);
        manager.DontDestroySound = sound;

        GameObject play = manager.GUI_playscreen;
        // The success, crash and pause panels' buttons all call methods by name on the
        // "LevelManager" object.
        InplayButton("successNext", manager.GUI_onsuccess, "LevelManager", "ClickNext");
        InplayButton("successRestart", manager.GUI_onsuccess, "LevelManager", "ClickRestart");
        InplayButton("successMain", manager.GUI_onsuccess, "LevelManager", "ClickMain");
        InplayButton("crashRestart", manager.GUI_oncrash, "LevelManager", "ClickRestart");
        InplayButton("crashMain", manager.GUI_oncrash, "LevelManager", "ClickMain");
        InplayButton("pauseContinue", manager.GUI_onpause, "LevelManager", "ClickPauseContunie");
        InplayButton("pauseRestart", manager.GUI_onpause, "LevelManager", "ClickRestart");
        InplayButton("pauseMain", manager.GUI_onpause, "LevelManager", "ClickMain");

        // The pause object carries pauseButton, UIAnchor and smartAnchor together. The setting and
        // camSwitch objects carry only their button scripts.
        GameObject pause = Obj("pause", play);
        Add<pauseButton>(pause);
        Add<UIAnchor>(pause);
        Add<smartAnchor>(pause);
        Add<settingbutton>(Obj("setting", play));
        Add<camswitchbutton>(Obj("camSwitch", play));
        // The skip button gets a BoxCollider, and skipbutton gets the skipCount label, which is a
        // child of the button.
        GameObject skip = InplayButton("skip", play, "LevelManager", "ClickSkipLevel");
        Add<BoxCollider>(skip);
        Add<skipbutton>(skip).skipcount = Label("skipCount", skip);
        Add<levelLB>(Label("levelLabel", play).gameObject);

        // The play screen's controls hang under "direksiyonControl", the name that the settings
        // close button targets for ReStart.
        GameObject controlObject = Obj("direksiyonControl", play);
        direksiyon_v1 controls = Add<direksiyon_v1>(controlObject);
        // The touch parts get tags and colliders sized by the last argument. "wheel", "gear" and
        // "leftRight" get size 0, so they have no collider and carry "Untagged" (the gear is still
        // clicked through its bybutton).
        controls.direksiyon = Control("wheelHit", controlObject, "direksiyon", 200, 200, 250);
        controls.direksiyonTexture = Control("wheel", controlObject, "Untagged", 200, 200, 0);
        controls.gazSprite = Control("gas", controlObject, "gaz", 1180, 120, 120);
        controls.frenSprite = Control("brake", controlObject, "fren", 1000, 120, 120);
        controls.vitesSprite = Control("gear", controlObject, "Untagged", 1180, 620, 0);
        // Add keeps only the bybutton's target, so the component is fetched again on the next line
        // to set its function.
        Add<bybutton>(controls.vitesSprite).target = controlObject;
        controls.vitesSprite.GetComponent<bybutton>().function = "OnClickVites";
        controls.LeftRightButtons = Control("leftRight", controlObject, "Untagged", 0, 0, 0);
        // The left and right parts are children of leftRight, which sits at (0, 0), so their
        // positions (120, 150) and (330, 150) are relative to it.
        Control("left", controls.LeftRightButtons, "left", 120, 150, 150);
        Control("right", controls.LeftRightButtons, "right", 330, 150, 150);
        // These are sprite names given to direksiyon_v1 as strings.
        controls.gazNorm = "gas_down"; controls.gazClick = "gas_up";
        controls.frenNorm = "brake_down"; controls.frenClick = "brake_up";
        controls.vites_d = "gear_d"; controls.vites_r = "gear_r";
        Button("rotate", play, controlObject, "rotateControls");

        // The world sits at z 1000 on layer 0. The ground box is 400 × 1 × 400, centred at y -0.5,
        // so its top face lies at y 0.
        GameObject world = Obj("world", null, true, 0, 0, 1000);
        world.layer = 0;
        Add<batchingUtl>(world);
        BoxCollider ground = Add<BoxCollider>(Obj("ground", world, true, 0, -0.5f, 0));
        ground.size = new Vector3(400, 1, 400);

        // The car starts at y 0.6, z 950 in world space. With the wheels at the car's height, a
        // suspension of 0.2 and a radius of 0.4, a fully extended wheel reaches 0.6 - 0.2 - 0.4 =
        // 0, the ground's top. The "car" tag is what CarSmoothFollow and the gate sensor look for.
        GameObject carObject = Obj("car", world, true, 0, 0.6f, -50);
        carObject.tag = "car";
        car body = Add<car>(carObject);
        Add<CarPlay>(carObject);
        Add<Rigidbody>(carObject);
        body.motor = Add<AudioSource>(carObject);
        body.centerOfMass = new Vector3(0, -0.3f, 0);
        body.breakOfMass = new Vector3(0, -0.3f, 1);
        body.pitch = 1; body.pitchMin = 0.8f; body.pitchMax = 2;
        // Each collider is paired with a mesh object at the same x and z but 0.2 lower.
        body.wOn_sol = Wheel("wheelFL", carObject, -0.8f, 1.3f); body.on_sol = Obj("meshFL", carObject, true, -0.8f, -0.2f, 1.3f);
        body.wOn_sag = Wheel("wheelFR", carObject, 0.8f, 1.3f); body.on_sag = Obj("meshFR", carObject, true, 0.8f, -0.2f, 1.3f);
        body.wArka_sol = Wheel("wheelRL", carObject, -0.8f, -1.3f); body.arka_sol = Obj("meshRL", carObject, true, -0.8f, -0.2f, -1.3f);
        body.wArka_sag = Wheel("wheelRR", carObject, 0.8f, -1.3f); body.arka_sag = Obj("meshRR", carObject, true, 0.8f, -0.2f, -1.3f);
        body.far = Obj("brakeLights", carObject);
        body.backlight = Obj("reverseLights", carObject);
        // One Material instance is shared by the renderer, materialColorMemory and playsetting, so
        // a colour set through any one of them is seen by the others.
        GameObject paint = Obj("body", carObject);
        Material carBody = new Material("car_body");
        Add<MeshRenderer>(paint).material = carBody;
        Add<materialColorMemory>(paint).material = carBody;

        // The rig starts at height 17, which is the car's 0.6 plus CarSmoothFollow's default
        // height of 16.4. The camera sits at the rig's origin, tagged MainCamera and set back to
        // layer 0.
        GameObject rig = Obj("cam", null, true, 0, 17, 957);
        rig.layer = 0;
        Add<CarSmoothFollow>(rig);
        GameObject mainCamera = Obj("Main Camera", rig);
        mainCamera.tag = "MainCamera";
        mainCamera.layer = 0;
        Add<Camera>(mainCamera);
        Add<gyroCamera>(mainCamera);

        // playsetting is added to the setting panel, and the size buttons target that panel. Each
        // size has both a label and a sprite.
        GameObject settings = manager.GUI_setting;
        playsetting setting = Add<playsetting>(settings);
        setting.carBody = carBody;
        setting.small = Label("smallLabel", settings); setting.medium = Label("mediumLabel", settings); setting.big = Label("bigLabel", settings);
        setting.smallSprite = Button("small", settings, settings, "clickSize1").GetComponent<UISprite>();
        setting.mediumSprite = Button("medium", settings, settings, "clickSize2").GetComponent<UISprite>();
        setting.bigSprite = Button("big", settings, settings, "clickSize3").GetComponent<UISprite>();
        setting.controlStyle = Popup("controlStyle", settings, "Left", "Right");
        setting.controlStyle.onChange.Add(setting.SelectControlStyle);
        setting.controlSelect = Popup("controlSelect", settings, "Wheel", "Tilt", "Buttons");
        setting.controlSelect.onChange.Add(setting.SelectControlSelect);
        // Unlike the main menu, the sound popups here target "LevelManager" and
        // "DontDestroySound". The SelectSFX and SelectMUSIC handlers are appended after the
        // ChangeCombobox ones.
        UIPopupList[] soundPopups = SoundPopups(settings, "LevelManager", "DontDestroySound", setting.SelectSFX, setting.SelectMUSIC);
        setting.sfx = soundPopups[0];
        setting.music = soundPopups[1];
        // Each colour button holds the shared playsetting and an RGB value with full alpha.
        ColorButton("colorRed", settings, setting, new Color32(200, 30, 30, 255));
        ColorButton("colorBlue", settings, setting, new Color32(30, 60, 200, 255));
        ColorButton("colorYellow", settings, setting, new Color32(240, 200, 20, 255));
        // The close object carries two inplayButtons. One calls ClickCloseSetting on
        // "LevelManager" and the other calls ReStart on "direksiyonControl", so a single OnClick
        // message reaches both.
        GameObject close = InplayButton("closeSetting", settings, "LevelManager", "ClickCloseSetting");
        inplayButtons restart = Add<inplayButtons>(close);
        restart.targetName = "direksiyonControl";
        restart.function = "ReStart";

        // The probe sits 1 up at the world origin with a 2 × 2 × 2 box. The finish is a 4 × 2 × 6
        // trigger at z 60, so Shell's hit command against it sends OnTriggerEnter.
        GameObject probe = Obj("probe", world, true, 0, 1, 0);
        probe.tag = "probe";
        Add<MeshRenderer>(probe).material = new Material("probe");
        Add<BoxCollider>(probe).size = new Vector3(2, 2, 2);
        GameObject finish = Obj("finish", world, true, 0, 1, 60);
        finish.tag = "finish";
        BoxCollider finishArea = Add<BoxCollider>(finish);
        finishArea.isTrigger = true;
        finishArea.size = new Vector3(4, 2, 6);

        mechanic_anm.anm_type[] types = { mechanic_anm.anm_type.mechanic_01, mechanic_anm.anm_type.mechanic_02, mechanic_anm.anm_type.mechanic_03, mechanic_anm.anm_type.mechanic_04 };
        // Builds four gates, mechanic1 to mechanic4, at x 10, 20, 30 and 40 and z 20, each with
        // the animation type in list order. Each gate moves between y 0 and y 3, with 3 as both
        // the open and close time.
        for (int i = 0; i != 4; i++)
        {
            GameObject gate = Obj("mechanic" + (i + 1), world, true, 10 * (i + 1), 0, 20);
            gate.tag = "probe";
            mechanic_anm mechanic = Add<mechanic_anm>(gate);
            mechanic.anmType = types[i];
            mechanic.tp = Add<TweenPosition>(gate);
            mechanic.tr = Add<TweenRotation>(gate);
            // As Unity's inspector starts a new tween: from and to at the object's current value.
            mechanic.tp.from = mechanic.tp.to = gate.transform.localPosition;
            mechanic.tr.from = mechanic.tr.to = gate.transform.localRotation.eulerAngles;
            mechanic.startPos_y = 0; mechanic.stopPos_y = 3;
            mechanic.openTime = 3; mechanic.closeTime = 3;
        }
        // The sensor sits at x 30, in line with mechanic3. GameObject.Find succeeds because
        // mechanic3 was just made active, and the sensor opens that gate for objects tagged "car".
        myCollTrigger sensor = Add<myCollTrigger>(Obj("gateSensor", world, true, 30, 0, 10));
        sensor.target = GameObject.Find("mechanic3");
        sensor.function = "open";
        sensor.collTag = "car";

        // setRTS sits beside the scene's only Light.
        GameObject sun = Obj("light", world);
        Add<Light>(sun);
        Add<setRTS>(sun);
    }

    /// <summary>A touch control of direksiyon_v1: a sprite on the UI layer, anchored, with a box to touch.</summary>
    static GameObject Control(string name, GameObject parent, string tag, float x, float y, float size)
    {
        // The tag is applied before any component, and the tag "Untagged" marks the parts that are
        // not touched directly. The collider is a square of the given size, for example 250 × 250
        // × 1 for wheelHit.
        GameObject go = Obj(name, parent, true, x, y);
        go.tag = tag;
        Add<UISprite>(go);
        Add<UIAnchor>(go);
        if (size > 0) Add<BoxCollider>(go).size = new Vector3(size, size, 1);
        return go;
    }

    static WheelCollider Wheel(string name, GameObject carObject, float x, float z)
    {
        // The collider sits at the car's own height (local y 0), with a radius of 0.4 and a
        // suspension of 0.2.
        WheelCollider wheel = Add<WheelCollider>(Obj(name, carObject, true, x, 0, z));
        wheel.radius = 0.4f;
        wheel.suspensionDistance = 0.2f;
        return wheel;
    }

    static void ColorButton(string name, GameObject parent, playsetting setting, Color32 color)
    {
        // Each colour is a separate object holding only the colour and the playsetting to apply it
        // to.
        setcolorBUtton button = Add<setcolorBUtton>(Obj(name, parent));
        button.setting = setting;
        button.color = color;
    }
}
