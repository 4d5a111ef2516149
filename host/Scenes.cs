// The engine's part: the scenes' root objects with their scripts and inspector references.
// Children the scripts look up by path are left to the stand-in's placeholders (Transform.Find makes them).
using cn.sharesdk.unity3d;
using RaceGame;
using UnityEngine;
using UnityEngine.UI;
using HeadlessPlayer = UnityEngine.Headless.Player;

public static class Host
{
    public const string FirstScene = "Logon";

    public static void Register()
    {
        HeadlessPlayer.RegisterScene(FirstScene, Logon);
        HeadlessPlayer.RegisterScene("Game", Game);
        HeadlessPlayer.RegisterScene("Race", Race);
        HeadlessPlayer.RegisterScene("PlayDog", PlayDog);
        Resources.prefabLoaded = AddPrefabComponents;
    }

    // Components the prefabs hold: prefab path, child path ("" = the prefab itself), component type.
    static readonly (string, string, System.Type)[] Prefabs =
    {
        ("Prefab/UITask", "", typeof(TaskManager)),
        ("Prefab/UITask", "DateView", typeof(TaskDateSign)),
        ("Prefab/UICatPhotoes", "cat", typeof(CatPhotos)),
        ("Prefab/UICatPhotoes", "nobility", typeof(NobilityPhoto)),
        ("Prefab/UICatPhotoes", "decorate", typeof(DecoratePhoto)),
        ("UI/reqiqiu", "", typeof(XiangZiYu)),
        ("UI/reqiqiu", "", typeof(BoxCollider2D)),
    };

    static void AddPrefabComponents(string path, GameObject prefab)
    {
        foreach (var (at, child, type) in Prefabs)
            if (at == path) (child == "" ? prefab : prefab.transform.Find(child).gameObject).AddComponent(type);
        RacePrefabs(path, prefab);
        HomePrefabs(path, prefab);
        PlayDogPrefabs(path, prefab);
        GuidePrefabs(path, prefab);
        // The album's tabs scroll their Viewport/Content; the dogs' tab shows first, the others are faded out.
        if (path == "Prefab/UICatPhotoes")
            foreach (string tab in new[] { "cat", "nobility", "decorate" })
            {
                prefab.transform.Find(tab).GetComponent<ScrollRect>().content = (RectTransform)prefab.transform.Find(tab + "/Viewport/Content");
                if (tab == "cat") continue;
                CanvasGroup faded = prefab.transform.Find(tab).GetComponent<CanvasGroup>();
                faded.alpha = 0;
                faded.interactable = false;
                faded.blocksRaycasts = false;
            }
        // An album row: PhotoItem takes its offers (gold, ad, 1000 and 100 diamonds; only the one on offer shows) and its lock by index.
        if (path == "UI/DogItem")
        {
            foreach (string child in new[] { "Btn_Icon", "txt_name", "bg" }) prefab.transform.Find(child); // Btn_price is child 3 (the album guide takes it by index)
            Transform offers = prefab.transform.Find("Btn_price/Btn_price");
            offers.Find("gold");
            Off(offers, "guanggao").transform.GetChild(2).name = "txt_times";
            Off(offers, "zuan50");
            Off(offers, "zuan100");
            Off(prefab.transform, "Btn_price/lock");
        }
        // An accessory slot: its icon (child 0), fragment bar (1) and, hidden, its wear and remove buttons (2).
        if (path == "Prefab/UIShowDog" || path == "UI/DecorateItem")
            for (int i = 1; i <= 3; i++)
            {
                Transform slot = prefab.transform.Find((path == "UI/DecorateItem" ? "" : "shipin/") + "Icon" + i);
                slot.Find("icon_shipin");
                slot.Find("debris");
                Off(slot, "Btn/Btn_wear");
                Off(slot, "Btn/Btn_remove");
            }
        // Boxes and pets (DogPrefab/<cfgid>): a tap opens a box (Button, CreatCat); pets (cfgid > 1000) are dragged (CatMove)
        // and found by tag under a drop.
        if (path.StartsWith("DogPrefab/"))
        {
            prefab.AddComponent<Button>();
            prefab.AddComponent<CreatCat>();
            if (int.Parse(path.Substring(10)) > 1000)
            {
                prefab.tag = "PlayerPetItem";
                prefab.AddComponent<CatMove>();
            }
        }
        // The shop's building and noble offers: UIShop takes the speed-up (child 2) and the locked hints (5, 6) by index.
        if (path == "Prefab/UIShop")
            foreach (string offer in new[] { "jianzu", "guizugou" })
            {
                Transform shop = prefab.transform.Find("shop/Viewport/Content/" + offer + "shop");
                shop.Find("Btn_" + offer);
                shop.Find("Btn_" + offer + "dia");
                shop.GetChild(2).name = "Btn_" + offer + "jiasu";
                if (offer == "jianzu")
                    for (int i = 5; i <= 6; i++)
                    {
                        shop.GetChild(i).name = i == 5 ? "Btn_no" : "Btn_Diano";
                        shop.GetChild(i).gameObject.SetActive(false); // shown only before step 11
                    }
            }
        // The slot machine's reel: LuckyDraw spins four images.
        if (path == "Prefab/UILuckyDraw")
        {
            LuckyDraw reel = prefab.AddComponent<LuckyDraw>();
            reel.ArardImgArr = new Image[4];
            for (int i = 0; i < 4; i++) reel.ArardImgArr[i] = prefab.transform.Find("reel/" + i).gameObject.AddComponent<Image>();
        }
        // A task row: the sign-in row (SignTime) takes its sign button as child 4/child 0, after the row's named parts.
        if (path == "UI/TaskItem")
            foreach (string part in new[] { "icon_item", "txt_Caption", "txt_num", "award", "sign/Btn_Sign" }) prefab.transform.Find(part);
        // The balloon is found by tag under a tap.
        if (path == "UI/reqiqiu") prefab.tag = "reqiqiu";
        // The shelf's slots 1-30: child i holds the drop target named i, tagged "Grid".
        if (path == "Prefab/Gezi")
            for (int i = 1; i <= 30; i++)
            {
                Transform slot = prefab.transform.GetChild(i);
                slot.name = "Gezi" + i;
                slot.GetChild(0).name = i.ToString();
                slot.GetChild(0).tag = "Grid";
            }
    }

