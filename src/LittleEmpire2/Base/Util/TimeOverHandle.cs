/*
 * Declares a callback type that takes no arguments and returns nothing.
 */
using UnityEngine;

namespace LittleEmpire2.Base.Util
{
    public delegate void TimeOverHandle();
}
