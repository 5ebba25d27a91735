/*
 * Keeps a TopMenuUI overlay above its owner. OnResLoaded instantiates the menu hidden. On enable,
 * the menu's MenuPos is placed at the owner's screen position, seen through the menu's own camera,
 * and the menu is shown. Update repeats this each frame, raised by the owner's mesh height.
 * Disabling hides the menu and destroying the component destroys it.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs.Avatar
{
    public class AvatarTopMenuComp : LogicObjComp
    {
        public override int ID
        {
            get
            {
                return LogicObjCompID.COMPID_AVATARTOPMENU;
            }
        }

        private GameObject MenuGo;

        void Update()
        {
            Vector3 pos = Owner.Go.transform.position;
            MeshRenderer meshRender = Owner.Go.GetComponentInChildren<MeshRenderer>();
            if (null != meshRender)
            {
                // Raising by the bounds height puts the anchor at the top of the mesh rather than
                // at the feet.
                pos.y += meshRender.bounds.size.y;
            }

            Vector3 screenPos = App.Game.LogicSceneMgr.Camera.UnityCamera.WorldToScreenPoint(pos);
            // z is the distance from the UI camera passed to ScreenToWorldPoint; zero places the
            // point on that camera's plane.
            screenPos.z = 0;
            if(null != MenuGo)
            {
                Transform camera = MenuGo.transform.FindChild("Camera");
                Vector3 guiPos = camera.GetComponent<UnityEngine.Camera>().ScreenToWorldPoint(screenPos);
                Transform menuPos = MenuGo.transform.FindChild("Camera/Anchor/Panel/MenuPos");
                if (null != menuPos)
                {
                    menuPos.position = guiPos;
                }
            }
        }

        protected override void OnEnableInternal()
        {
            base.OnEnableInternal();
            
            Vector3 pos = Owner.Go.transform.position;
            Vector3 screenPos = App.Game.LogicSceneMgr.Camera.UnityCamera.WorldToScreenPoint(pos);
            // Uses MenuGo directly, so this must run only after OnResLoaded has created it.
            Transform camera = MenuGo.transform.FindChild("Camera");
            Vector3 guiPos = camera.GetComponent<UnityEngine.Camera>().ScreenToWorldPoint(screenPos);
            Transform menuPos = MenuGo.transform.FindChild("Camera/Anchor/Panel/MenuPos");
            if (null != menuPos)
            {
                menuPos.position = guiPos;
            }

            MenuGo.SetActive(true);
        }

        protected override void OnDisableInternal()
        {
            base.OnDisableInternal();
            // With no owner, the menu is left as it is.
            if(null == Owner)
            {
                return;
            }

            if(null != MenuGo)
            {
                MenuGo.SetActive(false);
            }
        }

        void OnDestroy()
        {
            if(null != MenuGo)
            {
                // Destroys the instance created in OnResLoaded along with this component.
                Object.Destroy(MenuGo);
                MenuGo = null;
            }
        }

        protected override void OnResLoaded(GameObject go)
        {
            base.OnResLoaded(go);
            
            MenuGo = Object.Instantiate(App.ResourceMgr.LoadRes("TopMenuUI")) as GameObject;
            MenuGo.SetActive(false);
        }
    }
}
