/*
 * Builds a camera-facing nine-sliced progress bar as one triangle strip held in vertex and UV
 * lists, which the Rects overrides Segments, FillVertices and FillUVs expose. DrawProgressBar
 * clears the lists and adds a background quad and up to two fill quads, with the bar deactivated
 * during the rebuild. AddSlicedQuad splits each quad into 3×3 cells, and AddClockwiseQuad chains
 * the cells into the strip with degenerate joins.
 */
using UnityEngine;
using System.Collections.Generic;

public class SlicedProgressBar : Rects {
	/// <summary>
	/// Static atlas size in pixels, shared by every bar; ToUvs divides pixel coordinates by it.
	/// </summary>
	public static int atlasWidth = 32;
	public static int atlasHeight = 32;
	private RectsGroup group;
	private Color color = Color.white;
	private bool isRevertShow;
	/// <summary>
	/// Counts the strip vertices written so far and is reset for each draw, so it tracks
	/// vertices.Count.
	/// </summary>
	private int tempVerticesIndex;
	
	private List<Vector3> vertices = new List<Vector3> ();
	private List<Vector2> uv = new List<Vector2> ();

	private SlicedProgressBar(RectsGroup group) {
		this.group = group;	
	}

	/// <summary>
	/// Two strip vertices per triangle pair; one sliced quad of 9 cells has 4 + 8×6 = 52 vertices,
	/// which gives 25.
	/// </summary>
	override internal int Segments {
		get {
			return vertices.Count / 2 - 1;
		}
	}

	override internal void FillVertices(Vector3[] destinyVertices, int startIndex) {
		vertices.CopyTo (0, destinyVertices, startIndex, vertices.Count);
	}

	override internal void FillUVs(Vector2[] destinyUVs, int startIndex) {
		uv.CopyTo (0, destinyUVs, startIndex, uv.Count);
	}

	public bool active {
		get {
			return IsActive ();
		}
		set {
			SetActive (value, group);
		}
	}

	public static SlicedProgressBar Create(string matRes) {
		RectsGroup group = SlicedProgressBarManager.Instance.GetGroup (matRes);
		return new SlicedProgressBar(group);
	}

	/// <summary>
	/// innerData[0] is the full-size background, [3] the second progress and [1] or [2] the main
	/// fill, depending on direction; fills are inset by 0.02, and only the main progress is clamped
	/// to 0–1.
	/// </summary>
	public void DrawProgressBar(Transform cameraTransform, Vector3 center, float wide, float height, UISpriteData[] innerData, float progress = 1f, bool isRevertShow = false, float secondProgress = 0)
	{
		if(active) active = false;

		vertices.Clear();
		uv.Clear();

		tempVerticesIndex = 0;
		this.isRevertShow = isRevertShow;
		AddSlicedQuad (cameraTransform, center, wide, height, innerData[0], 1f, false);

		float p = Mathf.Clamp(progress, 0f, 1f);
		if (secondProgress != 0)
			AddSlicedQuad (cameraTransform, center, wide - 0.02f, height - 0.02f, innerData[3], secondProgress, isRevertShow);
		if (p > 0f) {
			AddSlicedQuad (cameraTransform, center, wide - 0.02f, height - 0.02f, isRevertShow ? innerData [1] : innerData [2], p, isRevertShow);
		}

		active = true;
	}

