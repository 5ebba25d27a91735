/*
 * Builds paths under Unity's persistent data folder; InitRecordPath must run first, or the paths
 * lack that folder prefix.
 */
namespace LittleEmpire2.GameLogic
{
	public class GamePathMgr
	{
		private string gameMainPath;

		public GamePathMgr ()
		{
		}

		public string GetLocalDataFileFullPath ()
		{

			return gameMainPath + "record/local.data";	
		}

		public void InitRecordPath()
		{
			gameMainPath = UnityEngine.Application.persistentDataPath + "/";
		}

		public string GetLocalDataPath ()
		{
			return gameMainPath;	
		}

	}
}
