/*
 * The start of the game: the host's part, as the engine does it with the first scene. It lists the
 * scenes, builds MainMenu with the game's persistent objects (the scenes themselves are not
 * written: each builder makes the objects the scene holds and sets their serialized fields), runs
 * frames and presses the menu button named on the command line, then prints what the game does.
 *   dotnet run --project example -- new|continue|exit
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GlobalScripts;
using Scene1HouseEntrance;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    static readonly string[] SceneNames =
    {
        "MainMenu", "StartComics", "Scene1HouseEntrance", "Scene2HouseMainDoor", "Scene3Bathroom", "Scene4Hall",
        "Scene5Lab", "Scene6Basement", "Scene6_1Basement", "Scene7Corridor", "Scene8ChidrensRoom", "Scene9Bedroom",
        "Scene10Kitchen", "Scene11Loft", "Scene12_Fall", "Scene13Cell", "EndComics"
    };

    static readonly Dictionary<string, Button> menuButtons = new Dictionary<string, Button>();
    static GameObject comics;

    static int Main(string[] args)
    {
        string choice = args.Length == 1 ? args[0] : "";
        if (!new[] { "new", "continue", "exit" }.Contains(choice))
        {
            Console.Error.WriteLine("usage: dotnet run --project example -- new|continue|exit");
            return 2;
        }

        EngineHost.NewSession();
        EngineHost.RegisterPrefab("Prefabs/InventoryManager", InventoryPrefab());
        foreach (string name in SceneNames) EngineHost.RegisterScene(name);
        EngineHost.RegisterScene("MainMenu", MainMenu);
        EngineHost.RegisterScene("StartComics", StartComics);
        EngineHost.RegisterScene("Scene1HouseEntrance", () => new GameObject("NewGame", typeof(RefreshInventoryWithNewGame)));
        EngineHost.RegisterScene("EndComics", () =>
            EngineHost.Set(new GameObject("Comics", typeof(ComicsSceneController)).GetComponent<ComicsSceneController>(), "loadMenuTime", 5f));
        SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("[scene] " + scene.name);
        Console.WriteLine("[progress] " + Application.persistentDataPath);

        EngineHost.StartScene("MainMenu");
        SimpleQuest.Instance.Dialogs.OnSpeech += text => Console.WriteLine("[phrase] " + text);
        EngineHost.Run(0.5f);

        Button button = menuButtons[choice];
        if (!button.gameObject.activeInHierarchy)
        {
            Console.WriteLine("[menu] no " + choice + " button: no saved game yet, start a new one");
            return 1;
        }
        Console.WriteLine("[menu] " + choice);
        button.onClick.Invoke();

        // a few seconds of game time; the player taps through the intro comics
        for (int frame = 0; frame < 300 && !EngineHost.QuitRequested; frame++)
        {
            if (comics != null && frame % 25 == 0) EngineHost.Click(comics);
            EngineHost.Step();
        }
        Console.WriteLine(EngineHost.QuitRequested ? "[end] the game quit" : "[end] playing " + EngineHost.ActiveScene.name);
        return 0;
    }

    static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static void AddClips(GameObject go, params string[] names)
    {
        foreach (string name in names) go.GetComponent<Animation>().AddClip(new AnimationClip { name = name, length = 0.5f }, name);
    }

    static Button MenuButton(GameObject menu, string choice, UnityEngine.Events.UnityAction press)
    {
        var button = Child(menu, choice, typeof(Button)).GetComponent<Button>();
        button.onClick.AddListener(press);
        menuButtons[choice] = button;
        return button;
    }

    /// <summary>The inventory's configuration, loaded by SimpleQuest from Resources.</summary>
    static GameObject InventoryPrefab()
    {
        return EngineHost.Prefab(() =>
        {
            var manager = new GameObject("InventoryManager", typeof(InventoryManager));
            var items = new List<InventoryItem>();
            foreach (string key in new[] { "Key", "Hammer", "Matches" })
            {
                var item = Child(manager, key, typeof(InventoryItem)).GetComponent<InventoryItem>();
                EngineHost.Set(item, "key", key);
                items.Add(item);
            }
            EngineHost.Set(manager.GetComponent<InventoryManager>(), "items", items);
            return manager;
        });
    }

    /// <summary>MainMenu: the game's managers, the UI kept across scenes, and the menu.</summary>
    static void MainMenu()
    {
        new GameObject("SimpleQuest", typeof(SimpleQuest));

        var global = new GameObject("GlobalScripts", typeof(DontDestroy), typeof(LocalizationController), typeof(DialogPhrase),
            typeof(GlobalSayPhrase), typeof(AudioSource), typeof(BackgroundMusicController), typeof(AdsController));
        global.tag = "ObjToDestroy";

        var ui = new GameObject("UI", typeof(UIInstance), typeof(DontDestroy), typeof(UIInterfaceController),
            typeof(AdditionalUIItemsController), typeof(InventoryAnimationController));
        ui.tag = "ObjToDestroy";

        var menu = Hidden(Child(ui, "MenuCanvas", typeof(GameLoader), typeof(MenuButtonsController)));
        var loader = menu.GetComponent<GameLoader>();
        MenuButton(menu, "new", loader.StartNewGame);
        menu.GetComponent<MenuButtonsController>().continueButton = MenuButton(menu, "continue", loader.LoadGame).gameObject;
        MenuButton(menu, "exit", loader.ExitGame);
        var rate = Child(menu, "RateWindow", typeof(RateController));
        EngineHost.Set(rate.GetComponent<RateController>(), "rateWindow", rate);

        var main = Child(ui, "MainCanvas");
        var pause = Hidden(Child(main, "PauseBackground"));
        var inventory = Child(main, "Inventory", typeof(Animation), typeof(UIInventory));
        AddClips(inventory, "InventoryOpen", "InventoryClose");
        for (int i = 0; i < 4; i++) Child(inventory, "Slot" + i, typeof(RectTransform), typeof(UIItem));
        var inventoryAnimation = ui.GetComponent<InventoryAnimationController>();
        inventoryAnimation.inventoryObject = inventory;
        inventoryAnimation.openInvField = Child(main, "OpenInventory");
        inventoryAnimation.closeInvField = Hidden(Child(main, "CloseInventory"));
        ui.GetComponent<AdditionalUIItemsController>().hintButtons =
            Enum.GetNames(typeof(Hints)).Select(hint => Hidden(Child(main, hint + "HintButton"))).ToList();

        var dialog = Child(main, "Dialog", typeof(UIDialog), typeof(Button));
        EngineHost.Set(dialog.GetComponent<UIDialog>(), "message", Child(dialog, "Text", typeof(Text)).GetComponent<Text>());
        EngineHost.Set(dialog.GetComponent<UIDialog>(), "hideButton", dialog.GetComponent<Button>());

        var ads = Child(main, "AdsDialog", typeof(Animation), typeof(AdsDialogWindow));
        AddClips(ads, "DialogAppear", "DialogDisappear");
        var window = ads.GetComponent<AdsDialogWindow>();
        EngineHost.Set(window, "dialogContainer", ads);
        foreach (string field in new[] { "dialogYesButton", "dialogNoButton", "dialogOKButton" })
            EngineHost.Set(window, field, Child(ads, field, typeof(Button)));
        EngineHost.Set(window, "dialogText", Child(ads, "Text", typeof(Text)).GetComponent<Text>());

        var fade = Child(main, "FadeScreen", typeof(FadeScreen));
        var controller = ui.GetComponent<UIInterfaceController>();
        EngineHost.Set(controller, "startMenuCanvas", menu);
        EngineHost.Set(controller, "mainCanvas", main);
        EngineHost.Set(controller, "pauseMenuBack", pause);
        EngineHost.Set(controller, "fadeScreen", fade);
        EngineHost.Set(controller, "inventory", inventory);

        new GameObject("StartMenu", typeof(StartMenuController));
    }

    /// <summary>StartComics: the intro's frames, shown one by one as the player taps.</summary>
    static void StartComics()
    {
        comics = new GameObject("Comics", typeof(BoxCollider2D), typeof(StartSceneComics));
        var frames = new[] { "Frame1", "Frame2" }.Select(name => Child(comics, name, typeof(CanvasGroup))).ToArray();
        EngineHost.Set(comics.GetComponent<StartSceneComics>(), "comicsFrames", frames);
        EngineHost.Set(comics.GetComponent<StartSceneComics>(), "animationSpeed", 5f);
    }
}
