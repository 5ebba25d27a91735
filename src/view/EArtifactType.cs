namespace view
{
    public enum EArtifactType
    {
        DUMMY_ARTIFACT_TYPE = 0,
        HEART_TYPE = 2,
        HERO_TYPE = 3
    }
}
