/*
 * Drives the scene puzzles from the main door through the nursery as xUnit facts. Each test builds
 * a small scene in code through Room. Room registers an inventory-manager prefab holding the given
 * item keys, then starts the named scene with a camera, an inventory UI with one slot and an
 * inventory animation controller, and only then runs the test's own builder. The input helpers
 * simulate clicks, pointer presses, mouse drags and dragging the first inventory slot onto a
 * target. Run and Step advance the hosted engine so animations and delayed effects can be checked
 * at chosen moments. The nursery tests share instance fields that Room8 fills, so Room8 must run
 * first.
 */
using System.Collections.Generic;
using System.Linq;
using GlobalScripts;
using Scene2HouseMainDoor;
using Scene3Bathroom;
using Scene6Basement;
using Scene6_1Basement;
using Scene7Corridor;
using Scene8ChidrensRoom;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.EngineHost;
using T = System.Type;

public class MainDoorToNurseryPuzzleTests : GameTest
{
    /// <summary>
    /// Registers the prefab before StartScene so that the new scene's inventory manager knows
    /// exactly the keys passed in items. build runs after the shared UI exists, so objects it
    /// creates can already find those singletons. The closing Step advances the host once, so the
    /// test starts from a scene that has been updated.
    /// </summary>
    static void Room(string scene, System.Action build, params string[] items)
    {
        RegisterPrefab("Prefabs/InventoryManager", Prefab(() =>
        {
            var m = New<InventoryManager>();
            // Each key becomes its own InventoryItem through the private "key" field. With no
            // keys, the list is empty.
            Set(m, "items", items.Select(k => { var i = New<InventoryItem>(); Set(i, "key", k); return i; }).ToList());
            return m.gameObject;
        }));
        StartScene(scene, () =>
        {
            // The MainCamera tag lets Camera.main find this camera, and Px converts through it.
            Make("Cam", typeof(Camera)).tag = "MainCamera";
            var ui = New<UIInventory>();
            ui.tag = "Inventory";
            ui.itemPickEffect = Prefab(() => Make("Fx"));
            // Only one slot is made, and Use always drags slot 0.
            New<UIItem>(typeof(RectTransform)).transform.SetParent(ui.transform);
            var a = New<InventoryAnimationController>(typeof(Animation));
            a.inventoryObject = a.gameObject;
            a.openInvField = a.closeInvField = Make("Field");
            build();
        });
        Step();
    }

