/*
 * Checks the shared SimpleQuest singleton and the checkpoint system. SimpleQuest is expected to
 * build its checkpoint, scene, dialog and inventory managers and to destroy a second instance. The
 * inventory comes from a registered prefab when one exists, and otherwise is an empty object made
 * with a warning. The checkpoint tests set local and global flags and watch react objects change
 * at once, then start a new session to see the flags carried into a freshly loaded scene. A change
 * object with an animation sets its flag only when that animation ends.
 */
using UnityEngine;
using Xunit;

public class CoreTests : GameTest
{
    [Fact]
    public void J01_SimpleQuestMakesItsManagersAndOnlyOneSurvives()
    {
        // The resource path SimpleQuest loads its inventory from; the copy gets the (Clone)
        // suffix.
        var prefab = EngineHost.Prefab(() => Make("InventoryManager", typeof(InventoryManager)));
        EngineHost.RegisterPrefab("Prefabs/InventoryManager", prefab);
        GameObject second = null;
        StartScene("MainMenu", () =>
        {
            Make("SimpleQuest", typeof(SimpleQuest));
            second = Make("SimpleQuest2", typeof(SimpleQuest));
        });
        // One frame, so the duplicate's destruction has taken effect before second is checked.
        EngineHost.Step();

        var quest = SimpleQuest.Instance;
        Assert.NotNull(quest.Checkpoints);
        Assert.NotNull(quest.Scenes);
        Assert.NotNull(quest.Dialogs);
        Assert.Equal("InventoryManager(Clone)", quest.Inventory.name);
        Assert.Equal(quest.transform, quest.Inventory.transform.parent);
        Assert.True(second == null);
        Assert.DoesNotContain(EngineHost.Log, l => l.Contains("was not preconfigure"));
    }

    [Fact]
    public void J01_WithoutThePrefabAnEmptyInventoryIsMadeWithAWarning()
    {
        // No scene is started: reading Instance makes the singleton, and with no prefab registered
        // the inventory is a plain object named Inventory.
        var quest = SimpleQuest.Instance;
        Assert.Equal("Inventory", quest.Inventory.name);
        Assert.Contains("Warning: InventoryManager was not preconfigure", EngineHost.Log);
    }

    [Fact]
    public void J10_CheckpointsAreKeptAndReactedToInTheLoadedScene()
    {
        EngineHost.RegisterScene("Other");
        GameObject door = null, key = null;
        EngineHost.RegisterScene("Hall", () =>
        {
            door = Make("Door", typeof(LocalSceneCheckpointReactObject));
            EngineHost.Set(door.GetComponent<LocalSceneCheckpointReactObject>(), "key", "DoorOpen");
            // The door hides while DoorOpen is true; the key is shown only once KeyFound is true,
            // and it starts hidden.
            EngineHost.Set(door.GetComponent<LocalSceneCheckpointReactObject>(), "reaction", CheckpointReactType.DisableWhenTrueEnableWhenFalse);
            key = Make("Key", typeof(GlobalCheckpointReactObject));
            EngineHost.Set(key.GetComponent<GlobalCheckpointReactObject>(), "key", "KeyFound");
            EngineHost.Set(key.GetComponent<GlobalCheckpointReactObject>(), "reaction", CheckpointReactType.OnlyEnableWhenTrue);
            key.SetActive(false);
        });
        EngineHost.StartScene("Hall");
        var checkpoints = SimpleQuest.Instance.Checkpoints;
        Assert.True(door.activeSelf);

        // The react objects follow the flags as they are set, with no extra frame.
        checkpoints.SetLocalSceneCheckpoint("DoorOpen", true);
        checkpoints.SetGlobalCheckpoint("KeyFound", true);
        Assert.False(door.activeSelf);
        Assert.True(key.activeSelf);

        // a restart of the program: the flags come back and the new scene's objects react at start
        EngineHost.NewSession();
        // Scenes must be registered again for the new session.
        EngineHost.RegisterScene("Other");
        EngineHost.RegisterScene("Hall", () =>
        {
            door = Make("Door", typeof(LocalSceneCheckpointReactObject));
            EngineHost.Set(door.GetComponent<LocalSceneCheckpointReactObject>(), "key", "DoorOpen");
            EngineHost.Set(door.GetComponent<LocalSceneCheckpointReactObject>(), "reaction", CheckpointReactType.DisableWhenTrueEnableWhenFalse);
        });
        EngineHost.StartScene("Other");
        // Loads through the scene manager; three frames let the load finish and the door read
        // DoorOpen at its start.
        SimpleQuest.Instance.Scenes.LoadScene("Hall", true);
        EngineHost.Step(3);
        Assert.Equal("Hall", EngineHost.ActiveScene.name);
        Assert.False(door.activeSelf);
        Assert.True(SimpleQuest.Instance.Checkpoints.GetGlobalCheckPoint("KeyFound"));
        // KeyFound was set globally, so it does not show up as a local flag.
        Assert.False(SimpleQuest.Instance.Checkpoints.GetLocalSceneCheckPoint("KeyFound"));
    }

    [Fact]
    public void J10_ChangeObjectWithAnimationSetsItsFlagWhenTheAnimationEnds()
    {
        var clip = new AnimationClip { length = 0.5f };
        GameObject chest = null;
        StartScene("Hall", () =>
        {
            chest = Make("Chest", typeof(LocalSceneCheckpointChangeObject), typeof(Animation));
            chest.GetComponent<Animation>().clip = clip;
            chest.GetComponent<Animation>().playAutomatically = false;
            var change = chest.GetComponent<LocalSceneCheckpointChangeObject>();
            change.key = "ChestOpen";
            change.value = true;
            change.soundsAfterAnimation.Add(AudioClip.Create("creak", 100, 1, 100, false));
        });
        // The flag waits for the 0.5 s animation: it is unset right away and set after 0.6 s, when
        // a SoundProcess for the after-animation sound also exists.
        chest.GetComponent<LocalSceneCheckpointChangeObject>().ChangeChekpoint();
        Assert.False(SimpleQuest.Instance.Checkpoints.GetLocalSceneCheckPoint("ChestOpen"));
        EngineHost.Run(0.6f);
        Assert.True(SimpleQuest.Instance.Checkpoints.GetLocalSceneCheckPoint("ChestOpen"));
        Assert.NotNull(Object.FindObjectOfType<SoundProcess>());
    }
}
