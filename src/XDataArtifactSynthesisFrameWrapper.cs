/*
 * Holds the widgets of a combine screen: a grid with item templates, two panels, colliders for
 * buttons and quality filters, arrow and effect objects, a combiner, a stack view with its
 * template, an int stack and quality highlight marks. References come from the inspector; the
 * stack is created here. Awake binds with CodeUpdateManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class XDataArtifactSynthesisFrameWrapper : MonoBehaviour
{
    public UIGrid ArtifactGrid;
    public GameObject ArtifactItem;
    public GameObject ArtifactCombineItem;

    public Transform ArtifactPanel;
    public Transform CombinePanel;

    public GameObject CenterTex;

    public BoxCollider CombineButtonCollider;
    public BoxCollider InfoCollider;
    /// <summary>
    /// Inspector-sized collider array, possibly empty; its length is not tied to
    /// QualityHighlightMarks.
    /// </summary>
    public BoxCollider[] QualityFilterColliders;

    public GameObject arrowUp0;
    public GameObject arrowDown0;
    public GameObject arrowUp1;
    public GameObject arrowDown1;
    public GameObject effect;

    public XDataArtifactCombiner combiner;

    public GameObject StackParent;
    public GameObject StackItem;

    /// <summary>
    /// Unity does not serialize Stack, so this starts empty per instance; it is last-in first-out,
    /// e.g. pushing 3 then 7 makes Pop return 7.
    /// </summary>
    public Stack<int> artGidStack = new Stack<int>();

    /// <summary>
    /// Highlight objects kept in an inspector-sized array.
    /// </summary>
    public GameObject[] QualityHighlightMarks;

    void Awake()
    {
        CodeUpdateManager.Instance.bind(this.GetType().Name, this.gameObject);
    }
    
    // Use this for initialization
    void Start()
    {
    }
}
