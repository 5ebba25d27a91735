/*
 * Item view that shows an icon from an NGUI atlas, quality-dependent background sprites, an
 * optional soul marker and a row of quality stars. Awake first copies the references and enabled
 * flag from an XDataBistroMenu on the same object when one exists. RefreshIcon then sets the
 * sprites and rebuilds the stars through RefreshIconStar, which clears StarParent and clones the
 * Star template for each position via AddStar.
 */
using System.Linq;
using UnityEngine;
using LittleEmpire2.GameLogic.UI.Utils;
using Assets.Scripts;
namespace LittleEmpire2.GameLogic.LogicObjs.Building
{	
	public class BistroMenu : MonoBehaviour {
		
		public UISprite Icon;
		public GameObject SoulIcon;
		public UISprite IconBackGound;
		public UISprite IconBackGoundTex;
        public GameObject Star;
        public GameObject StarParent;
        public GameObject ArtifactBoarder;

        public BistroMenu()
		{
		}
		
		public void OnEnable ()
		{
		}
		
		public void OnDisable()
		{
		}
		
		
		/// <summary>
		/// Gems and items pass quality 0 to the star row, which matches no case and so leaves it
		/// empty.
		/// </summary>
		public void RefreshIcon(UIAtlas atlas, string iconSpriteName, int Quality, bool isSoul, int num, bool isGemOrItem = false)
		{
			Icon.atlas = atlas;
			Icon.spriteName = iconSpriteName;
			IconBackGound.spriteName = UIUtils.GetSpriteNameByQuality(Quality);
			IconBackGoundTex.spriteName = UIUtils.GetBackgroundNameByQuality(Quality);
			SoulIcon.SetActive(isSoul);
            if(isGemOrItem)
            {
                RefreshIconStar(0);
            }
            else
            {
                RefreshIconStar(Quality);
            }
		}

        void Update()
        {

        }

        private Color GetQualityColor(int Quality)
        {
            return UIUtils.GetQualityColor(Quality);
        }

        private void RefreshIconStar(int Quality)
        {
            // Old stars are removed first so repeated refreshes do not pile up.
            NGUITools.DestroyChildren(StarParent.transform);
            // Qualities 1 to 3 draw one more star than the quality, 4 and 5 both draw five, and
            // any other value draws none; stars sit 20 units apart, centred on 0.
            switch (Quality)
            {
                case 1:
                    AddStar(new Vector3(-10f, 0f, 0f), 0, StarParent, Star,false);
                    AddStar(new Vector3(10f, 0f, 0f), 1, StarParent, Star, false);
                    break;
                case 2:
                    AddStar(new Vector3(-20f, 0f, 0f), 0, StarParent, Star, false);
                    AddStar(new Vector3(0f, 0f, 0f), 1, StarParent, Star, false);
                    AddStar(new Vector3(20f, 0f, 0f), 2, StarParent, Star, false);
                    break;
                case 3:
                    AddStar(new Vector3(-30f, 0f, 0f), 0, StarParent, Star, false);
                    AddStar(new Vector3(-10f, 0f, 0f), 1, StarParent, Star, false);
                    AddStar(new Vector3(10f, 0f, 0f), 2, StarParent, Star, false);
                    AddStar(new Vector3(30f, 0f, 0f), 3, StarParent, Star, false);
                    break;
                case 4:
                case 5:
                    AddStar(new Vector3(-40f, 0f, 0f), 0, StarParent, Star, false);
                    AddStar(new Vector3(-20f, 0f, 0f), 1, StarParent, Star, false);
                    AddStar(new Vector3(0f, 0f, 0f), 2, StarParent, Star, false);
                    AddStar(new Vector3(20f, 0f, 0f), 3, StarParent, Star, false);
                    AddStar(new Vector3(40f, 0f, 0f), 4, StarParent, Star, false);
                    break;
            }
        }

        /// <summary>
        /// Every call here passes false, so stars appear at full scale with x multiplied by
        /// GameItem.starDisRate. With the tween on, a star starts at zero scale at twice its x,
        /// then fades in and shrinks from 7 times size, each step delayed 0.3 + 0.2 * index
        /// seconds, so index 2 starts at 0.7.
        /// </summary>
        private void AddStar(Vector3 pos, int index, GameObject StarParent, GameObject Star, bool enableTween)
        {
            GameObject go = Instantiate(Star);
            go.SetActive(true);
            go.transform.parent = StarParent.transform;
            go.transform.localScale = enableTween ? Vector3.zero : Vector3.one;
            go.transform.localPosition = enableTween ? new Vector3(pos.x * 2, 0, 0) : new Vector3(pos.x * GameItem.starDisRate, pos.y, pos.z);

            if (enableTween)
            {
                TweenAlpha ta = go.AddComponent<TweenAlpha>();
                ta.from = 0;
                ta.to = 1;
                ta.duration = 0.2f;
                ta.delay = 0.3f + index * 0.2f;

                TweenScale ts = go.AddComponent<TweenScale>();
                ts.from = Vector3.one * 7;
                ts.to = Vector3.one;
                ts.duration = 0.2f;
                ts.delay = 0.3f + index * 0.2f;
            }
        }

        void Awake()
        {
            // When present, this component's references replace the serialized ones, including
            // whether this view is enabled.
            XDataBistroMenu script = GetComponent<XDataBistroMenu>();
            if (script != null)
            {
                this.enabled = script.enabled;
                Icon = script.Icon;
                SoulIcon = script.SoulIcon;
                IconBackGound = script.IconBackGound;
                IconBackGoundTex = script.IconBackGoundTex;
                Star = script.Star;
                StarParent = script.StarParent;
                ArtifactBoarder = script.ArtifactBoarder;
            }
        }
    }
}
