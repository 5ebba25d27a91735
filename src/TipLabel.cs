/*
 * Puts a random localized tip on its label at Start. The IDs of texts whose key starts with
 * "tips_" are queried once and cached in a static list, which all instances and GetTip share.
 */
using System.Collections.Generic;
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.UnityEx;

[RequireComponent(typeof(UILabel))]
public class TipLabel : MonoBehaviour
{
    const string TipPrefix = "tips_";

    static List<string> tipKeys;

    UILabel label;

    void Awake()
    {
        this.label = this.GetComponent<UILabel>();
    }

    void Start()
    {
        if (tipKeys == null)
        {
            tipKeys = MultilanguageMgr.QueryIDsWithPrefix(TipPrefix);
        }

        this.label.text = GetTip();
    }

    public static string GetTip()
    {
        if (tipKeys == null)
        {
            tipKeys = MultilanguageMgr.QueryIDsWithPrefix(TipPrefix);
        }

        // The integer form of Random.Range excludes Count, so every cached key can be picked.
        return MultilanguageMgr.GetMutiText(tipKeys[Random.Range(0, tipKeys.Count)]);
    }
}
