/*
 * Runs the battle-watching camera around a ground point, lookAt. It slides lookAt along x to
 * follow the left army's front warrior or user drags, orbits it on user rotation, and changes
 * height on pinch, easing back inside the height limits once fingers lift; UpdateCamera then
 * rebuilds the pose from lookAt and a height. The input methods only add to pending targets that
 * LateUpdate consumes each frame. In LateUpdate a running jump comes first, then an enabled spell
 * tween, then any iTween on the camera, and each of these skips the rest. Active must run first,
 * as it sets cameraTransform and the angle-derived curve.
 */
using System;
using System.Collections;
using LBE;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;
using Object = UnityEngine.Object;

namespace LittleEmpire2.GameLogic.Camera
{
  class BattleObserveCamAI : CameraAI
  {
    private const float CameraFollowSpeedRate = 10f;
    private const float CameraMinRotateSpeed = 10f;
    private const float CameraMinFollowSpeed = 0.1f;
    private const float CameraMinY2 = 0.8f;
    private const float CameraMinY = 2.8f;
    private const float RecameraLowEdgeY = 0.25f;
    private const float RecameraHighEdgeY = 0.2f;
    private const float CameraPinchSpeed = 0.003f;
    private const float MinPinchBackSpeedRatio = 6f;
    private const float MaxPinchBackSpeedRatio = 15f;
    private const float MinAbsPinchBackSpeed = 0.5f;
    public static readonly int DefaultLayer = LayerMask.NameToLayer("Default");
    public static readonly int FreezingLayer = LayerMask.NameToLayer("Freezing");

    /// <summary>
    /// Static, so these persist across activations; Active only ever raises them, to at least the
    /// start height plus 1 and CameraMaxY plus 3.
    /// </summary>
    public static float CameraMaxY = 8.3f;
    public static float CameraMaxY2 = 8.3f;

    #region 定点绕X轴旋转
    /// <summary>
    /// lookAt.x may move this far to either side of where the initial view ray hit the terrain.
    /// </summary>
    private const float lookatOffsetX = 2.1000001f;

    private bool rotating;
    private float needRotateValue, currentRotateValue; //负数向左，正数向右
    private float pinchInitDistance; //两指捏合的初始距离
    private float pinchDistance; //按帧的捏合距离
    private float interPinchDistance; //中间过程的捏合距离

    private bool moving;
    private float needMoveValue;//负数向左，正数向右

    /// <summary>
    /// Holds sqrt(1 + tan²) of the look-down angle; multiplying a height difference by it gives the
    /// matching length along the view line.
    /// </summary>
    private float recosLookDownAngle = 1f;
    private Vector3 point;
    private float tanLookDownAngle;
    private Vector3 lookAt;

    private float minLookAtX;
    private float maxLookAtX;
    public float MinLookAtX { get { return minLookAtX; } }
    public float MaxLookAtX { get { return maxLookAtX; } }

    private float circleX, radius;
    private Transform cameraTransform;
    private Ray ray;
    #endregion

    #region 战斗动画
    private Assets.Scripts.GameLogic.Camera.ComboSpells spellTween;
    private GameObject freezingCamera;
    #endregion

    #region 战斗后计分动画
    private Assets.Scripts.GameLogic.Camera.CameraAnimationMix cameraMix;
    private float mixWaitingTime = 4;
    #endregion

    //镜头固定跟随最前方的战士
    private bool followFrontWarrior;
    /// <summary>
    /// Resolved lazily in LateUpdate from the battle manager's ShowingLeftArmy and cleared by
    /// Active.
    /// </summary>
    private Army followArmy;

    #region 移动和跳转
    public delegate void JumpCallback();
    private JumpCallback jumpCallback;
    /// <summary>
    /// Accumulates frame time in LateUpdate; the jump completes once it exceeds 0.7 seconds.
    /// </summary>
    private float jumpTime;
    private Vector3 jumpStartPosition, jumpTargetPosition;
    private Vector3 jumpStartForward, jumpTargetForward;
    #endregion

    public BattleObserveCamAI(int id, GameCamera cam)
      : base(id, cam)
    {
    }

