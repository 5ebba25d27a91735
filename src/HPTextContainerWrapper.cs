/*
 * Keeps a pool of 60 HPTextHelper clones of textItem and hands them out for floating combat text.
 * Items in use sit in activeQueue with the newest first. ShowHp takes an idle item, or reuses the
 * oldest active one when none is idle. OneDeadItemBack returns the oldest active item to
 * idleQueue. The ScaleLabel sprite table is static, so every instance shares it.
 */
using UnityEngine;
using LBE;
using System;
using LittleEmpire2.GameLogic.LogicObjs;
using System.Collections.Generic;

public class HPTextContainerWrapper : MonoBehaviour
{
    public UnityEngine.GameObject textItem;
    public UIAtlas SlAtlas;
    /// <summary>
    /// Indexed by the number each atlas sprite is named with, so every sprite name must parse as an
    /// integer from 0 to 29.
    /// </summary>
    private static UISpriteData[] SlSpriteData = new UISpriteData[30];
    private LinkedList<HPTextHelper> activeQueue = new LinkedList<HPTextHelper>();
    private LinkedList<HPTextHelper> idleQueue = new LinkedList<HPTextHelper>();

    private void Awake()
    {
        XDataHPTextContainerWrapper xData = (XDataHPTextContainerWrapper) base.gameObject.GetComponent(typeof(XDataHPTextContainerWrapper));
        if (xData != null)
        {
            this.enabled = xData.enabled;
            this.textItem = xData.textItem;
            this.SlAtlas = xData.SlAtlas;
        }
    }

    private void BuildSpriteDataInfoFromAtlas()
    {
        foreach (UISpriteData data in this.SlAtlas.spriteList)
        {
            // A name that is not an integer throws FormatException, and a number outside 0 to 29
            // throws IndexOutOfRangeException.
            int index = int.Parse(data.name);
            SlSpriteData[index] = data;
        }
    }

    public void OneDeadItemBack()
    {
        if (this.activeQueue.Count > 0)
        {
            // The last entry of activeQueue is the oldest item, because ShowHp adds to the front.
            // Which item made the call does not matter.
            HPTextHelper helper = this.activeQueue.Last.Value;
            helper.Finish();
            this.activeQueue.RemoveLast();
            this.idleQueue.AddLast(helper);
        }
    }

    private void Start()
    {
        this.activeQueue.Clear();
        for (int i = 0; i < 60; i++)
        {
            UnityEngine.GameObject textObject = UnityEngine.Object.Instantiate(this.textItem);
            textObject.transform.parent = base.transform;
            HPTextHelper helper = textObject.GetComponent<HPTextHelper>();
            if (helper == null)
            {
                helper = textObject.AddComponent<HPTextHelper>();
            }
            this.idleQueue.AddLast(helper);
        }
        this.BuildSpriteDataInfoFromAtlas();
    }

    public void ShowHp(Vector3 position, Transform camera, string text, EHPShowType showType, DamageType damageType, EHPFontType fontType, ScaleLabel sl)
    {
        HPTextHelper helper;
        if (this.idleQueue.Count > 0)
        {
            helper = this.idleQueue.Last.Value;
            this.idleQueue.RemoveLast();
        }
        else
        {
            // With no idle item left, the oldest active one is taken over mid-animation, and
            // StartMove resets its state.
            helper = this.activeQueue.Last.Value;
            this.activeQueue.RemoveLast();
        }
        if (helper != null)
        {
            this.activeQueue.AddFirst(helper);
            helper.gameObject.SetActive(true);
            helper.SetCameraTrans(camera, SlSpriteData, sl);
            helper.StartMove(position, text, showType, damageType, fontType);
            base.transform.forward = camera.forward;
        }
    }
}
