/*
 * Runs a turntable activity screen where a character shoots an arrow into a spinning wheel, and
 * the server picks the sector the arrow lands in. Awake copies the enabled flag from the companion
 * XDataShooterController. OnEnable subscribes to user data changes and starts a countdown that
 * updates once a second, and Start loads the character and arrow models before filling the labels.
 * OnRoll checks the remaining rolls and mojo, sends the reward request, and on success runs
 * RollCoroutine, which spins the wheel, starts ShootCoroutine and finally shows the rewards. The
 * shared rolling flag makes OnRoll ignore a second roll and holds back data-change refreshes until
 * the animation ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LittleEmpire2;
using LittleEmpire2.GameLogic.City;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.UnityEx;
using UnityEngine;

public class ShooterController : MonoBehaviour
{
    #region MemberVariables

    /// <summary>
    /// Activity type used both to find this activity's configuration and to read the player's
    /// progress record for it.
    /// </summary>
    private const int ActivityConfigType = (int)userconfigs.PBActivityConf.PBActivityType.MANUAL_SHOOTER;
    private const float CharacterScale = 4.0f;
    private const string ArrowResPath = "H_007_arrow";
    private const float ArrowScale = 300.0f;
    /// <summary>
    /// Peak spin speed in degrees per second, used while approaching the target and as the starting
    /// speed when coasting.
    /// </summary>
    private const float MaxAngular = 500.0f;
    private const float AngularDeccleration = 90.0f;
    private const float ShootAnimationPlayAheadDuration = 0.4f;
    private const float ShootDuration = 0.2f;

    /// <summary>
    /// Number of equal wheel sectors, so each rank step moves the target by 360 / 6 = 60 degrees.
    /// </summary>
    private const int RankCount = 6;
    public XDataShooterController BaseType;

    /// <summary>
    /// Set only by the asynchronous model-load callback in Start.
    /// </summary>
    private GameObject charObj;
    private GameObject arrowObj;
    private DataSysUser userData;
    /// <summary>
    /// True from the moment a roll request is sent until the wheel stops; OnRoll and OnDataChange
    /// both check it.
    /// </summary>
    private bool rolling;
    private UILabel countdownLabel;
    /// <summary>
    /// Optional particle effect played when a roll finishes, assigned from outside through
    /// SetRewardEffectObj.
    /// </summary>
    private GameObject rewardEffectObj;
    #endregion


    private void Start()
    {
        rolling = false;

        var guiLayer = LayerMask.NameToLayer("GUI");
        // The model arrives through a callback, so charObj stays null until loading completes; the
        // second callback tints each material grey.
        CharacterObjLoader.Instance.InstantiateModel(20000001, BaseType.HeroAnchor, charObj =>
         {
             this.charObj = charObj;
             charObj.transform.localPosition = Vector3.zero;
             charObj.transform.localScale = Vector3.one * CharacterScale;
             charObj.transform.localRotation = Quaternion.identity;
             charObj.SetLayerRecursively(guiLayer);
         }, material =>
         {
             material.color = new Color(0x6E / 255.0f, 0x6E / 255.0f, 0x6E / 255.0f);
         });

        // The arrow is parented under this object and stays hidden until a shot; ShootCoroutine
        // later reparents it onto the turntable.
        arrowObj = (GameObject)Instantiate(Resources.Load(ArrowResPath));
        arrowObj.SetLayerRecursively(guiLayer);
        arrowObj.transform.parent = gameObject.transform;
        arrowObj.transform.ResetLocalTRS();
        arrowObj.transform.localRotation = Quaternion.Euler(0.0f, -90.0f, 0.0f);
        arrowObj.transform.localScale = Vector3.one * ArrowScale;
        arrowObj.SetActive(false);

        RefreshUI();
    }

    void Awake()
    {
        // Awake runs before OnEnable and Start, so the enabled flag copied here decides whether
        // those run at all.
        BaseType = GetComponent<XDataShooterController>();
        if (BaseType != null)
        {
            enabled = BaseType.enabled;
        }
    }

    private void OnEnable()
    {
        if (userData == null)
        {
            userData =
           (DataSysUser)(App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER));
        }

        userData.Change += OnDataChange;
        StartCoroutine(CountdownCoroutine());
    }

    private void OnDisable()
    {
        if (userData != null)
        {
            userData.Change -= OnDataChange;
        }
    }

    public void SetCountdownLabel(UILabel countdownLabel)
    {
        this.countdownLabel = countdownLabel;
        // Refreshes immediately so a newly supplied label does not wait for the next one-second
        // tick.
        UpdateCountdownUI();
    }

    public void SetRewardEffectObj(GameObject rewardEffectObject)
    {
        this.rewardEffectObj = rewardEffectObject;
    }

    private System.Collections.IEnumerator CountdownCoroutine()
    {
        while (true)
        {
            UpdateCountdownUI();
            yield return new WaitForSeconds(1);
        }
    }

    private void UpdateCountdownUI()
    {
        var config = GetConfig();
        if (config != null)
        {
            // The configured end time is divided by 1000 before conversion and then compared with
            // the current UTC time. Days come from TotalDays truncated to int, and hours, minutes
            // and seconds are the remaining parts; 1 day 3:04:05 left gives 1, 3, 4, 5.
            var endTime = LittleEmpire2.Base.Util.SysUtil.ServerLongToDateTime(config.endTime / 1000);
            var now = DateTime.UtcNow;
            var TimeDIff = endTime - now;
            var countdownText = string.Format(MultilanguageMgr.GetMutiText("text_1985"), (int)TimeDIff.TotalDays, TimeDIff.Hours,
                TimeDIff.Minutes, TimeDIff.Seconds);
            BaseType.LeftTimeLabel.text = countdownText;
            if (countdownLabel != null)
            {
                countdownLabel.text = countdownText;
            }
        }
    }

    private void OnDataChange(DataSysUser userData)
    {
        // While a roll animates, the refresh is skipped so the labels do not show the new count
        // before the wheel stops; the roll's finish callback refreshes instead.
        if (!rolling)
        {
            RefreshUI();
        }
    }

    private System.Collections.IEnumerator RollCoroutine(int rank, Action onFinish)
    {
        rolling = true;
        arrowObj.SetActive(false);
        // Degrees still to turn: four or five full turns (the integer Random.Range excludes 6),
        // plus 60 degrees per rank above 2, minus the wheel's current angle. For rank 3, four
        // turns and a current angle of 0, that is 1440 + 60 = 1500.
        var targetRotation = 360.0f * UnityEngine.Random.Range(4, 6) + 360.0f * (rank - 2) / RankCount -
                             BaseType.Turntable.transform.localRotation
                                 .eulerAngles.z;
        arrowObj.transform.parent = gameObject.transform;
        const float shootStartRotation = 200.0f;
        var attackPlayed = false;
        App.SoundMgr.Play(LittleEmpire2.Base.Sound.AudioResources.turntable);
        while (true)
        {
            // Clamping to the remaining amount makes the wheel stop exactly on the target angle
            // instead of overshooting on a long frame.
            var rotation = Mathf.Min(MaxAngular * Time.deltaTime, targetRotation);
            BaseType.Turntable.Rotate(0, 0, rotation);
            targetRotation -= rotation;
            // At 500 degrees per second the last 200 degrees take about 0.4 s, so the attack
            // animation starts that long before the arrow is released.
            if (!attackPlayed &&
                targetRotation <= shootStartRotation)
            {
                charObj.GetComponent<Animator>().Play("attack");
                attackPlayed = true;
            }
            if (targetRotation <= 0.0f)
            {
                // The shot starts once the target angle is reached, while the wheel keeps coasting
                // in the loop below.
                StartCoroutine(ShootCoroutine());
                break;
            }

            yield return null;
        }

        // deccelerate
        var angular = MaxAngular;
        while (angular > 0.0f)
        {
            BaseType.Turntable.Rotate(0.0f, 0.0f, angular * Time.deltaTime);
            yield return null;

            // Reduced only after the yield, so the first coasting frame still turns at full speed.
            angular -= AngularDeccleration * Time.deltaTime;
        }

        if (onFinish != null)
        {
            onFinish();
        }

        rolling = false;
    }

    private System.Collections.IEnumerator ShootCoroutine()
    {
        arrowObj.SetActive(true);
        App.SoundMgr.Play(LittleEmpire2.Base.Sound.AudioResources.archery);
        var shootTime = 0.0f;
        // Moves the arrow from the start anchor to the end anchor over 0.2 s, interpolating
        // position and rotation with t clamped to 0..1.
        while (shootTime <= ShootDuration)
        {
            var t = Mathf.Clamp01(shootTime / ShootDuration);
            arrowObj.transform.position = Vector3.Lerp(BaseType.ArrowStartAnchor.position,
                BaseType.ArrowEndAnchor.position,
                t);
            arrowObj.transform.rotation = Quaternion.Slerp(BaseType.ArrowStartAnchor.rotation,
                BaseType.ArrowEndAnchor.rotation,
                t);
            yield return null;
            shootTime += Time.deltaTime;
        }

        // Parenting to the turntable makes the stuck arrow spin with the wheel for the rest of the
        // deceleration.
        arrowObj.transform.parent = BaseType.Turntable.transform;
    }

    /// <summary>
    /// value1 of the player's activity record is read as the number of rolls taken, or zero when no
    /// record exists.
    /// </summary>
    private int GetRolledCount()
    {
        var rolledCount = 0;
        var activity = userData.GetActivity(ActivityConfigType);
        if (activity != null)
        {
            rolledCount = activity.value1;
        }

        return rolledCount;
    }

    private userconfigs.PBActivityConf GetConfig()
    {
        var Data = (DataSysUser)(App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER));
        // Returns null when no configuration of this activity type exists; each caller decides how
        // to handle that.
        return Data.ActivityConfs.Find(e => e.type == ActivityConfigType);
    }

    private void RefreshUI()
    {
        var config = GetConfig();
        if (config != null)
        {
            var rolledCount = GetRolledCount();
            // The rule index follows the roll count but is clamped to the last rule; with 5 rules
            // and 7 rolls, rule 4 is used.
            var configIndex = Mathf.Min(rolledCount, config.rules.Count - 1);
            Logger.Log("Configuration rules count: " + config.rules.Count);
            var cost = config.rules[configIndex].value1;
            // value2 holds comma-separated reward amounts. Labels are filled up to the shorter of
            // the two lengths, and the maximum gain is the largest parsed amount.
            var rewardStrs = config.rules[configIndex].value2.Split(',');
            for (var i = 0; i < Mathf.Min(BaseType.RewardLabels.Length, rewardStrs.Length); ++i)
            {
                BaseType.RewardLabels[i].text = rewardStrs[i];
            }

            BaseType.CostLabel.text = cost;

            BaseType.MaxGainLabel.text = rewardStrs.Select(e => int.Parse(e)).Max().ToString();
            var totalGained = 0;
            var activity = userData.GetActivity(ActivityConfigType);
            if (activity != null)
            {
                totalGained = activity.value2;
            }

            BaseType.TotalGainLabel.text = string.Format(MultilanguageMgr.GetMutiText("text_1971"), totalGained);
            // With 5 rules and 2 rolls taken, 3 rolls are shown as left.
            BaseType.LeftCountLabel.text = string.Format(MultilanguageMgr.GetMutiText("text_1974"),
                config.rules.Count - rolledCount);
        }
        else
        {
            Logger.LogWarning("No activity configuration found of type: " + ActivityConfigType);
        }
    }

    #region UI Callbacks

    public void OnRoll()
    {
        if (!rolling)
        {
            var rolledCount2Used = GetRolledCount();
            var dataSysUser =
                (DataSysUser)(App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER));
            var config = dataSysUser.ActivityConfs.Find(e => e.type == ActivityConfigType);
            var configIndex = Mathf.Min(rolledCount2Used, config.rules.Count - 1);
            var cost = config.rules[configIndex].value1;
            var costVal = int.Parse(cost);
            // One roll is allowed per rule, so once the count reaches the rule count a toast is
            // shown instead of rolling.
            if (rolledCount2Used >= config.rules.Count)
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1990"));
            }
            else
            {
                if (dataSysUser.ViewUser.mojo < costVal)
                {
                    ShopFrame.Instance.DealInsufficientMojo();
                }
                else
                {
                    // Set before the request so repeated taps are ignored while it is in flight;
                    // the failure callback clears it again.
                    rolling = true;
                    HttpActivitySender.SendGetActivityReward(config.id, 0,
                        (req, resp) =>
                        {
                            // The server chooses the rank, and RollCoroutine computes the spin so
                            // the wheel lands on it.
                            var rank = resp.getActivityReward.response.otherParams.valueInt;
                            StartCoroutine(RollCoroutine(rank, () =>
                            {
                                var rewardView =
                                    resp.getActivityReward.response.reward.Find(
                                        e => e.type == (int)GlobalType.Mojo || e.type == (int)GlobalType.BindMojo);
                                if (rewardEffectObj != null)
                                {
                                    rewardEffectObj.SetActive(true);
                                    var particleSystems = rewardEffectObj.GetAllComponentsInChildren<ParticleSystem>();
                                    foreach (var particleSystem in particleSystems)
                                    {
                                        particleSystem.Play();
                                    }
                                }
                            
                                // After the wheel stops, the reward particles play if an effect
                                // was supplied. The response rewards are handed to the reward
                                // frame, which is then shown, the arrow is hidden, and the labels
                                // are refreshed for the new roll count.
                                var rewardFrame =
                                    (ReceiveRewardFrame)(App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ReceiveRewardFrame));
                                rewardFrame.Rewards = resp.getActivityReward.response.reward;
                                arrowObj.SetActive(false);
                                App.Game.GUIFrameMgr.Active((int)GameFrameID.ReceiveRewardFrame);
                                App.SoundMgr.Play(LittleEmpire2.Base.Sound.AudioResources.reward);
                                RefreshUI();
                            }));
                        }, (req, resp) =>
                        {
                            rolling = false;
                        });
                }
            }
        }
    }

    public void OnClose()
    {
        // Destroys the NGUI root above this object, which removes the whole panel hierarchy rather
        // than just this component.
        Destroy(NGUITools.GetRoot(gameObject));
    }

    #endregion
}
