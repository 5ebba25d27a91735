/*
 * Login flow states as numbered codes; eNull, zero, is the default, and the others name cases such
 * as switching servers or logging in with cached data.
 */
using LittleEmpire2.Base.Util;
using UnityEngine;
using JsonFx.Json;
using LittleEmpire2.GameLogic.Storage;
using NativeDialogModes;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.BuildIn.UI;

namespace LittleEmpire2.GameLogic.DataSystem
{
    public enum UserLoginState
    {
        eNull = 0,
        eLocalAccountSwitchServer = 1,
        eHaveToSetNewAccountServerList = 2,
        eLoginWithCatchedData = 3,
        eLoginOldAccountWithSwitchedServer = 4,
    }
}
