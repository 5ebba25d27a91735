using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Storage.Data.Attribute.v0;
using LittleEmpire2.GameLogic.Storage.Data.Seed.v0;
using LittleEmpire2.Base.World;
using LittleEmpire2.GameLogic.Storage;
using LittleEmpire2.Base.InputManager;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;
using USpriteUtil;
using LittleEmpire2.GameLogic.Storage.Data.Adventure.v0;
using LittleEmpire2.GameLogic.Configurations.v0;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.ConstDefine;
using LittleEmpire2.GameLogic.Storage.Data.Building.v0;
using LittleEmpire2.GameLogic.Storage.Data.Extension.v0;
using LittleEmpire2.GameLogic.Storage.Data.Hero.v0;
using LittleEmpire2.GameLogic.Storage.Data.History.v0;
using LittleEmpire2.GameLogic.Storage.Data.Artifact.v0;
using LittleEmpire2.GameLogic.Storage.Data.Pet.v0;

namespace LittleEmpire2.GameLogic.LogicObjs
{
}
