/*
 * Exercises the main menu and scene flow. Register sets up the host's scene list and
 * inventory-manager prefab. Menu builds MainMenu: a SimpleQuest object, a persistent UI with the
 * menu canvas, main canvas, pause back, an inventory slot and three hint buttons, wired into
 * UIInterfaceController by private field names. NewRun opens a fresh host session and registers
 * again, and the tests rely on PlayerPrefs carrying over between such runs. Because Menu reassigns
 * the fields each time MainMenu is built, after a reload they point at the newest objects. The
 * tests drive the loader, pause menu, rate window, comics and scene loads, and check PlayerPrefs
 * keys, active objects and the active scene name.
 */
using System.Collections.Generic;
using System.Linq;
using GlobalScripts;
using Scene6Basement;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuAndScenesTests : GameTest
{
    private GameObject quest, ui, menu, main, pause, cont, rate, slot;
    private GameObject[] hints;
    private GameLoader loader;

    /// <summary>
    /// Every test starts with the scenes and prefab registered.
    /// </summary>
    public MenuAndScenesTests() { Register(); }

    private static GameObject Child(GameObject parent, string name, params System.Type[] components)
    {
        var go = Make(name, components);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    private static GameObject Hidden(GameObject go) { go.SetActive(false); return go; }

    /// <summary>A new run of the program: the build list and the inventory prefab.</summary>
    private void Register()
    {
        // The prefab holds one item keyed "Key". J03 shows it through ITEMS_Key and expects a new
        // game to clear it.
        EngineHost.RegisterPrefab("Prefabs/InventoryManager", EngineHost.Prefab(() =>
        {
            var manager = Make("InventoryManager", typeof(InventoryManager));
            var key = Child(manager, "Key", typeof(InventoryItem)).GetComponent<InventoryItem>();
            EngineHost.Set(key, "key", "Key");
            EngineHost.Set(manager.GetComponent<InventoryManager>(), "items", new List<InventoryItem> { key });
            return manager;
        }));
        EngineHost.RegisterScene("MainMenu", Menu);
        EngineHost.RegisterScene("StartComics");
        // Only the first scene and ToMenu get content: the new-game inventory refresh and the
        // scene-destroy controller.
        EngineHost.RegisterScene("Scene1HouseEntrance", () => Make("NewGame", typeof(Scene1HouseEntrance.RefreshInventoryWithNewGame)));
        EngineHost.RegisterScene("Scene4Hall");
        EngineHost.RegisterScene("ToMenu", () => Make("Destroy", typeof(DestroySceneController)));
    }

    /// <summary>MainMenu as the scene holds it: the managers, the UI kept across scenes, the menu.</summary>
    private void Menu()
    {
        quest = Make("SimpleQuest", typeof(SimpleQuest));
        Make("GlobalScripts", typeof(DontDestroy), typeof(LocalizationController)).tag = "ObjToDestroy";
        ui = Make("UI", typeof(UIInstance), typeof(DontDestroy), typeof(UIInterfaceController), typeof(AdditionalUIItemsController));
        ui.tag = "ObjToDestroy";
        // The menu canvas is built hidden, so showing it is left to the startup code under test.
        menu = Hidden(Child(ui, "MenuCanvas", typeof(GameLoader), typeof(MenuButtonsController)));
        loader = menu.GetComponent<GameLoader>();
        cont = menu.GetComponent<MenuButtonsController>().continueButton = Child(menu, "Continue");
        rate = Child(menu, "RateWindow", typeof(RateController));
        EngineHost.Set(rate.GetComponent<RateController>(), "rateWindow", rate);
        main = Child(ui, "MainCanvas", typeof(PauseMenuController));
        pause = Hidden(Child(main, "PauseBack"));
        EngineHost.Set(main.GetComponent<PauseMenuController>(), "menu", pause);
        var inventory = Child(main, "Inventory", typeof(UIInventory));
        slot = Child(inventory, "Slot", typeof(RectTransform), typeof(UIItem));
        // Creates three hidden hint buttons, Hint0 to Hint2, which J03 expects a saved HintButton1
        // flag to show.
        hints = new[] { 0, 1, 2 }.Select(i => Hidden(Child(main, "Hint" + i))).ToArray();
        ui.GetComponent<AdditionalUIItemsController>().hintButtons = hints.ToList();
        var controller = ui.GetComponent<UIInterfaceController>();
        EngineHost.Set(controller, "startMenuCanvas", menu);
        EngineHost.Set(controller, "mainCanvas", main);
        EngineHost.Set(controller, "pauseMenuBack", pause);
        EngineHost.Set(controller, "fadeScreen", Child(main, "FadeScreen", typeof(FadeScreen)));
        EngineHost.Set(controller, "inventory", inventory);
        Make("StartMenu", typeof(StartMenuController));
    }

    private void NewRun()
    {
        EngineHost.NewSession();
        Register();
    }

    private static void StartMenu()
    {
        EngineHost.StartScene("MainMenu");
        EngineHost.Step();
    }

    [Fact]
    public void J02_MenuShowsItsCanvasAndContinueOnlyWithASavedScene()
    {
        StartMenu();
        Assert.True(menu.activeSelf);
        Assert.False(main.activeSelf);
        Assert.False(cont.activeSelf);
        Assert.False(rate.activeSelf);

        PlayerPrefs.SetString("SavedScene", "Scene4Hall");
        NewRun();
        // Hides Continue while building, so the assert sees it switched on because of the saved
        // scene.
        EngineHost.RegisterScene("MainMenu", () => { Menu(); cont.SetActive(false); });
        StartMenu();
        Assert.True(cont.activeSelf);
    }

    [Fact]
    public void J02_RateWindowOncePerRunAfterTheFirstLaunchUntilRated()
    {
        // With FirstLaunch set, the rate window is expected on the first menu of each run until
        // the player rates.
        PlayerPrefs.SetInt("FirstLaunch", 1);
        StartMenu();
        Assert.True(rate.activeSelf);
        rate.GetComponent<RateController>().NoButton();
        Assert.False(rate.activeSelf);
        // Going back to the menu in the same run is expected not to show the window again.
        SceneManager.LoadScene("ToMenu");
        EngineHost.Step(3);
        Assert.Equal("MainMenu", EngineHost.ActiveScene.name);
        Assert.False(rate.activeSelf);

        NewRun();
        StartMenu();
        Assert.True(rate.activeSelf);
        // Choosing Yes is expected to open a store page and keep the window closed in later runs.
        rate.GetComponent<RateController>().YesButton();
        Assert.False(rate.activeSelf);
        Assert.Contains(EngineHost.OpenedUrls, url => url.Contains("play.google.com"));
        NewRun();
        StartMenu();
        Assert.False(rate.activeSelf);

        PlayerPrefs.DeleteKey("RatePressed");
        // Do-not-remind is expected to store RatePressed as 1.
        rate.GetComponent<RateController>().DoNotRemindButton();
        Assert.Equal(1, PlayerPrefs.GetInt("RatePressed"));
    }

    [Fact]
    public void J03_NewGameWipesProgressButLaunchAndRateAndStartsTheComics()
    {
        PlayerPrefs.SetInt("FirstLaunch", 1);
        PlayerPrefs.SetInt("RatePressed", 1);
        PlayerPrefs.SetString("SavedScene", "Scene4Hall");
        PlayerPrefs.SetInt("HintButton1", 1);
        PlayerPrefs.SetInt("ITEMS_Key", 1);
        StartMenu();
        Assert.True(hints[1].activeSelf);
        Assert.True(slot.activeSelf);

        // A new game is expected to clear the saved scene, items and hint flags, while keeping
        // FirstLaunch and RatePressed, and then to move to StartComics.
        loader.StartNewGame();
        Assert.False(menu.activeSelf);
        Assert.False(PlayerPrefs.HasKey("SavedScene"));
        Assert.Equal(1, PlayerPrefs.GetInt("FirstLaunch"));
        Assert.Equal(1, PlayerPrefs.GetInt("RatePressed"));
        Assert.False(SimpleQuest.Instance.Inventory.PlayerHasItem("Key"));
        Assert.All(hints, h => Assert.False(h.activeSelf));
        Assert.Equal(0, PlayerPrefs.GetInt("HintButton1"));
        EngineHost.Step(2);
        Assert.Equal("StartComics", EngineHost.ActiveScene.name);

        SceneManager.LoadScene("Scene1HouseEntrance");
        EngineHost.Step(2);
        // Entering the first scene is expected to mark NewGameStarted and to hide the emptied
        // inventory slot.
        Assert.Equal(1, PlayerPrefs.GetInt("NewGameStarted"));
        Assert.False(slot.activeSelf);
    }

    [Fact]
    public void J04_ContinueLoadsTheSceneSavedByAnEarlierRun()
    {
        StartMenu();
        loader.StartNewGame();
        EngineHost.Step(3);
        // GetString gives "" for a missing key, so this holds whether the key was deleted or
        // emptied.
        Assert.Equal("", PlayerPrefs.GetString("SavedScene"));
        SceneManager.LoadScene("Scene4Hall");
        EngineHost.Step(2);
        // Entering Scene4Hall is expected to save it, and the next run's Continue goes there.
        Assert.Equal("Scene4Hall", PlayerPrefs.GetString("SavedScene"));

        NewRun();
        StartMenu();
        Assert.True(cont.activeSelf);
        loader.LoadGame();
        Assert.False(menu.activeSelf);
        Assert.True(main.activeSelf);
        EngineHost.Step(2);
        Assert.Equal("Scene4Hall", EngineHost.ActiveScene.name);
    }

    [Fact]
    public void J05_ExitEndsTheProgram()
    {
        StartMenu();
        loader.ExitGame();
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void J06_IntroComicsShowFrameByFrameOnClickThenTheFirstScene()
    {
        GameObject comics = null;
        GameObject[] frames = null;
        EngineHost.RegisterScene("StartComics", () =>
        {
            comics = Make("Comics", typeof(BoxCollider2D), typeof(StartSceneComics));
            frames = new[] { Child(comics, "F1", typeof(CanvasGroup)), Child(comics, "F2", typeof(CanvasGroup)) };
            EngineHost.Set(comics.GetComponent<StartSceneComics>(), "comicsFrames", frames);
            // The fade runs at speed 10, so 0.3 s is expected to bring a frame to full alpha.
            EngineHost.Set(comics.GetComponent<StartSceneComics>(), "animationSpeed", 10f);
        });
        StartMenu();
        loader.StartNewGame();
        EngineHost.Step(3);
        Assert.True(frames[0].activeSelf);
        // A click while a frame is still fading in is expected to be ignored.
        EngineHost.Click(comics); // while fading in: nothing
        EngineHost.Run(0.3f);
        Assert.True(frames[0].GetComponent<CanvasGroup>().alpha >= 1f);

        EngineHost.Click(comics);
        EngineHost.Run(0.3f);
        Assert.False(frames[0].activeSelf);
        Assert.True(frames[1].activeSelf);
        // The main canvas stays hidden during the comics and appears when the first scene loads.
        Assert.False(main.activeSelf);
        EngineHost.Run(0.3f);
        EngineHost.Click(comics);
        EngineHost.Run(0.3f);
        Assert.Equal("Scene1HouseEntrance", EngineHost.ActiveScene.name);
        Assert.True(main.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("FirstLaunch"));
    }

    [Fact]
    public void J07_EndComicsWipeProgressButLaunchAndRateThenLoadTheMenu()
    {
        PlayerPrefs.SetInt("FirstLaunch", 1);
        PlayerPrefs.SetInt("RatePressed", 1);
        PlayerPrefs.SetString("SavedScene", "Scene13Cell");
        StartScene("EndComics", () =>
            EngineHost.Set(Make("Comics", typeof(ComicsSceneController)).GetComponent<ComicsSceneController>(), "loadMenuTime", 3f));
        EngineHost.Run(1.9f);
        Assert.True(PlayerPrefs.HasKey("SavedScene"));
        EngineHost.Run(0.2f);
        Assert.False(PlayerPrefs.HasKey("SavedScene"));
        Assert.Equal(1, PlayerPrefs.GetInt("FirstLaunch"));
        Assert.Equal(1, PlayerPrefs.GetInt("RatePressed"));
        Assert.Equal("EndComics", EngineHost.ActiveScene.name);
        EngineHost.Run(1f);
        Assert.Equal("MainMenu", EngineHost.ActiveScene.name);
    }

    [Fact]
    public void J08_ClickOnADoorFadesAndLoadsItsSceneAfterTheMinimalDelay()
    {
        GameObject door = null;
        EngineHost.RegisterScene("Scene1HouseEntrance", () =>
        {
            door = Make("Door", typeof(BoxCollider2D), typeof(OnColliderClickLoadScene));
            EngineHost.Set(door.GetComponent<SceneLoadByName>(), "sceneName", "Scene2HouseMainDoor");
        });
        EngineHost.RegisterScene("Scene2HouseMainDoor");
        PlayerPrefs.SetString("SavedScene", "Scene1HouseEntrance");
        StartMenu();
        loader.LoadGame();
        EngineHost.Run(1f);
        var fade = main.GetComponentInChildren<FadeScreen>().GetComponent<Image>();
        Assert.False(fade.enabled);

        door.GetComponent<OnColliderClickLoadScene>().OnPointerDown(null);
        // A second press while loading is expected only to log "Already loading...". The
        // destination is stored under LAST_SCENE_PREF_KEY at once.
        door.GetComponent<OnColliderClickLoadScene>().OnPointerDown(null);
        Assert.Contains("Already loading...", EngineHost.Log);
        Assert.Equal("Scene2HouseMainDoor", PlayerPrefs.GetString("LAST_SCENE_PREF_KEY"));
        // The scene is expected to change between 0.4 s and 0.6 s, with the fade more than half
        // opaque before that. The fade is off again within another 0.6 s.
        EngineHost.Run(0.4f);
        Assert.Equal("Scene1HouseEntrance", EngineHost.ActiveScene.name);
        Assert.True(fade.enabled && fade.color.a > 0.5f);
        EngineHost.Run(0.2f);
        Assert.Equal("Scene2HouseMainDoor", EngineHost.ActiveScene.name);
        EngineHost.Run(0.6f);
        Assert.False(fade.enabled);
    }

    [Fact]
    public void J08_DeadScreenRestartLoadsTheLastOrDefaultSceneAndAsyncWaitsTheDelay()
    {
        GameObject text = null;
        UIDeadScreen dead = null;
        Button restart = null;
        StartScene("Scene6Basement", () =>
        {
            Make("SimpleQuest", typeof(SimpleQuest));
            dead = Make("DeadScreen", typeof(Image), typeof(UIDeadScreen)).GetComponent<UIDeadScreen>();
            restart = Make("Restart", typeof(Button)).GetComponent<Button>();
            text = Make("DeadText");
            EngineHost.Set(dead, "restartButton", restart);
            EngineHost.Set(dead, "deadText", text);
        });
        EngineHost.RegisterScene("Scene6_1Basement");
        // Shows the dead screen and expects its text after 1.1 s. Restart then reloads, and the
        // old dead screen is expected to be destroyed.
        void DieAndRestart()
        {
            EngineHost.Step();
            dead.FadeIn();
            EngineHost.Run(1.1f);
            Assert.True(text.activeSelf);
            var old = dead;
            restart.onClick.Invoke();
            EngineHost.Step(3);
            Assert.True(old == null);
        }
        // With no earlier load in this scene, restart is expected to return to Scene6Basement.
        DieAndRestart();
        Assert.Equal("Scene6Basement", EngineHost.ActiveScene.name);

        var scenes = SimpleQuest.Instance.Scenes;
        // The asynchronous load is expected to wait its 0.5 s delay before switching.
        scenes.LoadSceneAsync("Scene6_1Basement", true, 0.5f);
        EngineHost.Run(0.4f);
        Assert.Equal("Scene6Basement", EngineHost.ActiveScene.name);
        EngineHost.Run(0.2f);
        Assert.Equal("Scene6_1Basement", EngineHost.ActiveScene.name);
        // This load passes false. The later restart is expected to return to Scene6_1Basement, not
        // to the active Scene6Basement.
        scenes.LoadScene("Scene6Basement", false);
        EngineHost.Step(2);
        DieAndRestart();
        Assert.Equal("Scene6_1Basement", EngineHost.ActiveScene.name);
    }

    [Fact]
    public void J09_PauseMenuOpensClosesExitsAndDestroySceneControllerClearsTheGame()
    {
        PlayerPrefs.SetString("SavedScene", "Scene4Hall");
        StartMenu();
        loader.LoadGame();
        EngineHost.Step(2);
        GameObject firstQuest = quest, firstUi = ui, firstMenu = menu, firstPause = pause;
        var pauseMenu = main.GetComponent<PauseMenuController>();
        pauseMenu.OpenMenu();
        Assert.True(firstPause.activeSelf);
        pauseMenu.CloseMenu();
        Assert.False(firstPause.activeSelf);
        pauseMenu.OpenMenu();
        // Leaving through the pause menu is expected to show the menu again with the pause back
        // hidden.
        pauseMenu.ExitToMenu();
        EngineHost.Step(2);
        Assert.Equal("MainMenu", EngineHost.ActiveScene.name);
        Assert.True(firstMenu.activeSelf);
        Assert.False(firstPause.activeSelf);
        // Loading MainMenu again builds a second UI, which is expected to be destroyed while the
        // first UI stays.
        Assert.True(firstUi != null && ui == null); // the menu's second UI gives way to the kept one

        // Loading ToMenu is expected to destroy the kept quest and UI, so the MainMenu that
        // follows builds new ones.
        SimpleQuest.Instance.Scenes.LoadScene("ToMenu", false);
        EngineHost.Step(4);
        Assert.Equal("MainMenu", EngineHost.ActiveScene.name);
        Assert.True(firstQuest == null && firstUi == null);
        Assert.True(ui != null && SimpleQuest.Instance.gameObject == quest);
    }
}
