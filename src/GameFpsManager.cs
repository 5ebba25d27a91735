/*
 * Drops the app's frame rate after an idle period and restores 60 fps when the user touches the
 * screen. A coroutine checks once per second until configuration is loaded, then schedules
 * SwitchLowFps to run every idleTime seconds. UserTouchAnything cancels and reschedules that call,
 * so the idle countdown restarts from the latest touch.
 */
using UnityEngine;
using LittleEmpire2;
using System.Collections;
using LittleEmpire2.GameLogic.DataSystem;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.GameState;

public class GameFpsManager : MonoBehaviour
{
    #region attr

    /// <summary>
    /// Assigned in Awake, so it is null before any Awake and holds the most recently awoken
    /// component.
    /// </summary>
    private static GameFpsManager instance;
    public static GameFpsManager Instance { get { return instance;}}

    #endregion

    #region core method
	void Awake () 
    {
        instance = this;
	}
    void Start()
    {
        StartCoroutine(LaunchCoroutine());
    }

    /// <summary>
    /// Stops polling once the repeating idle check has been scheduled, so the schedule is set up at
    /// most once here.
    /// </summary>
    IEnumerator LaunchCoroutine()
    {
        while (true)
        {
            if (App.Game.ConfigureMgr.Cfg != null)
            {
                Logger.LogYellow(string.Format("Initialize idle mechanism with time: {0}, {1}",
                    App.Game.ConfigureMgr.Cfg.globalConf.idleTime,
                    App.Game.ConfigureMgr.Cfg.globalConf.idleTime));
                // idleTime serves as both the first delay and the repeat interval; with 30, the
                // check runs at 30 s, 60 s, and so on.
                InvokeRepeating("SwitchLowFps",
                    App.Game.ConfigureMgr.Cfg.globalConf.idleTime,
                    App.Game.ConfigureMgr.Cfg.globalConf.idleTime);
                break;
            }

            yield return new WaitForSeconds(1f);
        }

        yield return null;
    }
    private void SwitchLowFps()
    {
        DataSysUser du = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        // With the user's LowFps flag set, later idle checks stop, but this call still goes on to
        // the state test below.
        if (du.LowFps)
            this.CancelInvoke("SwitchLowFps");
        bool isBattle =App.Game.GameStateMgr.ActiveState is Battle3DState;
        bool isLogin = App.Game.GameStateMgr.ActiveState is LoginState;
        // Battle, login and a pending CG keep the current frame rate.
        if (!isBattle && !isLogin && !App.Game.NeedCg)
            SetLowFps();
    }

    public void SetHighFps()
    {
        Application.targetFrameRate = 60;
    }
    public void SetLowFps()
    {
        Application.targetFrameRate = App.Game.ConfigureMgr.Cfg.globalConf.idleTimeFrame;
    }
    public void SetPowerSavingFps()
    {
        Application.targetFrameRate = App.Game.ConfigureMgr.Cfg.globalConf.powerSavingFrame;
    }
    public void UserTouchAnything()
    {
        DataSysUser du = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        if (du.LowFps)
            return;
        else
        {
            // Cancelling before rescheduling restarts the countdown: a touch 25 s into a 30 s wait
            // moves the switch to 30 s after the touch.
            this.CancelInvoke("SwitchLowFps");
            SetHighFps();
            // If configuration is not loaded yet, no check is rescheduled and the rate stays at
            // 60.
            if (App.Game.ConfigureMgr.Cfg != null)
                this.InvokeRepeating("SwitchLowFps",
                    App.Game.ConfigureMgr.Cfg.globalConf.idleTime,
                    App.Game.ConfigureMgr.Cfg.globalConf.idleTime);
        }

    }
    #endregion

    
}