    /// <summary>
    /// Creates an object named after X with the extra components first and X last, then returns X.
    /// For example, New&lt;LockCell&gt;(Box, typeof(SpriteRenderer)) yields an object "LockCell"
    /// with a BoxCollider2D, a SpriteRenderer and a LockCell.
    /// </summary>
    static X New<X>(params T[] t) where X : Component => Make(typeof(X).Name, t.Append(typeof(X)).ToArray()).GetComponent<X>();
    static X At<X>(Component parent, Vector3 p, params T[] t) where X : Component
    {
        var x = New<X>(t);
        // The position is set after parenting, so p is a world position.
        if (parent) x.transform.SetParent(parent.transform);
        x.transform.position = p;
        return x;
    }
    static T Box => typeof(BoxCollider2D);
    static T Drg => typeof(DraggableCollider);
    /// <summary>
    /// Adds an Animation with a 0.5 s clip that does not start on its own. This is why the tests
    /// wait 0.6 s to get past an animation's end.
    /// </summary>
    static X Anim<X>(params T[] t) where X : Component
    {
        var a = New<X>(t.Append(typeof(Animation)).ToArray()).GetComponent<Animation>();
        a.clip = new AnimationClip { length = .5f };
        a.playAutomatically = false;
        return a.GetComponent<X>();
    }
    static GameObject Any() => Make("Any", typeof(OnClickSetActiveObjects), typeof(OnReactWithItemCheckpointChange), typeof(OnColliderClickCheckpointChange), typeof(OnColliderClickLoadScene));
    /// <summary>
    /// Null entries become Any() objects so that list positions are kept. For example, L(null, bal,
    /// null) gives three objects with bal's object at index 1.
    /// </summary>
    static List<GameObject> L(params Component[] a) => a.Select(c => c ? c.gameObject : Any()).ToList();
    /// <summary>
    /// Makes an object whose click activates target when on is true and deactivates it otherwise.
    /// </summary>
    static GameObject Toggle(bool on, GameObject target)
    {
        var b = New<OnClickSetActiveObjects>();
        Set(b, on ? "onClickActivateObjects" : "onClickDisactivateObjects", new List<GameObject> { target });
        return b.gameObject;
    }
    static void Chk(Component g, string key)
    {
        // Reuses an existing checkpoint-change component if there is one, so calling this on an
        // object that already has one does not add a second.
        var c = g.GetComponent<LocalSceneCheckpointChangeObject>() ?? g.gameObject.AddComponent<LocalSceneCheckpointChangeObject>();
        c.key = key;
        // The chained assignment sets both value and ignoreAnimationComponent to true.
        c.value = c.ignoreAnimationComponent = true;
    }
    static bool Local(string key) => SimpleQuest.Instance.Checkpoints.GetLocalSceneCheckPoint(key);
    static bool Has(string key) => SimpleQuest.Instance.Inventory.PlayerHasItem(key);
    static void Give(string key) => SimpleQuest.Instance.Inventory.AddItemToPlayerInventory(key);
    static AudioClip Sound() => AudioClip.Create("s", 10, 1, 10, false);
    static bool Playing(Component c) => c.GetComponent<Animation>().isPlaying;
    /// <summary>
    /// SetMousePosition takes screen coordinates, so world positions are projected through the main
    /// camera.
    /// </summary>
    static Vector3 Px(Vector3 world) => Camera.main.WorldToScreenPoint(world);

    static void Click(Component c) => EngineHost.Click(c.gameObject);
    /// <summary>
    /// Calls OnPointerDown with null event data on every pointer-down handler of the object.
    /// </summary>
    static void Press(GameObject g) { foreach (var h in g.GetComponents<IPointerDownHandler>()) h.OnPointerDown(null); }

    static void Drag(Component g, Vector3 to)
    {
        // The mouse is placed over the object before OnMouseDown and moved to the target before
        // OnMouseDrag. The drag and the release therefore both see the target position.
        SetMousePosition(Px(g.transform.position));
        g.SendMessage("OnMouseDown");
        SetMousePosition(Px(to));
        g.SendMessage("OnMouseDrag");
        g.SendMessage("OnMouseUp");
    }

    static void Use(Component target)
    {
        // Drags the first inventory slot and releases it over the target's screen position, which
        // applies that slot's item to the target.
        var d = UIInventory.Instance.GetAllItemsSlots()[0].GetComponent<UIDragableElement>();
        d.OnBeginDrag(null);
        SetMousePosition(Px(target.transform.position));
        d.OnDrag(null);
        d.OnEndDrag(null);
    }

