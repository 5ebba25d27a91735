/*
 * Artifact quality levels numbered from 1 upward; zero names no quality.
 */
namespace LittleEmpire2.GameLogic.DataSystem.Extension
{
    public enum ArtifactQualityColor
    {
        White = 1,
        Green = 2,
        Blue = 3,
        Purple = 4,
    }
}
