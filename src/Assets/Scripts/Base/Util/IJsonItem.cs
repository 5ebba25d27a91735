/*
 * A two-way contract: an object renders itself as a plain object for JSON and fills itself back
 * from one.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.Storage;
using JsonFx.Json;
using LittleEmpire2.GameLogic.LogicObjs;

namespace Assets.Scripts.Base.Util
{
    public interface IJsonItem
    {
        object ToJsonObject();
        void FromJsonObject(object obj);
    }
}
