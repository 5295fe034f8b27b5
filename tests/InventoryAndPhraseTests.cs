/*
 * Tests the inventory, checkpoints and spoken phrases by building one room in code and calling the
 * click, drag and timing paths directly. Room supplies the InventoryManager as a registered prefab
 * with six items, where Rope and Hook combine into Grapnel. It then builds the camera, the kept
 * global scripts and a UI holding the dialog, four inventory slots and the open and close control,
 * and only then runs the test's own build. Press and Drag call the EventSystems handlers directly
 * instead of raycasting, and Said and Shown read back what the player sees.
 */
using System;
using System.Linq;
using GlobalScripts;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class InventoryAndPhraseTests : GameTest
{
    /// <summary>
    /// Four slots in screen order; Shown lists the item keys of the active ones in that order.
    /// </summary>
    UIItem[] slots;
    GameObject dialog;
    Text text;
    InventoryManager Inv => SimpleQuest.Instance.Inventory;
    CheckpointManager Cp => SimpleQuest.Instance.Checkpoints;
    string Said => dialog.activeSelf ? text.text : null;
    string[] Shown => slots.Where(s => s.gameObject.activeSelf).Select(s => s.item.Key).ToArray();

    static GameObject Child(string name, Transform parent, params Type[] parts)
    {
        var go = Make(name, parts);
        go.transform.SetParent(parent);
        return go;
    }

    // A room's scene: camera, kept global scripts and UI (dialog, inventory slots, its control), items.
    void Room(Action build = null)
    {
        // The manager comes from the Prefabs/InventoryManager prefab and is not placed in the
        // room's scene.
        EngineHost.RegisterPrefab("Prefabs/InventoryManager", EngineHost.Prefab(() =>
        {
            var m = Make("InventoryManager", typeof(InventoryManager));
            EngineHost.Set(m.GetComponent<InventoryManager>(), "items", new[] { "Key", "Hammer", "SafeKey", "Rope", "Hook", "Grapnel" }.Select(k =>
            {
                var i = Child(k, m.transform, typeof(InventoryItem)).GetComponent<InventoryItem>();
                // Rope and Hook name each other as partners; every other item gets an empty
                // partner and canCombine false. All share the result Grapnel, but only the pair
                // can produce it.
                string with = k == "Rope" ? "Hook" : k == "Hook" ? "Rope" : "";
                // The icon is a sprite created per item, which J13 compares by reference against
                // the slot image.
                foreach (var (f, v) in new (string, object)[] { ("key", k), ("icon", Sprite.Create(null, default, default)), ("canCombine", with != ""), ("combineItemKey", with), ("resultItemKey", "Grapnel") })
                    EngineHost.Set(i, f, v);
                return i;
            }).ToList());
            return m;
        }));
        StartScene("Room", () =>
        {
            Make("Camera", typeof(Camera)).tag = "MainCamera";
            // DontDestroy keeps the global scripts and the UI across loads, so J16 and J17 load
            // Hall without rebuilding them.
            Make("GlobalScripts", typeof(LocalizationController), typeof(GlobalSayPhrase), typeof(DialogPhrase), typeof(DontDestroy));
            var ui = Make("UI", typeof(DontDestroy)).transform;
            dialog = Child("Dialog", ui, typeof(UIDialog), typeof(Text), typeof(Button));
            EngineHost.Set(dialog.GetComponent<UIDialog>(), "message", text = dialog.GetComponent<Text>());
            EngineHost.Set(dialog.GetComponent<UIDialog>(), "hideButton", dialog.GetComponent<Button>());
            var inv = Child("Inventory", ui, typeof(UIInventory), typeof(Animation));
            inv.tag = "Inventory";
            inv.GetComponent<UIInventory>().itemPickEffect = EngineHost.Prefab(() => Make("Sparks"));
            // Half-second open and close clips, which J13 checks by name.
            foreach (var n in new[] { "InventoryOpen", "InventoryClose" }) inv.GetComponent<Animation>().AddClip(new AnimationClip { length = 0.5f }, n);
            slots = Enumerable.Range(0, 4).Select(i => Child("Slot" + i, inv.transform, typeof(RectTransform), typeof(UIItem)).GetComponent<UIItem>()).ToArray();
            // The control gets the inventory object and the Open and Close fields that J13 expects
            // it to hide in turn.
            var c = Child("Control", ui, typeof(InventoryAnimationController)).GetComponent<InventoryAnimationController>();
            (c.inventoryObject, c.openInvField, c.closeInvField) = (inv, Child("Open", ui), Child("Close", ui));
            build?.Invoke();
        });
        EngineHost.Step();
    }

    static GameObject Thing(string name, float x, params Type[] parts)
    {
        // Every thing gets a BoxCollider2D at height 0. In J15, drag releases at screen x 960,
        // 1284 and 636 land on things at x 0, 3 and -3, which is 108 pixels per world unit.
        var go = Make(name, parts.Prepend(typeof(BoxCollider2D)).ToArray());
        go.transform.position = new Vector3(x, 0, 0);
        return go;
    }

    // every checkpoint changer of the object sets key to true
    static GameObject Flags(GameObject go, string key)
    {
        // Sets the key and true on every checkpoint changer of the object, local and global alike.
        foreach (var c in go.GetComponents<AbstractCheckpointChangeObject>()) (c.key, c.value) = (key, true);
        return go;
    }

    // the object reacts to the item, and takes it
    static void TakesAway(GameObject go, string key)
    {
        // Every item reaction on the object is keyed to the item, and its inventory change removes
        // that item.
        foreach (var r in go.GetComponents<IItemReactable>()) EngineHost.Set(r, "itemKey", key);
        var change = go.GetComponent<InventoryChangeObject>();
        (change.key, change.action) = (key, InventoryItemAction.REMOVE);
    }

    static GameObject Sayer(string name, string key, params Type[] parts)
    {
        // DialogPhrase comes first so its key, and every click-say key, names the same phrase.
        var go = Thing(name, 0, parts.Prepend(typeof(DialogPhrase)).ToArray());
        go.GetComponent<DialogPhrase>().key = key;
        foreach (var say in go.GetComponents<OnColliderClickSayPhrase>()) say.dialogKey = key;
        return go;
    }

    static void Press(GameObject go)
    {
        // Every pointer-down handler on the object gets the event, not only the first.
        foreach (var h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(new PointerEventData(null));
    }

    // the player drags a slot's item to a screen point, onto another slot if given, and lets go
    static void Drag(UIItem item, float x, UIItem onto = null, Action during = null)
    {
        // Steps run in order: begin, move the mouse to (x, 540), drag, the optional during
        // callback while the item is still held, the drop on a slot if one is given, and end.
        var d = item.GetComponent<UIDragableElement>();
        var e = new PointerEventData(null) { pointerDrag = item.gameObject };
        d.OnBeginDrag(e);
        EngineHost.SetMousePosition(new Vector3(x, 540, 0));
        d.OnDrag(e);
        during?.Invoke();
        onto?.GetComponent<UIItemOnDropReactionWithUIItem>().OnDrop(e);
        d.OnEndDrag(e);
    }

    [Fact]
    public void J11_ClickChangesCheckpointsSaysPhraseOnceAndReacts()
    {
        GameObject box = null;
        // One press sets BoxOpen both locally and globally and shows the KeyNotFits phrase. A
        // second press 3.1 s later raises OnReact again but shows no phrase.
        Room(() => box = Flags(Thing("Box", 0, typeof(LocalSceneCheckpointChangeObject), typeof(GlobalCheckpointChangeObject), typeof(DialogPhrase), typeof(OnColliderClickCheckpointChange)), "BoxOpen"));
        var click = box.GetComponent<OnColliderClickCheckpointChange>();
        click.showTextOnClick_key = "KeyNotFits";
        int reacts = 0;
        click.OnReact += () => reacts++;
        Press(box);
        Assert.True(Cp.GetLocalSceneCheckPoint("BoxOpen") && Cp.GetGlobalCheckPoint("BoxOpen"));
        Assert.Equal("That does not fit here.", Said);
        EngineHost.Run(3.1f);
        Press(box);
        Assert.True(Said == null && reacts == 2);
    }

    static GameObject Pickup(string key)
    {
        var go = Thing(key, 0, typeof(LocalSceneCheckpointChangeObject), typeof(OnColliderClickCheckpointChange), typeof(OnColliderClickInventoryChange));
        // Raised to y = 2 so J12 can see the item fly down below 0.
        go.transform.position = new Vector3(0, 2, 0);
        go.GetComponent<InventoryChangeObject>().key = key;
        return Flags(go, key + "Taken");
    }

    [Fact]
    public void J12_ClickedItemFliesIntoTheInventory()
    {
        GameObject key = null, hammer = null, door = null, rope = null;
        Room(() =>
        {
            rope = Thing("Rope", 0, typeof(OnColliderClickInventoryChange));
            (rope.GetComponent<InventoryChangeObject>().key, rope.GetComponent<OnColliderClickInventoryChange>().ignoreItemPickAnimation) = ("Rope", true);
            var closet = Make("Closet", typeof(ClosetPickController)).GetComponent<ClosetPickController>();
            foreach (var (f, go) in new[] { ("leftDoor", door = Thing("Left", 5)), ("rightDoor", Thing("Right", 6)), ("item1", key = Pickup("Key")), ("item2", hammer = Pickup("Hammer")) })
                EngineHost.Set(closet, f, go);
            hammer.GetComponent<OnColliderClickInventoryChange>().ignoreItemPickAnimation = true;
        });
        Inv.defaultPickupSound = AudioClip.Create("pick", 100, 1, 100, false);
        Press(key);
        Assert.True(GameObject.Find("Sound").GetComponent<AudioSource>().isPlaying && GameObject.Find("Sparks(Clone)") != null);
        // While the key flies, the closet's door collider is off; after 0.3 s in all the key is
        // owned and flagged and the door is clickable again.
        Assert.False(door.GetComponent<BoxCollider2D>().enabled);
        EngineHost.Run(0.1f);
        Assert.True(key.transform.position.y < 0 && !Inv.PlayerHasItem("Key"));
        EngineHost.Run(0.2f);
        Assert.True(Inv.PlayerHasItem("Key") && Cp.GetLocalSceneCheckPoint("KeyTaken") && door.GetComponent<BoxCollider2D>().enabled);
        EngineHost.Run(0.7f);
        // The spawned sparks are gone by 1 s after the pick.
        Assert.Null(GameObject.Find("Sparks(Clone)"));
        Press(hammer);
        // With ignoreItemPickAnimation set, the item is owned at once, without waiting.
        Assert.True(Inv.PlayerHasItem("Hammer") && Cp.GetLocalSceneCheckPoint("HammerTaken"));
        Press(rope);
        Assert.True(Inv.PlayerHasItem("Rope"));
    }

    [Fact]
    public void J13_InventoryShowsItemsInOrderOpensAndCloses()
    {
        Room();
        Inv.AddItemToPlayerInventory("Hook");
        Inv.AddItemToPlayerInventory("Key");
        // Hook was added first, yet Key shows first, so the slots follow the manager's item order
        // and not the order of pickup.
        Assert.Equal(new[] { "Key", "Hook" }, Shown);
        Assert.Same(Inv.GetItemByKey("Key").Icon, slots[0].GetComponent<Image>().sprite);
        Drag(slots[0], 700, during: () =>
        {
            Assert.Equal(new Vector3(700, 540, 0), slots[0].transform.position);
            Inv.RemoveItemFromPlayerInventory("Key");
            // Removing the held item leaves the slots unchanged until the drag ends.
            Assert.Equal(new[] { "Key", "Hook" }, Shown);
        });
        // On release the slot goes back to local zero and the removed item disappears.
        Assert.Equal(Vector3.zero, slots[0].transform.localPosition);
        Assert.Equal(new[] { "Hook" }, Shown);
        var c = InventoryAnimationController.Instance;
        var anim = c.inventoryObject.GetComponent<Animation>();
        c.OpenInventory();
        // Opening plays InventoryOpen, marks the inventory open and hides the Open field; closing
        // does the reverse.
        Assert.True(anim.isPlaying && anim.clip == anim.GetClip("InventoryOpen") && c.invOpened && !c.openInvField.activeSelf);
        c.CloseInventory();
        Assert.True(anim.clip == anim.GetClip("InventoryClose") && !c.invOpened && !c.closeInvField.activeSelf);
    }

    [Fact]
    public void J14_ItemDroppedOnItsPartnerCombines()
    {
        Room();
        foreach (var k in new[] { "Key", "Rope", "Hook" }) Inv.AddItemToPlayerInventory(k);
        Drag(slots[1], 100, slots[0]);
        Drag(slots[0], 100, slots[1]);
        // Rope dropped on Key and Key dropped on Rope leave the items as they are.
        Assert.Equal(new[] { "Key", "Rope", "Hook" }, Shown);
        Drag(slots[1], 100, slots[2]);
        // Rope dropped on Hook gives Grapnel, which replaces both in the slots.
        Assert.Equal(new[] { "Key", "Grapnel" }, Shown);
    }

    [Fact]
    public void J15_ItemReleasedOverARoomObjectIsUsedOnIt()
    {
        Room(() =>
        {
            var door = Flags(Thing("Door", 3, typeof(OnItemReactSoundPlay), typeof(LocalSceneCheckpointChangeObject), typeof(DialogPhrase), typeof(OnReactWithItemInventoryChange)), "DoorOpen");
            var use = door.GetComponent<OnReactWithItemCheckpointChange>();
            (use.doorObject, use.dialogAfterUsage_key) = (true, "Scene9Hint1");
            door.GetComponent<OnItemReactSoundPlay>().sounds.Add(AudioClip.Create("creak", 100, 1, 100, false));
            TakesAway(door, "Key");
            var board = Sayer("Board", "Scene11Hint2", typeof(OnReactWithItemCheckpointChange), typeof(InventoryChangeObject), typeof(HammerUsageController), typeof(OnReactWithItemSayPhrase));
            TakesAway(board, "Hammer");
            board.GetComponent<OnReactWithItemSayPhrase>().dialogKey = ""; // left blank: says its phrases
            var safe = Thing("Safe", -3, typeof(OnReactWithItemInventoryChange), typeof(MatchesAppearingAnimation));
            TakesAway(safe, "SafeKey");
            safe.GetComponent<MatchesAppearingAnimation>().auxiliaryObject = Flags(Make("Matches", typeof(LocalSceneCheckpointChangeObject)), "MatchesShown");
            var bulk = Make("Bulk", typeof(Animation), typeof(KeyBulkAnimController)).GetComponent<Animation>();
            (bulk.clip, bulk.playAutomatically) = (new AnimationClip { length = 1 }, false);
        });
        foreach (var k in new[] { "Key", "Hammer", "SafeKey" }) Inv.AddItemToPlayerInventory(k);
        var c = InventoryAnimationController.Instance;
        Drag(slots[2], 1284);
        // SafeKey released over the door at x 3 is refused with a phrase, and the door stays shut.
        Assert.True(Said == "That does not fit here." && !Cp.GetLocalSceneCheckPoint("DoorOpen"));
        c.OpenInventory();
        Drag(slots[0], 1284);
        // The key opens the door: it sets DoorOpen, takes the key, closes the inventory, says the
        // follow-up phrase and plays the creak.
        Assert.True(Cp.GetLocalSceneCheckPoint("DoorOpen") && !Inv.PlayerHasItem("Key") && !c.invOpened);
        Assert.Equal("Maybe the piano holds a secret.", Said);
        Assert.True(GameObject.FindObjectOfType<SoundProcess>().source.isPlaying);
        Drag(slots[0], 960);
        // The first hammer use on the board only speaks and keeps the hammer; the second use takes
        // it.
        Assert.True(Said == "That switch box looks important." && Inv.PlayerHasItem("Hammer"));
        Drag(slots[0], 960);
        Assert.Equal(new[] { "SafeKey" }, Shown);
        Drag(slots[0], 636);
        // The safe takes the key and plays the bulk animation; the matches checkpoint is set
        // between 0.5 s and 0.7 s later.
        Assert.True(GameObject.Find("Bulk").GetComponent<Animation>().isPlaying && !Inv.PlayerHasItem("SafeKey"));
        EngineHost.Run(0.5f);
        Assert.False(Cp.GetLocalSceneCheckPoint("MatchesShown"));
        EngineHost.Run(0.2f);
        Assert.True(Cp.GetLocalSceneCheckPoint("MatchesShown"));
    }

    [Fact]
    public void J16_PhraseShowsForItsTimeAtMostTwice3SecondsApart()
    {
        GameObject painting = null;
        // with the key left blank, as the inspector saves it: says every phrase it has
        Room(() => (painting = Sayer("Painting", "Scene9Hint1", typeof(OnColliderClickSayPhrase))).GetComponent<OnColliderClickSayPhrase>().dialogKey = "");
        // A phrase shows at most twice, at least 3 s apart. It appears at 0, is hidden by its
        // button, is refused at 2.9 s, appears again at 3.1 s and lasts at least 2.9 s, and a
        // third press finds nothing.
        Press(painting);
        Assert.Equal("Maybe the piano holds a secret.", Said);
        dialog.GetComponent<Button>().onClick.Invoke();
        EngineHost.Run(2.9f);
        Press(painting);
        Assert.Null(Said);
        EngineHost.Run(0.2f);
        Press(painting);
        EngineHost.Run(2.9f);
        Assert.NotNull(Said);
        EngineHost.Run(0.2f);
        Press(painting);
        Assert.Null(Said);

        // said at a scene's start with showOnce or onlyOneTime: not again on the next load
        EngineHost.RegisterScene("Hall", () =>
        {
            Sayer("Lamp", "Scene11Hint3", typeof(OnStartSceneSayPhrase)).GetComponent<OnStartSceneSayPhrase>().showOnce = true;
            Sayer("Clock", "KeyNotFits", typeof(OnStartSceneSayPhrase)).GetComponent<DialogPhrase>().onlyOneTime = true;
        });
        for (int i = 0; i < 2; i++)
        {
            // On the first load the clock's KeyNotFits phrase is on screen, and on the second load
            // no phrase shows.
            SceneManager.LoadScene("Hall");
            // Two steps let the loaded scene both load and start.
            EngineHost.Step(2);
            Assert.Equal(i == 0 ? "That does not fit here." : null, Said);
            EngineHost.Run(3.1f);
        }
    }

    [Fact]
    public void J17_TextsFollowTheSystemLanguageAndThePickedOne()
    {
        EngineHost.SetSystemLanguage(SystemLanguage.Russian);
        GameObject sign = null;
        Action build = () => sign = Sayer("Sign", "KeyNotFits", typeof(OnColliderClickSayPhrase));
        Room(() =>
        {
            build();
            Make("Languages", typeof(LanguageSelection));
        });
        var list = GameObject.FindObjectOfType<UIPopupList>();
        Press(sign);
        // With a Russian system the phrase comes out in Russian and the Language pref is stored as
        // 1.
        Assert.Equal("Это сюда не подходит.", Said);
        Assert.Equal(1, PlayerPrefs.GetInt("Language"));
        Assert.Equal(new[] { "en", "ru" }, list.items);
        // Picking en from the popup switches the phrase to English.
        list.value = "en";
        EngineHost.Run(3.1f);
        Press(sign);
        Assert.Equal("That does not fit here.", Said);
        EngineHost.RegisterScene("Hall", build);
        SceneManager.LoadScene("Hall");
        EngineHost.Step(2);
        Press(sign);
        // After Hall is loaded, the phrase is in Russian again.
        Assert.Equal("Это сюда не подходит.", Said);
    }
}
