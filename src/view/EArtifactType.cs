namespace view
{
    /// <summary>
    /// Values of PBArtifactConf.type as PBArtifactConf.PBArtifactType numbers them: a heart is an artifact soul.
    /// </summary>
    public enum EArtifactType
    {
        DUMMY_ARTIFACT_TYPE = 0,
        HEART_TYPE = 2,
        HERO_TYPE = 3
    }
}
