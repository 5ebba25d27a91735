/*
 * Keeps a logic GameObject that exists before its visual model does. Initiate registers it with
 * the scene manager, and assigning a model through Go parents it under that model and marks it
 * loaded. Loading happens once: it builds components queued while unloaded, tells every attached
 * component and the state manager that resources are ready, and fires the handlers collected by
 * AddOnLoaded a single time. Components are kept by integer id, with ones not yet built held as
 * factories until loading, GetComp or EnableComp builds them. Release destroys this object, and
 * OnDestroy unregisters it and may also destroy the model.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

namespace LittleEmpire2.GameLogic.LogicObjs {
    public class LogicObj : MonoBehaviour {
        protected GameObject go = null;

        public delegate void OnLoadHandler(GameObject go);


        /// <summary>
        /// Handlers registered before loading; the IsLoaded setter invokes them and then clears the
        /// event, so each runs once.
        /// </summary>
        private event OnLoadHandler OnLoaded;
        public void Initiate(long guid, int type, bool addImm)
        {
            this.guid = guid;
            this.type = type;

            // If a model is already set, parent under it now, the same attachment the Go setter
            // performs.
            if (go != null)
            {
                gameObject.transform.parent = go.transform;
            }

            if (addImm)
            {
                App.Game.LogicSceneMgr.AddLogicObjImm(this);
            }
            else
            {
                App.Game.LogicSceneMgr.AddLogicObj(this);
            }
        }

        public void AddOnLoaded(OnLoadHandler handler)
        {
            // Once loaded, the event has already fired and been cleared, so a late handler is
            // called directly with the model instead of being queued.
            if(isLoaded) {
                handler(go);
            } else {
                OnLoaded += handler;
            }
        }

		void OnDestroy()
		{
			// Without an App instance all cleanup is skipped, including unregistering, releasing
			// the state manager and destroying the model.
			if(App.Instance == null)
			{
				return;
			}

            App.Game.LogicSceneMgr.DestroyLogicObj(this.guid);
            this.transform.parent = null;

            if (logicObjStMgr != null) {
                logicObjStMgr.Release();
                logicObjStMgr = null;
            }

            // destroyOwner is set by Release; a destroy that does not go through Release leaves it
            // at its default of true.
            if (destroyOwner && go != null) {
                DestoryGameObject();
            }
        }

        private long serverid = -1;
        public long ServerId
        {
            get
            { return serverid; }
            set
            { serverid = value; }
        }

        private long guid;
        public long Guid
        {
            get { return this.guid; }
        }

        private int type;
        public int Type
        {
            get { return this.type; }
            set { this.type = value; }
        }

        /// <summary>
        /// Holds a position set before any model exists, so the Go setter can apply it to the model
        /// once one arrives.
        /// </summary>
        private bool initialPosSet = false;
        private Vector3 initialPos;

        // obj local world position
        public Vector3 LocalPosition
        {
            get {
                return (go != null) ? go.transform.localPosition : initialPos;
            }
            set {
                if (go != null) {
                    go.transform.localPosition = value;
                } else {
                    initialPos = value;
                    initialPosSet = true;
                }
            }
        }

        private LogicObjStateMgr logicObjStMgr = null;
        public LogicObjStateMgr LogicObjStateMgr
        {
            get {
                // Created lazily on first access. Update, GetState, OnDestroy and loading read the
                // field directly and see null until this getter has run.
                if (logicObjStMgr == null) {
                    logicObjStMgr = new LogicObjStateMgr(this);
                }
                return logicObjStMgr;
            }
        }

        public GameObject Go
        {
            get { return go; }
            set {
                // Assigning the same model again is ignored, so the attach and load steps run only
                // on a change.
                if (go != value) {
                    go = value;
                    
                    if (go != null) {
                        // attach here
                        gameObject.transform.parent = go.transform;
                        // This object sits at the model's origin with unit scale. Position is
                        // carried by the model itself, which is why LocalPosition reads and writes
                        // go.transform.
                        gameObject.transform.localPosition = Vector3.zero;
                        gameObject.transform.localScale = Vector3.one;

                        if (initialPosSet) {
                            go.transform.localPosition = initialPos;
                        }

                        gameObject.SetActive(true);
                        // This is the only place loading is triggered. Because the setter is
                        // private and only ever given true, later setting Go to null detaches the
                        // object but leaves IsLoaded true.
                        IsLoaded = true;
                    }
                    else
                    {
                        gameObject.transform.parent = null;
                    }
                }
            }
        }

        private bool isLoaded = false;

        public bool IsLoaded {
            get {
                return isLoaded;
            }
            private set {
                if(isLoaded != value) {
                    isLoaded = value;

                    if (isLoaded) {
                        // activate pending components
                        if (pendingComps.Count > 0) {
                            // Iterates over a copy because each Gen calls AddCompImmediate, which
                            // removes its own entry from pendingComps.
                            var arr = pendingComps.ToArray();

                            foreach (var pair in arr) {
                                var comp = pair.Value;
                                // Entries queued with active false by AddCompDisable stay pending
                                // here until GetComp or EnableComp builds them.
                                if (comp.active && !compDic.ContainsKey(pair.Key)) {
                                    comp.Gen();
                                }
                            }
                            
                        }
                        // set components resources loaded
                        if (compDic.Count > 0) {
                            // Components just built above already received SetResReady inside
                            // AddCompImmediate; calling it again does nothing, because SetResReady
                            // acts only once.
                            var arr = compDic.Values.ToArray();

                            foreach(var comp in arr) {
                                comp.SetResReady();
                            }
                        }

                        // state machine resources loaded
                        if (logicObjStMgr != null)
                        {
                            logicObjStMgr.SetResReady();
                        }

                        if(OnLoaded != null) {
                            OnLoaded(go);
                            OnLoaded = null;
                        }
                    }
                }
            }
        }

        void Update()
        {
            if(logicObjStMgr != null)
            {
                logicObjStMgr.Update();
            }
        }


        /// <summary>
        /// Unity destroys the GameObject later, and OnDestroy then reads destroyOwner to decide
        /// whether the model is destroyed too.
        /// </summary>
        public void Release(bool destroyOwner = true) {
            this.destroyOwner = destroyOwner;
            UnityEngine.Object.Destroy(gameObject);
        }

        protected virtual void DestoryGameObject() {
            UnityEngine.Object.Destroy(go);
            go = null;
        }

        private bool destroyOwner = true;

        public delegate void CompHandler<T>(T item) where T : LogicObjComp;

        private Dictionary<int, LogicObjComp> compDic = new Dictionary<int, LogicObjComp>();
        /// <summary>
        /// Factories for components requested before loading or added disabled, keyed by id.
        /// Dictionary.Add throws if the same id is queued twice.
        /// </summary>
        private Dictionary<int, ComponentGen> pendingComps = new Dictionary<int, ComponentGen>();

        public delegate LogicObjComp Gen();
        private class ComponentGen {
            public bool active;
            public Gen Gen;
            public ComponentGen(bool active, Gen gen) {
                this.active = active;
                this.Gen = gen;
            }
        }

        public void AddCompDisable<T>(int id, CompHandler<T> initiateHandler = null) where T : LogicObjComp {
            // Queued with active false so loading skips it; the component is created, still
            // disabled, only when GetComp or EnableComp asks for this id.
            pendingComps.Add(id, new ComponentGen(false, () => {
                return AddCompImmediate<T>(id, false, initiateHandler);
            }));
        }

        public void AddComp<T>(int id, CompHandler<T> initiateHandler = null) where T : LogicObjComp {
            if (isLoaded) {
                AddCompImmediate<T>(id, true, initiateHandler);
            }
            else
            {
                pendingComps.Add(id, new ComponentGen(true, () => {
                    return AddCompImmediate<T>(id, true, initiateHandler);
                }));
            }
        }

        public T AddCompImmediate<T>(int id, bool enable = true, CompHandler<T> initiateHandler = null) where T : LogicObjComp {
            if(compDic.ContainsKey(id)) {
                Logger.LogWarning("duplicate component: " + id);
                // A duplicate id returns null instead of throwing, so callers must check the
                // result.
                return default(T);
            }
            var comp = this.gameObject.AddComponent<T>();
            compDic.Add(comp.ID, comp);
            comp.Owner = this;

            if(initiateHandler != null) {
                initiateHandler(comp);
            }

            // A component is constructed disabled; waitEnable lets SetResReady enable it once
            // resources are ready.
            comp.waitEnable = enable;
            
            if(IsLoaded) {
                comp.SetResReady();
            }

            // Drops any pending factory for this id so that loading or GetComp cannot build it a
            // second time.
            pendingComps.Remove(id);

            return comp;
        }

        public void RemoveComp(int id) {
            if(compDic.ContainsKey(id)) {
                var comp = compDic[id];
                compDic.Remove(id);
                UnityEngine.Object.Destroy(comp);
            }
        }

        public T GetComp<T>(int id) where T : LogicObjComp {
            return GetComp(id) as T;
        }

        public LogicObjComp GetComp(int id) {
            if(compDic.ContainsKey(id)) {
                return compDic[id];
            } else if(pendingComps.ContainsKey(id)) {
                // A pending id is built on demand, even before loading. If the object is not
                // loaded yet, the new component waits for SetResReady from the IsLoaded setter.
                var obj = pendingComps[id].Gen();
                pendingComps.Remove(id);
                return obj;
            } else {
                return null;
            }
        }

        public void EnableComp(int id, bool enable) {
            // Disabling never builds a pending component, while enabling goes through GetComp,
            // which does.
            if (!enable) {
                if (compDic.ContainsKey(id)) {
                    var comp = compDic[id];
                    if (comp != null) {
                        comp.enabled = false;
                    }
                }
            } else {
                var comp = GetComp(id);
                if (comp != null) {
                    comp.enabled = true;
                }
            }
        }

        public LogicObjState GetState(int stateId)
        {
            if(logicObjStMgr != null)
            {
                return logicObjStMgr.GetState(stateId);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Only built components count; an id that is still pending returns false.
        /// </summary>
        public bool ContainsComp(int id) {
            return compDic.ContainsKey(id);
        }
    }
}
