/*
 * Plays a short pop on a selected building: over 0.2 seconds the model grows to 1.1 times its
 * loaded scale and rises, then returns, after which the component disables itself. Disabling
 * restores the loaded scale and puts the model back at height 0.
 */
using LittleEmpire2.Base;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;


namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    /// <summary>
    /// 在建筑象被选中时提供被选中的动画效果的组件类。
    /// </summary>
    public class SampleBuildingSelectedAnimComp : LogicObjComp
    {
        private const float AnimationTime = 0.2f;
        private const float HalfAnimationTime = 0.5f * AnimationTime;

        private Vector3 Scale;
        /// <summary>
        /// Seconds since the last enable; reset in OnEnableInternal.
        /// </summary>
        private float T;

        public override int ID
        {
            get { return LogicObjCompID.COMPID_BUILDSELANIM; }
        }

        private void Update()
        {
            T += App.Clock.DeltaTimeSec;
            if (T < AnimationTime)
            {
                // The ratio peaks at the midpoint: T=0 gives 1.1/1.1=1, T=0.1 gives 1.1 and T=0.2
                // gives 1 again. The y position follows as 6*(ratio-1), going from 0 up to 0.6 and
                // back.
                var ratio = 1.1f / (1f + Mathf.Abs(T - HalfAnimationTime));
                Owner.Go.transform.localScale = Scale * ratio;
                Owner.Go.transform.position = new Vector3(Owner.Go.transform.position.x, 6 * (ratio - 1), Owner.Go.transform.position.z);
            }
            else
            {
                enabled = false;
            }
        }

        protected override void OnEnableInternal()
        {
            base.OnEnableInternal();
            T = 0;
        }

        protected override void OnDisableInternal()
        {
            base.OnDisableInternal();
            if (Owner == null)
            {
                return;
            }
            Owner.Go.transform.localScale = Scale;
            Owner.Go.transform.position = new Vector3(Owner.Go.transform.position.x, 0, Owner.Go.transform.position.z);
        }

        protected override void OnResLoaded(GameObject go)
        {
            base.OnResLoaded(go);
            // Captured once as the resting scale that the animation multiplies and
            // OnDisableInternal restores.
            Scale = go.transform.localScale;
        }
    }
}