    [Fact]
    public void J38_BalusterPlanksAndWindow()
    {
        BulkEventTrigger bal = null;
        WindowTrigger win = null;
        OnReactWithItemCheckpointChange p1 = null, p2 = null;
        var fall = Sound();
        Room("Scene2HouseMainDoor", () =>
        {
            // The baluster both animates and changes the inventory: its InventoryChangeObject uses
            // the key "Baluster", and Chk sets the BalusterPicked checkpoint.
            bal = Anim<BulkEventTrigger>(Box, typeof(InventoryChangeObject));
            bal.GetComponent<InventoryChangeObject>().key = "Baluster";
            Chk(bal, "BalusterPicked");
            Set(bal, "sounds", new List<AudioClip> { fall });
            p1 = Anim<OnReactWithItemCheckpointChange>(Box);
            p1.transform.position = Vector3.left * 4;
            p1.itemKey = "Crowbar";
            p2 = Anim<OnReactWithItemCheckpointChange>();
            var pc = New<PlanksAnimController>();
            pc.planks1 = p1.gameObject;
            pc.planks2 = p2.gameObject;
            pc.fallSound = fall;
            Chk(win = Anim<WindowTrigger>(), "WindowOpen");
            var hc = New<Scene2HintChangeController>();
            // The hint list keeps bal at index 1, with the other entries filled by Any().
            hc.changeHintObjects = L(null, bal, null);
            var h = New<Scene2Hint>();
            h.arrow = Make("Arrow");
            hc.hintButton = h.gameObject;
        }, "Crowbar", "Baluster");
        Give("Crowbar");

        // The first click starts the 0.5 s animation. The second click, after 0.6 s, is expected
        // not to replay it, and a SoundProcess is expected to exist.
        Click(bal);
        Assert.True(Playing(bal));
        Run(0.6f);
        Click(bal);
        Assert.False(Playing(bal));
        Assert.NotNull(Object.FindObjectOfType<SoundProcess>());
        // The press picks the baluster up. After the 0.5 s clip, both the item and the checkpoint
        // are expected.
        Press(bal.gameObject);
        Run(0.5f);
        Assert.True(Has("Baluster") && Local("BalusterPicked"));

        // Using the crowbar on the first planks is expected to animate the second planks instead.
        // After 2.1 s, four AudioSources are expected to be playing the fall clip.
        Use(p1);
        Assert.True(Playing(p2) && !Playing(p1));
        Run(2.1f);
        Assert.Equal(4, Object.FindObjectsOfType<AudioSource>().Count(s => s.clip == fall));

        Click(win);
        // The WindowOpen checkpoint is still false at 0.4 s and becomes true by 0.6 s, which
        // brackets the 0.5 s clip.
        Run(0.4f);
        Assert.False(Local("WindowOpen"));
        Run(0.2f);
        Assert.True(Local("WindowOpen"));
    }

    [Fact]
    public void J39_SwabGivesTheGloves()
    {
        OnReactWithItemInventoryChange sink = null;
        SwabAnimProcessController c = null;
        Room("Scene3Bathroom", () =>
        {
            sink = New<OnReactWithItemInventoryChange>(Box);
            // The chained assignment sets the reacting item key and the key of the inventory
            // change to "Swab", and the action at the next line removes it.
            sink.itemKey = sink.GetComponent<InventoryChangeObject>().key = "Swab";
            sink.GetComponent<InventoryChangeObject>().action = InventoryItemAction.REMOVE;
            Chk(c = New<SwabAnimProcessController>(), "SwabUsed");
            c.swabReactObject = sink.gameObject;
            c.swabAnim = Anim<Transform>().gameObject;
            c.glovesAnim = Anim<Transform>().gameObject;
            // Both animations start hidden, so the asserts below can see each one switch on and
            // off.
            c.swabAnim.SetActive(false);
            c.glovesAnim.SetActive(false);
            c.glovesPickObject = New<OnColliderClickInventoryChange>(Box).gameObject;
            c.glovesPickObject.GetComponent<InventoryChangeObject>().key = "Gloves";
        }, "Swab", "Gloves");
        Give("Swab");

        Use(sink);
        // Right after the use, the swab is gone and its animation shows. The SwabUsed checkpoint
        // waits for the 0.5 s clip; the gloves arrive and hide about a second later.
        Assert.True(c.swabAnim.activeSelf && !Has("Swab") && !Local("SwabUsed"));
        Run(0.6f);
        Assert.True(Local("SwabUsed") && c.glovesAnim.activeSelf && !c.swabAnim.activeSelf);
        Run(1f);
        Assert.True(Has("Gloves") && !c.glovesAnim.activeSelf);
    }