    /// <summary>
    /// Both static overloads route to the current scene camera's AI and do nothing unless it is a
    /// BattleObserveCamAI.
    /// </summary>
    public static void AddToFreezingLayer(LogicObj owner, GameObject go)
    {
      BattleObserveCamAI ai = App.Game.LogicSceneMgr.Camera.CameraAI as BattleObserveCamAI;
      if (ai != null)
        ai.AttachCombo(owner, go);
    }

    public static void AddToFreezingLayer(LogicObj owner, float duration)
    {
      BattleObserveCamAI ai = App.Game.LogicSceneMgr.Camera.CameraAI as BattleObserveCamAI;
      if (ai != null)
        ai.TweenSpell(owner, duration);
    }

    public override void Active(CameraAIParam param)
    {
      cameraTransform = cam.UnityCamera.transform;
      cam.Orthographic = false;

      // param must be a NormalCamAIParam, since its fields are read without a null check.
      NormalCamAIParam nParam = param as NormalCamAIParam;
      cam.OrthographicSize = nParam.middleSize;
      cam.Position = nParam.positon;
      cam.Rotation = nParam.rotation;
      cam.Near = nParam.near;
      cam.Far = nParam.far;

      CameraMaxY = Mathf.Max(CameraMaxY, cam.Position.y + 1f);
      CameraMaxY2 = Mathf.Max(CameraMaxY2, CameraMaxY + 3f);
      // Must follow the pose assignments above, because it casts its ray from the new camera
      // position and direction.
      CalculateTanLookDownAngle();

      followArmy = null;
      // Each activation resumes automatic following of the front warrior.
      followFrontWarrior = true;

      jumpCallback = null;
    }

    public override void DeActive()
    {
      base.DeActive();

      if (cameraMix != null)
      {
        Object.Destroy(cameraMix);
        cameraMix = null;
      }

      jumpCallback = null;
    }

    public void TweenSpell(LogicObj owner, float duration)
    {
      if (cam == null || null == cam.UnityCamera) return;

      // The freezing camera is looked up by tag once, and a single ComboSpells component is added
      // and reused for later spells.
      if (freezingCamera == null)
        freezingCamera = GameObject.FindWithTag("FreezingCamera");
      if (spellTween == null)
      {
        spellTween = cam.UnityCamera.gameObject.AddComponent<Assets.Scripts.GameLogic.Camera.ComboSpells>();
        spellTween.Initiate(cam.UnityCamera.gameObject, freezingCamera);
      }

      spellTween.Combo(owner, duration);
    }

    public void AttachCombo(LogicObj owner, GameObject go)
    {
      // Does nothing until TweenSpell has created the tween.
      if (spellTween != null)
        spellTween.Attach(owner, go);
    }

    /// <summary>
    /// Starts a 0.7-second linear move from the current pose to the own side's camera position,
    /// with x set to minLookAtX or maxLookAtX, looking at (x, 0, 0). LateUpdate runs the move and
    /// calls jumpCallback when it ends. It also stops front-warrior following and cancels pending
    /// moves and rotations.
    /// </summary>
    public void Jump(bool leftSide, JumpCallback jumpCallback)
    {
      this.jumpCallback = jumpCallback;
      this.jumpTime = 0;

      this.jumpStartPosition = cameraTransform.position;
      this.jumpStartForward = cameraTransform.forward;

      Battle3DState state = App.Game.GameStateMgr.ActiveState as Battle3DState;
      this.jumpTargetPosition = state.GetSelfSideCameraPosition();
      this.jumpTargetPosition.x = leftSide ? this.minLookAtX : this.maxLookAtX;
      Vector3 jumpTargetLookForward = new Vector3(this.jumpTargetPosition.x, 0, 0);
      this.jumpTargetForward = (jumpTargetLookForward - this.jumpTargetPosition).normalized;
      // lookAt is switched now, so later moves, orbits and zooms work around the jump destination.
      this.lookAt = jumpTargetLookForward;

      this.followFrontWarrior = false;

      if (this.cameraMix != null)
      {
        Object.Destroy(this.cameraMix);
        this.cameraMix = null;
      }

      StopMove();
      StopRotate();
    }

