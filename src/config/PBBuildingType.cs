namespace config
{
    public enum PBBuildingType
    {
    }
}