    [Fact]
    public void J40_RedBoxCode()
    {
        RedboxManager m = null;
        var btn = new RedboxButton[4];
        Room("Scene4Hall", () =>
        {
            m = New<RedboxManager>();
            m.code = "213";
            m.lightSprite = New<SpriteRenderer>();
            Sprite S() => Sprite.Create(null, default, default);
            m.greyLed = S();
            m.greenLed = S();
            m.redLed = S();
            var row = At<Transform>(m, default);
            // Buttons are made only for numbers 1 to 3, so btn[0] stays null.
            for (int i = 1; i < 4; i++) (btn[i] = At<RedboxButton>(row, default, typeof(SpriteRenderer))).buttonNumber = i;
            Chk((m.secretBox = Make("Secret")).transform, "RedBoxOpen");
            m.secretBox.SetActive(false);
        });
        // Each digit selects a button through c - '0'. For example, '2' clicks btn[2].
        void Code(string s) { foreach (var c in s) Click(btn[c - '0']); }

        // A wrong code is expected to light the red LED, which falls back to grey after about a
        // second.
        Code("111");
        Assert.Same(m.redLed, m.lightSprite.sprite);
        Run(1.1f);
        Assert.Same(m.greyLed, m.lightSprite.sprite);
        // The right code lights green at once. The secret box and the RedBoxOpen checkpoint are
        // expected only after the delay.
        Code("213");
        Assert.Same(m.greenLed, m.lightSprite.sprite);
        Assert.False(m.secretBox.activeSelf);
        Run(1.1f);
        Assert.True(m.secretBox.activeSelf && Local("RedBoxOpen"));
        // Once the box is open, a further wrong code is expected to leave the LED grey.
        Code("111");
        Assert.Same(m.greyLed, m.lightSprite.sprite);
    }

    [Fact]
    public void J41_ChemicalMachine()
    {
        ChemicalMachine m = null;
        GameObject scorpion = null, open = null, exit = null;
        LeverArmController lever = null;
        ScorpionSlot sslot = null;
        var slots = new List<ChemicalSlot>();
        var pots = new PotionDragController[3];
        Room("Scene5Lab", () =>
        {
            m = New<ChemicalMachine>(typeof(AudioSource));
            foreach (var f in new[] { "whiteSmoke", "greenSmoke" }) Set(m, f, New<ParticleSystem>());
            Set(m, "poisonButton", New<Button>());
            foreach (var f in new[] { "successSound", "unsuccessSound" }) Set(m, f, Sound());
            Set(m, "winPanel", Make("Win"));
            Set(m, "ScorpionItemKey", "Scorpion");
            Set(m, "PoisonItemKey", "Poison");
            // The slots form two rows of four, at column i % 4 and row i / 4. For example, i = 0
            // is placed at (-6, 3) and i = 5 at (-3, 0).
            for (int i = 0; i < 8; i++) slots.Add(At<ChemicalSlot>(m, new Vector2(-6 + 3 * (i % 4), 3 - 3 * (i / 4)), Box));
            sslot = At<ScorpionSlot>(m, new Vector2(6, 0), Box);
            for (int i = 0; i < 3; i++) Set(pots[i] = At<PotionDragController>(m, new Vector2(-6 + 3 * i, -4), Box, Drg), "potion", (ChemicalPotions)i);
            scorpion = At<ScorpionDragController>(m, new Vector2(3, -4), Box, Drg).gameObject;
            exit = Toggle(false, m.gameObject);
            Set(lever = At<LeverArmController>(m, new Vector2(6, -4), Box), "exitObject", exit);
            open = Toggle(true, m.gameObject);
            // The machine starts inactive and is shown by pressing the open toggle.
            m.gameObject.SetActive(false);
        }, "Scorpion", "Poison");
        // Deactivates and then reactivates the machine, followed by one Step, so that the
        // scorpion's visibility and the slots can be re-evaluated.
        void Reopen() { Press(exit); Press(open); Step(); }

        // The scorpion stays hidden until the player holds a Scorpion, and it appears on the next
        // reopen.
        Press(open);
        Assert.False(scorpion.activeSelf);
        Give("Scorpion");
        Reopen();
        Assert.True(scorpion.activeSelf);
        Drag(pots[0], slots[0].transform.position);
        Drag(scorpion.transform, sslot.transform.position);
        Assert.True(slots[0].IsSlotActive && sslot.IsScorpionInSlot && !scorpion.activeSelf);
        // One potion with the scorpion is expected to give white smoke and clear the slot. The
        // next reopen then brings back the scorpion.
        Click(lever);
        Assert.True(Get<ParticleSystem>(m, "whiteSmoke").isPlaying && !slots[0].IsSlotActive);
        Reopen();
        Assert.True(scorpion.activeSelf && !sslot.IsScorpionInSlot);

        // The string selects the potion for each slot: pots[0] goes into slots 0 to 3, pots[1]
        // into slots 4 to 6, and pots[2] into slot 7. The test expects this filling to succeed.
        for (int i = 0; i < 8; i++) Drag(pots["00001112"[i] - '0'], slots[i].transform.position);
        Drag(scorpion.transform, sslot.transform.position);
        Click(lever);
        Assert.True(Get<ParticleSystem>(m, "greenSmoke").isPlaying && Has("Scorpion"));
        Run(2.1f);
        // After the green smoke, Poison is expected to replace Scorpion, the
        // LaboratoryGameCompleted checkpoint to be set and the lever to be back at identity
        // rotation.
        Assert.True(Has("Poison") && !Has("Scorpion") && Local("LaboratoryGameCompleted"));
        Assert.True(lever.transform.rotation == Quaternion.identity);
        Click(lever);
        Assert.Same(Get<AudioClip>(m, "successSound"), m.GetComponent<AudioSource>().clip);
    }

