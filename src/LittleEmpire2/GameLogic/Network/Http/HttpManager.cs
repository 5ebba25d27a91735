/*
 * Decides what the player sees when requests fail, by subscribing to the base manager's
 * network-error and server-error events. Both handlers first clear the forced newbie-guide flag.
 * If every failed request is ignorable, pending requests are handled with true right away;
 * otherwise an error dialog is shown. For a network error, confirming calls
 * HandlePendingRequests(false) and declining calls ExitOnError. For a server error, any answer
 * calls ExitOnError, which acts according to the active game state.
 */
using System;
using System.Collections.Generic;
using LittleEmpire2.Base.Network.Http;
using LittleEmpire2.GameLogic.GameState;
using rpc;
using System.Linq;
using LittleEmpire2.GameLogic.UI;

namespace LittleEmpire2.GameLogic.Network.Http
{
    public class HttpManager : HttpManagerBase
    {

        public HttpManager()
        {
            NetworkErrorEvent += OnNetworkError;
            ServerErrorEvent += OnServerError;
        }

        public void SendMessage(PBBaseMessage requestMessage,
            Action<PBBaseMessage, PBBaseMessage> successCallback, bool handleCommonResponse = true)
        {
            // Wraps the callback in HttpCallback, so the shared response and error handling
            // applies to requests sent through this overload.
            SendMessage(requestMessage, new HttpCallback(successCallback, handleCommonResponse));
        }

        private void OnNetworkError(List<rpc.PBBaseMessage> requestMessages)
        {
            App.Game.NewbieGuideMgr.Force = false;

            // All() is true for an empty list, so an empty batch takes the ignorable path and no
            // dialog appears.
            if (!requestMessages.All(e => IsErrorIgnorableRequest(e)))
            {
                UI.UICommon.ShowNetError(MultilanguageMgr.GetMutiText("text_911"), MultilanguageMgr.GetMutiText("text_311"), (confirm) =>
                {
                    if (confirm)
                    {
                        HandlePendingRequests(false);
                    }
                    else
                    {
                        ExitOnError();
                    }
                });
            }
            else
            {
                HandlePendingRequests(true);
            }
        }

        private void OnServerError(List<rpc.PBBaseMessage> requestMessages)
        {
            App.Game.NewbieGuideMgr.Force = false;

            if (!requestMessages.All(e => IsErrorIgnorableRequest(e)))
            {
                // Server errors offer no retry: the dialog callback calls ExitOnError whatever the
                // answer.
                UI.UICommon.ShowNetError(MultilanguageMgr.GetMutiText("text_1424"), MultilanguageMgr.GetMutiText("text_13"),
                    (confirm) =>
                    {
                        ExitOnError();
                    });
            }
            else
            {
                HandlePendingRequests(true);
            }
        }

        /// <summary>
        /// some requests' error ignorable because the error will cause server to log "user have been logined" .etc
        /// </summary>
        private bool IsErrorIgnorableRequest(PBBaseMessage requestMessage)
        {
            // A PushFunction request counts as ignorable only when its push data and inner request
            // are both present and the mode is PULL. A missing link makes it not ignorable.
            return requestMessage.action == PBBaseMessage.Action.GET_NOTICE ||
                (requestMessage.action == PBBaseMessage.Action.PushFunction && requestMessage.pushFunction != null && requestMessage.pushFunction.request != null && requestMessage.pushFunction.request.mode == PBPushFunction.PBMode.PULL);
        }

        /// <summary>
        /// app should quit game on error
        /// </summary>
        private void ExitOnError()
        {
            // In the bundle download state the game state is kept and pending requests are handled
            // with false.
            if (App.Game.GameStateMgr.ActiveState is BundleDownLoadState)
            {
                HandlePendingRequests(false);
            }
            else if (!(App.Game.GameStateMgr.ActiveState is LoginState))
            {
                // Outside the login state: reset the game, switch to the login state, then handle
                // pending requests with true.
                App.Game.OnBackToLogin();
                App.Game.GameStateMgr.SwitchTo(GameStateID.ST_LOGIN, new GameState.LoginStateParam(), true);
                HandlePendingRequests(true);
            }
            else
            {
                // Already in the login state: open the quick login frame only when none of the
                // four login frames is active, so a login screen that is already open stays as it
                // is.
                if (
                    !App.Game.GUIFrameMgr.IsActive((int)GameFrameID.QuickLoginFrame) &&
                    !App.Game.GUIFrameMgr.IsActive((int)GameFrameID.AccountLoginFrame) &&
                    !App.Game.GUIFrameMgr.IsActive((int)GameFrameID.AccountLoginedListFrame) &&
                    !App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ServerSelectFrame))
                {
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.QuickLoginFrame);
                }
                HandlePendingRequests(true);
            }
        }
    }
}