    // The home's prefabs (UIScene2 and its windows).
    static void HomePrefabs(string path, GameObject prefab)
    {
        // UICatHome's dog and noble tabs scroll their Viewport/Content; the noble tab lists the noble dogs.
        if (path == "Prefab/UICatHome")
        {
            prefab.transform.Find("ShopPrefab2").gameObject.AddComponent<NobilityPhoto>();
            foreach (string tab in new[] { "ShopPrefab1", "ShopPrefab2" })
                prefab.transform.Find(tab).GetComponent<ScrollRect>().content = (RectTransform)prefab.transform.Find(tab + "/Viewport/Content");
        }
        // Buildings (JIanZhuPre/<cfgid>): the tapped part (child 0/0/0) holds the slot (HomeItemInfor.pos) with a 2-D box
        // tagged "jianzhu". The market is a 2-D box tagged "shichang".
        DBItem item = path.StartsWith("JIanZhuPre/") ? PureSingleton<ZTConfig>.instance.GetDBItem(int.Parse(path.Substring(11))) : null;
        if (item != null)
        {
            if (item.Type == "shichang")
            {
                prefab.tag = "shichang";
                prefab.AddComponent<BoxCollider2D>();
            }
            else if (item.Type == "jianzhu" || item.Type == "zhuangshi")
            {
                Transform tap = prefab.transform.Find("jianzhu/sprite/click");
                tap.gameObject.tag = "jianzhu";
                tap.gameObject.AddComponent<BoxCollider2D>();
                tap.gameObject.AddComponent<HomeItemInfor>().pos = item.Pos;
            }
        }
        // The home's 3-D dog answers taps on the layer "model".
        if (path.StartsWith("DogModel/")) prefab.layer = LayerMask.NameToLayer("model");
        if (path == "Prefab/UIXingQing") prefab.transform.Find("HomeHeartUI/MoodSlider").gameObject.AddComponent<Slider>().maxValue = 100;
        // The building list and the market scroll their Viewport/Content.
        foreach (string list in new[] { "Prefab/UIShowJianZhu/jianzhu", "Prefab/UIShiChang/shichang" })
            if (list.StartsWith(path + "/"))
            {
                string tab = list.Substring(path.Length + 1);
                prefab.transform.Find(tab).GetComponent<ScrollRect>().content = (RectTransform)prefab.transform.Find(tab + "/Viewport/Content");
            }
    }

