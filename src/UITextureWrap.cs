/*
 * UITexture that loads its texture by file name through ResourceMgr. Before OnStart, setting
 * textureFileName only records the name. OnStart then applies a non-null defaultTextureName and
 * loads, and after that each assignment loads immediately. A load creates a material if needed,
 * unloads the previous texture, assigns the new one, optionally makes it pixel perfect and invokes
 * finishHandler. Release drops the material and unloads the texture.
 */
using UnityEngine;
using System.Timers;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/UITextureWrap")]
public class UITextureWrap : UITexture
{
    public bool autoResize;
    public string defaultTextureName;
    public ElapsedEventHandler finishHandler;

    bool init;
    bool texFileChanged;
    string texFileName;
    Texture2D texture;

    public string textureFileName
    {
        set
        {
            // Null or empty names are ignored, leaving the current texture in place.
            if (value == string.Empty || value == null || value.Length == 0)
            {
                return;
            }

            texFileName = value;
            texFileChanged = true;

            if (init)
            {
                LoadTexture(texFileName);
            }
        }
        get { return texFileName; }
    }


    protected override void OnStart()
    {
        // A non-null default replaces any name assigned before start; an empty default is dropped
        // by the setter.
        if (defaultTextureName != null)
        {
            textureFileName = defaultTextureName;
        }

        if (texFileChanged)
        {
            texFileChanged = false;
            LoadTexture(texFileName);
        }

        init = true;
    }

    private void LoadTexture(string name)
    {
        if (material == null)
        {
            Shader shader = Shader.Find("Unlit/Transparent Colored");
            material = new Material(shader);
            material.color = Color.white;
        }

        if (texture != null)
        {
            Resources.UnloadAsset(texture);
            texture = null;
        }
        
		texture = LittleEmpire2.App.ResourceMgr.LoadRes(name) as Texture2D;
        // When the load returns nothing, resizing and finishHandler are skipped.
        if (null == texture)
        {
            return;
        }

        material.mainTexture = texture;

        if (autoResize)
        {
            MakePixelPerfect();
        }

        if (finishHandler != null)
        {
            // The timer-style handler is called with a null sender and null arguments.
            finishHandler(null, null);
        }
    }

    public void Release()
    {
        material = null;

        if (texture)
        {
            Resources.UnloadAsset(texture);
            texture = null;
        }
    }
}
