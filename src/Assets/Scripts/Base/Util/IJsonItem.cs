using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.Storage.Data.History.v0;
using LittleEmpire2.GameLogic.Storage;
using JsonFx.Json;
using LittleEmpire2.GameLogic.Storage.Data.Item.v0;
using LittleEmpire2.GameLogic.Event;
using LittleEmpire2.GameLogic.Storage.Data.Task.v0;
using LittleEmpire2.GameLogic.Storage.Data.Scene.v0;
using LittleEmpire2.GameLogic.Storage.Data.Pet.v0;
using LittleEmpire2.GameLogic.Game;
using LittleEmpire2.GameLogic.Configurations.v0;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.Storage.Data.Hero.v0;

namespace Assets.Scripts.Base.Util
{
    /// <summary>
    /// Round-trips an object through a plain object tree of the kind JsonFx serializes.
    /// </summary>
    public interface IJsonItem
    {
        object ToJsonObject();
        /// <summary>
        /// Takes the same shape that ToJsonObject returns.
        /// </summary>
        void FromJsonObject(object obj);
    }
}
