/*
 * Drives each room's hint button through its stages and checks three things: which arrow clip is
 * current, which phrase the dialog shows, and when the button hides. Room starts a new session,
 * builds the shared UI the hint path needs, then runs a per-test build that adds the room's own
 * objects. C records each of those objects in objs, so Press and React address them by creation
 * order, and Ctrl gives that same list to the room's hint controller. Every test rebuilds its room
 * with the same build to check that hint progress survives a restart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GlobalScripts;
using Scene10Kitchen;
using Scene11Loft;
using Scene13Cell;
using Scene6_1Basement;
using Scene6Basement;
using Scene7Corridor;
using Scene8ChidrensRoom;
using Scene9Bedroom;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneHintTests : GameTest
{
    /// <summary>
    /// The Text that the UIDialog writes into; the phrase assertions read it. It is reassigned on
    /// every Room call.
    /// </summary>
    Text said;
    /// <summary>
    /// Room objects in the order C created them; Press(i) and React(i) index into it, so each
    /// test's indices follow the order of the C calls in its build.
    /// </summary>
    List<GameObject> objs;

    /// <summary>A (re)start of the room with the persistent objects the hint path needs.</summary>
    void Room(string name, Action build)
    {
        // The restart assertions expect the room's hint progress to outlive this new session.
        EngineHost.NewSession();
        StartScene(name, () =>
        {
            // Tagged MainCamera so Camera.main can find it.
            Make("Camera", typeof(Camera)).tag = "MainCamera";
            Make("Ads", typeof(AdsController));
            var w = Make("AdsDialog", typeof(AdsDialogWindow), typeof(Animation)).GetComponent<AdsDialogWindow>();
            // Each named dialog field gets a bare object of the same name.
            foreach (var f in new[] { "dialogContainer", "dialogYesButton", "dialogNoButton", "dialogOKButton" }) EngineHost.Set(w, f, Make(f));
            EngineHost.Set(w, "dialogText", Make("Text", typeof(Text)).GetComponent<Text>());
            Make("Localization", typeof(LocalizationController));
            Make("GlobalScripts", typeof(DialogPhrase), typeof(GlobalSayPhrase));
            var d = Make("UIDialog", typeof(UIDialog), typeof(Button)).GetComponent<UIDialog>();
            EngineHost.Set(d, "message", said = Make("Message", typeof(Text)).GetComponent<Text>());
            EngineHost.Set(d, "hideButton", d.GetComponent<Button>());
            var ui = Make("AdditionalUI", typeof(AdditionalUIItemsController)).GetComponent<AdditionalUIItemsController>();
            // Three placeholder pictures are filled into the UI controller's hintButtons list.
            for (int i = 0; i < 3; i++) ui.hintButtons.Add(Make("HintPicture"));
            // The list is recreated inside the scene builder, right before build, so a rebuild
            // numbers the room's objects from 0 again.
            objs = new List<GameObject>();
            build();
        });
        // One engine step lets the new scene's objects start up before the test acts on them.
        EngineHost.Step();
    }

    /// <summary>
    /// Creates an object named name (default "o") holding one T, appends it to objs, and returns
    /// the component.
    /// </summary>
    T C<T>(string name = "o") where T : Component
    {
        var go = Make(name, typeof(T));
        objs.Add(go);
        return go.GetComponent<T>();
    }

    /// <summary>
    /// Builds a hint controller of type T and points its changeHintObjects at objs and its
    /// hintButton at the hint's object. Each build calls it last, once objs holds every indexed
    /// object. The returned object is what Scene11 and Scene13 store in the hint's hintController.
    /// </summary>
    GameObject Ctrl<T>(Component hint)
    {
        var c = Make("HintController", typeof(T)).GetComponent(typeof(T));
        EngineHost.Set(c, "changeHintObjects", objs);
        EngineHost.Set(c, "hintButton", hint.gameObject);
        return c.gameObject;
    }

    /// <summary>
    /// Creates the hint button component T and gives it the arrows object to show.
    /// </summary>
    static T Hint<T>(GameObject arrows) where T : Component
    {
        var h = Make("HintButton", typeof(T)).GetComponent<T>();
        EngineHost.Set(h, "arrowsParent", arrows);
        return h;
    }

    /// <summary>
    /// One Animation with n one-second clips, each named scene + "Hint" + i for i from 1 to n; for
    /// example, Arrows("Scene6", 2) holds Scene6Hint1 and Scene6Hint2. With n = 0 there are no
    /// clips, as in Scene10, whose stages only speak.
    /// </summary>
    static GameObject Arrows(string scene, int n)
    {
        var a = Make("Arrows", typeof(Animation));
        for (int i = 1; i <= n; i++) a.GetComponent<Animation>().AddClip(new AnimationClip { name = scene + "Hint" + i, length = 1 }, scene + "Hint" + i);
        return a;
    }

    /// <summary>
    /// An arrow stage counts as shown when the arrows are active and their Animation's current clip
    /// has that name.
    /// </summary>
    static void Shown(GameObject arrows, string clip)
    {
        Assert.True(arrows.activeSelf);
        Assert.Equal(clip, arrows.GetComponent<Animation>().clip.name);
    }

    /// <summary>A click on the hint button, and Yes in the dialog the first time.</summary>
    static void Ask(Component hint, bool yes = false)
    {
        EngineHost.Click(hint.gameObject);
        // Yes goes to the ads dialog singleton; the tests pass it on the first ask after a room
        // starts.
        if (yes) AdsDialogWindow.Instance.YesButton();
    }

    static void Pick(string key)
    {
        // The item is first put into the inventory's private items list under its key, then added
        // to the player's inventory by that key.
        var item = Make(key, typeof(InventoryItem)).GetComponent<InventoryItem>();
        EngineHost.Set(item, "key", key);
        EngineHost.Get<List<InventoryItem>>(SimpleQuest.Instance.Inventory, "items").Add(item);
        SimpleQuest.Instance.Inventory.AddItemToPlayerInventory(key);
    }

    /// <summary>
    /// Press sends OnPointerDown by message; React answers with an empty item key.
    /// </summary>
    void Press(int i) => objs[i].SendMessage("OnPointerDown", null);
    void React(int i) => objs[i].GetComponent<OnReactWithItemCheckpointChange>().ReactWithItem("");
    /// <summary>
    /// The hint button counts as available while its object is active.
    /// </summary>
    static bool On(Component c) => c.gameObject.activeSelf;

    /// <summary>
    /// Scene6 has two special controllers: the hint controller is made by hand, and the hint drives
    /// the poison, blur and wild guy objects.
    /// </summary>
    [Fact]
    public void J28_Scene6PoisonHintHoldsTheWildGuyThenDrawerArrows()
    {
        GameObject arrows = null, poison = null, guy = null;
        SpriteRenderer wall = null;
        Scene6Hint hint = null;
        var blur = new Material();
        Action build = () =>
        {
            // the controller starts before the button
            var c = Make("HintController", typeof(Scene6HintChangeController)).GetComponent<Scene6HintChangeController>();
            hint = Hint<Scene6Hint>(arrows = Arrows("Scene6", 2));
            var b = Make("Blur", typeof(BlurController)).GetComponent<BlurController>();
            wall = Make("Wall", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
            EngineHost.Set(b, "bluredItems", new List<GameObject> { wall.gameObject });
            EngineHost.Set(b, "blurMaterial", blur);
            var w = Make("WildGuy", typeof(WildGuyController)).GetComponent<WildGuyController>();
            var p = Make("Point");
            p.transform.localPosition = Vector3.right;
            // Twenty waypoints, all the same object at Vector3.right.
            EngineHost.Set(w, "wayPoints", Enumerable.Repeat(p, 20).ToList());
            EngineHost.Set(w, "wildGuy", guy = Make("Guy"));
            EngineHost.Set(w, "deadScreenCanvas", Make("Dead"));
            poison = Make("Poison", typeof(Animation));
            poison.SetActive(false);
            EngineHost.Set(hint, "blurObject", b.gameObject);
            EngineHost.Set(hint, "poisonObject", poison);
            EngineHost.Set(hint, "wildGuyController", w);
            C<OnReactWithItemCheckpointChange>();
            (c.changeHintObjects, c.hintButton) = (objs, hint.gameObject);
        };
        Room("Scene6", build);
        EngineHost.Run(2.9f);
        // The first hint shows the poison and puts the blur material on the wall. 2.5 s later the
        // guy is at the origin; 0.2 s after that, the poison is hidden, the wall has no material
        // and the guy is back at Vector3.right.
        Ask(hint, true);
        Assert.True(poison.activeSelf);
        Assert.Same(blur, wall.material);
        EngineHost.Run(2.5f);
        Assert.Equal(Vector3.zero, guy.transform.localPosition);
        EngineHost.Run(0.2f);
        Assert.False(poison.activeSelf);
        Assert.Null(wall.material);
        Assert.Equal(Vector3.right, guy.transform.localPosition);

        // After the checkpoint the arrows point at stage 1; taking the Hammer hides them, and the
        // next ask points at stage 2.
        React(0);
        Ask(hint);
        Shown(arrows, "Scene6Hint1");
        Pick("Hammer");
        Assert.False(arrows.activeSelf);
        Ask(hint);
        Shown(arrows, "Scene6Hint2");
        // After a restart the button is still on and still points at stage 2. Meat does not change
        // that; Fork hides the button, and it stays hidden through another restart.
        Room("Scene6", build);
        Assert.True(On(hint));
        Ask(hint, true);
        Shown(arrows, "Scene6Hint2");
        Pick("Meat");
        Ask(hint);
        Shown(arrows, "Scene6Hint2");
        Pick("Fork");
        Assert.False(On(hint));
        Room("Scene6", build);
        Assert.False(On(hint));
    }

    [Fact]
    public void J29_Scene6_1ArrowThenPicturePhrase()
    {
        GameObject arrows = null;
        Scene6_1Hint hint = null;
        Action build = () =>
        {
            hint = Hint<Scene6_1Hint>(arrows = Arrows("Scene6_1", 1));
            C<OnClickSetActiveObjects>();
            C<OnClickSetActiveObjects>();
            C<OnReactWithItemCheckpointChange>();
            Ctrl<Scene6_1HintChangeController>(hint);
        };
        Room("Scene6_1", build);
        // Objects 0 and 1 are the two click objects: pressing 1 hides the button and pressing 0
        // lets it be used again.
        Press(1);
        Assert.False(On(hint));
        Press(0);
        Ask(hint, true);
        Shown(arrows, "Scene6_1Hint1");
        // The arrows hide on their own within 3.1 s.
        EngineHost.Run(3.1f);
        Assert.False(arrows.activeSelf);
        // After the checkpoint the same press order brings the button back, and the stage now
        // speaks instead of showing arrows. The Amulet ends the hints; after a restart, pressing 0
        // no longer brings the button back.
        React(2);
        Press(1);
        Press(0);
        Assert.True(On(hint));
        Ask(hint);
        Assert.Equal("There is something odd about that picture.", said.text);
        Pick("Amulet");
        Assert.False(On(hint));
        Room("Scene6_1", build);
        Press(0);
        Assert.False(On(hint));
    }

    [Fact]
    public void J30_Scene7BookLadderAndSkeleton()
    {
        GameObject arrows = null;
        Scene7Hint hint = null;
        Action build = () =>
        {
            hint = Hint<Scene7Hint>(arrows = Arrows("Scene7", 1));
            C<OnClickSetActiveObjects>();
            C<OnClickSetActiveObjects>();
            // Index 2 is the book puzzle, given its own center button object; 3 and 4 are click
            // objects, and 5 and 6 are item checkpoints.
            C<BookGameLogic>().centerButton = Make("Center", typeof(BookCenterButton));
            for (int i = 0; i < 2; i++) C<OnClickSetActiveObjects>();
            for (int i = 0; i < 2; i++) C<OnReactWithItemCheckpointChange>();
            Ctrl<Scene7HintChangeController>(hint);
        };
        Room("Scene7", build);
        Ask(hint, true);
        Shown(arrows, "Scene7Hint1");
        // Pressing 0 hides the arrows, and the next ask speaks; pressing 1 brings the arrows back.
        Press(0);
        Assert.False(arrows.activeSelf);
        Ask(hint);
        Assert.Equal("The corridor must have a way forward.", said.text);
        Press(1);
        Ask(hint);
        Shown(arrows, "Scene7Hint1");
        // Pressing 3 hides the button and pressing 4 shows it again.
        Press(3);
        Assert.False(On(hint));
        Press(4);
        Assert.True(On(hint));
        // After checkpoint 5 and 3 s of run time, the door phrase is said; checkpoint 6 ends the
        // hints.
        React(5);
        EngineHost.Run(3);
        Ask(hint);
        Assert.Equal("Let me try what I have on that door.", said.text);
        React(6);
        Assert.False(On(hint));
        Room("Scene7", build);
        Assert.False(On(hint));
    }

    [Fact]
    public void J31_Scene8BoxAlphabetDollsAndWall()
    {
        GameObject arrows = null;
        Scene8Hint hint = null;
        AlphabetDoorClickCounter door = null;
        DollsMinigame dolls = null;
        Action build = () =>
        {
            hint = Hint<Scene8Hint>(arrows = Arrows("Scene8", 3));
            // Indices: 0 is an item checkpoint, 1 the dolls, 2 the alphabet door, 3 an item
            // checkpoint, 4 and 5 collider clicks, 6 to 9 click objects.
            C<OnReactWithItemCheckpointChange>();
            dolls = C<DollsMinigame>();
            door = C<AlphabetDoorClickCounter>();
            // The door sits under a blur controller object named Alphabet.
            door.transform.parent = Make("Alphabet", typeof(BlurController)).transform;
            C<OnReactWithItemCheckpointChange>();
            for (int i = 0; i < 2; i++) C<OnColliderClickCheckpointChange>();
            for (int i = 0; i < 4; i++) C<OnClickSetActiveObjects>();
            Ctrl<Scene8HintChangeController>(hint);
        };
        Room("Scene8", build);
        Ask(hint, true);
        Shown(arrows, "Scene8Hint1");
        React(0);
        Ask(hint);
        Shown(arrows, "Scene8Hint2");
        // Solving the dolls hides the button until collider 4 is pressed; that leads to stage 3.
        dolls.CheckDolls();
        Assert.False(On(hint));
        Press(4);
        Ask(hint);
        Shown(arrows, "Scene8Hint3");
        // Three clicks on the alphabet door, then leaving it, move the hint from arrows to the
        // toys phrase.
        for (int i = 0; i < 3; i++) door.AddClick('Q');
        Press(7); // back from the alphabet to the right side
        Ask(hint);
        Assert.Equal("The toys in this room seem to be arranged on purpose.", said.text);
        // Checkpoint 3 hides the button; pressing collider 5 keeps it hidden, as does a restart.
        React(3);
        Assert.False(On(hint));
        Press(5);
        Assert.False(On(hint));
        Room("Scene8", build);
        Assert.False(On(hint));
    }

    [Fact]
    public void J32_Scene9PianoBoxAndMatches()
    {
        GameObject arrows = null;
        Scene9Hint hint = null;
        MatchesGameController matches = null;
        Action build = () =>
        {
            hint = Hint<Scene9Hint>(arrows = Arrows("Scene9", 1));
            // The match hint's one-second clip does not autoplay, so isPlaying later shows that
            // the hint itself started it.
            var a = (hint.matchHintObject = Make("MatchHint")).AddComponent<Animation>();
            a.clip = new AnimationClip { length = 1 };
            a.playAutomatically = false;
            hint.correctMatch = Make("CorrectMatch", typeof(MatchesDragController));
            // The last stage is expected to set the correct match's startPos to this position.
            hint.correctMatch.transform.position = Vector3.one;
            // Indices: 0 and 1 collider clicks, 2 and 3 click objects, 4 piano, 5 item checkpoint,
            // 6 and 7 click objects, 8 item checkpoint, 9 matches.
            for (int i = 0; i < 2; i++) C<OnColliderClickCheckpointChange>();
            for (int i = 0; i < 2; i++) C<OnClickSetActiveObjects>();
            C<PianoController>();
            C<OnReactWithItemCheckpointChange>();
            for (int i = 0; i < 2; i++) C<OnClickSetActiveObjects>();
            C<OnReactWithItemCheckpointChange>();
            matches = C<MatchesGameController>();
            // The matches game gets a CorrectPosition child and uses a checkpoint component on its
            // own object as boxCheckpoint.
            Make("CorrectPosition").transform.parent = matches.transform;
            matches.boxCheckpoint = matches.gameObject.AddComponent<LocalSceneCheckpointChangeObject>();
            Ctrl<Scene9HintChangeController>(hint);
        };
        Room("Scene9", build);
        Ask(hint, true);
        Shown(arrows, "Scene9Hint1");
        Press(0);
        Assert.False(On(hint));
        Press(2);
        Ask(hint);
        Assert.Equal("Maybe the piano holds a secret.", said.text);
        // Pressing 3 hides the button; checkpoint 5, then press 6 and 3 s, lead to the matches
        // phrase.
        Press(3);
        Assert.False(On(hint));
        React(5);
        Press(6);
        EngineHost.Run(3);
        Ask(hint);
        Assert.Equal("Those matches could form a shape.", said.text);
        // After checkpoint 8, asking plays the match hint, and OpenBox ends the hints.
        React(8);
        Ask(hint);
        Assert.True(hint.matchHintObject.GetComponent<Animation>().isPlaying);
        Assert.Equal(Vector3.one, hint.correctMatch.GetComponent<MatchesDragController>().startPos);
        matches.OpenBox();
        Assert.False(On(hint));
        Room("Scene9", build);
        Assert.False(On(hint));
    }

    [Fact]
    public void J33_Scene10PhrasesBySideUntilTheItemsAreTaken()
    {
        Scene10Hint hint = null;
        Action build = () =>
        {
            // No arrow clips: every Scene10 stage speaks.
            hint = Hint<Scene10Hint>(Arrows("Scene10", 0));
            C<OnClickSetActiveObjects>();
            C<OnClickSetActiveObjects>();
            Ctrl<Scene10HintChangeController>(hint);
        };
        Room("Scene10", build);
        Ask(hint, true);
        Assert.Equal("The kitchen has tools I could use.", said.text);
        // After pressing 0 and 3 s of run time, a different phrase is said.
        Press(0);
        EngineHost.Run(3);
        Ask(hint);
        Assert.Equal("I need to put a few things together.", said.text);
        // MetalStick hides the button until 1 is pressed. ScotchTape and GardenScissors hide it
        // for good, even after a restart and a press on 0.
        Pick("MetalStick");
        Assert.False(On(hint));
        Press(1);
        Assert.True(On(hint));
        Pick("ScotchTape");
        Pick("GardenScissors");
        Assert.False(On(hint));
        Room("Scene10", build);
        Assert.False(On(hint));
        Press(0);
        Assert.False(On(hint));
    }

    [Fact]
    public void J34_Scene11CrutchStageSwitchesBackToTheMainScreen()
    {
        GameObject arrows = null;
        Scene11Hint hint = null;
        Action build = () =>
        {
            hint = Hint<Scene11Hint>(arrows = Arrows("Scene11", 3));
            // Indices: 0 item checkpoint, 1 collider, 2 item checkpoint, 3 to 5 click objects, 6
            // Main (inactive), 7 Switcher, 8 click object, 9 crutch game, 10 and 11 colliders, 12
            // and 13 click objects, 14 robot, 15 stripper (inactive).
            C<OnReactWithItemCheckpointChange>();
            C<OnColliderClickCheckpointChange>();
            C<OnReactWithItemCheckpointChange>();
            for (int i = 0; i < 3; i++) C<OnClickSetActiveObjects>();
            C<Transform>("Main").gameObject.SetActive(false);
            C<Transform>("Switcher");
            C<OnClickSetActiveObjects>();
            C<CrutchGameController>();
            for (int i = 0; i < 2; i++) C<OnColliderClickCheckpointChange>();
            for (int i = 0; i < 2; i++) C<OnClickSetActiveObjects>();
            C<RobotGameStateController>();
            C<StripperReaction>().gameObject.SetActive(false);
            EngineHost.Set(hint, "hintController", Ctrl<Scene11HintChangeController>(hint));
        };
        Room("Scene11", build);
        Ask(hint, true);
        Assert.Equal("The loft is a mess. Something here still works.", said.text);
        React(0);
        Ask(hint);
        Shown(arrows, "Scene11Hint1");
        Pick("Crutch");
        Assert.False(On(hint));
        Press(5);
        Assert.True(On(hint));
        EngineHost.Run(3);
        Ask(hint);
        Assert.Equal("That switch box looks important.", said.text);
        React(2);
        Ask(hint);
        // At this stage one ask activates Main, hides Switcher, hides the button and shows arrow
        // stage 3.
        Assert.True(objs[6].activeSelf);
        Assert.False(objs[7].activeSelf);
        Assert.False(On(hint));
        Shown(arrows, "Scene11Hint3");
        Room("Scene11", build);
        // After a restart, press 8 and an ask again switch back to Main.
        Press(8);
        Ask(hint, true);
        Assert.True(objs[6].activeSelf);
        Assert.False(objs[7].activeSelf);
    }

    [Fact]
    public void J35_Scene13ArrowsThenTheHintPicture()
    {
        GameObject arrows = null, cut = null;
        Scene13Hint hint = null;
        Action build = () =>
        {
            // arrow2 is an extra arrow object; the first stage leaves it inactive.
            hint = Hint<Scene13Hint>(arrows = Arrows("Scene13", 3));
            hint.arrow2 = Make("Arrow2");
            for (int i = 0; i < 2; i++) C<OnColliderClickCheckpointChange>();
            for (int i = 0; i < 4; i++) C<OnClickSetActiveObjects>();
            // The hands object carries all the components listed and is its own
            // handsFreeCheckpoint. It is added to objs by hand, so it sits at index 6, before the
            // sink at 7.
            var hands = Make("Hands", typeof(HandsGameLogicController), typeof(BoxCollider2D), typeof(AudioSource), typeof(SpriteRenderer), typeof(Animation), typeof(LocalSceneCheckpointChangeObject));
            hands.GetComponent<HandsGameLogicController>().handsFreeCheckpoint = hands;
            objs.Add(hands);
            C<SinkController>();
            // The cut point is not in objs; it starts as an inactive trigger.
            cut = Make("ArmatureCutPoint", typeof(BoxCollider2D));
            cut.GetComponent<BoxCollider2D>().isTrigger = true;
            cut.SetActive(false);
            EngineHost.Set(hint, "hintController", Ctrl<Scene13HintChangeController>(hint));
        };
        Room("Scene13", build);
        Ask(hint, true);
        Shown(arrows, "Scene13Hint1");
        Assert.False(hint.arrow2.activeSelf);
        // Once it is active and a step has passed, the hint moves to arrow stage 2.
        cut.SetActive(true);
        EngineHost.Step();
        Ask(hint);
        Shown(arrows, "Scene13Hint2");
        Press(0);
        Ask(hint);
        Shown(arrows, "Scene13Hint3");
        // Pressing 4 hides the button. A picture handed to OnHintButtonPress brings it back, and
        // the next ask plays that picture, says the phrase and hides the button.
        Press(4);
        Assert.False(On(hint));
        var picture = Make("Picture", typeof(Animation));
        picture.GetComponent<Animation>().clip = new AnimationClip { length = 1 };
        AdditionalUIItemsController.Instance.OnHintButtonPress(picture);
        Assert.True(On(hint));
        Ask(hint);
        Assert.True(picture.GetComponent<Animation>().isPlaying);
        Assert.Equal("The telephone might be my way out.", said.text);
        Assert.False(On(hint));
        Room("Scene13", build);
        Assert.False(On(hint));
    }
}
