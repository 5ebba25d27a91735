/*
 * Animates one pooled piece of floating combat text, driven by HPTextContainerWrapper through
 * SetCameraTrans and then StartMove. StartMove picks colors, size, depth and a movement mode from
 * the show type. It then either writes the text into the UILabel or keeps it in CacheText to be
 * drawn through the shared ScaleLabel mesh. Once started is set, Update moves the transform upward
 * according to the mode and runs a one-second pop scale for ScaleLabel text. Finish, called when
 * the pool reclaims the item, hides the mesh and stops Update.
 */
using UnityEngine;
using LBE;
using LittleEmpire2.GameLogic.LogicObjs;
using System;

public class HPTextHelper : MonoBehaviour
{
    public HPTextContainerWrapper Wrapper;
    public TweenAlpha alphaScript;
    public TweenColor colorScript;
    public Assets.Scripts.Base.Util.FastUILabel label;
    private const float Step2ColorTime = 0.25f;
    private const float Step1MoveTime = 0.5f;
    private const float StopTime = 0.5f;
    private readonly Color Step1Color = new Color(0.99215686f, 0.9607843f, 0.14509805f);
    private readonly Color Step2Color = new Color(0.19607843f, 1f, 0.19607843f);
    private const float Step1MoveSpeed = 1f;
    private const float Step2MoveSpeed = 1f;
    private const float BigSpellBlinkTime = 0.1f;
    private const float BigSpellSpeed = 1f;
    private const float bigFontScale = 1.5f;
    private bool started;
    private EHpTextMoveType moveType;
    private EMoveingState moveingState;
    /// <summary>
    /// Seconds spent in the current EMoveingState. The skill-name mode resets it on each state
    /// change.
    /// </summary>
    private float MoveingTimer;
    /// <summary>
    /// Counts color tween completions; only the first one starts the second color tween.
    /// </summary>
    private int ColorFinishIndex;
    //Scale Label part;
    private UISpriteData[] ScaleLabelSpriteData;
    private ScaleLabel Sl;
    /// <summary>
    /// Seconds left of the ScaleLabel display, counted down from 1 in Update.
    /// </summary>
    private float SlTime = 1f;
    private Transform cameraTrans;
    /// <summary>
    /// Text drawn through the ScaleLabel. An empty value means the UILabel shows the text instead.
    /// </summary>
    private string CacheText;
    private Color CacheClr;
    private int LabelType;
    /// <summary>
    /// Multiplier on the ScaleLabel scale: 1.5 for big spell hits, otherwise 1.
    /// </summary>
    private float addScale = 1f;
    /// <summary>
    /// Falls from 1 toward 0 and sets the easing of the big spell and blink rises.
    /// </summary>
    private float speeder = 1f;

    /// <summary>
    /// Finish the current action.
    /// </summary>
    public void Finish()
    {
        // Uses the Sl given by SetCameraTrans. Clearing started makes Update do nothing until
        // StartMove runs again.
        this.Sl.active = false;
        this.started = false;
        this.label.text = null;
    }

    private void RealStart()
    {
        this.started = true;
    }

    public void SetCameraTrans(Transform tr,UISpriteData[] slSpriteData, ScaleLabel mesh)
    {
        ScaleLabelSpriteData = slSpriteData;
        Sl = mesh;
        cameraTrans = tr;
        label.text = string.Empty;
    }