    // The tour's overlay takes its step panels by index (1-12, each with its button first), the rest by name.
    static void GuidePrefabs(string path, GameObject prefab)
    {
        // The build menu holds one child before its 8 icons: the guide lifts child 1 as slot 1 (step 12), child 5 as slot 5 (step 22).
        if (path == "Prefab/UIJianZhuTuBiao") prefab.transform.Find("bg");
        if (path != "Prefab/UINewPlayerGuide") return;
        prefab.transform.Find("Guide_dialogue");
        for (int i = 1; i <= 12; i++) prefab.transform.Find("panel" + i + "/Btn").parent.gameObject.SetActive(false);
    }

    // The dog-care windows' item slots (OnclickPlayDog takes them by index): three a page in UIPlayDog, four in UIProPlayDog.
    static void PlayDogPrefabs(string path, GameObject prefab)
    {
        string[] pages = path == "Prefab/UIPlayDog" ? new[] { "Food", "Muyu", "YaoPin" } : path == "Prefab/UIProPlayDog" ? new[] { "pro1", "pro2", "pro3", "pro4" } : new string[0];
        foreach (string page in pages)
            for (int i = 0; i < (pages.Length == 3 ? 3 : 4); i++) prefab.transform.Find(page + "/Viewport/Content").GetChild(i).name = "item" + (i + 1);
    }

    // The race's prefabs: dogs that run it, the track placed where its logic runs the dogs, the challenge window's cards.
    static void RacePrefabs(string path, GameObject prefab)
    {
        Transform t = prefab.transform;
        // Dogs (DogModel/<cfgid>) run laps on A* (RaceGameAIDog) and touch the finish line with a model-sized box.
        if (path.StartsWith("DogModel/"))
        {
            prefab.AddComponent<RaceGameAIDog>();
            prefab.AddComponent<BoxCollider>().size = Vector3.one * 0.1f;
        }
        // The track, away from the podium at the origin: both birth points within reach (2) of RaceTarget's child 2, the loop
        // 2 -> 0 -> 1 -> 2, and the finish line across the first leg, crossed once a lap (the first crossing is lap 0).
        if (path == "ScenePre/race")
        {
            t.Find("birth1").position = new Vector3(0, 0, 20);
            t.Find("birth2").position = new Vector3(0, 0, 21);
            Vector3[] targets = { new Vector3(10, 0, 20.5f), new Vector3(5, 0, 26), new Vector3(0, 0, 20.5f) };
            for (int i = 0; i < 3; i++) t.Find("RaceTarget/" + i).position = targets[i];
            Transform line = t.Find("Cube_destination");
            line.position = new Vector3(5, 0, 20.5f);
            BoxCollider box = line.gameObject.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.size = new Vector3(0.5f, 4, 3);
        }
        // The challenge window's four rival cards, three skill cards (child 0 the "recommended" mark) and the skill re-roll (child 1 of skill).
        if (path == "Prefab/UIChallenge")
        {
            for (int i = 1; i <= 4; i++) t.Find("Content/rival" + i);
            for (int i = 1; i <= 3; i++) t.Find("skill/Scroll View/Viewport/Content/skill" + i + "/tuijian");
            t.Find("skill/Btn_shuaxinSkill");
            t.Find("xinqingzhi/MoodSlider").gameObject.AddComponent<Slider>().maxValue = 100;
        }
    }

    public static void Start()
    {
        HeadlessPlayer.LoadScene(FirstScene);
    }

    // A root object; UI roots carry a Canvas so taps on them count as UI.
    static Transform Root(string name, bool canvas = false)
    {
        GameObject go = new GameObject(name);
        if (canvas) go.AddComponent<Canvas>();
        return go.transform;
    }

    static GameObject Off(Transform parent, string path)
    {
        GameObject go = parent.Find(path).gameObject;
        go.SetActive(false);
        return go;
    }

