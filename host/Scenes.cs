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
    }
}
