/*
 * Drives the puzzle controllers of the bedroom, loft, fall, cell and fight scenes from start to
 * finish. Each test builds the objects its puzzle needs inside the StartScene callback. It wires
 * public fields directly and private ones through Set, and keeps references in locals captured by
 * that lambda so the test body can inspect them later. The body then feeds input through the
 * helpers below (clicks, mouse drags, touches, tilt). It advances time with Step for frames or Run
 * for seconds, asserting on active states, sprites, sounds, local checkpoints and the active
 * scene. The waits in the asserts follow the animation lengths handed to Anim.
 */
using System;
using System.Collections.Generic;
using GlobalScripts;
using Scene11Loft;
using Scene12_Fall;
using Scene13Cell;
using Scene9Bedroom;
using UnityEngine;
using Xunit;
using static UnityEngine.EngineHost;

public class BedroomToCellPuzzleTests : GameTest
{
    static AudioClip Clip() => AudioClip.Create("s", 100, 1, 100, false); // 1 s
    /// <summary>
    /// Points on the z = 0 plane, so positions can be compared exactly, with Vector3 equality,
    /// against what the controllers set.
    /// </summary>
    static Vector3 V(float x, float y) => new Vector3(x, y, 0);
    /// <summary>
    /// A blank zero-size sprite; the tests compare sprites only by reference with Assert.Same, so
    /// each call must give a distinct object.
    /// </summary>
    static Sprite Spr() => Sprite.Create(new Texture2D(1, 1), new Rect(), Vector2.zero);
    /// <summary>
    /// Reads a local-scene checkpoint of the current scene, the kind that the setters made by Cp
    /// write.
    /// </summary>
    static bool Flag(string key) => SimpleQuest.Instance.Checkpoints.GetLocalSceneCheckPoint(key);
    /// <summary>
    /// The position is set after parenting and through transform.position, so x and y are world
    /// coordinates wherever the parent sits.
    /// </summary>
    static GameObject Go(string name, GameObject parent, float x, float y, params Type[] c)
    {
        var g = Make(name, c);
        if (parent != null) g.transform.SetParent(parent.transform);
        g.transform.position = V(x, y);
        return g;
    }
    /// <summary>
    /// Nothing plays on its own: the clip carries only a length, which sets how long controllers
    /// that play it take. The optional name registers the same clip, so code that plays it by that
    /// name finds it.
    /// </summary>
    static Animation Anim(GameObject g, float length, string name = null)
    {
        var a = g.AddComponent<Animation>();
        a.playAutomatically = false;
        a.clip = new AnimationClip { length = length };
        if (name != null) a.AddClip(a.clip, name);
        return a;
    }
    /// <summary>
    /// Reuses an AudioSource already added through Make, so the object has one source and the
    /// controller and the test look at the same one.
    /// </summary>
    static AudioSource Snd(GameObject g)
    {
        var s = g.GetComponent<AudioSource>() ?? g.AddComponent<AudioSource>();
        s.clip = Clip();
        return s;
    }
    /// <summary>
    /// A checkpoint setter that writes true under key, read back through Flag.
    /// </summary>
    static LocalSceneCheckpointChangeObject Cp(GameObject g, string key)
    {
        var c = g.AddComponent<LocalSceneCheckpointChangeObject>();
        c.key = key;
        c.value = true;
        return c;
    }
    /// <summary>
    /// When on is given, the private onClickActivateObjects list holds just that object, so
    /// pressing the button activates it.
    /// </summary>
    static GameObject Btn(string name, GameObject on = null)
    {
        var g = Make(name, typeof(OnClickSetActiveObjects));
        if (on != null) Set(g.GetComponent<OnClickSetActiveObjects>(), "onClickActivateObjects", new List<GameObject> { on });
        return g;
    }
    /// <summary>
    /// Tagged MainCamera so Camera.main resolves, and placed at z = -10 so the z = 0 plane used by
    /// V lies in front of it; Mouse and the touch helpers convert through it.
    /// </summary>
    static void Cam() { var c = Go("Camera", null, 0, 0, typeof(Camera)); c.tag = "MainCamera"; c.transform.position = new Vector3(0, 0, -10); }
    static void Mouse(Vector3 world) => SetMousePosition(Camera.main.WorldToScreenPoint(world));
    /// <summary>
    /// The pointer is moved onto the object first, so a handler that reads the mouse in OnMouseDown
    /// sees it over the object.
    /// </summary>
    static void Down(GameObject g) { Mouse(g.transform.position); g.SendMessage("OnMouseDown"); }
    /// <summary>
    /// OnMouseDrag runs with the pointer already at to, so the object has moved there before
    /// OnMouseUp decides whether the drop counts.
    /// </summary>
    static void Up(GameObject g, Vector3 to) { Mouse(to); g.SendMessage("OnMouseDrag"); g.SendMessage("OnMouseUp"); }
    static void Drag(GameObject g, Vector3 to) { Down(g); Up(g, to); }