    static void Logon()
    {
        // The persistent object with the singletons every scene uses; built first, so its Awakes run first.
        GameObject launcher = new GameObject("Launcher");
        Object.DontDestroyOnLoad(launcher);
        launcher.AddComponent<HTTPDate>();
        launcher.AddComponent<GlobalManager>();
        launcher.AddComponent<Timer>();
        launcher.AddComponent<VungleAd>();
        launcher.AddComponent<AudioController>();

        Transform ui = Root("Logon", true);
        Logon logon = ui.gameObject.AddComponent<Logon>();
        foreach (string button in new[] { "TouristBtn", "QQBtn", "weixinBtn", "exitBtn" })
            ui.Find("LoginButton/" + button).gameObject.AddComponent<Button>();
        logon.ssdk = launcher.AddComponent<ShareSDK>();
        logon.UICanves = ui;
        logon.jiazai = Off(ui, "jiazai");
        logon.progressBar = Off(ui, "progressBar");
        logon.load = ui.Find("progressBar/load").gameObject.AddComponent<Image>();
        logon.load.fillAmount = 0;
        logon.loadtext = ui.Find("progressBar/loadtext").gameObject.AddComponent<Text>();
        logon.paobu = Off(ui, "paobu");
        logon.dog = Off(ui, "dog");
        logon.note1 = ui.Find("note1");
        logon.note3 = ui.Find("note3");
        logon.length = 800;
    }

    static void Game()
    {
        GameObject mainCamera = new GameObject("Main Camera");
        mainCamera.AddComponent<Camera>();
        mainCamera.tag = "MainCamera";
        Camera uiCamera = Root("UICamera").gameObject.AddComponent<Camera>();
        Camera homeCamera = Root("HomeCamera").gameObject.AddComponent<Camera>();
        Transform sceneNote = Root("SceneNote"), sceneHomeNote = Root("SceneHomeNote");
        Root("effectNote");
        Root("ModelNote");
        Root("GuideModelNote");
        Transform shelf = Root("Canvas", true);
        shelf.Find("Shelf");
        Transform gold = Root("GoldCanvas", true);

        Transform ui = Root("UICanvas", true);
        Transform scene1 = ui.Find("UIScene1"), scene2 = ui.Find("UIScene2");
        // UIButten takes the lobby's second child as the shade behind the open menu.
        scene1.Find("UILobby/bottomPanel");
        Off(scene1, "UILobby/shade");
        foreach (string target in new[] { "targetExp", "targetGold", "targetdia" }) ui.Find("Note/Note/" + target);
        Transform one = ui.Find("LevelOne"), two = ui.Find("LevelTwo"), three = ui.Find("LevelThree");

        // HomeManger's Start prepares what GameControl's Start uses, so it comes first on the same object.
        GameObject control = new GameObject("GameControl");
        HomeManger home = control.AddComponent<HomeManger>();
        GameControl game = control.AddComponent<GameControl>();
        game.UICanvas = ui;
        game.Canvas = shelf;
        game.GoldCanvas = gold;
        game.CountDown = Off(scene1, "CountDown").transform;
        game.UIScene1 = scene1;
        game.UIScene2 = scene2;
        game.MainCamera = mainCamera;
        game.UICamera = uiCamera.gameObject;
        game.SceneNote = sceneNote;

        UIButten buttons = ui.gameObject.AddComponent<UIButten>();
        buttons.LevelOne = one;
        buttons.LevelTwo = two;
        buttons.LevelThree = three;
        buttons.UP = ui.Find("Anchors/UP");
        buttons.UpLocation = ui.Find("Anchors/UpLocation");
        buttons.Right = ui.Find("Anchors/Right");
        buttons.RightLocation = ui.Find("Anchors/RightLocation");
        buttons.Left = ui.Find("Anchors/Left");
        buttons.LeftLocation = ui.Find("Anchors/LeftLocation");
        buttons.location = ui.Find("Anchors/location");
        buttons.btn4 = ui.Find("Anchors/btn4");
        buttons.btn5 = ui.Find("Anchors/btn5");
        buttons.Click = scene1.Find("UILobby/bottomPanel/Btn_Speed");
        buttons.Btn_home = scene1.Find("UILobby/bottomPanel/Btn_homeland");

        home.SceneHomeNote = sceneHomeNote;
        home.UIScene2 = scene2;
        home.HomeCamera = homeCamera;
        home.UICamera = uiCamera;
        home.Btn_Return = scene2.Find("HomebottomPanelCanvas/bottomPanel/Btn_Return");
        home.Btn_home = scene2.Find("HomebottomPanelCanvas/bottomPanel/Btn_home");
        home.btn2 = ui.Find("Anchors/btn2");
        home.btn3 = ui.Find("Anchors/btn3");
        home.UP = buttons.UP;
        home.UpLocation = buttons.UpLocation;
        home.HeadCanvas = scene2.Find("HomeHeadPanelCanvas");
        home.hint = scene2.Find("hint");

        scene2.Find("HomeHeadPanelCanvas/HeadPanel/HomeHeartUI/MoodSlider").gameObject.AddComponent<Slider>().maxValue = 100;
        // The home screen waits off until the player enters the homeland.
        scene2.gameObject.AddComponent<UIHome>().LevelOne = one;
        scene2.gameObject.SetActive(false);
    }

