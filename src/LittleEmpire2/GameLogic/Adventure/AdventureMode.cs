/*
 * Adventure difficulty; Normal is zero, so a default or unset value reads as Normal, and Elite is
 * one.
 */
using LittleEmpire2.GameLogic.Data;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.Storage;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;

namespace LittleEmpire2.GameLogic.Adventure
{
    public enum AdventureMode
    {
        Normal = 0,
        Elite,//  精英模式
    }
}