    /// <summary>
    /// Start move hp.
    /// </summary>
    /// <param name="position">Hp text position</param>
    /// <param name="text">Hp text</param>
    /// <param name="showType">hp text type</param>
    public void StartMove(Vector3 position, string text, EHPShowType showType, DamageType damageType, EHPFontType fontType)
    {
        // Per-use state is reset first because the item is pooled and may be reused mid-animation.
        // CancelInvoke drops a RealStart still pending from the last use.
        started = false;
        speeder = 1f;
        SlTime = 1f;
        addScale = 1f;
        Sl.active = false;
        base.CancelInvoke();
        switch (showType)
        {
            case EHPShowType.eSkill:
                label.gradientTop = Color.white;
                label.gradientBottom = Color.gray;
                moveType = EHpTextMoveType.eSkillName;
                break;
            case EHPShowType.eBigSpellHit:
                base.transform.position += Vector3.up * 0.4f;
                moveType = EHpTextMoveType.eStraigtUpwardForBigSpell;
                break;
            case EHPShowType.eBigSpellHitBlink:
                base.transform.position += Vector3.up * 0.3f;
                moveType = EHpTextMoveType.eBlink;
                break;
            case EHPShowType.eEnergy:
                base.transform.position += Vector3.up * 0.3f;
                moveType = EHpTextMoveType.eStraigtUpward;
                break;
            default:
                moveType = EHpTextMoveType.eStraigtUpward;
                break;
        }
        Color topColor = Color.white;
        Color bottomColor = Color.white;
        string sign = string.Empty;
        // Show types with no case here keep white colors and keep the depth, height and LabelType
        // left over from the item's previous use.
        switch (showType)
        {
            case EHPShowType.eIncreaseHpByWarrior:
            case EHPShowType.eIncreaseHpByHero:
                topColor = new Color(0.67058825f, 0.972549f, 0.53333336f);
                bottomColor = new Color(0.26666668f, 0.72156864f, 0f);
                label.depth = 1;
                label.height = 18;
                sign = "+";
                LabelType = 1;
                break;
            case EHPShowType.eDecreaseHpByHero:
                topColor = new Color(0.9882353f, 0.4f, 0.3372549f);
                bottomColor = new Color(1f, 0.56078434f, 0.23921569f);
                label.depth = 4;
                label.height = 18;
                LabelType = 3;
                break;
            case EHPShowType.eDecreaseHpByWarrior:
                topColor = new Color(1f, 0.9529412f, 0.58431375f);
                bottomColor = new Color(1f, 0.8039216f, 0.4117647f);
                label.depth = 3;
                label.height = 18;
                LabelType = 3;
                break;
            case EHPShowType.eMiss:
                topColor = new Color(0.9882353f, 0.5372549f, 0.1882353f);
                bottomColor = new Color(0.99607843f, 0.2f, 0.20784314f);
                label.depth = 2;
                label.height = 18;
                break;
            case EHPShowType.eSkill:
                topColor = new Color(0.19607843f, 1f, 0.19607843f);
                bottomColor = new Color(0.19607843f, 1f, 0.19607843f);
                label.depth = 5;
                label.height = 22;
                break;
            case EHPShowType.eBuff:
                topColor = new Color(0.19607843f, 5.1f, 1f);
                bottomColor = new Color(0.19607843f, 5.1f, 1f);
                label.depth = 5;
                label.height = 22;
                break;
            case EHPShowType.eGoodEffectAdd:
                topColor = new Color(0.67058825f, 0.972549f, 0.53333336f);
                bottomColor = new Color(0.26666668f, 0.72156864f, 0f);
                label.depth = 1;
                label.height = 18;
                sign = "+";
                LabelType = 2;
                break;
            case EHPShowType.eBadEffectAdd:
                topColor = new Color(0.9882353f, 0.5372549f, 0.1882353f);
                bottomColor = new Color(0.99607843f, 0.2f, 0.20784314f);
                label.depth = 4;
                label.height = 18;
                sign = "-";
                LabelType = 2;
                break;
            case EHPShowType.eBigSpellHit:
                // Physics damage is drawn taller than other damage. Both branches use LabelType 2
                // and the 1.5 scale multiplier.
                if (damageType == DamageType.PhysicsHurt)
                {
                    topColor = new Color(1f, 0.9529412f, 0.58431375f);
                    bottomColor = new Color(1f, 0.8039216f, 0.4117647f);
                    label.height = 35;
                    LabelType = 2;
                }
                else
                {
                    topColor = new Color(0.9882353f, 0.4f, 0.3372549f);
                    bottomColor = new Color(1f, 0.56078434f, 0.23921569f);
                    label.height = 30;
                    LabelType = 2;
                }
                addScale = bigFontScale;
                label.depth = 4;
                label.alpha = 1f;
                break;
            case EHPShowType.eBigSpellHitBlink:
                if (damageType == DamageType.PhysicsHurt)
                {
                    topColor = new Color(1f, 0.9529412f, 0.58431375f);
                    bottomColor = new Color(1f, 0.8039216f, 0.4117647f);
                    // Random.Range with int bounds excludes the upper bound, so the height is 63
                    // to 69 for physics damage and 43 to 49 otherwise.
                    label.height = UnityEngine.Random.Range(0x3f, 0x46);
                    LabelType = 2;
                }
                else
                {
                    topColor = new Color(0.9882353f, 0.4f, 0.3372549f);
                    bottomColor = new Color(1f, 0.56078434f, 0.23921569f);
                    label.height = UnityEngine.Random.Range(0x2b, 50);
                    LabelType = 2;
                }
                label.depth = 6;
                label.alpha = 1f;
                break;
            case EHPShowType.eEnergy:
                topColor = new Color(0f, 0.8745098f, 1f);
                bottomColor = new Color(0, 0.8745098f, 1f);
                label.depth = 6;
                label.height = 18;
                label.alpha = 1f;
                LabelType = 1;
                break;
        }

        base.transform.position = position;
        // Skill, miss and energy text go through the UILabel with the gradient. Every other type
        // puts its text in CacheText for the ScaleLabel, and the label gets a placeholder that
        // Update disables.
        if (showType == EHPShowType.eSkill || showType == EHPShowType.eMiss || showType == EHPShowType.eEnergy)
        {
            label.gradientTop = topColor;
            label.gradientBottom = bottomColor;
            label.text = sign + text;
            label.RequestRebuild();
            CacheText = string.Empty;
        }
        else
        {
            label.text = ".";
            CacheText = text;
        }

        switch (this.moveType)
        {
            // started stays false in this mode, so Update never moves or draws the item.
            case EHpTextMoveType.eNotMove:
                {
                    break;
                }
            case EHpTextMoveType.eStraigtUpward:
                {
                    // The fade is rewound before its timing is changed. Damage types fade at once
                    // over 0.6 seconds. Other types stay visible for 0.3 seconds and then fade
                    // over 0.3.
                    this.alphaScript.ResetToBeginning();
                    if (showType == EHPShowType.eDecreaseHpByWarrior || showType == EHPShowType.eDecreaseHpByHero)
                    {
                        this.alphaScript.duration = 0.6f;
                        this.alphaScript.delay = 0f;
                    }
                    else
                    {
                        this.alphaScript.duration = 0.3f;
                        this.alphaScript.delay = 0.3f;
                    }
                    this.alphaScript.PlayForward();
                    this.colorScript.enabled = false;
                    // This mode sets started through a zero-delay Invoke, while the other modes
                    // call RealStart directly.
                    base.Invoke("RealStart", 0f);
                    break;
                }
            case EHpTextMoveType.eStraigtUpwardForBigSpell:
                {
                    this.alphaScript.ResetToBeginning();
                    this.alphaScript.duration = 0.7f;
                    this.alphaScript.delay = 0f;
                    this.alphaScript.PlayForward();
                    this.colorScript.enabled = false;
                    this.RealStart();
                    break;
                }
            case EHpTextMoveType.eSkillName:
                {
                    this.alphaScript.ResetToBeginning();
                    this.alphaScript.duration = 0.6f;
                    this.alphaScript.delay = 0.3f;
                    this.alphaScript.PlayForward();
                    this.colorScript.enabled = false;
                    // The skill-name mode runs the three-step state machine in Update, so its
                    // counters are reset here.
                    this.ColorFinishIndex = 0;
                    this.MoveingTimer = 0f;
                    this.moveingState = EMoveingState.eMoveStep1;
                    this.RealStart();
                    break;
                }
            case EHpTextMoveType.eBlink:
                {
                    // The blink mode has only 0.1 seconds of motion before Update hands an item
                    // back to the wrapper.
                    this.alphaScript.duration = 0.7f;
                    this.alphaScript.delay = 0f;
                    this.colorScript.enabled = false;
                    alphaScript.ResetToBeginning();
                    this.MoveingTimer = 0f;
                    this.moveingState = EMoveingState.eMoveStep1;
                    this.RealStart();
                    break;

                }
            default:
                {
                    break;
                }
        }
    }

