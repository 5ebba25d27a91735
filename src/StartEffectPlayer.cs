/*
 * Plays a skill's start effect on a bone after a delay. Execute stores the owner, config, bone and
 * size and arms the timer; Update spawns the effect once startDelay has passed and removes this
 * component after survivalTime; OnDestroy then detaches the spawned effect and releases it.
 */
using System;
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.Camera;

//起始特效并不是自己处理自己的，总是感觉需要发送数据来确定起始特效的，总觉得比较突出，而且延迟感明显
public class StartEffectPlayer : FreezableBehaviour {
    GameObject bone;
    config.PBSkillEffectDetailConf data;
    GameObject effect;
    LogicObj owner;
    EState state;
    float timer;
    /// <summary>
    /// Seconds the current phase lasts; Execute replaces it with startDelay and StartEffect with
    /// survivalTime.
    /// </summary>
    float lastTime = 2;
    bool rotateWithBone = true;
    float characterScale = 1.0f;
    float effectSize;

    void OnDestroy() {
        if (null != effect) {
            effect.transform.parent = null;
            App.Game.EffectMgr.RemoveEffect(effect);
        }
    }

    void Update() {
        if (EState.idle == state)
            return;
        //逻辑保护冻结
        if (IsFreezing)
            return;
        // Only advances while not frozen, so a freeze lengthens either phase by its own duration.
        timer += Time.deltaTime;
        if (timer > lastTime) {
            if (EState.waitToLaunch == state) {
                StartEffect();
                state = EState.waitToFinish;
            } else if (EState.waitToFinish == state) {
                // Removes only this component, and OnDestroy then hands the effect back to the
                // effect manager.
                Destroy(this);
                return;
            }
            timer = 0;
        }
    }


    public void Execute(LogicObj owner, config.PBSkillEffectDetailConf effdata, GameObject boneObject, bool rotateWithBone, float effectSize) {
        this.owner = owner;
        if (null != owner.Go) {
        }
        this.data = effdata;
        this.bone = boneObject;
        lastTime = data.startDelay;
        state = EState.waitToLaunch;
        this.rotateWithBone = rotateWithBone;
        this.effectSize = effectSize;
    }

    void StartEffect() {
        // The offset is taken in bone space with the config's Z on local x and its X on local z.
        var wPos = bone.transform.TransformPoint(new Vector3(data.startPositionZ, data.startPositionY, data.startPositionX) * characterScale);
        effect = App.Game.LogicSceneMgr.SpawnBattlePrefab((data.startEffectName), wPos);
        if(effect.name.Contains("tongyong_baoqi_xiao")) {
            ParticleSystem[] particles = effect.GetComponentsInChildren<ParticleSystem>();
            foreach(var p in particles) {
                // These children are stopped before startSize changes and then restarted; the
                // second one gets a tenth of effectSize.
                if(p.name.Equals("diguang2")) {
                    p.Stop();   
                    p.startSize = effectSize;
                    p.Play();
                } else if(p.name.Equals("guangxian")) {
                    p.Stop();
                    p.startSize = effectSize * 0.1f;
                    p.Play();
                }
            }
        }

        //冻屏将特效加入冻结层
        var bs = App.Game.GameStateMgr.ActiveState as Battle3DState;
        if (null != bs && bs.IsFreezing) {
            BattleObserveCamAI.AddToFreezingLayer(owner, effect);
        }

        effect.transform.position = wPos;
        effect.transform.localRotation = this.transform.rotation;
        // With followPoint the effect either becomes a child of the bone and takes on its
        // rotation, or is passed to FollowParent with a zero offset; otherwise it stays at wPos.
        if (data.followPoint) {
            if (rotateWithBone) {
                effect.transform.parent = bone.transform;
            } else {
                FollowParent.Active(effect, bone.transform, Vector3.zero);
            }
        }

        lastTime = data.survivalTime;
        state = EState.waitToFinish;
    }

    enum EState {
        idle,
        waitToLaunch,
        waitToFinish
    }
}
