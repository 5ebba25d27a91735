/*
 * Gem unload button whose only field is an index; it binds with CodeUpdateManager on wake.
 */
using LBE;
using LittleEmpire2.GameLogic;
using System;
using UnityEngine;

public class XDataGemUnloadButton : MonoBehaviour
{
    public int Index;
    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
    }

	void Start()
    {

	}
}