    /// <summary>
    /// When color Tween is over, we will restart tween script.So we can get a diplay like a blink effect.
    /// </summary>
    public void ColorTweenOver()
    {
        // Only the first call after ColorFinishIndex is reset starts a tween from Step2Color to
        // Step1Color over 0.25 seconds, and later calls just count. StartMove resets the counter
        // only in the skill-name mode.
        if (this.ColorFinishIndex == 0)
        {
            this.colorScript.enabled = true;
            this.colorScript.from = Step2Color;
            this.colorScript.to = Step1Color;
            this.colorScript.duration = Step2ColorTime;
            this.colorScript.ResetToBeginning();
            this.colorScript.PlayForward();
        }
        this.ColorFinishIndex++;
    }

    private void Awake()
    {
        XDataHPTextHelper xData = (XDataHPTextHelper) base.gameObject.GetComponent(typeof(XDataHPTextHelper));
        if (xData != null)
        {
            this.enabled = xData.enabled;
            // Wrapper is the HPTextContainerWrapper on the referenced object's GameObject, added
            // there when missing, so it is set whenever xData.Wrapper is.
            if (xData.Wrapper != null)
            {
                this.Wrapper = xData.Wrapper.gameObject.GetComponent<HPTextContainerWrapper>();
                if (Wrapper == null)
                {
                    Wrapper = xData.Wrapper.gameObject.AddComponent<HPTextContainerWrapper>();
                }
            }
            this.alphaScript = xData.alphaScript;
            this.colorScript = xData.colorScript;
            this.label = xData.label;
        }
    }