    [Fact]
    public void J42_WildGuyWalksUnlessTheHintIsOpen()
    {
        GameObject guy = null, canvas = null;
        UIDeadScreen dead = null;
        HintButton hint = null;
        int loads = 0;
        Room("Scene6Basement", () =>
        {
            // Counts how many times the scene builder runs, so a reload after restart shows up as
            // 2.
            loads++;
            canvas = Make("Canvas");
            dead = At<UIDeadScreen>(canvas.transform, default, typeof(Image));
            Set(dead, "restartButton", New<Button>());
            Set(dead, "deadText", Make("Text"));
            New<AdsController>();
            New<AdsDialogWindow>(typeof(Animation));
            Set(hint = New<HintButton>(), "freeHint", true);
            var w = New<WildGuyController>();
            // The waypoints lie at x = 1 and x = 2.
            Set(w, "wayPoints", L(At<Transform>(null, Vector3.right), At<Transform>(null, Vector3.right * 2)));
            Set(w, "wildGuy", guy = Make("Guy"));
            Set(w, "deadScreenCanvas", canvas);
            Set(w, "deadScreen", dead);
        });

        // After 3.1 s the guy is expected at the first waypoint.
        Run(3.1f);
        Assert.Equal(1f, guy.transform.localPosition.x);
        // Opening the free hint is expected to hold the guy at x = 1. Answering No in the ads
        // dialog lets him reach x = 2.
        Click(hint);
        Run(1.5f);
        Assert.Equal(1f, guy.transform.localPosition.x);
        AdsDialogWindow.Instance.NoButton();
        Step();
        Assert.Equal(2f, guy.transform.localPosition.x);
        // The dead-screen canvas is expected to appear about a second after the guy reaches the
        // last waypoint.
        Assert.False(canvas.activeSelf);
        Run(1f);
        Assert.True(canvas.activeSelf);
        Run(1.1f);
        // Restart is expected to reload the scene, which runs the builder a second time.
        Get<Button>(dead, "restartButton").onClick.Invoke();
        Step(3);
        Assert.Equal(2, loads);
    }

