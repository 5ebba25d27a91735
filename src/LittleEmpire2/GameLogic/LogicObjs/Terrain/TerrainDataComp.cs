/*
 * Component that stores a terrain object's level and registers under the terrain-data component
 * ID.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs.Terrain
{
    public class TerrainDataComp : LogicObjComp
    {
        public int Level = 0;

        public override int ID
        {
            get { return LogicObjCompID.COMPID_TERRAINDATA; }
        }
    }
}
