/*
 * Base for components owned by a LogicObj, holding their enabling back until the owner's model has
 * loaded. A component starts disabled. If Unity enables it before SetResReady, OnEnable turns it
 * back off and sets waitEnable, and SetResReady re-enables it later. The first enable after
 * readiness passes the owner's model to OnResLoaded, and only after that do the enable, disable
 * and destroy hooks run.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs {
    public abstract class LogicObjComp : MonoBehaviour {
        internal bool resLoaded = false;
        internal bool waitEnable = false;

        protected LogicObj owner;

        public abstract int ID { get; }

        private bool resReady = false;

        protected LogicObjComp() {
            this.enabled = false;
        }

        public LogicObj Owner {
            get { return this.owner; }
            set { this.owner = value; }
        }

        public GameObject OwnerGo {
            get {
                return owner != null ? owner.Go : null;
            }
        }

        protected void OnEnable() {
            if(resReady && !resLoaded) {
                OnResLoaded(OwnerGo);
                resLoaded = true;
            }

            if (resLoaded) {
                OnEnableInternal();
                waitEnable = false;
            } else {
                this.enabled = false;
                waitEnable = true;
            }
        }

        protected void OnDisable() {
            waitEnable = false;
            if (resLoaded) {
                OnDisableInternal();
            }
        }

        protected void OnDestroy() {
            // As in LogicObj.OnDestroy, a missing App instance skips the subclass's destroy hook.
            if(resLoaded && App.Instance != null) {
                OnDestoryInternal();
            }
        }

        protected virtual void OnEnableInternal() { }
        protected virtual void OnDisableInternal() { }
        protected virtual void OnDestoryInternal() { }

        public void SetResReady() {
            if(!resReady) {
                resReady = true;
                if (waitEnable) {
                    this.enabled = true;
                }
            }
        }

        protected virtual void OnResLoaded(GameObject go) { }
    }
}