    [Fact]
    public void J43_Lock371OpensTheBasement()
    {
        var cells = new LockCell[3];
        Lock371 lk = null;
        OpenButton open = null;
        // Registers the target scene so the door's load has a scene to go to.
        RegisterScene("Scene6_1Basement");
        Room("Scene6Basement", () =>
        {
            lk = New<Lock371>();
            for (int i = 0; i < 3; i++)
            {
                cells[i] = New<LockCell>(Box, typeof(SpriteRenderer));
                foreach (var f in new[] { "imgCell", "imgNum" }) Set(cells[i], f, cells[i].GetComponent<SpriteRenderer>());
                // Each cell gets nine empty number sprites.
                Set(cells[i], "numbers", new List<Sprite>(new Sprite[9]));
                Set(lk, new[] { "firstCell", "secondCell", "thirdCell" }[i], cells[i]);
            }
            Set(lk, "pressImg", Make("Press"));
            var door = New<SceneLoadByName>(typeof(OnColliderClickLoadScene));
            Set(door, "sceneName", "Scene6_1Basement");
            Set(lk, "openDoor", door.gameObject);
            Set(open = New<OpenButton>(Box), "lock371", lk);
        });
        void Stop(LockCell c, int n)
        {
            while (c.CurrentCodeNumber != n || c.CurrentState != LockCellState.STOP) Step();
            Click(c);
            Assert.Equal(LockCellState.LOCK, c.CurrentState);
        }

        // The combination 3-7-2 is expected to leave the lock in place.
        Stop(cells[0], 3);
        Stop(cells[1], 7);
        Stop(cells[2], 2);
        Click(open);
        Assert.True(lk.gameObject.activeSelf);
        // Clicking a locked cell is expected to unlock it so it can be stopped again. The
        // combination 3-7-1 opens the lock: BasementOpen is set, the lock hides, and the scene
        // changes after about 0.5 s.
        Click(cells[2]);
        Stop(cells[2], 1);
        Click(open);
        Assert.True(Local("BasementOpen") && !lk.gameObject.activeSelf);
        Run(0.6f);
        Assert.Equal("Scene6_1Basement", ActiveScene.name);
    }

    [Fact]
    public void J44_PictureAnimationAndDragClosingInventory()
    {
        PictureAnimationController pic = null;
        OnReactWithItemCheckpointChange nail = null;
        GameObject closer = null;
        Room("Scene6_1Basement", () =>
        {
            (nail = New<OnReactWithItemCheckpointChange>(Box)).itemKey = "Hammer";
            Chk(pic = Anim<PictureAnimationController>(), "PictureHit");
            // The sound is played after the animation. The assert at the end expects a
            // SoundProcess for it.
            pic.GetComponent<LocalSceneCheckpointChangeObject>().soundsAfterAnimation = new List<AudioClip> { Sound() };
            pic.reactObject = nail.gameObject;
            (closer = New<Scene6_1OnDragInventoryAnimation>().gameObject).SetActive(false);
        }, "Hammer");
        Give("Hammer");
        // The drag-closing object is activated only after the item and the open inventory are in
        // place.
        closer.SetActive(true);
        InventoryAnimationController.Instance.OpenInventory();

        Use(nail);
        // Using the hammer is expected to close the inventory. The picture animates, and its
        // PictureHit checkpoint is set only after the 0.5 s clip.
        Assert.False(InventoryAnimationController.Instance.invOpened);
        Assert.True(Playing(pic) && !Local("PictureHit"));
        Run(0.6f);
        Assert.True(Local("PictureHit"));
        Assert.NotNull(Object.FindObjectOfType<SoundProcess>());
    }

    [Fact]
    public void J45_BookCirclesOpenTheBook()
    {
        var c = new BookCircleRotation[3];
        GameObject view = null;
        BookCenterButton centre = null;
        BookGameLogic logic = null;
        Room("Scene7Corridor", () =>
        {
            view = Make("BookView");
            int[][] nums = { new[] { 2, 1, 0, 0 }, new[] { 3, 0, 0, 0 }, new[] { 9, 0, 0, 0 } };
            for (int i = 0; i < 3; i++) (c[i] = At<BookCircleRotation>(view.transform, default, typeof(AudioSource))).circleNumbers = nums[i];
            centre = Anim<BookCenterButton>();
            // Both named clips are added, so the asserts can tell which one the centre button
            // plays.
            foreach (var n in new[] { "StoneVibration", "StoneCorrectRotate" }) centre.GetComponent<Animation>().AddClip(new AnimationClip { length = .5f }, n);
            Chk(logic = New<BookGameLogic>(typeof(AudioSource)), "BookOpen");
            Set(logic, "successSound", Sound());
            logic.circleList = L(c);
            logic.centerButton = centre.gameObject;
            // The back button deactivates the book view. The final assert expects the view to be
            // hidden after success.
            logic.backButton = Toggle(false, view);
            var hc = New<Scene7HintChangeController>();
            hc.changeHintObjects = L(null, null, logic, null, null, null, null);
            hc.hintButton = New<Scene7Hint>().gameObject;
            New<AdditionalUIItemsController>();
        });
        var anim = centre.GetComponent<Animation>();

        // Clicking the centre with the circles unsolved is expected to play StoneVibration.
        Click(centre);
        Assert.True(anim.isPlaying && anim.clip == anim.GetClip("StoneVibration"));
        // The increment clause runs Run(1f) after each click, so every turn has a second to
        // finish. After five turns, code 1 is expected on the first circle.
        for (int i = 0; i < 5; i++, Run(1f)) Click(c[0]);
        Assert.Equal(1, c[0].circleCurrentRotCode);
        Click(centre);
        // With the circles set, the centre click is expected to play the success sound. BookOpen
        // is expected after 1.6 s.
        Assert.Same(Get<AudioClip>(logic, "successSound"), logic.GetComponent<AudioSource>().clip);
        Run(1.6f);
        Assert.True(Local("BookOpen") && !view.activeSelf);
    }