	/// <summary>
	/// maskVec holds the left, bottom, right and top edges; with wide 2 and progress 0.25, the
	/// normal direction gives left 0.5 and right 1, and the reversed direction gives left -1 and
	/// right -0.5.
	/// </summary>
	public void AddSlicedQuad(Transform cameraTransform, Vector3 center, float wide, float height, UISpriteData spriteData, float progress, bool revertShow)
	{
		Rect outUvs = new Rect (), innerUvs = new Rect ();
		GetOuterInnerUvs (spriteData, ref outUvs, ref innerUvs);

		Vector2[] localPos = new Vector2[4];
		Vector2[] localUV = new Vector2[4];


		// The vertical border is 20% of the half height; the horizontal border is 6% of the half
		// width, capped at half the visible width so the inner columns never cross.
		float cornerScale = 0.2f;
		// Orients the local plane toward the camera; the position comes from adding center to each
		// rotated point.
		Quaternion rotation = Quaternion.LookRotation(-cameraTransform.forward);

		Matrix4x4 m = Matrix4x4.TRS(Vector3.zero, rotation, Vector3.one);

		float halfWide = wide * 0.5f;
		float halfHeight = height * 0.5f;

		Vector4 maskVec;

		if (revertShow)
			maskVec = new Vector4(-halfWide, -halfHeight, halfWide * (progress * 2 - 1), halfHeight);
		else
			maskVec = new Vector4(-halfWide * (progress * 2 - 1), -halfHeight, halfWide, halfHeight);
			
		localPos [0].x = maskVec.x;
		localPos [0].y = maskVec.y;
		localPos [3].x = maskVec.z;
		localPos [3].y = maskVec.w;

		float dis = halfWide * cornerScale * 0.3f;
		float wideMask = (maskVec.z - maskVec.x) * 0.5f;
		float disMask = wideMask < dis ? wideMask : dis;

		localPos [1].x = localPos [0].x + disMask;
		localPos [2].x = localPos [3].x - disMask;

		// U runs opposite to local x: the leftmost position takes the outer xMax and the rightmost
		// takes the outer xMin.
		localUV [2].x = innerUvs.xMin;
		localUV [3].x = outUvs.xMin;
		localUV [0].x = outUvs.xMax;
		localUV [1].x = innerUvs.xMax;

		localPos [1].y = localPos [0].y + halfHeight * cornerScale;
		localPos [2].y = localPos [3].y - halfHeight * cornerScale;

		localUV [0].y = outUvs.yMin;
		localUV [1].y = innerUvs.yMin;
		localUV [2].y = innerUvs.yMax;
		localUV [3].y = outUvs.yMax;
			
		// i picks the column and j the row; each cell passes its top-left, top-right, bottom-left
		// and bottom-right corners.
		for (int i = 0; i < 3; ++i) {
			for (int j = 0; j < 3; ++j) {
				AddClockwiseQuad (center + m.MultiplyPoint3x4 (new Vector3 (localPos [i].x, localPos [j + 1].y)),
				center + m.MultiplyPoint3x4 (new Vector3 (localPos [i + 1].x, localPos [j + 1].y)),
				center + m.MultiplyPoint3x4 (new Vector3 (localPos [i].x, localPos [j].y)),
				center + m.MultiplyPoint3x4 (new Vector3 (localPos [i + 1].x, localPos [j].y)),
				new Vector3 (localUV [i].x, localUV [j + 1].y),
				new Vector3 (localUV [i + 1].x, localUV [j + 1].y),
				new Vector3 (localUV [i].x, localUV [j].y),
				new Vector3 (localUV [i + 1].x, localUV [j].y)
				);
			}
		}
	}

	/// <summary>
	/// The first quad writes its 4 corners; each later quad writes 6 vertices, namely the previous
	/// last vertex, v0 twice, then v1, v2 and v3, adding zero-area triangles that join the quads
	/// into one strip.
	/// </summary>
	public void AddClockwiseQuad (Vector3 v0, Vector3 v1, Vector3 v2, Vector3 v3, Vector2 uv0, Vector2 uv1, Vector2 uv2, Vector2 uv3)
	 {

		if(tempVerticesIndex > 0)
		{
			vertices.Add(v0);
			vertices.Add(v0);
			vertices.Add(v0);
			uv.Add(uv0);
			uv.Add(uv0);
			uv.Add(uv0);
			tempVerticesIndex += 2;
			vertices[tempVerticesIndex - 2] = vertices[tempVerticesIndex -3];
			vertices[tempVerticesIndex - 1] = vertices[tempVerticesIndex];
			uv[tempVerticesIndex - 2] = uv[tempVerticesIndex - 3];
			uv[tempVerticesIndex - 1] = uv[tempVerticesIndex];
		}
		else
		{
			vertices.Add(v0);
			uv.Add(uv0);
		}

		vertices.Add(v1);
		vertices.Add(v2);
		vertices.Add(v3);
		uv.Add(uv1);
		uv.Add(uv2);
		uv.Add(uv3);
		tempVerticesIndex += 4;
	}

	/// <summary>
	/// The sprite's rectangle in the atlas, and the same rectangle less its borders, as texture
	/// coordinates. Atlas pixels count down from the top, texture coordinates up from the bottom.
	/// </summary>
	private void GetOuterInnerUvs(UISpriteData spriteData, ref Rect outUvs, ref Rect innerUvs)
	{
		outUvs = ToUvs (spriteData.x, spriteData.y, spriteData.x + spriteData.width, spriteData.y + spriteData.height);
		innerUvs = ToUvs (spriteData.x + spriteData.borderLeft, spriteData.y + spriteData.borderTop,
			spriteData.x + spriteData.width - spriteData.borderRight, spriteData.y + spriteData.height - spriteData.borderBottom);
	}

	/// <summary>
	/// Flips the vertical axis; with a 32×32 atlas, pixels left 8, top 4, right 24, bottom 12 give
	/// x 0.25–0.75 and y 0.625–0.875.
	/// </summary>
	private static Rect ToUvs(int left, int top, int right, int bottom)
	{
		return Rect.MinMaxRect ((float)left / atlasWidth, 1f - (float)bottom / atlasHeight,
			(float)right / atlasWidth, 1f - (float)top / atlasHeight);
	}
}
