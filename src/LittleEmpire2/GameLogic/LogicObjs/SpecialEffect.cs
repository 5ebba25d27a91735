/*
 * Temporarily swaps a character material's shader to show a status look and restores it
 * afterwards. The base class records the material and its shader at construction, so every effect
 * can return to that shader. Callers turn an effect on with FlagOn, ask it to end with FlagOff,
 * and call Update each frame. A true result from Update means the effect has finished. Stone and
 * ice fade in over one second, weakness pulses green, and hit flashes white briefly. Stone and ice
 * load a texture that Clean unloads.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs
{
    //石化，冰冻等特效
    class SpecialEffect
    {
        protected enum State
        {
            Idle,
            FadeIn,
            FadeOut
        }

        /// <summary>
        /// FadeIn and FadeOut are reused by the weak effect as the two directions of its pulse.
        /// </summary>
        protected SpecialEffect.State state;

        protected Material material;
        /// <summary>
        /// Captured when the effect is built, so building it while another effect's shader is on
        /// the material would record that shader instead.
        /// </summary>
        protected Shader originalShader;

        public SpecialEffect(Material material)
        {
            this.material = material;
            this.originalShader = material.shader;
        }

        public virtual void Clean()
        { }

        public virtual void FlagOn()
        { }

        /// <summary>
        /// By default, FlagOff only requests the fade-out. Update is what restores the shader.
        /// </summary>
        public virtual void FlagOff()
        {
            this.state = State.FadeOut;
        }

        /// <summary>
        /// Returns true once the effect has ended and the material's original shader is back.
        /// </summary>
        public virtual bool Update()
        {
            return false;
        }
    }

    class StoneSpecialEffect : SpecialEffect
    {
        private Shader stoneShader;
        private Texture stoneTexture;
        /// <summary>
        /// Blend amount from 0 to 1, raised by deltaTime, so a full fade-in takes one second.
        /// </summary>
        private float process = 0;

        public StoneSpecialEffect(Material material)
            :base(material)
        {
        }

        public override void Clean()
        {
            if(this.stoneTexture != null)
            {
                // Also nulls the field so the next FlagOn loads the texture again.
                Resources.UnloadAsset(this.stoneTexture);
                this.stoneTexture = null;
            }
        }

        public override void FlagOn()
        {
            if (stoneShader == null)
            {
                stoneShader = Shader.Find("Custom/CharStone");
            }

            if (stoneTexture == null)
            {
                stoneTexture = App.ResourceMgr.LoadRes("StoneEffectTex") as Texture;
            }

            // FlagOn restarts the fade from 0, even when the effect is already on.
            state = State.FadeIn;
            process = 0;
            material.shader = stoneShader;
            material.SetTexture("_StoneTex", stoneTexture);
        }

        public override bool Update()
        {
            switch(state)
            {
                case SpecialEffect.State.FadeIn:
                    if(process < 1)
                    {
                        process += Time.deltaTime;
                        if(process > 1)
                        {
                            process = 1;
                        }
                        material.SetFloat("_BlendWeight", process);
                    }
                    break;

                case SpecialEffect.State.FadeOut:
                    // Stone ends in a single Update with no gradual fade. True is returned only on
                    // this call, and later Idle calls return false.
                    process = 0;
                    material.shader = originalShader;
                    state = State.Idle;
                    return true;
            }

            // The stone texture is set again on every frame while the effect is active or idle.
            material.SetTexture("_StoneTex", stoneTexture);
            return false;
        }
    }

    class IceSpecialEffect : SpecialEffect
    {
        private Shader iceShader;
        private Texture icedOverTexture;
        private float process = 0;

        public IceSpecialEffect(Material material)
            : base(material)
        {
        }

        public override void Clean()
        {
            if (this.icedOverTexture != null)
            {
                Resources.UnloadAsset(this.icedOverTexture);
            }
        }

        public override void FlagOn()
        {
            if (iceShader == null)
            {
                iceShader = Shader.Find("Custom/IcedOver");
            }

            if (icedOverTexture == null)
            {
                icedOverTexture = App.ResourceMgr.LoadRes("WaterbumpTex") as Texture;
            }

            state = State.FadeIn;
            process = 0;
            material.shader = iceShader;
            
            material.SetTexture("_icyNormals", icedOverTexture);
            material.SetColor("_icyColor", new Color(1.0f / 255 * 133, 1.0f / 255 * 225, 1.0f / 255 * 244));
        }

        public override bool Update()
        {
            switch(state)
            {
                case State.FadeIn:
                    if(process < 1)
                    {
                        process += Time.deltaTime;
                        if(process > 1)
                        {
                            process = 1;
                        }
                        SetIcyness(process);
                    }
                    break;

                case State.FadeOut:
                    // Ice fades out at the same rate it faded in. From full strength, it takes one
                    // second before the shader is restored.
                    process -= Time.deltaTime;
                    if(process <= 0)
                    {
                        process = 0;
                        material.shader = originalShader;
                        this.state = State.Idle;
                        return true;
                    }
                    SetIcyness(process);
                    break;
            }

            material.SetTexture("_icyNormals", icedOverTexture);
            return false;
        }

        void SetIcyness(float process)
        {
            // Maps process 0 to 1 onto icyness 5 down to 2.5. For example, process 0.4 gives 5 -
            // 1.0 = 4.0.
            material.SetFloat("_icyness", 5 - process * 2.5f);
        }
    }

    class WeakSpecialEffect : SpecialEffect
    {
        private Shader weaknessShader;
        private float process = 0;

        public WeakSpecialEffect(Material material)
            : base(material)
        {
        }

        /// <summary>
        /// Green tint for the weak look, scaled between half and full brightness while pulsing.
        /// </summary>
        static readonly Color weakColor0 = new Color(12.0f / 255, 255f / 255, 24f / 255);

        public override void FlagOn()
        {
            if (weaknessShader == null)
            {
                weaknessShader = Shader.Find("Diffuse");
            }

            state = State.FadeIn;
            process = 0;
            material.shader = weaknessShader;
            material.SetColor("_Color", weakColor0);
        }

        /// <summary>
        /// Weakness is removed at once. The next Update sees Idle and returns true.
        /// </summary>
        public override void FlagOff()
        {
            process = 0;
            material.shader = originalShader;
            state = State.Idle;
        }

        public override bool Update()
        {
            switch (state)
            {
                case State.FadeIn:
                    // At 2 per second, each half of the pulse lasts 0.5 s.
                    process += Time.deltaTime * 2;
                    if(process > 1)
                    {
                        process = 1;
                        state = State.FadeOut;
                    }
                    break;
                case State.FadeOut:
                    process -= Time.deltaTime * 2;
                    if(process <= 0)
                    {
                        process = 0;
                        state = State.FadeIn;
                    }
                    break;
                case State.Idle:
                    return true;
            }

            // Brightness runs from 0.5 to 1.0 times the colour. For example, process 0.5 gives
            // 0.75.
            material.SetColor("_Color", weakColor0 * (process * 0.5f + 0.5f));
            return false;
        }
    }

    class HitSpecialEffect : SpecialEffect
    {
        private Shader hitShader;
        private float process = 0;

        public HitSpecialEffect(Material material)
            : base(material)
        {
        }

        /// <summary>
        /// Full white. Scaling it by process from 0 to 1 brings the flash up from black.
        /// </summary>
        static readonly Color hitColor = new Color(1, 1, 1);

        public override void Clean()
        {
        }

        public override void FlagOn()
        {
            if (hitShader == null)
            {
                hitShader = Shader.Find("Custom/HitWhiteDiffuse");
            }

            state = State.FadeIn;
            process = 0;
            material.shader = hitShader;
            material.SetColor("_Color", hitColor);
        }

        public override void FlagOff()
        {
            process = 0;
            material.shader = originalShader;
            state = State.Idle;
        }

        public override bool Update()
        {
            switch (state)
            {
                case State.FadeIn:
                    if(process < 1)
                    {
                        // At 9 per second, the flash reaches full strength in about 0.11 s.
                        process += Time.deltaTime * 9;
                        if(process > 1)
                        {
                            process = 1;
                            material.SetColor("_Color", hitColor);
                            // FlagOff restores the original shader and sets Idle, so the next
                            // Update returns true.
                            FlagOff();
                            break;
                        }
                        // While the flash is still rising, the colour follows process.
                        material.SetColor("_Color", hitColor * process);
                    }
                    break;
                case State.FadeOut:
                    process -= Time.deltaTime * 9;
                    if (process <= 0)
                    {
                        process = 0;
                        material.shader = originalShader;
                        state = State.FadeIn;
                    }
                    material.SetColor("_Color", hitColor * process);
                    break;
                case State.Idle:
                    // Unlike stone, hit keeps returning true on every Update while it stays idle.
                    return true;
            }

            return false;
        }
    }
}