    /// <summary>
    /// Casts the view ray onto the terrain to get lookAt, then derives the height-to-distance curve
    /// used by UpdateCamera.
    /// </summary>
    void CalculateTanLookDownAngle()
    {
      var pos = cameraTransform.position;
      ray = new Ray(pos, cameraTransform.forward);
      lookAt = App.Game.LogicSceneMgr.GetTerrainInsect(ray);
      minLookAtX = lookAt.x - lookatOffsetX;
      maxLookAtX = lookAt.x + lookatOffsetX;

      // tan is horizontal distance over height. For example, a camera 5 up and 5 back from lookAt
      // gives tan 1 and recosLookDownAngle √2.
      tanLookDownAngle = pos.y == 0 ? 0 : Vector2.Distance(new Vector2(pos.x, pos.z), new Vector2(lookAt.x, lookAt.z)) / pos.y;
      recosLookDownAngle = Mathf.Sqrt(1 + tanLookDownAngle * tanLookDownAngle);

      // Below CameraMaxY, UpdateCamera uses a circle of this radius centred at (circleX, 0), and
      // the circle meets the straight line x = tan·y at y = CameraMaxY. With tan 1 and CameraMaxY
      // 8.3, radius ≈ 11.74 and circleX ≈ 16.6, so x is 8.3 at y 8.3 and about 4.86 at y 0,
      // keeping a low camera back from the point.
      float maxX = tanLookDownAngle * CameraMaxY;
      float maxXToLA = Mathf.Sqrt(maxX * maxX + CameraMaxY * CameraMaxY);
      radius = maxXToLA / tanLookDownAngle;
      circleX = Mathf.Sqrt(maxXToLA * maxXToLA + radius * radius);
    }