    [Fact]
    public void J48_PianoNotesBadfcInARowRunTheWinSequence()
    {
        // Piano keys by note letter, filled inside the scene callback.
        var keys = new Dictionary<char, GameObject>();
        GameObject piano = null, room = null, view = null;
        AudioSource scream = null;
        int wins = 0;
        StartScene("Scene9Bedroom", () =>
        {
            var skeleton = Make("Skeleton", typeof(OnClickSoundPlay));
            skeleton.GetComponent<OnClickSoundPlay>().sound = Clip();
            var pianoCollider = Make("PianoCollider");
            Cp(pianoCollider, "Piano");
            room = Make("Room"); room.SetActive(false);
            view = Make("SkeletonView"); view.SetActive(false);
            var screamer = Make("Screamer");
            scream = Snd(screamer);
            var w = Make("Win", typeof(PianoGameWinProcessController)).GetComponent<PianoGameWinProcessController>();
            piano = Make("Piano", typeof(PianoController));
            // Private fields of the win controller: the collider that carries the Piano
            // checkpoint, the piano, the skeleton, the button that shows the skeleton view, and
            // the object holding the scream sound.
            foreach (var (f, v) in new[] { ("pianoCollider", pianoCollider), ("pianoContainer", piano), ("skeletonObject", skeleton),
                ("skeletonSceneCaller", Btn("Caller", view)), ("screamerSoundController", screamer) })
                Set(w, f, v);
            var pc = piano.GetComponent<PianoController>();
            pc.pianoWinController = w.gameObject;
            pc.exitObject = Btn("Exit", room);
            // Counts wins, so the test can check that the sequence fires exactly once.
            pc.onWin = () => wins++;
            // Five keys, no e; each is a child of the piano, so hiding the piano hides them too.
            foreach (char n in "abcdf")
            {
                keys[n] = Go("Key" + n, piano, 0, 0, typeof(AudioSource), typeof(PianoButton));
                Set(keys[n].GetComponent<PianoButton>(), "noteLetter", n);
            }
        });
        // Traced against the target b a d f c: b a d, then a breaks the run; b a, then b breaks it
        // but counts as a new first note; a d f bring the run to four notes.
        foreach (char n in "badabab" + "adf") Click(keys[n]); // a wrong note restarts, a b starts again from b
        // Four of the five notes are right, so nothing has happened yet.
        Assert.False(scream.isPlaying);
        // c completes the run: the scream starts and onWin fires within the same click.
        Click(keys['c']);
        Assert.True(scream.isPlaying);
        Assert.Equal(1, wins);
        // About half a second in, the exit button has shown the room and the piano is hidden, but
        // the Piano checkpoint is still unset.
        Run(0.55f);
        Assert.True(room.activeSelf);
        Assert.False(piano.activeSelf);
        Assert.False(Flag("Piano"));
        // A second later the checkpoint is set and an object named Sound exists, while the
        // skeleton view stays hidden.
        Run(1f);
        Assert.True(Flag("Piano"));
        Assert.NotNull(GameObject.Find("Sound"));
        Assert.False(view.activeSelf);
        // The view appears only half a second after that, through the Caller button.
        Run(0.5f);
        Assert.True(view.activeSelf);
    }

