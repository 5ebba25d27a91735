/*
 * Two kinds of asset bundle check, numbered implicitly from zero.
 */
using UnityEngine;

namespace LittleEmpire2.Base.ResMgr
{
    public enum BundleCheckModule
    {
        eBasic,    // 基础包
        ePriority, // 优先包
    }
}