    public override void LateUpdate()
    {
      if (cameraTransform == null)
      {
        return;
      }

      // While a jump runs, nothing else in this method runs. Position and forward blend linearly,
      // so 0.35 s in gives rate 0.5, halfway between start and target; the callback fires on the
      // first frame past 0.7 s.
      if (jumpCallback != null)
      {
        jumpTime += Time.deltaTime;

        float rate = jumpTime / 0.7f;
        if (rate > 1)
        {
          jumpCallback();
          jumpCallback = null;
        }
        else
        {
          cameraTransform.position = this.jumpStartPosition * (1 - rate) + this.jumpTargetPosition * rate;
          cameraTransform.forward = this.jumpStartForward * (1 - rate) + this.jumpTargetForward * rate;
        }
        return;
      }

      if (spellTween != null && spellTween.enabled)
      {
        return;
      }

      // Any iTween targeting the camera object cancels pending moves and rotations and skips this
      // frame.
      if (iTween.tweens.Count > 0)
      {
        for (int i = 0; i < iTween.tweens.Count; i++)
        {
          Hashtable hash = iTween.tweens[i];
          GameObject hashObj = (GameObject)hash["target"];
          if (hashObj == cameraTransform.gameObject)
          {
            StopRotate();
            StopMove();
            return;
          }
        }
      }

      bool changed = false;

      // With no fingers down, a height outside [CameraMinY, CameraMaxY] eases back. The speed is
      // max(0.5, gap·6) below the range and max(0.5, gap·15) above it, capped by the gap scaled
      // along the view line. For example, at y 2.3 the gap 0.5 gives speed 3.
      if (Input.touchCount == 0)
      {
        if (cam.Position.y < CameraMinY)
        {
          var toDis = CameraMinY - cam.Position.y;
          var toDis2 = toDis * recosLookDownAngle;
          var backSpeedRatio = Mathf.Max(MinAbsPinchBackSpeed, toDis * MinPinchBackSpeedRatio);
          var distance = Mathf.Min(App.Clock.DeltaTimeSec * backSpeedRatio, toDis2);
          UpdateCamera(cameraTransform.position.y + distance);
          changed = true;
        }
        else if (cam.Position.y > CameraMaxY)
        {
          var toDis = cam.Position.y - CameraMaxY;
          var toDis2 = toDis * recosLookDownAngle;
          var backSpeedRatio = Mathf.Max(MinAbsPinchBackSpeed, toDis * MaxPinchBackSpeedRatio);
          var distance = Mathf.Min(App.Clock.DeltaTimeSec * backSpeedRatio, toDis2);
          UpdateCamera(cameraTransform.position.y - distance);
          changed = true;
        }

        // Releasing all fingers ends the pinch, so the pinch block below stops applying.
        pinchInitDistance = 0;
      }

      //跟随第一个镜头
      if (this.followFrontWarrior)
      {
        if (this.followArmy == null)
        {
          var state = (App.Game.GameStateMgr.ActiveState as Battle3DState);
          var bm = state.GetBattleManager();
          if (bm != null)
            this.followArmy = bm.ShowingLeftArmy;
        }
        if (this.followArmy != null)
        {
          var warrior = this.followArmy.GetMostFrontWarrior();
          // Following only pushes forward: a warrior ahead of lookAt sets the move target to the
          // gap, and one behind it is ignored.
          if (warrior != null && warrior.WorldX > lookAt.x)
          {
            needMoveValue = warrior.WorldX - lookAt.x;
            moving = true;
          }
        }
      }

      if (moving)
      {
        Moving();
      }

      if (rotating)
      {
        // The rotation eases toward needRotateValue at 10 times the remaining angle per second,
        // but at least 10 degrees per second, and never overshoots. For example, 30 degrees
        // remaining gives 300 degrees per second. It turns about the vertical axis through lookAt,
        // and UpdateCamera then refits the distance for the height.
        var restRotateValue = needRotateValue - currentRotateValue;
        float speed = restRotateValue * CameraFollowSpeedRate;
        if (Mathf.Abs(speed) < CameraMinRotateSpeed)
        {
          speed = CameraMinRotateSpeed * Mathf.Sign(restRotateValue);
        }

        var distance = speed * Time.deltaTime;
        if (Mathf.Abs(distance) > Mathf.Abs(restRotateValue))
        {
          distance = restRotateValue;
          restRotateValue = 0;
        }

        currentRotateValue += distance;
        cameraTransform.RotateAround(lookAt, Vector3.up, distance);
        UpdateCamera(cameraTransform.position.y);
        changed = true;
        if (restRotateValue == 0)
        {
          StopRotate();
        }
      }

      //按帧变化捏合距离
      if (pinchInitDistance != 0)
      {
        // interPinchDistance chases the latest pinchDistance at 20 times the gap per second,
        // capped at the gap. Each step becomes a height change scaled by forward.y, which is
        // negative when looking down, and by the current height. Spreading fingers therefore
        // lowers the camera, and it zooms faster when high.
        var restPinchDis = pinchDistance - interPinchDistance;
        var speed = restPinchDis * 20 * App.Clock.DeltaTimeSec;
        if (Mathf.Abs(speed) > Mathf.Abs(restPinchDis))
        {
          speed = restPinchDis;
        }

        interPinchDistance += speed;
        var toY = cameraTransform.forward.y * speed * CameraPinchSpeed * cam.Position.y;

        var cameraLookDir = recosLookDownAngle * cameraTransform.forward;
        var toMinPos = (cam.Position.y - CameraMinY) * cameraLookDir;
        var toMaxPos = (cam.Position.y - CameraMaxY) * cameraLookDir;

        // Past the limits, the step is damped rather than stopped: by 0.25 per unit of overshoot
        // below and 0.2 above, reaching zero at 4 and 5 units. The no-touch pull-back later
        // returns the height into range.
        if (toY < toMinPos.y && toY < 0)
        {
          toY *= Mathf.Max(0f, 1 - (toMinPos.y - toY) * RecameraLowEdgeY);
        }
        else if (toY > toMaxPos.y && toY > 0)
        {
          toY *= Mathf.Max(0f, 1 - (toY - toMaxPos.y) * RecameraHighEdgeY);
        }

        UpdateCamera(cameraTransform.position.y + toY);

        changed = true;
      }

      if (cameraMix != null)
      {
        if (changed)
        {
          if (this.mixWaitingTime < 8)
            this.mixWaitingTime = 8;
          cameraMix.Pause(4f);
        }
        else
        {

          this.mixWaitingTime -= Time.deltaTime;
          if (this.mixWaitingTime < 0)
          {
            cameraMix.Play(
                 () =>
                 {
                   this.mixWaitingTime = UnityEngine.Random.Range(4f, 16f);
                 });
            mixWaitingTime = 40f;
          }
        }
      }
    }

