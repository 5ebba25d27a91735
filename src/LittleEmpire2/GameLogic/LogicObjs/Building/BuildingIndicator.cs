/*
 * Draws a pulsing click hint over a building's screen position with immediate-mode GUI. Start
 * loads two textures and caches the scene camera; Update swings mAnimationTime back and forth
 * between 0 and mAnimationDuring. OnGUI converts the object's position to GUI coordinates and
 * draws a background scaled by the cosine of that phase and an arrow scaled by its sine, skipping
 * the draw while GetTopMostModelFrame returns a frame. OnDestroy unloads both textures.
 */
using UnityEngine;
using LittleEmpire2.GameLogic;


namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
	/// <summary>
	/// 建筑可点击提示.
	/// </summary>
    public class BuildingIndicator : MonoBehaviour
    {
        private Texture2D HitBackTex;
        private Texture2D mArrowTex;
        private UnityEngine.Camera camera;
        
        public float mAnimationTime = 0;
        public float mAnimationDuring = 3;

        private Rect rc = new Rect();

        private bool mArrowForwordDirection = true;

        public BuildingIndicator()
        {
        }

        public void OnEnable()
        {

        }

        public void OnDisable()
        {
        }

        void Start()
        {
            mArrowTex = Resources.Load("icon_shou") as Texture2D;
            HitBackTex = Resources.Load("panel_hitpg") as Texture2D;
            camera = App.Game.LogicSceneMgr.Camera.UnityCamera;
        }

        void Update()
        {
            
            // Ping-pong timer; the time can pass either end by one frame's delta before the
            // direction flips.
            if (mArrowForwordDirection)
            {
                if (mAnimationTime < mAnimationDuring)
                    mAnimationTime += Time.deltaTime;
                else
                    mArrowForwordDirection = false;
            }
            else
            {
                if (mAnimationTime > 0)
                    mAnimationTime -= Time.deltaTime;
                else
                    mArrowForwordDirection = true;
            }
        }

        void DrawClickHint(Vector2 screenPos)
        {
            const float k = 3.1415926f * 2;
            var rate = (Screen.height  / 480f);
            // Maps the timer to one full turn. At 0.75 of 3 seconds r is a quarter turn, so v1 is
            // 0.6 and v2 is 0.8 times rate; at time 0 they are 1.2 and 0.5. rate is 1 on a
            // 480-pixel-high screen.
            float r = mAnimationTime / mAnimationDuring * k;
            float v1 = (0.6f + (float)(System.Math.Abs(System.Math.Cos(r)) * 0.6f))*rate;
            float v2 = (0.5f + (float)(System.Math.Abs(System.Math.Sin(r)) * 0.3f))*rate;

            //background
            var iw = HitBackTex.width * v1 ;
            var ih = HitBackTex.height * v1 ;
            // The background is centred on the point, while the arrow below has its top-left
            // corner there.
            rc.Set(screenPos.x - 0.5f * iw, screenPos.y - 0.5f * ih, iw, ih);
            Graphics.DrawTexture(rc, HitBackTex);
            //arrow
            rc.Set(screenPos.x, screenPos.y, mArrowTex.width * v2, mArrowTex.height * v2);
            Graphics.DrawTexture(rc, mArrowTex);

        }
        Vector2 GetScreenPos(UnityEngine.Camera camera,Transform transform)
        {
            var t = camera.WorldToScreenPoint(transform.position);
            var x = t.x;
            // WorldToScreenPoint measures y from the bottom, GUI rects from the top, so y is
            // flipped.
            var y = Screen.height - t.y;
            return new Vector2(x, y);
        }

        public void OnGUI()
        {
            var modelframe = App.Game.GUIFrameMgr.GetTopMostModelFrame();
            if (modelframe != null)
                return;

            if (mArrowTex != null && this.gameObject.activeSelf)
            {
                DrawClickHint(GetScreenPos(camera,this.gameObject.transform));
            }

        }

        void OnDestroy()
        {
            if (HitBackTex != null)
            {
                Resources.UnloadAsset(HitBackTex);
                HitBackTex = null;
            }

            if (mArrowTex != null)
            {
                Resources.UnloadAsset(mArrowTex);
                mArrowTex = null;
            }
        }
    }
}