    /// <summary>
    /// These fields are filled by Room8 and read by the two nursery tests.
    /// </summary>
    DollsMinigame dolls;
    AlphabetDoorClickCounter door;
    GameObject zoomA, toGame, fromGame, screen, hintPic, toLeft;
    HammerEffect wall;
    SpriteRenderer blurred;

    void Room8()
    {
        Room("Scene8ChidrensRoom", () =>
        {
            var blur = New<BlurController>();
            blurred = New<SpriteRenderer>();
            Set(blur, "bluredItems", new List<GameObject> { blurred.gameObject });
            Set(blur, "blurMaterial", new Material());
            door = At<AlphabetDoorClickCounter>(blur, default);
            door.smokeParticles = Prefab(() => Make("Smoke"));
            // Creates two letter children in order, Q at index 0 and A at index 1, which J46
            // reaches through GetChild.
            foreach (var ch in "QA") At<AlphabetLetterPick>(door, default).letter = ch;
            zoomA = New<PicturesBlurActivatior>(typeof(OnClickSetActiveObjects)).gameObject;
            Set(zoomA.GetComponent<PicturesBlurActivatior>(), "blurController", blur);

            dolls = New<DollsMinigame>();
            dolls.sound = Sound();
            // Runs for x = -4, 0 and 4. x / 4 + 1 gives the indices 0, 1 and 2, so the slots are
            // A, B and C and their dolls B, C and A. For example, x = 4 gives slot "C" holding
            // doll "A".
            for (int x = -4; x < 5; x += 4)
            {
                var s = At<DollSlot>(dolls, new Vector2(x, -3), Box);
                s.GetComponent<BoxCollider2D>().size = new Vector2(1, 3);
                s.dollKey = "ABC".Substring(x / 4 + 1, 1);
                s.positionZoomIn = At<Transform>(null, new Vector2(x, 0)).gameObject;
                s.positionZoomOut = At<Transform>(null, new Vector2(x, -3)).gameObject;
                // The doll sits at z = -1 in front of its slot and is made the slot's child.
                At<DollDragController>(s, new Vector3(x, -3, -1), Box, Drg).dollKey = "BCA".Substring(x / 4 + 1, 1);
            }
            // The chained assignment makes the ScreenResizer's object both screen and the
            // DisableDollsOnLoad target.
            New<DisableDollsOnLoad>().dolls = screen = New<ScreenResizer>().gameObject;
            dolls.toGameObject = toGame = Toggle(true, screen);
            dolls.fromGameObject = fromGame = Toggle(false, screen);
            foreach (var g in new[] { toGame, fromGame })
            {
                Set(g.AddComponent<ToGameInfoSender>(), "dollsGameController", dolls.gameObject);
                Set(g.GetComponent<ToGameInfoSender>(), "dollsScreen", screen);
            }
            var corr = New<LocalSceneCheckpointReactObject>(typeof(AfterDollsSolveCorrector));
            corr.key = "DollsMinigameWin";
            Set(corr, "reaction", CheckpointReactType.OnlyEnableWhenTrue);
            Set(corr.GetComponent<AfterDollsSolveCorrector>(), "goToLeftSide", toLeft = Toggle(true, corr.gameObject));
            // Starts inactive. Its reaction enables it only while DollsMinigameWin is true.
            corr.gameObject.SetActive(false);

            wall = At<HammerEffect>(null, new Vector2(6, 3), Box, typeof(OnReactWithItemCheckpointChange));
            wall.GetComponent<OnReactWithItemCheckpointChange>().itemKey = "Hammer";
            Set(wall, "hammerEffectPrefab", Prefab(() => Make("Hit")));

            New<AdditionalUIItemsController>().hintButtons = L(null, null, null);
            (hintPic = Make("HintPicture")).SetActive(false);
            var hc = New<Scene8HintChangeController>();
            // The hint list positions: dolls at index 1, door at 2, wall at 3, the zoom object at
            // 6 and the to-game toggle at 8. The rest are filled by Any().
            hc.changeHintObjects = L(null, dolls, door, wall, null, null, zoomA.transform, null, toGame.transform, null);
            var h = New<Scene8Hint>();
            h.arrowsParent = Make("Arrows");
            hc.hintButton = h.gameObject;
        }, "Hammer");
    }

