/*
 * A UILabel that builds its mesh geometry once and then reuses it. The base fill runs only after
 * RequestRebuild or a dynamic font change; every other fill returns the cached arrays with only
 * the alpha refreshed.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Base.Util
{
	public class FastUILabel : UILabel
	{
		private Vector3[] vertsCache;
		private int vertsSize;
		private Vector2[] uvsCache;
		private int uvsSize;
		private Color32[] colsCache;
		private int colsSize;
		private bool requestBuild;

		public void RequestRebuild()
		{
			requestBuild = true;
		}

		protected override void DynamicFontChanged()
		{
			base.DynamicFontChanged();
			requestBuild = true;
		}

		public override void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
		{
			if (requestBuild)
			{
				base.OnFill(verts, uvs, cols);
				vertsCache = Copy(verts.buffer, verts.size, vertsCache);
				vertsSize = verts.size;
				uvsCache = Copy(uvs.buffer, uvs.size, uvsCache);
				uvsSize = uvs.size;
				colsCache = Copy(cols.buffer, cols.size, colsCache);
				colsSize = cols.size;
				requestBuild = false;
			}
			else
			{
				// The lists now share the cache arrays, so the alpha writes below also change the
				// cache.
				verts.buffer = vertsCache;
				verts.size = vertsSize;
				uvs.buffer = uvsCache;
				uvs.size = uvsSize;
				cols.buffer = colsCache;
				cols.size = colsSize;

				for (int i = 0; i < cols.size; i++)
				{
					Color32 col = cols.buffer[i];
					// For example, a finalAlpha of 0.5 gives 127, because the cast truncates
					// 127.5.
					col.a = (byte) (finalAlpha * 255f);
					cols.buffer[i] = col;
				}
			}
		}

		private static T[] Copy<T>(T[] sample, int size, T[] copy)
		{
			// Reallocates only when the cache is missing or too short; a longer existing array is
			// reused.
			if (copy == null || copy.Length < size)
			{
				copy = new T[size];
			}
			
			Array.Copy(sample, copy, size);
			return copy;
		}
	}
}
