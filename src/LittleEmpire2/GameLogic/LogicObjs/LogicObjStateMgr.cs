using System.Collections.Generic;

namespace LittleEmpire2.GameLogic.LogicObjs
{
    /// <summary>
    /// The state machine of one LogicObj: holds its states by LogicObjStateID and runs the current
    /// one. Until the owner's model is loaded (SetResReady), a state change is only recorded; the
    /// state is entered and updated once the model is there.
    /// </summary>
    public class LogicObjStateMgr
    {
        private LogicObj owner;

        private Dictionary<int, LogicObjState> states = new Dictionary<int, LogicObjState>();

        public LogicObjState currentState = null;

        private bool resReady = false;

        // The current state has been entered (it waits for SetResReady otherwise).
        private bool entered = false;

        public LogicObjStateMgr(LogicObj owner)
        {
            this.owner = owner;
            // An owner whose model is already there needs no wait.
            resReady = owner.IsLoaded;
        }

        public LogicObj Owner
        {
            get { return owner; }
        }

        /// <summary>
        /// A second state with the same id replaces the first.
        /// </summary>
        public void AddState(LogicObjState state)
        {
            states[state.ID] = state;
        }

        public LogicObjState GetState(int stateId)
        {
            LogicObjState state;
            states.TryGetValue(stateId, out state);
            return state;
        }

        /// <summary>
        /// Leaves the current state and enters the one with the id; returns it, or null (and keeps
        /// the current state) when there is no such state.
        /// </summary>
        public LogicObjState ChangeToState(int stateId)
        {
            LogicObjState state = GetState(stateId);
            if (state == null)
            {
                Logger.LogWarning("LogicObjStateMgr: object " + owner.Guid + " has no state " + stateId);
                return null;
            }

            if (currentState != null && entered)
            {
                currentState.Exit();
            }

            currentState = state;
            entered = false;

            if (resReady)
            {
                entered = true;
                currentState.Enter();
            }
            return currentState;
        }

        /// <summary>
        /// Called by the owner when its model has loaded: enters the state chosen before that.
        /// </summary>
        public void SetResReady()
        {
            if (resReady)
            {
                return;
            }
            resReady = true;
            if (currentState != null && !entered)
            {
                entered = true;
                currentState.Enter();
            }
        }

        public void Update()
        {
            if (currentState != null && entered)
            {
                currentState.Update();
            }
        }

        public void Release()
        {
            foreach (LogicObjState state in states.Values)
            {
                state.Release();
            }
            states.Clear();
            currentState = null;
            entered = false;
        }
    }
}
