/*
 * Lets other threads queue actions that this component runs on the Unity main thread from Update.
 * The component whose Awake runs last becomes Instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs actions posted from other threads on the main thread
/// </summary>
public class MainThreadExecutor : MonoBehaviour
{
    static MainThreadExecutor instance = null;

    Queue<Action> actionQueue = new Queue<Action>();

    public static MainThreadExecutor Instance
    {
        get
        {
            return instance;
        }
    }


    void Awake()
    {
        if (instance != null && instance != this)
        {
            Logger.LogWarning("More than one MainThreadExecutor is instantiated.");
        }

        instance = this;
    }
    void OnDestroy()
    {
        // Instance is null before any Awake and after OnDestroy.
        instance = null;
    }

    public void PostExecution(Action execution)
    {
        lock (this.actionQueue)
        {
            this.actionQueue.Enqueue(execution);
        }
    }
    void Update()
    {
        Action action = null;
        lock (this.actionQueue)
        {
            if (this.actionQueue.Count > 0)
            {
                // Only one action runs per frame, so three posted actions take three frames.
                action = actionQueue.Dequeue();
            }
        }

        if (action != null)
        {
            // The action runs after the lock is released, so threads posting new actions are not
            // blocked while it runs.
            action();
        }
    }
}
