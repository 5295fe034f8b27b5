/*
 * Checks sound, show/hide, UI and save behaviours room by room. Each test builds a scene whose
 * components are wired by With, moves engine time with Step and Run, and asserts on audio sources,
 * active states, transforms and PlayerPrefs. The save test works on a copy of the shipped save XML
 * and points the data path back at the shipped folder in finally.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GlobalScripts;
using Scene8ChidrensRoom;
using UnityEngine;
using Xunit;

public class SoundShowSaveTests : GameTest
{
    /// <summary>
    /// Mono at 100 Hz with seconds × 100 samples, so the clip lasts the given seconds; for example,
    /// 0.5 gives 50 samples. The int cast truncates.
    /// </summary>
    static AudioClip Clip(string name, float seconds) { return AudioClip.Create(name, (int)(seconds * 100), 1, 100, false); }
    static List<GameObject> L(params GameObject[] items) { return items.ToList(); }

    /// <summary>Adds (or takes) a component and sets its serialized fields by name, value pairs.</summary>
    static T With<T>(GameObject go, params object[] fields) where T : Component
    {
        // Even indices are field names and odd ones their values; an odd count throws when it
        // reaches the last name.
        var c = go.GetComponent<T>() ?? go.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2) EngineHost.Set(c, (string)fields[i], fields[i + 1]);
        return c;
    }

    static GameObject MainCamera()
    {
        var cam = Make("Main Camera", typeof(Camera));
        cam.tag = "MainCamera";
        return cam;
    }

    [Fact]
    public void J18_MusicGramophoneAndSounds()
    {
        AudioClip level = Clip("level", 60), song1 = Clip("song1", 10), song2 = Clip("song2", 10), knock = Clip("knock", 0.5f), creak = Clip("creak", 0.5f), ding = Clip("ding", 1);
        // English is set so the gramophone phrases match the expected English text.
        EngineHost.SetSystemLanguage(SystemLanguage.English);
        GameObject gram = null, door = null, bell = null, lockObj = null;
        StartScene("Room8", () =>
        {
            With<LevelBackgroundMusic>(MainCamera(), "clip", level);
            Make("Music", typeof(AudioSource), typeof(BackgroundMusicController));
            Make("GlobalScripts", typeof(LocalizationController), typeof(DialogPhrase), typeof(GlobalSayPhrase));
            gram = Make("Gramophone", typeof(AudioSource));
            With<GramophoneLogic>(gram, "music1", song1, "music2", song2);
            door = Make("Door", typeof(OnClickSetActiveObjects), typeof(StopGramophoneMusic));
            bell = Make("Bell");
            With<OnClickSoundPlay>(bell, "sound", ding, "playOnce", true);
            lockObj = Make("Lock");
            With<OnReactWithItemCheckpointChange>(lockObj, "itemKey", "Key");
            With<OnItemReactSoundPlay>(lockObj, "sounds", new List<AudioClip> { knock, creak });
            var clock = Make("Clock", typeof(Animation));
            clock.GetComponent<Animation>().clip = new AnimationClip { length = 1 };
            With<AfterAutoAnimationSoundPlay>(clock, "sounds", new List<AudioClip> { knock });
        });
        var said = new List<string>();
        SimpleQuest.Instance.Dialogs.OnSpeech += said.Add;
        EngineHost.Step();
        var music = BackgroundMusicController.Instance.GetComponent<AudioSource>();
        Assert.True(music.clip == level && music.isPlaying);
        // A SoundProcess is expected only once a sound plays.
        Assert.Null(Object.FindObjectOfType<SoundProcess>());

        // the clock's sound after its animation; the lock's two sounds in turn, then the object goes
        EngineHost.Run(1);
        // The clock's one-second animation has ended, so its knock plays.
        Assert.Equal(knock, Object.FindObjectOfType<SoundProcess>().source.clip);
        EngineHost.Run(0.6f);
        // The lock plays knock, then creak 0.5 s later, and its process is gone after another 0.5
        // s. The == null checks use Unity's equality, which is true for destroyed objects.
        lockObj.GetComponent<OnReactWithItemCheckpointChange>().ReactWithItem("Key");
        var process = Object.FindObjectOfType<SoundProcess>();
        Assert.True(process.source.clip == knock && process.source.isPlaying);
        EngineHost.Run(0.5f);
        Assert.Equal(creak, process.source.clip);
        EngineHost.Run(0.5f);
        Assert.True(process == null);

        // a sound played once only in this room, its object gone after 3 s
        bell.GetComponent<OnClickSoundPlay>().OnPointerDown(null);
        bell.GetComponent<OnClickSoundPlay>().OnPointerDown(null);
        // The second click adds no second ding source.
        var sounds = Object.FindObjectsOfType<AudioSource>().Where(s => s.clip == ding).ToList();
        Assert.True(sounds.Count == 1 && sounds[0].isPlaying);
        EngineHost.Run(3);
        Assert.True(sounds[0] == null);

        // gramophone: song 1, song 2 with their phrases, back to the room's music
        EngineHost.Click(gram);
        Assert.Equal(song1, music.clip);
        // The two clicks are 3.1 s apart; each song says its own phrase.
        EngineHost.Run(3.1f);
        EngineHost.Click(gram);
        Assert.True(music.clip == song2 && music.isPlaying);
        Assert.Equal(new[] { "What a cheerful old tune.", "This one sounds rather sad." }, said);
        // A third click returns to the level music. A fourth starts a 10 s song that ends back on
        // the level music. After a fifth click, the door's StopGramophoneMusic also returns to it.
        EngineHost.Click(gram);
        Assert.Equal(level, music.clip);
        EngineHost.Click(gram);
        EngineHost.Run(10);
        Assert.True(music.clip == level && music.isPlaying);
        EngineHost.Click(gram);
        door.GetComponent<OnClickSetActiveObjects>().OnPointerDown(null);
        Assert.Equal(level, music.clip);

        BackgroundMusicController.Instance.StopMusic();
        Assert.False(music.isPlaying);
        BackgroundMusicController.Instance.PlayMusic();
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void J19_ClicksAndStartsShowAndHideObjects()
    {
        Material blur = new Material(), plain = new Material();
        GameObject ui = null, screamer = null, crutchGame = null, panel = null, button = null, picture = null, painting = null;
        StartScene("Kitchen", () =>
        {
            ui = Make("UI");
            screamer = Make("Screamer");
            screamer.SetActive(false);
            With<OnClickSetActiveObjects>(screamer, "onClickDisactivateObjects", L(screamer));
            With<OnEnableDisableSetActiveObjects>(screamer, "onEnableDisactivateObjects", L(ui), "onDisableActivateObjects", L(ui));
            With<ScreamerDelayExit>(screamer);
            With<OnClickSetActiveObjects>(Make("Caller", typeof(KitchenCreamerCaller)), "onClickActivateObjects", L(screamer));
            crutchGame = Make("CrutchGame");
            crutchGame.SetActive(false);
            With<OnClickSetActiveObjects>(Make("Crutch", typeof(Scene11Loft.ToCrutchGameMechanism)), "onClickActivateObjects", L(crutchGame));
            panel = Make("Panel");
            panel.SetActive(false);
            button = Make("Button");
            With<UIButtonActivate>(button, "target", panel);
            painting = Make("Painting", typeof(SpriteRenderer));
            painting.GetComponent<SpriteRenderer>().material = plain;
            var blurs = With<BlurController>(Make("Blur"), "blurMaterial", blur, "defaultMaterial", plain, "bluredItems", L(painting));
            picture = Make("Picture", typeof(OnClickSetActiveObjects));
            With<PicturesBlurActivatior>(picture, "blurController", blurs);
        });
        EngineHost.Step();
        // After one step the caller has shown the screamer, the screamer's enable has hidden the
        // UI, and the crutch mechanism has shown its game. After 3 s the screamer is gone and the
        // UI is back.
        Assert.True(screamer.activeSelf && !ui.activeSelf && crutchGame.activeSelf);
        EngineHost.Run(3);
        Assert.True(!screamer.activeSelf && ui.activeSelf);

        button.SendMessage("OnClick");
        Assert.True(panel.activeSelf);
        var renderer = painting.GetComponent<SpriteRenderer>();
        // Each press on the picture toggles the painting between the blur and the default
        // material.
        picture.GetComponent<OnClickSetActiveObjects>().OnPointerDown(null);
        Assert.Same(blur, renderer.material);
        picture.GetComponent<OnClickSetActiveObjects>().OnPointerDown(null);
        Assert.Same(plain, renderer.material);

        // the screamer comes once only
        SimpleQuest.Instance.Scenes.LoadScene("Kitchen", false);
        EngineHost.Step(3);
        Assert.True(!screamer.activeSelf && ui.activeSelf);
    }

    [Fact]
    public void J19_OneUIKeptAcrossRoomsItsCanvasesAndTheScreenScale()
    {
        GameObject ui = null, menu = null, main = null, pause = null, inventory = null, background = null;
        EngineHost.RegisterScene("Room1", () =>
        {
            MainCamera();
            ui = Make("UI", typeof(UIInstance), typeof(DontDestroy));
            // Each child is parented under the UI object.
            GameObject Child(string name, params System.Type[] types) { var c = Make(name, types); c.transform.SetParent(ui.transform); return c; }
            menu = Child("Menu");
            main = Child("Main");
            pause = Child("Pause");
            inventory = Child("Inventory");
            inventory.transform.position = new Vector3(0, -4, 0);
            With<UIInterfaceController>(ui, "startMenuCanvas", menu, "mainCanvas", main, "pauseMenuBack", pause,
                "fadeScreen", Child("Fade", typeof(FadeScreen)), "inventory", inventory, "inventoryHidePos", new Vector3(0, 4, 0));
            background = Make("Background", typeof(ScreenResizer));
        });
        EngineHost.RegisterScene("Comics", () =>
        {
            MainCamera();
            Make("UI", typeof(UIInstance), typeof(DontDestroy));
            background = Make("Background", typeof(ScreenResizer), typeof(HideUICanvasOnStart));
        });
        EngineHost.StartScene("Room1");
        EngineHost.Step();
        // The background scale is 1.1 at the default screen size and 0.85 at 1024×768.
        Assert.Equal(new Vector3(1.1f, 1.1f, 1f), background.transform.localScale);
        Assert.Equal("Room1", PlayerPrefs.GetString("SavedScene"));
        var controller = UIInterfaceController.Instance;
        controller.ShowMenuCanvas();
        Assert.True(menu.activeSelf && !pause.activeSelf);
        controller.HideMenuCanvas();
        Assert.False(menu.activeSelf);
        controller.MoveInventoryUp();
        Assert.Equal(new Vector3(0, 4, 0), inventory.transform.position);
        controller.MoveInventoryDefault();
        Assert.Equal(new Vector3(0, -4, 0), inventory.transform.position);

        EngineHost.SetScreenSize(1024, 768);
        SimpleQuest.Instance.Scenes.LoadScene("Comics", false);
        EngineHost.Step(3);
        Assert.Equal("Comics", PlayerPrefs.GetString("SavedScene"));
        Assert.Equal(new Vector3(0.85f, 0.85f, 1f), background.transform.localScale);
        // After the load only Room1's UI remains, and the Comics scene's HideUICanvasOnStart has
        // hidden its main canvas.
        Assert.Same(ui, Object.FindObjectsOfType<UIInstance>().Single().gameObject);
        Assert.False(main.activeSelf);
        controller.ShowMainCanvas();
        Assert.True(main.activeSelf);
    }

    [Fact]
    public void J20_AnimationOnClickSavesItsEndStateAndRestoresItWhenTheRoomStartsAgain()
    {
        // The save XML is copied from the shipped data path into the test save folder, and the
        // data path points there for the test.
        string shipped = Application.dataPath, data = Path.Combine(SaveFolder, "Assets"), xml = "StreamingAssets/XML/save_items_data.xml";
        Directory.CreateDirectory(Path.Combine(data, "StreamingAssets/XML"));
        File.Copy(Path.Combine(shipped, xml), Path.Combine(data, xml));
        EngineHost.SetDataPath(data);
        try
        {
            int fired = 0;
            GameObject drawer = null, box = null;
            StartScene("Hall", () =>
            {
                GameObject Item(string name)
                {
                    var go = Make(name, typeof(Animation), typeof(AnimationOnClick));
                    go.GetComponent<Animation>().playAutomatically = false;
                    go.GetComponent<Animation>().clip = new AnimationClip { length = 1 };
                    return go;
                }
                drawer = Item("Drawer");
                drawer.GetComponent<AnimationOnClick>().animationPlayedDelegate = () => fired++;
                box = Item("Box"); // with no delegate, as none is assigned in the game
            });
            EngineHost.Step();
            drawer.GetComponent<AnimationOnClick>().OnPointerDown(null);
            box.GetComponent<AnimationOnClick>().OnPointerDown(null);
            drawer.transform.position = new Vector3(1, 2, 0); // where the animation takes it
            drawer.transform.rotation = Quaternion.Euler(0, 0, 30);
            // The delegate fires after the one-second clip ends, somewhere between 0.9 and 1.1 s.
            EngineHost.Run(0.9f);
            Assert.Equal(0, fired);
            EngineHost.Run(0.2f);
            Assert.Equal(1, fired);

            // Reloading the room restores the drawer: the delegate fires a second time, and
            // position and rotation (z within three decimals) come back.
            SimpleQuest.Instance.Scenes.LoadScene("Hall", false);
            EngineHost.Step(3);
            Assert.Equal(2, fired);
            Assert.Equal(new Vector3(1, 2, 0), drawer.transform.position);
            Assert.Equal(30f, drawer.transform.eulerAngles.z, 3);
            // A later click does not move the drawer back to the saved state: the hand-set
            // position still holds after the clip.
            drawer.GetComponent<AnimationOnClick>().OnPointerDown(null);
            drawer.transform.position = new Vector3(3, 0, 0);
            EngineHost.Run(1.1f);
            Assert.Equal(new Vector3(3, 0, 0), drawer.transform.position);
        }
        finally { EngineHost.SetDataPath(shipped); }
    }
}
