/*
 * Pulses a building mesh between full and half brightness on a two-second cycle while enabled. It
 * draws with its own copy of the material, and on disable it destroys that copy and puts the
 * shared material back.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    public class SampleBuildingClrEffectComp : LogicObjComp
    {
        private const float ColorChangeTime = 2f;
        private const float HalfColorChangeTime = ColorChangeTime/2f;

        private float time = 0;
        private MeshRenderer renderer;
        private Material material;
        private Material sharedMaterial;
 
        public override int ID
        {
            get { return LogicObjCompID.COMPID_BUILDCLR; }
        }

        void Update()
        {
            this.time += App.Clock.DeltaTimeSec;
            if (this.time > ColorChangeTime)
            {
                this.time = 0;
            }
            // Triangle wave: |time - 1| falls from 1 to 0 and rises back over the 2 s cycle. So
            // value is 1.0 at 0 s, 0.75 at 0.5 s, 0.5 at 1 s and back to 1.0 at 2 s.
            var value = (1f + Mathf.Abs(this.time - HalfColorChangeTime)) / 2f;
            this.material.SetColor("_Color", new Color(value, value, value));
        }

        protected override void OnEnableInternal()
        {
            base.OnEnableInternal();
            if (this.renderer == null)
            {
                this.renderer = this.Owner.Go.GetComponentInChildren<MeshRenderer>();
            }
            if (this.material == null)
            {
                // The shared material is saved first, because reading renderer.material makes
                // Unity give this renderer its own copy.
                this.sharedMaterial = renderer.sharedMaterial;
                this.material = this.renderer.material;
            }
            this.time = 0;
        }

        protected override void OnDisableInternal()
        {
            base.OnDisableInternal();
            if (this.material != null)
            {
                Destroy(this.material);
                this.material = null;
                if (this.renderer != null)
                {
                    this.renderer.material = sharedMaterial;
                }
            }
        }
    }
}
