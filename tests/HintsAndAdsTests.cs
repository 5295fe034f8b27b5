/*
 * Tests the hint buttons, hint pictures and ad logic through simulated play sessions, building
 * each room in code. Each test registers a room whose build callback first creates the global
 * object tree, but only while no AdsDialogWindow instance exists, and then adds the room's hint
 * button, arrow animations and checkpoint objects. Tests tap the hint, answer the ad dialog, press
 * room objects and advance engine time with EngineHost.Run. They then assert which arrow clip
 * plays or which phrase the dialog shows. The fields point into the global tree that Global fills,
 * so Room must run before any of them is read.
 */
using System;
using System.Linq;
using GlobalScripts;
using GoogleMobileAds.Api;
using Scene1HouseEntrance;
using Scene2HouseMainDoor;
using Scene3Bathroom;
using Scene4Hall;
using Scene5Lab;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class HintsAndAdsTests : GameTest
{
    /// <summary>
    /// Root of the global tree; G parents new objects under it, so Global sets it before its first
    /// G call.
    /// </summary>
    Transform g;
    Animation dialog;
    /// <summary>
    /// question receives the ad dialog's text, and said is the UIDialog message that Said reads.
    /// </summary>
    Text question, said;
    AdsDialogWindow win;
    AdsController ads;
    AdditionalUIItemsController pics;

    /// <summary>
    /// English is the default so the expected phrase strings match; J25 switches to Russian before
    /// its room is built.
    /// </summary>
    public HintsAndAdsTests() { EngineHost.SetSystemLanguage(SystemLanguage.English); }

    GameObject G(string n, params Type[] c) { var o = Make(n, c); o.transform.parent = g; return o; }

    static GameObject Anim(string n, params string[] clips)
    {
        var a = Make(n, typeof(Animation)).GetComponent<Animation>();
        a.playAutomatically = false;
        // Each clip is 10 seconds long, and each AddClip also assigns a.clip, so the default clip
        // ends up being the last name given.
        foreach (var c in clips) a.AddClip(a.clip = new AnimationClip { name = c, length = 10 }, c);
        return a.gameObject;
    }

    // What the game keeps over all rooms (under SimpleQuest, which is never unloaded): the items,
    // the hint dialog, ads, language, phrases, hint pictures' buttons and the camera.
    void Global()
    {
        g = Make("Global", typeof(SimpleQuest)).transform;
        // The inventory's items list gets five InventoryItem children, each keyed by its own
        // object name, which Add later looks up by key.
        EngineHost.Set(G("Inventory", typeof(InventoryManager)).GetComponent<InventoryManager>(), "items", "RopeWithMagnet Crowbar Gloves ToiletKey MagicMatches".Split(' ')
            .Select(k => { var i = G(k, typeof(InventoryItem)).GetComponent<InventoryItem>(); EngineHost.Set(i, "key", k); return i; }).ToList());
        dialog = Anim("Dialog", "DialogAppear", "DialogDisappear").GetComponent<Animation>();
        dialog.transform.parent = g;
        win = dialog.gameObject.AddComponent<AdsDialogWindow>();
        // Each dialog field gets an empty child of the same name, so the Yes and OK buttons can be
        // checked through activeSelf.
        foreach (var f in "dialogContainer dialogYesButton dialogNoButton dialogOKButton".Split(' ')) EngineHost.Set(win, f, G(f));
        EngineHost.Set(win, "dialogText", question = G("Question", typeof(Text)).GetComponent<Text>());
        ads = G("Ads", typeof(AdsController)).GetComponent<AdsController>();
        G("Lang", typeof(LocalizationController));
        G("GlobalScripts", typeof(GlobalSayPhrase), typeof(DialogPhrase));
        var u = G("UIDialog", typeof(UIDialog), typeof(Text), typeof(Button));
        EngineHost.Set(u.GetComponent<UIDialog>(), "message", said = u.GetComponent<Text>());
        EngineHost.Set(u.GetComponent<UIDialog>(), "hideButton", u.GetComponent<Button>());
        pics = G("Pictures", typeof(AdditionalUIItemsController)).GetComponent<AdditionalUIItemsController>();
        // Three picture buttons start hidden; tests index them 0 to 2 and expect rooms and pickups
        // to switch them on.
        pics.hintButtons = Enumerable.Range(0, 3).Select(i => G("HintButton" + i)).ToList();
        pics.hintButtons.ForEach(b => b.SetActive(false));
        // Tagged MainCamera so Camera.main finds it.
        G("Camera", typeof(Camera)).tag = "MainCamera";
    }

    void Room(string name, Action build)
    {
        // MainMenu is registered so a door and J36 can load it.
        EngineHost.RegisterScene("MainMenu");
        // The callback runs on every load of the room, including Restart, while the Global guard
        // keeps the tree from being built twice.
        StartScene(name, () => { if (!AdsDialogWindow.Instance) Global(); build(); });
        // One engine step lets the new scene's components start before the test acts.
        EngineHost.Step();
    }

    /// <summary>
    /// Reloads the current room so a test can check which state outlives a reload.
    /// </summary>
    static void Restart() { EngineHost.StartScene(EngineHost.ActiveScene.name); EngineHost.Step(); }

    /// <summary>
    /// The hint classes keep their arrow under different field names, either arrow or arrowsParent,
    /// so the caller names the field; the arrow starts hidden.
    /// </summary>
    static T Hint<T>(string arrowField, params string[] clips) where T : HintButton
    {
        var h = Make("Hint", typeof(T)).GetComponent<T>();
        var a = Anim("Arrow", clips);
        a.SetActive(false);
        EngineHost.Set(h, arrowField, a);
        return h;
    }

    // The room's hint change controller, with the hint button under it as Scene4Hint needs.
    static void Controller<T>(HintButton h, params GameObject[] objects) where T : MonoBehaviour
    {
        var c = Make("HintChange", typeof(T)).GetComponent<T>();
        EngineHost.Set(c, "changeHintObjects", objects.ToList());
        EngineHost.Set(c, "hintButton", h.gameObject);
        // The hint button is placed under its controller after both fields are set.
        h.transform.parent = c.transform;
    }

    /// <summary>
    /// A pickup: pressing it goes through OnColliderClickCheckpointChange and sets a local scene
    /// checkpoint.
    /// </summary>
    static GameObject Pick(string n) => Make(n, typeof(LocalSceneCheckpointChangeObject), typeof(OnColliderClickCheckpointChange));
    static GameObject View(string n) => Make(n, typeof(OnClickSetActiveObjects));
    /// <summary>
    /// Calls OnPointerDown directly with a null event and skips raycasting; GetComponent gives only
    /// the first pointer-down handler on the object.
    /// </summary>
    static void Press(GameObject o) => o.GetComponent<IPointerDownHandler>().OnPointerDown(null);
    /// <summary>
    /// Tap goes through EngineHost.Click instead, as a real click on the object would.
    /// </summary>
    static void Tap(Component c) => EngineHost.Click(c.gameObject);
    static void Add(string item) => SimpleQuest.Instance.Inventory.AddItemToPlayerInventory(item);

    // The clip a shown arrow plays, or null while it is hidden.
    static string Arrow(GameObject a) => a.activeSelf && a.GetComponent<Animation>().isPlaying ? a.GetComponent<Animation>().clip.name : null;
    /// <summary>
    /// Null while the UIDialog is hidden, so Assert.Null(Said) means no phrase is on screen.
    /// </summary>
    string Said => said.gameObject.activeSelf ? said.text : null;
    /// <summary>
    /// Counts exact matches in the engine log; J36 checks ad events by their log lines.
    /// </summary>
    static int Logged(string line) => EngineHost.Log.Count(l => l == line);

    [Fact]
    public void J21_HintDialogAsksThenGivesTheHintAtOnce()
    {
        // free is marked freeHint with global number 1, so it should skip the ad dialog that h
        // opens.
        Scene2Hint h = null, free = null;
        int opened = 0, closed = 0;
        Room("Room", () =>
        {
            h = Hint<Scene2Hint>("arrow", "Scene2Hint1");
            free = Hint<Scene2Hint>("arrow", "Scene2Hint1");
            EngineHost.Set(free, "freeHint", true);
            EngineHost.Set(free, "hintGlobalNumber", 1);
        });
        win.onDialogOpen += () => opened++;
        win.onDialogClose += () => closed++;

        Tap(h);
        Assert.Equal("Watch a short video to get a hint?", question.text);
        Assert.True(EngineHost.Get<GameObject>(win, "dialogYesButton").activeSelf);
        Assert.False(EngineHost.Get<GameObject>(win, "dialogOKButton").activeSelf);
        Assert.Equal("DialogAppear", dialog.clip.name);
        // blockCounter stays raised while the dialog is open and drops again when it closes.
        Assert.True(dialog.isPlaying && ads.blockCounter && opened == 1);
        win.NoButton();
        Assert.Equal("DialogDisappear", dialog.clip.name);
        Assert.False(ads.blockCounter);
        Assert.Equal(1, closed);
        // Answering no closes the dialog without showing any arrow.
        Assert.Null(Arrow(h.arrow));

        Tap(h);
        win.YesButton();
        Assert.Equal("Scene2Hint1", Arrow(h.arrow));
        // Running 2.9 s and then 0.2 s more brackets a three-second display time for the arrow.
        EngineHost.Run(2.9f);
        Assert.NotNull(Arrow(h.arrow));
        EngineHost.Run(0.2f);
        Assert.Null(Arrow(h.arrow));
        win.NoButton();
        // Once granted, the hint shows its arrow straight away; the dialog is not reopened, so its
        // clip stays DialogDisappear.
        Tap(h);
        Assert.Equal("Scene2Hint1", Arrow(h.arrow));
        Assert.Equal("DialogDisappear", dialog.clip.name);
        Tap(free);
        Assert.Equal("Scene2Hint1", Arrow(free.arrow));
    }

    [Fact]
    public void J22_HintPicturesTurnOnTheirButtonsAndOpenAndShut()
    {
        GameObject box = null, schedule = null, view = null, picture = null, door = null, a = null, b = null;
        void Build()
        {
            // Scene4Hall turns on picture button 2 at load. Picking the schedule turns on button
            // 1, and picking the puzzle box turns on button 0 and stores PuzzleHintPickedUp as 1.
            box = Pick("PuzzleBox");
            box.AddComponent<AdditionalItem>();
            schedule = Pick("Schedule");
            schedule.AddComponent<AdditionalItem>().hint = Hints.Schedule;
            Make("Car", typeof(Scene13Cell.GetCarPuzzle));
            view = View("FromPicture");
            picture = Make("Picture", typeof(PictureHintRefresher), typeof(SpriteRenderer));
            EngineHost.Set(picture.GetComponent<PictureHintRefresher>(), "moveFromPictObject", view);
            door = Make("Door", typeof(OnColliderClickLoadScene), typeof(Scene4AdditionalHintRefresher));
            EngineHost.Set(door.GetComponent<SceneLoadByName>(), "sceneName", "MainMenu");
            a = Make("A");
            b = Make("B");
            a.SetActive(false);
            b.SetActive(false);
        }
        Room("Scene4Hall", Build);
        Assert.True(pics.hintButtons[2].activeSelf);
        Press(schedule);
        Assert.True(pics.hintButtons[1].activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("PuzzleHintPickedUp"));
        Press(box);
        Assert.True(pics.hintButtons[0].activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("PuzzleHintPickedUp"));

        // After a new session and a rebuild all three buttons are on again, so what the pickups
        // switched on outlives the session.
        EngineHost.NewSession();
        Room("Scene4Hall", Build);
        Assert.True(pics.hintButtons.All(x => x.activeSelf));
        int opened = 0, closed = 0;
        pics.OnHintOpen += () => opened++;
        pics.OnHintClose += () => closed++;
        pics.OnHintButtonPress(a);
        // Opening b hides a without raising OnHintClose; pressing b's button again shuts it, which
        // gives opened 2 and closed 1.
        pics.OnHintButtonPress(b);
        Assert.True(!a.activeSelf && b.activeSelf && opened == 2);
        pics.OnHintButtonPress(b);
        Assert.True(!b.activeSelf && closed == 1);

        Press(view);
        // Entering the view the picture leads to fades the picture out to alpha 0.
        Assert.Equal(0, picture.GetComponent<SpriteRenderer>().color.a);
        Press(door);
        // Leaving through the door drops every OnHintOpen subscriber.
        Assert.Null(pics.OnHintOpen);
        pics.DeactivateAllHints();
        // Deactivating hides every button and writes 0 to the HintButton2 pref.
        Assert.True(pics.hintButtons.All(x => !x.activeSelf) && PlayerPrefs.GetInt("HintButton2") == 0);
    }

    [Fact]
    public void J23_Scene1HintFollowsRopeAndMagnet()
    {
        // The arrow goes to Hint1Anim, then to Hint2Anim after the magnet is picked, hiding after
        // each pick. With both picked it only speaks, until RopeWithMagnet is owned and the room
        // is reloaded, which brings Hint3Anim.
        Scene1Hint h = null;
        GameObject rope = null, magnet = null;
        Room("Scene1HouseEntrance", () =>
        {
            h = Hint<Scene1Hint>("arrow", "Hint1Anim", "Hint2Anim", "Hint3Anim");
            // The rope sits in the hint's own changeHintObjects as well as in the controller's
            // list.
            h.changeHintObjects.Add(rope = Pick("Rope"));
            Controller<Scene1HintChangeController>(h, rope, magnet = Pick("Magnet"));
        });
        Tap(h);
        win.YesButton();
        Assert.Equal("Hint1Anim", Arrow(h.arrow));
        Press(magnet);
        Assert.Null(Arrow(h.arrow));
        Tap(h);
        Assert.Equal("Hint2Anim", Arrow(h.arrow));
        Press(rope);
        Assert.Null(Arrow(h.arrow));
        Tap(h);
        Assert.Equal("Something out here could help me reach what I need.", Said);
        Add("RopeWithMagnet");
        Restart();
        Tap(h);
        Assert.Equal("Hint3Anim", Arrow(h.arrow));
    }

    [Fact]
    public void J24_Scene2HintFollowsKeyBalusterCrowbarAndLeaving()
    {
        Scene2Hint h = null;
        GameObject key = null, baluster = null, bath = null;
        // Registered so the ToBath door can load it.
        EngineHost.RegisterScene("Scene3Bathroom");
        Room("Scene2HouseMainDoor", () =>
        {
            h = Hint<Scene2Hint>("arrow", "Scene2Hint1", "Scene2Hint2", "Scene2Hint3");
            baluster = Anim("Baluster", "Fall");
            baluster.AddComponent<BulkEventTrigger>();
            bath = Make("ToBath", typeof(OnColliderClickLoadScene));
            EngineHost.Set(bath.GetComponent<SceneLoadByName>(), "sceneName", "Scene3Bathroom");
            Controller<Scene2HintChangeController>(h, key = Pick("Key"), baluster, bath);
        });
        Tap(h);
        win.YesButton();
        Assert.Equal("Scene2Hint1", Arrow(h.arrow));
        Press(key);
        Assert.Null(Arrow(h.arrow));
        Tap(h);
        Assert.Equal("Scene2Hint2", Arrow(h.arrow));
        // Clicked rather than pressed, so the BulkEventTrigger on the baluster gets a real click.
        EngineHost.Click(baluster);
        Tap(h);
        // With the baluster down, the hint speaks until the crowbar is owned.
        Assert.Equal("Those boards on the door have to come off somehow.", Said);
        Add("Crowbar");
        Tap(h);
        Assert.Equal("Scene2Hint3", Arrow(h.arrow));
        Press(bath);
        Assert.Null(Arrow(h.arrow));
        // The bathroom loads within 0.6 s of pressing the door; back in the main door room, the
        // hint button stays hidden.
        EngineHost.Run(0.6f);
        Assert.Equal("Scene3Bathroom", EngineHost.ActiveScene.name);
        EngineHost.StartScene("Scene2HouseMainDoor");
        EngineHost.Step();
        Assert.False(h.gameObject.activeSelf);
    }

    [Fact]
    public void J25_Scene3HintCountsPicksAndCombinationsInRussian()
    {
        // Set before the room is built so the phrases come out in Russian.
        EngineHost.SetSystemLanguage(SystemLanguage.Russian);
        Scene3Hint h = null;
        GameObject[] items = null;
        Room("Scene3Bathroom", () =>
        {
            h = Hint<Scene3Hint>("arrowsParent", "Scene3Hint1", "Scene3Hint2");
            Controller<Scene3HintChangeController>(h, items = new[] { Pick("A"), Pick("B"), Pick("C") });
        });
        Tap(h);
        win.YesButton();
        Assert.Equal("Scene3Hint1", Arrow(h.arrowsParent));
        Press(items[0]);
        Assert.Null(Arrow(h.arrowsParent));
        Press(items[1]);
        // The picks count across a reload: one before Restart and one after it complete the three.
        Restart();
        Press(items[2]);
        Tap(h);
        Assert.Equal("Надо внимательнее осмотреть ванную.", Said);
        Add("Gloves");
        Tap(h);
        Assert.Equal("Scene3Hint2", Arrow(h.arrowsParent));
        Add("ToiletKey");
        // 3.1 s passes before the next tap, so the hint can speak again after the second item is
        // owned.
        EngineHost.Run(3.1f);
        Tap(h);
        Assert.Equal("Может быть, найденное пригодится в этой комнате.", Said);
    }

    [Fact]
    public void J26_Scene4HintFollowsItemsViewsPicturesAndMatches()
    {
        Scene4Hint h = null;
        GameObject[] o = null;
        GameObject picture = null;
        Room("Scene4Hall", () =>
        {
            // the controller, with the hint button under it, starts before the button
            var c = Make("HintChange", typeof(Scene4HintChangeController)).GetComponent<Scene4HintChangeController>();
            h = Hint<Scene4Hint>("arrowsParent", "Scene4Hint2", "Scene4Hint4");
            EngineHost.Set(h, "hintPicture", picture = Anim("HintPicture", "Blink"));
            // The first two names become pickups and the other six become views; the controller
            // reads them in this index order.
            o = "Item1 Item2 Obj3 Obj3Out PictIn PictOut ToBox OutBox".Split(' ').Select((n, i) => i < 2 ? Pick(n) : View(n)).ToArray();
            (c.changeHintObjects, c.hintButton, h.transform.parent) = (o.ToList(), h.gameObject, c.transform);
        });
        Tap(h);
        win.YesButton();
        // With nothing taken, answering yes gives a phrase and not an arrow.
        Assert.Equal("The hall hides more than it shows. Let me check everything.", Said);
        Press(o[0]);
        Press(o[1]);
        Tap(h);
        Assert.Equal("Scene4Hint2", Arrow(h.arrowsParent));
        Press(o[2]);
        Assert.Null(Arrow(h.arrowsParent));
        Tap(h);
        // Further taps move from Scene4Hint4 back to Scene4Hint2.
        Assert.Equal("Scene4Hint4", Arrow(h.arrowsParent));
        Tap(h);
        Assert.Equal("Scene4Hint2", Arrow(h.arrowsParent));
        Press(o[4]);
        Tap(h);
        // After the picture view is entered, a tap blinks the hint picture instead of showing an
        // arrow.
        Assert.True(picture.GetComponent<Animation>().isPlaying);
        Press(o[5]);
        Press(o[6]);
        // Entering ToBox hides the hint button, and leaving the box with OutBox shows it again.
        Assert.False(h.gameObject.activeSelf);
        Press(o[7]);
        Assert.True(h.gameObject.activeSelf);

        var matches = Make("MatchesGameHintImage");
        // The first press on MatchesGameHintImage opens that picture, and the hint then speaks
        // about the pictures; the second press closes it and the arrow returns.
        pics.OnHintButtonPress(matches);
        EngineHost.Run(3.1f);
        Tap(h);
        Assert.Equal("The pictures on the wall might mean something.", Said);
        pics.OnHintButtonPress(matches);
        Tap(h);
        Assert.Equal("Scene4Hint2", Arrow(h.arrowsParent));
        pics.ActivateButtons(Hints.PazzleBox);
        Add("MagicMatches");
        // With the puzzle box picture active and MagicMatches owned, both the hint and picture
        // button 0 are hidden, and the hint stays hidden after a reload.
        Assert.False(h.gameObject.activeSelf || pics.hintButtons[0].activeSelf);
        Restart();
        Assert.False(h.gameObject.activeSelf);
    }

    [Fact]
    public void J27_Scene5HintFollowsPaperShelfMixerAndBook()
    {
        Scene5Hint h = null;
        GameObject[] o = null;
        GameObject book = null;
        Room("Scene5Lab", () =>
        {
            h = Hint<Scene5Hint>("arrowsParent", "Scene5Hint1");
            EngineHost.Set(h, "bookColorsAnimation", book = Anim("BookColors", "Colors"));
            var machine = Make("Machine", typeof(ChemicalMachine));
            machine.SetActive(false);
            // Paper (index 0) and Item1 (index 4) are pickups and the rest are views; the inactive
            // ChemicalMachine is appended as index 9.
            o = "Paper ToShelf FromShelf FromShelf2 Item1 ToMixer ToShelf2 ToBook ToShelf3".Split(' ')
                .Select((n, i) => i == 0 || i == 4 ? Pick(n) : View(n)).Append(machine).ToArray();
            Controller<Scene5HintChangeController>(h, o);
        });
        Tap(h);
        win.YesButton();
        Assert.Equal("This lab is full of strange things. One of them must be useful.", Said);
        Press(o[0]);
        // Picking the paper hides the hint until the first shelf view is entered.
        Assert.False(h.gameObject.activeSelf);
        Press(o[1]);
        Assert.True(h.gameObject.activeSelf);
        Tap(h);
        Assert.Equal("Scene5Hint1", Arrow(h.arrowsParent));
        Press(o[2]);
        // Leaving the shelf hides both the hint and its arrows.
        Assert.False(h.gameObject.activeSelf || h.arrowsParent.activeSelf);
        Press(o[4]);
        Press(o[5]);
        EngineHost.Run(3.1f);
        Tap(h);
        Assert.Equal("Perhaps I can mix something here.", Said);
        Press(o[7]);
        Tap(h);
        // After the book view is entered, a tap plays the book colour animation.
        Assert.True(book.GetComponent<Animation>().isPlaying);
        Restart();
        Assert.False(h.gameObject.activeSelf);
        Press(o[6]);
        // After a reload the hint stays hidden, even once the second shelf view is entered.
        Assert.False(h.gameObject.activeSelf);
    }

    [Fact]
    public void J36_AdsConnectCountClicksShowInterstitialsAndRewardHints()
    {
        // A click is a mouse press followed by one engine step, so it is handled before the next
        // assertion.
        void Click() { EngineHost.PressMouseButton(); EngineHost.Step(); }
        // Offline from the start, the rewarded video cannot show, and a click after 3.1 s logs the
        // connection error without being counted.
        EngineHost.SetNetwork(false);
        Scene2Hint h = null;
        Room("Room", () => h = Hint<Scene2Hint>("arrow", "Scene2Hint1"));
        // Two counted clicks lead to an interstitial.
        ads.needClicksToShowAds = 2;
        Assert.False(ads.ShowRewardedVideo());
        EngineHost.Run(3.1f);
        Click();
        Assert.Equal(1, Logged("Error. Check internet connection!"));
        Assert.Equal(0, Logged("ClickCounter = 1"));
        Tap(h);
        AdsDialogWindow.Instance.NoButton();
        Click();
        Click();
        Assert.Equal(1, Logged("ClickCounter = 2"));
        // While offline the count reaches 2 but no interstitial is shown.
        Assert.Equal(0, Logged("ShowInt"));
        EngineHost.SetNetwork(true);
        EngineHost.Run(10);
        // Back online, the ads initialize once within 10 s.
        Assert.Equal(1, Logged("AdsInitializing"));
        Click();
        Click();
        // Two more clicks reach the count and show an interstitial, which closes, and the next
        // click starts the count again at 1.
        Assert.Equal(1, Logged("InterOnClosed"));
        Click();
        Assert.Equal(2, Logged("ClickCounter = 1"));
        MobileAds.FailLoads = true;
        EngineHost.Run(10);
        // With loads failing, the interstitial load fails once within 10 s.
        Assert.Equal(1, Logged("InterOnFailed"));
        MobileAds.FailLoads = false;

        // The tap opens the ad dialog again, since h has never been granted.
        Tap(h);
        Advertisement.ResultToReport = ShowResult.Skipped;
        Assert.True(ads.ShowRewardedVideo());
        Advertisement.ResultToReport = ShowResult.Failed;
        ads.ShowRewardedVideo();
        // Skipped and failed results give no arrow and leave blockCounter raised.
        Assert.True(Arrow(h.arrow) == null && ads.blockCounter);
        Advertisement.ResultToReport = ShowResult.Finished;
        ads.ShowRewardedVideo();
        // A finished video grants the hint, closes the dialog and lowers blockCounter.
        Assert.Equal("Scene2Hint1", Arrow(h.arrow));
        Assert.Equal("DialogDisappear", dialog.clip.name);
        Assert.False(ads.blockCounter);

        EngineHost.Run(115);
        Click();
        // By now the count has started over, so a third ClickCounter = 1 line appears.
        Assert.Equal(3, Logged("ClickCounter = 1"));
        EngineHost.StartScene("MainMenu");
        Click();
        // After MainMenu loads, one click logs the second ClickCounter = 2.
        Assert.Equal(2, Logged("ClickCounter = 2"));
        MobileAds.FailLoads = true;
        ads.LoadBannerAd();
        // A failing banner load logs BannerOnFailed once.
        Assert.Equal(1, Logged("BannerOnFailed"));
        MobileAds.FailLoads = false;
        EngineHost.Run(10);
        ads.BannerOnClose(null, null);
        EngineHost.Run(10);
        // After the retries and the closed banner, BannerInitialized has been logged three times
        // in all.
        Assert.Equal(3, Logged("BannerInitialized"));
        ads.HideBanner();
    }
}
