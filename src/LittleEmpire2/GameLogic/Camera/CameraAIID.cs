namespace LittleEmpire2.GameLogic.Camera
{
    /// <summary>
    /// The ids the camera AIs are registered under in GameCamera (LogicSceneMgr.Start), for
    /// GameCamera.ActiveCameraAI and GetCameraAI.
    /// </summary>
    public class CameraAIID
    {
        public const int Normal = 1;                // NormalCamAI: city and other players' cities
        public const int Battle = 2;                // BattleCamAI: the formation before a battle
        public const int BattleObserve = 3;         // BattleObserveCamAI: watching the battle
        public const int AdventureChapter = 4;      // AdventureChapterCameraAI
        public const int AllianceAdventure = 5;     // AllianceAdventureCamAI
    }
}