    void Moving()
    {
      // Moves lookAt.x toward the target at 10 times the remaining distance per second, but at
      // least 0.1 units per second, without overshooting; it stops once under 0.01 remains. For
      // example, 2 remaining gives 20 units per second.
      var restDistance = Math.Abs(needMoveValue);
      float speed = Mathf.Max(restDistance * CameraFollowSpeedRate, CameraMinFollowSpeed);
      var distance = Mathf.Min(speed * Time.deltaTime, restDistance);
      if (needMoveValue < 0) distance = -distance;

      needMoveValue -= distance;
      if (Math.Abs(needMoveValue) < 0.01f)
      {
        StopMove();
      }

      // The clamp limits lookAt to [minLookAtX, maxLookAtX], while needMoveValue still counts down
      // the full requested amount.
      lookAt.x += distance;
      if (lookAt.x > maxLookAtX)
      {
        lookAt.x = maxLookAtX;
      }
      else if (lookAt.x < minLookAtX)
      {
        lookAt.x = minLookAtX;
      }

      UpdateCamera(cameraTransform.position.y);
    }

    void StopRotate()
    {
      rotating = false;
      needRotateValue = 0;
      currentRotateValue = 0;
    }

    void StopMove()
    {
      moving = false;
      needMoveValue = 0;
    }

    /// <summary>
    /// Places the camera nextY above lookAt, clamped to [CameraMinY2, CameraMaxY2]. The horizontal
    /// offset comes from the straight line at or above CameraMaxY and from the circle below it.
    /// </summary>
    void UpdateCamera(float nextY)
    {
      if (nextY < CameraMinY2)
      {
        nextY = CameraMinY2;
      }
      else if (nextY > CameraMaxY2)
      {
        nextY = CameraMaxY2;
      }

      float x;
      if (nextY >= CameraMaxY)
      {
        x = tanLookDownAngle * nextY;
      }
      else
      {
        x = circleX - Mathf.Sqrt(radius * radius - nextY * nextY);
      }

      // The horizontal part of the current forward keeps the yaw set by orbiting. The camera sits
      // back along it by x and up by nextY, then faces lookAt.
      var fixDir = cameraTransform.forward;
      fixDir.y = 0;
      fixDir.Normalize();
      fixDir *= x;
      fixDir.y = -nextY;

      cameraTransform.position = lookAt - fixDir;
      fixDir.Normalize();
      cameraTransform.forward = fixDir;
    }

    public void RotateByUser(float value)
    {
      // The User methods only add to pending amounts, so repeated calls accumulate. Each disables
      // front-warrior following until Active runs again.
      needRotateValue += value;
      rotating = true;
      followFrontWarrior = false;
    }

    public void MoveByUser(float value)
    {
      needMoveValue += value;
      moving = true;
      followFrontWarrior = false;
    }

    //----------------捏合动作-------------------------------
    //准备进行捏合放大或缩小的动作
    public void PrepareLookScale()
    {
      // Clearing the baseline makes the next CamLookScale capture a fresh one.
      pinchInitDistance = 0;
    }

    /// <summary>
    /// distance: 当为正数时，Pinch是放大的动作, false 将是缩小的动作。单位为pix。
    /// </summary>
    /// <param name="distance"></param>
    public void CamLookScale(float distance)
    {
      // The first call after a reset sets both the baseline and the smoothed value, so the zoom
      // starts from zero difference; later calls only move the target. A distance of exactly 0
      // leaves the pinch inactive.
      pinchDistance = distance;
      if (pinchInitDistance == 0)
      {
        interPinchDistance = pinchInitDistance = pinchDistance;
      }
    }

    #region Method for Logic

    private void SetRenders(GameObject go, bool visible)
    {
      Renderer[] rs = go.GetComponentsInChildren<Renderer>();
      if (rs != null)
      {
        foreach (Renderer r in rs)
        {
          r.enabled = visible;
        }
      }
    }

    #endregion
  }
}