    static void Race()
    {
        Camera uiCamera = Root("UICamera").gameObject.AddComponent<Camera>();
        Camera raceCamera = Root("RaceCamera").gameObject.AddComponent<Camera>();
        Transform sceneNote = Root("sceneNote");
        Root("effectNote");
        Root("ModelNote");
        Root("GuideModelNote");
        Transform ui = Root("UICanvas", true);
        UIRace race = ui.gameObject.AddComponent<UIRace>();
        race.UICanvas = ui;
        race.UICamera = uiCamera;
        race.RaceCamera = raceCamera;
        race.sceneNote = sceneNote;
        race.LevelOne = ui.Find("LevelOne");
        race.LevelTwo = ui.Find("LevelTwo");
        race.LevelThree = ui.Find("LevelThree");
        race.race = ui.Find("bottomPanel/Btn_return");
        race.goujia = ui.Find("bottomPanel/Btn_homeland");
        race.Btn6 = ui.Find("Anchors/Btn6");
        race.Btn7 = ui.Find("Anchors/Btn7");
        race.UP = ui.Find("Anchors/UP");
        race.UpLocation = ui.Find("Anchors/UpLocation");
        race.HeadCanvas = ui.Find("HendPanel");
        ui.Find("HendPanel/AiXinUI/MoodSlider").gameObject.AddComponent<Slider>().maxValue = 100;
        race.ShowQuanshu = ui.Find("ShowQuanshu");
        race.xinzengquanshu = ui.Find("xinzengquanshu").gameObject;
        race.MyTab = ui.Find("MyTab");
    }

    static void PlayDog()
    {
        Camera uiCamera = Root("UICamera").gameObject.AddComponent<Camera>();
        Camera playCamera = Root("PlayCamera").gameObject.AddComponent<Camera>();
        Transform modelNote = Root("ModelNote");
        Root("effectNote");
        Root("GuideModelNote");
        // The three buildings of the carousel, one building spacing (7.2) apart.
        string[] buildings = { "yongchi", "shitang", "youlechang" };
        for (int i = 0; i < 3; i++)
        {
            Transform building = Root(buildings[i]);
            building.gameObject.AddComponent<SpriteRenderer>();
            building.position = new Vector3(7.2f * (i - 1), 0, 0);
        }

        Transform ui = Root("UICanvas", true);
        PlayDogManger manager = ui.gameObject.AddComponent<PlayDogManger>();
        manager.UICanvas = ui;
        manager.UIScene = ui.Find("UIScene");
        manager.Note = ui.Find("Note");
        manager.PlayCamera = playCamera;
        manager.UICamera = uiCamera;
        manager.LevelOne = ui.Find("LevelOne");
        manager.LevelTwo = ui.Find("LevelTwo");
        manager.LevelThree = ui.Find("LevelThree");
        manager.modelNote = modelNote;
        ui.Find("UIScene/HomeHeadPanelCanvas/HeadPanel/HomeHeartUI/MoodSlider").gameObject.AddComponent<Slider>().maxValue = 100;
        // The switch buttons sit at the screen's left and right edges; a swipe is a drag from one to the other.
        ui.Find("UIScene/move/left").position = new Vector3(100, 960, 0);
        ui.Find("UIScene/move/right").position = new Vector3(980, 960, 0);
    }
}
