/*
 * Read-only settings for a scene: the instance it belongs to, its fog and color, whether to turn
 * it 180 degrees, and the monster's icon and name.
 */
using LittleEmpire2.Base.Util;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.LogicObjs;
using LBE.Data;
using LittleEmpire2.GameLogic.Storage;
using LittleEmpire2.GameLogic.DataSystem;

namespace LittleEmpire2.GameLogic.Conf
{
    public interface ISceneInfo
    {
        int InstanceID { get; }
        List<int> FogColor { get; }
        float FogStart { get; }
        float FogEnd { get; }
        int NeedSceneRotate180 { get; }
        string Scene { get; }
        int SceneColor { get; }
        string MonsterIcon { get; }
        string MonsterName { get; }
    }
}