    [Fact]
    public void J46_ThreeQsInARowOpenTheAlphabetDoor()
    {
        Room8();
        Transform q = door.transform.GetChild(0), a = door.transform.GetChild(1);
        // Pressing the zoom object is expected to put the blur material on the blurred sprite.
        Press(zoomA);
        Assert.NotNull(blurred.material);

        // The sequence Q Q A Q Q ends with only two Qs in a row, so the door stays shut. One more
        // Q makes three, which opens it and removes the blur.
        foreach (var l in new[] { q, q, a, q, q }) Click(l);
        Assert.False(Local("AlphabetDoorOpen"));
        Click(q);
        Assert.True(Local("AlphabetDoorOpen") && !door.gameObject.activeSelf);
        Assert.Null(blurred.material);
    }

    [Fact]
    public void J47_DollsSwapWinZoomAndHammerEffect()
    {
        Room8();
        Give("Hammer");
        var slot = dolls.GetComponentsInChildren<DollSlot>();
        Transform Doll(int i) => slot[i].transform.GetChild(0);
        // Steps once, then checks that the screen and the first doll's collider match the zoom
        // state and that slot 0 is at height y.
        void Zoomed(bool on, float y)
        {
            Step();
            Assert.True(screen.activeSelf == on && Doll(0).GetComponent<BoxCollider2D>().enabled == on);
            Assert.Equal(y, slot[0].transform.position.y);
        }
        Zoomed(false, -3);
        Press(toGame);
        Zoomed(true, 0);
        AdditionalUIItemsController.Instance.OnHintButtonPress(hintPic);

        // Dropping doll 0 on doll 1 swaps them, so the order B C A becomes C B A.
        Drag(Doll(0), Doll(1).transform.position);
        Assert.Equal("CBA", string.Concat(slot.Select(s => s.GetComponentInChildren<DollDragController>().dollKey)));
        Assert.False(Local("DollsMinigameWin"));
        // Moving the drop point up by 1.2 stays inside the slot's 1×3 collider (half-height 1.5).
        // Swapping C with A gives A B C, which matches the slot keys and wins.
        Drag(Doll(0), slot[2].transform.position + Vector3.up * 1.2f);
        Assert.True(Local("DollsMinigameWin") && !hintPic.activeSelf);
        Assert.Contains(Object.FindObjectsOfType<AudioSource>(), s => s.clip == dolls.sound);
        Press(fromGame);
        Zoomed(false, -3);
        // After the win, the left-side toggle is expected to have lost its
        // OnClickSetActiveObjects.
        Assert.Null(toLeft.GetComponent<OnClickSetActiveObjects>());

        // Using the hammer on the wall is expected to spawn a copy of the hit prefab.
        Use(wall);
        Assert.NotNull(GameObject.Find("Hit(Clone)"));
    }
}