    private void Update()
    {
        if (started)
        {
            if (moveType == EHpTextMoveType.eStraigtUpward)
            {
                speeder -= Time.deltaTime;
                if (speeder < 0f)
                {
                    speeder = 0f;
                }
                // Rises at a constant 1 unit per second.
                transform.localPosition += Vector3.up * Time.deltaTime * 1f;
            }
            else if (moveType == EHpTextMoveType.eStraigtUpwardForBigSpell)
            {
                // speeder falls from 1 to 0 in 0.5 seconds and the speed is speeder squared, so
                // the rise eases out and totals about 1/6 of a unit.
                speeder -= Time.deltaTime * 2f;
                if (speeder < 0f)
                {
                    speeder = 0f;
                }
                transform.localPosition += Vector3.up * Time.deltaTime * 1f * speeder * speeder;
            }
            else if (moveType == EHpTextMoveType.eSkillName)
            {
                if (this.moveingState == EMoveingState.eMoveStep1)
                {
                    this.MoveingTimer += Time.deltaTime;
                    // Rises for 0.5 seconds, about half a unit, then pauses 0.5 seconds, then
                    // rises again until the item is stopped or reused.
                    if (this.MoveingTimer > 0.5f)
                    {
                        this.moveingState = EMoveingState.eStop;
                        this.MoveingTimer = 0f;
                    }
                    this.transform.localPosition = this.transform.localPosition + (Vector3.up * 1f * Time.deltaTime);
                }
                else if (this.moveingState == EMoveingState.eStop)
                {
                    this.MoveingTimer += Time.deltaTime;
                    if (this.MoveingTimer > 0.5f)
                    {
                        this.moveingState = EMoveingState.eMoveStep2;
                        this.MoveingTimer = 0f;
                    }
                }
                else if (this.moveingState == EMoveingState.eMoveStep2)
                {
                    this.transform.localPosition = this.transform.localPosition + (Vector3.up * 1f * Time.deltaTime);
                }
            }
            else if (moveType == EHpTextMoveType.eBlink)
            {
                if (this.moveingState == EMoveingState.eMoveStep1)
                {
                    speeder -= Time.deltaTime * 2f;
                    if (speeder < 0f)
                    {
                        speeder = 0f;
                    }
                    transform.localPosition += Vector3.up * Time.deltaTime * 1f * speeder * speeder;
                    this.MoveingTimer += Time.deltaTime;
                    // After 0.1 seconds speeder is 0.8 and the rise is about 0.08 units. The label
                    // is then hidden, and the wrapper's oldest active item, not necessarily this
                    // one, goes back to the idle pool. The eStop state keeps this from happening
                    // twice.
                    if (this.MoveingTimer > 0.1f)
                    {
                        this.moveingState = EMoveingState.eStop;
                        this.label.alpha = 0f;
                        this.Wrapper.OneDeadItemBack();
                    }
                }
            }
            if (!string.IsNullOrEmpty(CacheText))
            {
                // Over the one-second display the scale grows from 1 to 2 in the first 0.1 seconds
                // and returns to 1 by 0.2 seconds. At SlTime 0.95 or 0.85 it is 1.5. It is then
                // multiplied by addScale, so big spell hits peak at 3.
                SlTime -= Time.deltaTime;
                if (SlTime > 0f)
                {
                    float scaleBase = 1f;
                    float maxTime = 1f;
                    if (SlTime > 0.9f)
                    {
                        scaleBase = 1f + ((1f - SlTime) / (maxTime - 0.9f));
                    }
                    else if (SlTime > 0.8f && SlTime <= 0.9f)
                    {
                        scaleBase = 1f + ((SlTime - 0.8f) / (0.9f - 0.8f));
                    }
                    else
                    {
                        scaleBase = 1f;
                    }
                    // The ScaleLabel is drawn in white at this transform's position every frame.
                    CacheClr = Color.white;
                    Sl.DrawScaleLabel(CacheText, cameraTrans, base.transform.position, 0.2f, 0.2f, ScaleLabelSpriteData, CacheClr, scaleBase * addScale, LabelType);
                }
                else
                {
                    // After one second the mesh is hidden and Update stops for this item.
                    this.Sl.active = false;
                    this.started = false;
                }
                // In this path the UILabel holds only a placeholder, so it is disabled while the
                // ScaleLabel draws.
                if (this.label.enabled)
                {
                    this.label.enabled = false;
                }
            }
            else 
            {
                if (!this.label.enabled)
                {
                    this.label.enabled = true;
                }
            } 
        }
    }

    /// <summary>
    /// Phases of the skill-name mode: rise, pause, rise. The blink mode uses only the first two.
    /// </summary>
    private enum EMoveingState
    {
        eMoveStep1,
        eStop,
        eMoveStep2
    }
}
