/*
 * Base for scene objects that switch themselves on or off from a boolean checkpoint. Init runs
 * once: the subclass subscribes to change events in OnInit, then Check reads the stored value and
 * applies it through React, unless the object is set to react only to changes. Later change events
 * arrive in CheckpointChanged, which filters by timing mode and key before calling React.
 * Subclasses choose the scope, local scene or global, by the event they subscribe to and the
 * getter Check uses.
 */
using UnityEngine;
using Custom;

public abstract class AbstractCheckpointReactObject : MonoBehaviour 
{
    [SerializeField]
    protected CheckpointCheckTime whenCheck = CheckpointCheckTime.Both;
    /// <summary>
    /// Guards Init so that repeated calls, from the manager's Init and from a scene load, don't
    /// subscribe the same handler twice.
    /// </summary>
    private bool isInit;
    [SerializeField]
    public string key;
    [SerializeField]
    protected CheckpointReactType reaction;

    /// <summary>
    /// Release event from Simple Quest
    /// </summary>
    public abstract void Release();

    /// <summary>
    /// Checks object and checkpoint with preferred key, 
    /// react after it
    /// </summary>
    protected abstract void Check();
    
    protected virtual void CheckpointChanged(string key, bool value)
    {
        // In OnStartScene mode only the value read during Init counts, and every later change is
        // ignored.
        if(whenCheck == CheckpointCheckTime.OnStartScene)
        { 
            return; 
        }

        // A null key would make the Equals call below throw, so it is dropped here.
        if(key == null)
        {
            return;
        }

        if(!key.Equals(this.key))
        {
            return;
        }

        React(value);
    }
    
    /// <summary>
    /// Maps the flag to active state by reaction mode. The two plain modes always set a state,
    /// while the "Only" modes act in one direction and otherwise leave the object as it is. For
    /// example, OnlyEnableWhenTrue with false changes nothing.
    /// </summary>
    protected virtual void React(bool value)
    {
        switch(reaction)
        {
            case CheckpointReactType.EnableWhenTrueDisableWhenFalse:
            gameObject.SetActive(value);
            break;

            case CheckpointReactType.DisableWhenTrueEnableWhenFalse:
            gameObject.SetActive(!value);
            break;

            case CheckpointReactType.OnlyEnableWhenTrue:
            if(value)
            {
                gameObject.SetActive(true);
            }
            break;

            case CheckpointReactType.OnlyDisableWhenFalse:
            if(!value)
            {
                gameObject.SetActive(false);
            }
            break;

            case CheckpointReactType.OnlyEnableWhenFalse:
            if(!value)
            {
                gameObject.SetActive(true);
            }
            break;
            
            case CheckpointReactType.OnlyDisableWhenTrue:
            if(value)
            {
                gameObject.SetActive(false);
            }
            break;
        }
        if(name == "CheckGO")
        {
            Debug.Log("CheckReact = " + value);
        }
    }

    protected abstract void OnInit();

    /// <summary>
    /// Start functionality
    /// </summary>
    public virtual void Init()
    {
        if(!isInit)
        {
            OnInit();

            // OnCheckpointValueChanged skips the first read, so the object keeps its scene state
            // until a change event arrives.
            if(whenCheck != CheckpointCheckTime.OnCheckpointValueChanged)
            {
                Check();
            }

            isInit = true;
        }
    }
}
