/*
 * Builds a camera-facing label from digit sprites and draws it through a RectsGroup shared per
 * material. DrawScaleLabel removes the label from its group, rebuilds the vertex and uv lists with
 * one quad per digit through AddQuad and AddClockwiseQuad, and then adds it back. On that re-add
 * the group copies the lists in through FillVertices and FillUVs. The lists follow the group's
 * strip layout, including two bridge segments between quads, so Segments can be read straight from
 * the vertex count.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public partial class ScaleLabel : Rects
{

    private RectsGroup group;
    private const int atlasWidth = 512;
    private const int atlasHeight = 512;

    private bool isRevertShow = false;


    List<Vector3> vertices = new List<Vector3>();
    List<Vector2> uv = new List<Vector2>();

    /// <summary>
    /// Vertices emitted so far; it stays 0 when no digit was drawn, and the label is then left
    /// inactive.
    /// </summary>
    int tempVerticesIndex = 0;

    private ScaleLabel(RectsGroup group)
    {
        this.group = group;
    }

    internal override int Segments
    {
        // One quad gives 4 vertices and 1 segment; two quads give 10 vertices and 4 segments,
        // namely a quad, two bridges and a quad.
        get { return vertices.Count / 2 - 1; }
    }

    public bool active
    {
        get
        { return IsActive(); }
        set
        {
            SetActive(value, group);
        }
    }

    internal override void FillVertices(Vector3[] destinyVertices, int startIndex)
    {
        vertices.CopyTo(0, destinyVertices, startIndex, vertices.Count);
    }

    internal override void FillUVs(Vector2[] destinyUVs, int startIndex)
    {
        uv.CopyTo(0, destinyUVs, startIndex, uv.Count);
    }
    public static ScaleLabel Create(string matRes)
    {
        RectsGroup group = ScaleLabelManager.Instance.GetGroup(matRes);
        return new ScaleLabel(group);
    }

    public void DrawScaleLabel(string Text, Transform cameraTransform, Vector3 center, float wide, float height, UISpriteData[] outerData, Color Clr, float Scale, int LabelType)
    {
        // The group holds this label's vertex range, so the label has to be removed before its
        // lists change size.
        if (active)
            active = false;

        vertices.Clear();
        uv.Clear();
        tempVerticesIndex = 0;
        int textCnt = Text.Length;
        float offsetBug = 0f; 
        for (int i = 0; i < textCnt; i++)
        {
            char[] textArray = Text.ToCharArray();
            int index = 0;
            // Only digits are drawn; other characters are skipped but still count in i.
            if (int.TryParse(textArray[i].ToString(), out index))
            {
                // Local +x of the quad points to the camera's left, so this negative shift moves
                // later characters to the right on screen: the character at i = 2 moves by 0.2 ×
                // Scale.
                offsetBug = -i * .1f; 
                // LabelType picks the sprite block in outerData. Type 2 uses entries 10-19 and
                // type 3 uses 20-29; type 1 and any other value use 0-9.
                if (LabelType == 1)
                {
                }
                else if (LabelType == 2)
                {
                    index = index + 10;
                }
                else if (LabelType == 3)
                {
                    index = index + 20;
                }

                AddQuad(cameraTransform, center, wide, height, outerData[index], Clr, Scale, offsetBug);                
            }
        }

        if (tempVerticesIndex > 0)
        {
            active = true;

        }
    }

    public void AddQuad(Transform cameraTransform, Vector3 center, float wide, float height, UISpriteData spriteData, Color quadColor, float Scale, float Offset)
    {
        Rect uvRect;

        Vector2[] OuterUvs = new Vector2[4];
        Vector2[] InnerUvs = new Vector2[4];


        uvRect = new Rect();
        GetOuterUvs(spriteData, ref uvRect);

        // Because the quad faces back toward the camera, local +x ends up pointing to the camera's
        // left. That is why the u coordinates below are swapped, with xMax on the local left
        // corners, so each corner gets the u of the screen side it lands on.
        Quaternion quat = Quaternion.LookRotation(-cameraTransform.forward);
        Matrix4x4 matRotate = Matrix4x4.TRS(Vector3.zero, quat, new Vector3(Scale, Scale, 1f));

        //Fitting into the center
        float halfWide = wide * .5f;
        float halfHeight = height * .5f;

        Vector4 outerRect = new Vector4(-halfWide+Offset, -halfHeight, halfWide+Offset, halfHeight);
        AddClockwiseQuad(
            center + matRotate.MultiplyPoint3x4(new Vector3(outerRect.x, outerRect.w)),
            center + matRotate.MultiplyPoint3x4(new Vector3(outerRect.z, outerRect.w)),
            center + matRotate.MultiplyPoint3x4(new Vector3(outerRect.x, outerRect.y)),
            center + matRotate.MultiplyPoint3x4(new Vector3(outerRect.z, outerRect.y)),
            new Vector3(uvRect.xMax, uvRect.yMax), new Vector3(uvRect.xMin, uvRect.yMax), new Vector3(uvRect.xMax, uvRect.yMin), new Vector3(uvRect.xMin, uvRect.yMin)
        );
    }

    public void AddClockwiseQuad(
         Vector3 v0, Vector3 v1, Vector3 v2, Vector3 v3,
         Vector2 uv0, Vector2 uv1, Vector2 uv2, Vector2 uv3
        )
    {
        // A later quad adds v0 three times; the first two copies become bridge vertices,
        // overwritten with the previous quad's last vertex and this quad's first, which matches
        // RectsGroup's zero-area bridge segments.
        if (tempVerticesIndex > 0)
        {
            vertices.Add(v0);
            vertices.Add(v0);
            vertices.Add(v0);

            uv.Add(uv0);
            uv.Add(uv0);
            uv.Add(uv0);


            // With 4 vertices present the list has grown to 7 and the index becomes 6; slot 4 then
            // takes vertex 3 and slot 5 takes vertex 6.
            tempVerticesIndex += 2;
            vertices[tempVerticesIndex - 2] = vertices[tempVerticesIndex - 3];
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

        tempVerticesIndex +=4;
    }

    /// <summary>
    /// The sprite's rectangle in the atlas as texture coordinates. Atlas pixels count down from
    /// the top, texture coordinates up from the bottom.
    /// </summary>
    private void GetOuterUvs(UISpriteData spriteData, ref Rect uvRect)
    {
        // With the 512-pixel atlas, a sprite at x 64, y 0, 32 wide and 64 high gives u from 0.125
        // to 0.1875 and v from 0.875 to 1.
        uvRect = Rect.MinMaxRect(
            (float)spriteData.x / atlasWidth,
            1f - (float)(spriteData.y + spriteData.height) / atlasHeight,
            (float)(spriteData.x + spriteData.width) / atlasWidth,
            1f - (float)spriteData.y / atlasHeight);
    }
}
