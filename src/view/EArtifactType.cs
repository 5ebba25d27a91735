namespace view
{
    public enum EArtifactType
    {
        DUMMY_ARTIFACT_TYPE = 0,
        HERO_TYPE = 1,
        HEART_TYPE = 2
    }
}
