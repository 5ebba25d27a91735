/*
 * Accumulates camera frames into a motion-blur trail. Before each render the camera is pointed at
 * a cleared, screen-sized texture. After rendering, that frame is blended into a second texture
 * holding the running history, which is then drawn to the screen. Both callbacks share the
 * textures and a flag that marks an empty history, so they must run in pre-then-post order every
 * frame.
 */
using UnityEngine;

namespace Assets.Scripts.GameLogic.Camera
{
	internal class MyMotionBlur : MonoBehaviour
	{
		public float blurAmount = 0.9f;
		public bool extraBlur;

		private RenderTexture accumTexture;

		private RenderTexture accumTexture2;

		private Material blurMaterial;

		private bool firstComboBlur;

		private RenderTexture previousRt;

		private static RenderTexture CreateTexture()
		{
			RenderTexture renderTexture = RenderTexture.GetTemporary(Screen.width, Screen.height, 16);
			renderTexture.filterMode = FilterMode.Bilinear;
			renderTexture.hideFlags = (HideFlags.HideInHierarchy | HideFlags.DontSave | HideFlags.NotEditable);
			return renderTexture;
		}

		private static void DestroyTexture(RenderTexture texture)
		{
			if (texture != null)
			{
				texture.Release();
				Destroy(texture);
			}
		}

		private void ClearTexture(RenderTexture texture)
		{
			if (!(texture == null))
			{
				if (!texture.IsCreated())
				{
					texture.Create();
				}
				RenderTexture.active = texture;
				GL.Clear(true, true, Color.clear);
				RenderTexture.active = null;
			}
		}

		private void OnDisable()
		{
			if (blurMaterial != null)
			{
				Destroy(blurMaterial);
				blurMaterial = null;
			}
			DestroyTexture(accumTexture);
			DestroyTexture(accumTexture2);
		}

		private void OnPreRender()
		{
			// A screen resize changes the size, so the texture is rebuilt to match the new
			// resolution.
			if (accumTexture == null || accumTexture.width != Screen.width || accumTexture.height != Screen.height)
			{
				DestroyTexture(accumTexture);
				accumTexture = CreateTexture();
			}
			ClearTexture(accumTexture);
			RenderTexture.active = accumTexture;
		}

		private void OnPostRender()
		{
			RenderTexture.active = null;
			// A size mismatch means the old history no longer fits. The history is rebuilt and the
			// flag set, so it is seeded by a copy rather than blended.
			if (accumTexture2 == null || accumTexture2.width != accumTexture.width || accumTexture2.height != accumTexture.height)
			{
				DestroyTexture(accumTexture2);
				accumTexture2 = CreateTexture();
				accumTexture2.MarkRestoreExpected();
				firstComboBlur = true;
			}
			if (!accumTexture2.IsCreated())
			{
				accumTexture2.Create();
				ClearTexture(accumTexture2);
				firstComboBlur = true;
			}
			if (firstComboBlur)
			{
				Graphics.Blit(accumTexture, accumTexture2);
				firstComboBlur = false;
			}
			else
			{
				if (extraBlur)
				{
					// Shrinking to a quarter and back (1920x1080 to 480x270) softens the frame
					// before blending.
					RenderTexture temporary = RenderTexture.GetTemporary(accumTexture.width / 4, accumTexture.height / 4, 0);
					accumTexture.MarkRestoreExpected();
					Graphics.Blit(accumTexture, temporary);
					Graphics.Blit(temporary, accumTexture);
					RenderTexture.ReleaseTemporary(temporary);
				}
				// With the default 0.9, _AccumOrig receives 1 - 0.9 = 0.1.
				blurAmount = Mathf.Clamp(blurAmount, 0.05f, 0.95f);
				if (blurMaterial == null)
				{
					blurMaterial = new Material(Shader.Find("Hidden/MotionBlur"));
					blurMaterial.hideFlags = (HideFlags.HideInHierarchy | HideFlags.DontSave | HideFlags.NotEditable);
				}
				blurMaterial.SetTexture("_MainTex", accumTexture);
				blurMaterial.SetFloat("_AccumOrig", 1f - blurAmount);
				blurMaterial.SetPass(0);
				Graphics.Blit(accumTexture, accumTexture2, blurMaterial);
			}
			Graphics.Blit(accumTexture2, null);
		}
	}
}