    [Fact]
    public void J49_TheCorrectMatchOnItsPlaceOpensTheBoxOthersReturn()
    {
        // right is the one correct match and other a wrong one; toBox is the button whose press
        // puts the matches back.
        GameObject right = null, other = null, toBox = null, police = null;
        var s = new[] { Spr(), Spr() };
        int opened = 0;
        StartScene("Scene9Bedroom", () =>
        {
            Cam();
            var box = Make("Box", typeof(MatchesGameController));
            var g = box.GetComponent<MatchesGameController>();
            // The BoxOpen checkpoint is set when the box opens, and onOpenBox counts the openings.
            g.boxCheckpoint = Cp(box, "BoxOpen");
            g.onOpenBox = () => opened++;
            // The drop target sits at (3, 0); the matches start at x = -3 and -1.
            Go("CorrectPosition", box, 3, 0, typeof(BoxCollider2D));
            var row = Go("Matches", box, 0, 0);
            right = Go("CorrectMatch", row, -3, 0, typeof(BoxCollider2D), typeof(DraggableCollider), typeof(MatchesDragController));
            other = Go("Match", row, -1, 0, typeof(BoxCollider2D), typeof(DraggableCollider), typeof(MatchesDragController));
            // Both matches carry the same tag; pressing one is expected to disable the other's
            // collider.
            right.tag = other.tag = "MatchesFromPuzzleGame";
            toBox = Btn("ToBox");
            var refresh = Make("Refresh", typeof(MatchesRefreshOnOpen)).GetComponent<MatchesRefreshOnOpen>();
            // The matches that the refresh component puts back when toBox is pressed.
            refresh.matches = new[] { right, other };
            Set(refresh, "toBoxGO", toBox);
            police = Make("Police", typeof(SpriteRenderer), typeof(PoliceLightBlinking));
            Set(police.GetComponent<PoliceLightBlinking>(), "sprites", new List<Sprite>(s));
        });
        // One frame, so the components' Start runs before any input.
        Step();
        Down(other);
        Assert.False(right.GetComponent<BoxCollider2D>().enabled); // no other match while one is dragged
        // A wrong match dropped on the right place, then the right match dropped elsewhere:
        // neither opens the box, and both return to where they started.
        Up(other, V(3, 0));
        Drag(right, V(0, 3));
        Assert.Equal(0, opened);
        Assert.True(other.transform.position == V(-1, 0) && right.transform.position == V(-3, 0));
        // Releasing re-enables the collider that the press disabled.
        Assert.True(right.GetComponent<BoxCollider2D>().enabled);
        // Only the correct match dropped at (3, 0) opens the box, sets the flag and stays there.
        Drag(right, V(3, 0));
        Assert.Equal(1, opened);
        Assert.True(Flag("BoxOpen"));
        Assert.True(right.transform.position == V(3, 0));
        // Pressing toBox sends the match back to its start.
        toBox.GetComponent<OnClickSetActiveObjects>().OnPointerDown(null);
        Assert.True(right.transform.position == V(-3, 0));

        // Police light: the second sprite shows after 1.1 s, and the first shows again after 2.1
        // s.
        Run(1.1f);
        Assert.Same(s[1], police.GetComponent<SpriteRenderer>().sprite);
        Run(1f);
        Assert.Same(s[0], police.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void J50_TheCrutchCodeOpensTheLoftTenClearsButtonsBlock()
    {
        var b = new Dictionary<int, GameObject>();
        GameObject on = null, off = null, loft = null, game = null;
        int wins = 0;
        StartScene("Scene11Loft", () =>
        {
            // The ads dialog singleton whose open and close callbacks block and unblock the
            // buttons below.
            Make("Dialog", typeof(AdsDialogWindow));
            on = Make("On"); on.SetActive(false);
            off = Make("Off");
            loft = Make("Loft"); loft.SetActive(false);
            game = Make("CrutchGame");
            var panel = Make("Panel", typeof(AudioSource), typeof(CrutchGameController));
            Cp(panel, "LoftOpen");
            var c = panel.GetComponent<CrutchGameController>();
            // The code is the digits 3 then 7; on, off, loft and game are the objects the test
            // checks after the win.
            c.code = "37"; c.switchGOOn = on; c.switchGOOff = off; c.loftGO = loft; c.crutchGame = game;
            c.backButton = Btn("Back");
            c.onWin = () => wins++;
            foreach (int n in new[] { 3, 7, 10, 11 })
            {
                b[n] = Go("B" + n, panel, 0, 0, typeof(BoxCollider2D), typeof(CrutchGameButton));
                b[n].GetComponent<CrutchGameButton>().number = n;
                // Each button gets a child named Crutch with a 0.4 s clip registered as
                // CrutchAnimation; the test inspects whether it plays.
                Anim(Go("Crutch", b[n], 0, 0), 0.4f, "CrutchAnimation");
                c.buttons.Add(b[n]);
            }
        });
        Step();
        // Each press waits 1.05 s, past the 0.4 s animation, so the next click is not refused.
        void Press(int n) { Click(b[n]); Run(1.05f); }
        Click(b[3]);
        Click(b[7]); // while 3 animates
        // A click during another button's animation is dropped: the crutch under 7 never starts.
        Assert.False(b[7].transform.GetChild(0).GetComponent<Animation>().isPlaying);
        Run(1.05f);
        // Opening the ads dialog disables the button colliders, and closing it enables them again.
        AdsDialogWindow.Instance.onDialogOpen();
        Assert.False(b[3].GetComponent<BoxCollider2D>().enabled);
        AdsDialogWindow.Instance.onDialogClose();
        Assert.True(b[3].GetComponent<BoxCollider2D>().enabled);
        // 10 first, then the code 3 and 7, then 11; by 0.45 s after the click on 11, onWin has
        // fired once.
        Press(10); Press(3); Press(7);
        Click(b[11]);
        Run(0.45f);
        Assert.Equal(1, wins);
        // The switch shows its on state at once, but LoftOpen waits another second, after which
        // the loft replaces the game.
        Assert.True(on.activeSelf && !off.activeSelf && !Flag("LoftOpen"));
        Run(1f);
        Assert.True(Flag("LoftOpen") && loft.activeSelf && !game.activeSelf);
    }

    [Fact]
    public void J51_TheWrenchTurnsTogglesToTheRightNumbersAndTheRobotWins()
    {
        ToggleButton t1 = null, t2 = null;
        GameObject robot = null, loft = null, coord = null;
        int wins = 0;
        StartScene("Scene11Loft", () =>
        {
            robot = Make("Robot", typeof(AudioSource), typeof(RobotGameStateController));
            Cp(robot, "RobotDone");
            var r = robot.GetComponent<RobotGameStateController>();
            // Makes a toggle at x = n showing n, with a hidden wrench holding two arrows: Left at
            // child index 0 turns the number down, Right at index 1 turns it up.
            ToggleButton T(int n)
            {
                var t = Go("T" + n, robot, n, 0, typeof(BoxCollider2D), typeof(ToggleButton)).GetComponent<ToggleButton>();
                t.currentNumber = n;
                t.wrench = Go("Wrench", t.gameObject, n, 0);
                // Two named 0.3 s clips on the wrench, so switching the wrench between toggles
                // takes that long.
                Anim(t.wrench, 0.3f, "WrenchAnimActive").AddClip(new AnimationClip { length = 0.3f }, "WrenchAnimDeactive");
                t.wrench.SetActive(false);
                Go("Left", t.wrench, n, 0, typeof(AudioSource), typeof(RotateToggleCollider));
                Go("Right", t.wrench, n, 0, typeof(AudioSource), typeof(RotateToggleCollider)).GetComponent<RotateToggleCollider>().rightRotate = true;
                r.toggleList.Add(t);
                return t;
            }
            // The numbers start at 1 and 5; the targets are 2 and 4.
            t1 = T(1); t2 = T(5);
            r.correctNumbers = new List<int> { 2, 4 };
            r.greenLight = Make("Green");
            Anim(r.greenLight, 0.5f);
            r.Loft = loft = Make("Loft"); loft.SetActive(false);
            r.onWin = () => wins++;
            coord = Go("Coord", robot, 0, 2, typeof(SpriteRenderer), typeof(AudioSource), typeof(BoxCollider2D), typeof(RobotCoordButton));
            Make("Unblocker", typeof(RobotUnblocker));
            Make("Activate", typeof(ToogleSystemActivate)).GetComponent<ToogleSystemActivate>().startToogleGO = t1.gameObject;
        });
        Step();
        // After Start, the first toggle holds the wrench and the coordinate button can be clicked.
        Assert.True(t1.wrench.activeSelf);
        Assert.True(coord.GetComponent<BoxCollider2D>().enabled);
        for (int i = 0; i < 5 && (t1.currentNumber, t2.currentNumber) == (1, 5); i++) Click(coord); // a wrong coordinate turns them at random
        // Up to five clicks, stopping as soon as either number has moved.
        Assert.NotEqual((1, 5), (t1.currentNumber, t2.currentNumber));
        GameObject Arrow(ToggleButton t, int i) => t.wrench.transform.GetChild(i).gameObject;
        // Right adds one and wraps 10 to 1, so k = 3 becomes 4 and k = 10 becomes 1; Left undoes
        // it.
        int k = t1.currentNumber;
        Click(Arrow(t1, 1));
        Assert.Equal(k % 10 + 1, t1.currentNumber);
        Click(Arrow(t1, 0));
        Assert.Equal(k, t1.currentNumber);
        // With that wraparound, at most nine right turns reach 2 from any start.
        for (int i = 0; i < 10 && t1.currentNumber != 2; i++) Click(Arrow(t1, 1));
        // Clicking the second toggle moves the wrench: after the 0.3 s clips, t1's wrench is
        // hidden and t2's is shown.
        Click(t2.gameObject);
        Run(0.4f);
        Assert.True(!t1.wrench.activeSelf && t2.wrench.activeSelf);
        // Turning left until 4 makes both numbers match the targets, and the win comes at once.
        for (int i = 0; i < 10 && t2.currentNumber != 4; i++) Click(Arrow(t2, 0));
        Assert.Equal(1, wins);
        // After the 0.5 s green light, the loft is shown, the flag is set and the robot is hidden.
        Run(0.6f);
        Assert.True(loft.activeSelf && Flag("RobotDone") && !robot.activeSelf);
    }

    [Fact]
    public void J52_StripperAndChuckAnimateThenChangeTheWiresAndSwitchOff()
    {
        GameObject strip = null, chuck = null, arc = null;
        var s = new[] { Spr(), Spr() };
        // Each wire object carries a checkpoint setter keyed by its own name.
        GameObject Wire(string key) { var g = Make(key); Cp(g, key); return g; }
        StartScene("Scene11Loft", () =>
        {
            strip = Make("Stripper", typeof(StripperReaction));
            Anim(strip, 0.5f);
            // Each reaction holds two wire objects, and all four wire flags are set by the end of
            // the test.
            strip.GetComponent<StripperReaction>().wireInit = Wire("WireInit");
            strip.GetComponent<StripperReaction>().wireBare = Wire("WireBare");
            chuck = Make("Chuck", typeof(ChuckReaction));
            Anim(chuck, 0.5f);
            chuck.GetComponent<ChuckReaction>().wireWithChuck = Wire("WireChuck");
            chuck.GetComponent<ChuckReaction>().wireBare = Wire("WireBare2");
            arc = Make("Arc", typeof(SpriteRenderer), typeof(ElectricAnimation));
            Set(arc.GetComponent<ElectricAnimation>(), "sprites", s);
        });
        // The arc sprite is checked by frame count: the first sprite after 7 frames, the second
        // after 13.
        Step(7);
        Assert.Same(s[0], arc.GetComponent<SpriteRenderer>().sprite);
        Step(6);
        Assert.Same(s[1], arc.GetComponent<SpriteRenderer>().sprite);
        // Thirteen frames in, WireBare and WireChuck are still unset.
        Assert.False(Flag("WireBare") || Flag("WireChuck"));
        // 0.3 s more sets every wire flag and hides the stripper and the chuck.
        Run(0.3f);
        Assert.True(Flag("WireInit") && Flag("WireBare") && Flag("WireChuck") && Flag("WireBare2"));
        Assert.False(strip.activeSelf || chuck.activeSelf);
    }

    [Fact]
    public void J53_TheFallTurnsHintsOffPlaysAndLoadsTheCell()
    {
        // A stored 1 for the first hint button, which the fall scene is expected to reset to 0.
        PlayerPrefs.SetInt("HintButton0", 1);
        // Registered so that the fall can load it.
        RegisterScene("Scene13Cell");
        GameObject hint = null;
        AudioSource sound = null;
        StartScene("Scene12_Fall", () =>
        {
            var ui = Make("UI", typeof(AdditionalUIItemsController)).GetComponent<AdditionalUIItemsController>();
            // Three hint buttons, all hidden; the first must stay hidden after the fall starts.
            for (int i = 0; i < 3; i++) { ui.hintButtons.Add(Make("Hint" + i)); ui.hintButtons[i].SetActive(false); }
            hint = ui.hintButtons[0];
            var fall = Make("Fall", typeof(SoundProcess), typeof(FallSceneController));
            Anim(fall, 0.5f);
            var sp = fall.GetComponent<SoundProcess>();
            sp.source = sound = Snd(fall);
            sp.clipList = new List<AudioClip> { sound.clip };
        });
        Step();
        Assert.False(hint.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("HintButton0"));
        Assert.True(sound.isPlaying);
        // The scene changes between 0.4 s and 0.6 s, around the end of the 0.5 s fall animation.
        Run(0.4f);
        Assert.Equal("Scene12_Fall", ActiveScene.name);
        Run(0.2f);
        Assert.Equal("Scene13Cell", ActiveScene.name);
    }

    [Fact]
    public void J54_TiltMovesTheCutterAndEnoughCutsFreeTheHands()
    {
        GameObject hands = null, cutter = null;
        AudioSource cut = null;
        var free = Spr();
        int wins = 0;
        StartScene("Scene13Cell", () =>
        {
            hands = Make("Hands", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(HandsGameLogicController));
            // A 1 by 3 trigger at the origin, so the cutter crosses it whenever it moves across x
            // = 0 between y = -1.5 and 1.5.
            hands.GetComponent<BoxCollider2D>().isTrigger = true;
            hands.GetComponent<BoxCollider2D>().size = new Vector2(1, 3);
            cut = Snd(hands);
            Anim(hands, 0.5f);
            // HandsFree is still unset right after the win and is set within the following 3 s.
            Cp(hands, "HandsFree").ignoreAnimationComponent = true;
            var h = hands.GetComponent<HandsGameLogicController>();
            h.targetCounter = 2; h.freeHandsSprite = free; h.onWin = () => wins++;
            // RopeCut is the checkpoint that is set at the win.
            h.handsFreeCheckpoint = Make("Rope");
            Cp(h.handsFreeCheckpoint, "RopeCut");
            cutter = Go("ArmatureCutPoint", null, -3, 0, typeof(CircleCollider2D), typeof(HandsGameGyroController));
            var g = cutter.GetComponent<HandsGameGyroController>();
            // Movement is clamped to x in [-3, 3] and y in [-1, 1].
            g.minPoint = new Vector2(-3, -1); g.maxPoint = new Vector2(3, 1);
        });
        // Tilting right and up for 0.4 s drives the cutter from (-3, 0) to the corner (3, 1),
        // across the hands: one cut, the sound plays, no win yet.
        SetAcceleration(V(0.5f, 0.5f));
        Run(0.4f);
        Assert.True(cutter.transform.position == V(3, 1));
        Assert.True(cut.isPlaying);
        Assert.Equal(0, wins);
        // Tilting left carries it back across the hands for the second cut, reaching the target
        // count of 2.
        SetAcceleration(V(-0.5f, 0));
        Run(0.4f);
        Assert.Equal(1, wins);
        Assert.Same(free, hands.GetComponent<SpriteRenderer>().sprite);
        Assert.True(Flag("RopeCut") && !Flag("HandsFree"));
        Run(3f);
        Assert.True(Flag("HandsFree"));
    }

    [Fact]
    public void J55_BothKnobsHeldTurnedGiveTheKeyOnce()
    {
        GameObject left = null, right = null;
        int wins = 0;
        StartScene("Scene13Cell", () =>
        {
            Cam();
            var sink = Make("Sink", typeof(SinkController));
            Cp(sink, "Key");
            sink.GetComponent<SinkController>().touchInputMask = 1;
            sink.GetComponent<SinkController>().onWin = () => wins++;
            left = Go("Left", null, -2, 0, typeof(BoxCollider2D), typeof(Knob));
            right = Go("Right", null, 2, 0, typeof(BoxCollider2D), typeof(Knob));
            // Only the right knob has its side set; the left keeps the enum's default.
            right.GetComponent<Knob>().knobSide = Knobs.Right;
        });
        Step();
        // Builds a touch at the object's screen position.
        Touch T(GameObject g, TouchPhase p) => new Touch { position = Camera.main.WorldToScreenPoint(g.transform.position), phase = p };
        // The touches last one frame and are cleared before the one-second wait.
        void Touches(params Touch[] t) { SetTouches(t); Step(); SetTouches(); Run(1f); }
        // One knob alone turns 180 degrees but gives nothing, and releasing it turns it back.
        Touches(T(left, TouchPhase.Began));
        Assert.True(left.transform.rotation == Quaternion.Euler(0, 0, 180));
        Assert.Equal(0, wins);
        Touches(T(left, TouchPhase.Ended));
        Assert.True(left.transform.rotation == Quaternion.identity);
        // Both knobs held in the same frame set the Key flag; onWin follows half a second later,
        // once.
        Touches(T(left, TouchPhase.Began), T(right, TouchPhase.Began));
        Assert.True(Flag("Key"));
        Run(0.5f);
        Assert.Equal(1, wins);
    }

    [Fact]
    public void J56_DialledDigitsBuildTheNumberAndTheTargetOpensTheCell()
    {
        RegisterScene("Fight");
        GameObject hole = null, phone = null, back = null, tel = null, door = null;
        TelephoneCircleMover dial = null;
        var acts = new List<GameObject>();
        StartScene("Scene13Cell", () =>
        {
            Cam();
            dial = Make("Dial", typeof(AudioSource), typeof(TelephoneCircleMover)).GetComponent<TelephoneCircleMover>();
            // A digit hole for 5 at (0, 2), 2 units above the dial's centre.
            hole = Go("Hole5", dial.gameObject, 0, 2, typeof(CircleCollider2D), typeof(NumberCilrcle));
            hole.tag = "NumberCircle";
            hole.GetComponent<CircleCollider2D>().radius = 0.3f;
            hole.GetComponent<NumberCilrcle>().number = 5;
            // The finger stop at (1.732, -1), also 2 units from the centre and 120 degrees
            // clockwise from the hole.
            var pick = Go("Pick", null, 1.732f, -1, typeof(CircleCollider2D), typeof(TelephonePick));
            pick.GetComponent<CircleCollider2D>().isTrigger = true;
            pick.GetComponent<CircleCollider2D>().radius = 0.3f;
            pick.GetComponent<TelephonePick>().circleController = dial;
            door = Make("Door", typeof(CellDoorOpenController));
            door.SetActive(false);
            // Eleven action objects, only index 9 active, handed to the door controller; index 5
            // has a 0.5 s animation and index 10 loads Fight.
            for (int i = 0; i < 11; i++) { acts.Add(Make("Action" + i)); acts[i].SetActive(i == 9); }
            Anim(acts[5], 0.5f);
            Set(acts[10].AddComponent<SceneLoadByName>(), "sceneName", "Fight");
            door.GetComponent<CellDoorOpenController>().actions = acts;
            dial.targetNumber = "55"; dial.doorProcessObject = door;
            dial.cellBack = back = Make("CellBack"); back.SetActive(false);
            dial.telephoneParent = tel = Make("Telephone");
            dial.setActiveObjects = new[] { phone = Make("Phone") };
            // A blink object whose checkpoint is set right at start.
            Cp(Make("Blink", typeof(BlinkProcess)), "Blink");
        });
        var said = new List<string>();
        // Collects the spoken lines; each dial speaks its digit.
        SimpleQuest.Instance.Dialogs.OnSpeech += said.Add;
        Step();
        Assert.True(Flag("Blink"));
        void Dial()
        {
            Down(hole);
            Mouse(V(1, -1.732f)); // 150 degrees clockwise, past the pick
            Step();
            hole.SendMessage("OnMouseUp");
            // A second after the release, the dial is back at rest.
            Run(1f);
        }
        Dial();
        Assert.Equal(new[] { "5" }, said);
        Assert.True(dial.transform.rotation == Quaternion.identity);
        // Clears the number dialled so far, so the next two dials give 55 and not 555.
        dial.RefreshNumber();
        Dial(); Dial();
        Assert.Equal("55", dial.totalNumber);
        // 0.8 s after the match, the phone is destroyed, the door and the cell back are shown and
        // the telephone is hidden.
        Run(0.8f);
        Assert.True(phone == null && door.activeSelf && back.activeSelf && !tel.activeSelf);
        // 5.1 s later, action 4 is shown and actions 3 and 9 are hidden, still in the cell; the
        // load of Fight follows within a second.
        Run(5.1f);
        Assert.True(acts[4].activeSelf && !acts[3].activeSelf && !acts[9].activeSelf);
        Assert.Equal("Scene13Cell", ActiveScene.name);
        Run(1f);
        Assert.Equal("Fight", ActiveScene.name);
    }

    [Fact]
    public void J57_SixHitsAStageThroughTheStagesLoadTheNextScene()
    {
        RegisterScene("End");
        GameObject fist = null;
        SpriteRenderer criminal = null;
        var hit = new Sprite[7];
        StartScene("Fight", () =>
        {
            var root = Make("Fight", typeof(SceneLoadByName));
            Set(root.GetComponent<SceneLoadByName>(), "sceneName", "End");
            var c = Go("Criminal", root, 0, 0, typeof(SpriteRenderer), typeof(FightController)).GetComponent<FightController>();
            // Seven idle and seven hit sprites, one pair for each stage.
            c.crimeIdleSprites = new Sprite[7];
            for (int i = 0; i < 7; i++) { hit[i] = Spr(); c.crimeIdleSprites[i] = Spr(); }
            c.crimeHitSprites = hit;
            criminal = c.GetComponent<SpriteRenderer>();
            fist = Make("Fist", typeof(AudioSource), typeof(FightFist));
            Anim(fist, 0.25f);
            // The fist's 0.25 s animation is the window in which a second click is ignored.
            fist.GetComponent<FightFist>().criminalGO = c.gameObject;
        });
        Step();
        // Six hits per stage: hit i shows hit[i / 6], so hits 0 to 5 show hit[0], 30 to 35 show
        // hit[5], and the 37th (i = 36) shows the last, hit[6].
        for (int i = 0; i < 37; i++)
        {
            Click(fist);
            Click(fist); // while the fist animates: no hit
            Run(0.1f);
            Assert.Same(hit[i / 6], criminal.sprite);
            Run(0.2f);
        }
        // Then the root object loads End.
        Run(0.5f);
        Assert.Equal("End", ActiveScene.name);
    }
}
