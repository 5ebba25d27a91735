using config;

namespace LittleEmpire2.GameLogic.Conf
{
	/// <summary>
	/// One line of a scenario: who says it, with which model and animation, and its text.
	/// </summary>
	public class ScenarioLineConfig
	{
		public ScenarioLineConfig(PBScenarioLineConf pbConf)
		{
			SerialNumber = pbConf.serialNumber;
			TalkerType = (ScenarioConfig.PBInterlocutorType)pbConf.interlocutorType;
			TalkerID = pbConf.talkerId;
			RoldID = pbConf.roleId;
			ModelID = pbConf.modelId;
			TextureID = pbConf.textureId;
			AnimationType = pbConf.animationType;
			DialogID = pbConf.dialogId;
		}

		/// <summary>
		/// the talker's slot in the scene
		/// </summary>
		public int SerialNumber { get; private set; }
		public ScenarioConfig.PBInterlocutorType TalkerType { get; private set; }
		/// <summary>
		/// lang ID of the talker's title
		/// </summary>
		public string TalkerID { get; private set; }
		/// <summary>
		/// warrior GID of the talker; 0 for none
		/// </summary>
		public int RoldID { get; private set; }
		public string ModelID { get; private set; }
		public string TextureID { get; private set; }
		public int AnimationType { get; private set; }
		/// <summary>
		/// lang ID of the line
		/// </summary>
		public string DialogID { get; private set; }
	}
}
