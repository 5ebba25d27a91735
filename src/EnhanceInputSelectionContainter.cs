/*
 * Holds the artifact entries picked as enhance input, capped at six, and keeps a count label in
 * step. List cells call ContainArtifactCount, IsFull and AddSelectedEntry on it, and each add or
 * remove method here refreshes the label. SelectedIDs and BlockIDs return the live lists, so
 * changes made through them do not refresh the label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using System.Text;

public class EnhanceInputSelectionContainter : UnityEngine.MonoBehaviour
{
    public const int MaxSelectionCount = 6;
    public UILabel      SelectedCountLabel;
    public UILabel      GainExpLabel;


    List<SelectedEntry> selectedIDs = new List<SelectedEntry>();
    List<long>          blockIDs = new List<long>();

    public struct SelectedEntry
    {
        public int ArtifactGid;
        public long ArtifactId;

        public SelectedEntry(int gid, long artId)
        {
            ArtifactGid = gid;
            ArtifactId = artId;
        }
    }

    public List<EnhanceInputSelectionContainter.SelectedEntry> SelectedIDs
    {
        get { return selectedIDs; }
    }

    public List<long> BlockIDs
    {
        get { return blockIDs; }
    }

    void Start()
    {
        RefreshUI();
    }

    public bool IsFull()
    {
        // >= keeps a list grown past six through SelectedIDs reporting full.
        return selectedIDs.Count >= MaxSelectionCount;
    }

    public int ContainArtifactCount(int id)
    {
        // Counts by gid, not by instance id, so it tells how many copies of one artifact kind are
        // picked.
        return selectedIDs.Count(e => e.ArtifactGid == id);
    }

    public bool AddSelectedEntry(int gid, long id)
    {
        return AddSelectedEntry(new SelectedEntry(gid, id));
    }

    public bool AddSelectedEntry(SelectedEntry entry)
    {
        // Adding to a full list returns false and changes nothing; ids are not checked for
        // duplicates.
        bool result = !IsFull();
        if (result)
        {
            selectedIDs.Add(entry);
            RefreshUI();
        }
        return result;
    }

    public void RemoveSelectedEntry(long id)
    {
        // Only the first entry with that instance id is removed; an unknown id leaves the list and
        // label untouched.
        int index = selectedIDs.FindIndex(e => e.ArtifactId == id);
        if (index != -1)
        {
            selectedIDs.RemoveAt(index);
            RefreshUI();
        }
    }

    public void RemoveSelectedEntry(SelectedEntry entry)
    {
        // Struct equality compares both fields, and only the first match is removed; the label
        // refreshes even when nothing matched.
        selectedIDs.Remove(entry);
        RefreshUI();
    }

    public void RemoveAllSelectedEntry()
    {
        selectedIDs.Clear();
        RefreshUI();
    }

    public bool IsArtifactSelected(long id) {
        int index =  selectedIDs.FindIndex(e => e.ArtifactId == id);
        return index != -1;
    }

    void RefreshUI()
    {
        if (SelectedCountLabel != null)
        {
            SelectedCountLabel.text = string.Format(MultilanguageMgr.GetMutiText("extra_artifact_selected_absorb"), selectedIDs.Count);
        }
    }

    public override string ToString()
    {
        StringBuilder sb = new StringBuilder("EnhanceInputSelectionContainter: ");
        SelectedIDs.ForEach(
            id =>
            {
                // Entries have no ToString of their own, so each appends the struct's type name
                // rather than its fields.
                sb.Append(id + " ");
            });
        return sb.ToString();
    }

    /***************Old Class From Here********************/
    void Awake()
    {
        XDataEnhanceInputSelectionContainter xdata = GetComponent<XDataEnhanceInputSelectionContainter>();
        if(xdata != null)
        {
            this.enabled = xdata.enabled;
            this.SelectedCountLabel = xdata.SelectedCountLabel;
            this.GainExpLabel = xdata.GainExpLabel;
        }
    }
}
