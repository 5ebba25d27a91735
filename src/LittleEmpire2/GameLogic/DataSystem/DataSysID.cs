/*
 * Integer ids under which DataSysFact registers each data system with the manager and by which
 * callers fetch them.
 */
namespace LittleEmpire2.GameLogic.DataSystem {
	public class DataSysID {
		/// <summary>
		/// Every value in this class is distinct, and a new id must not reuse one, since the
		/// manager tells systems apart by these numbers.
		/// </summary>
		public const int DS_NO					=	0;
		public const int DS_USER				=	14;
		public const int DS_LOCAL_ACCOUNT		=	13;
		public const int DS_NET					=	15;

		public const int DS_WARRIOR				=	200;

		public const int DS_COMMON				=	202;

		public const int DS_FRIENDS				=	105;
		public const int DS_BATTLELIST			=	106;


		public const int DS_BATTLE				=	10;
		public const int DS_CHARACTER			=	11;
		public const int DS_FORMATION			=	12;
		public const int DS_BUILDINGS			=	101;

		public const int DS_ADVENTURE           =   301;
		public const int DS_EVENT_ADVENTURE     =   302;

		public const int DS_SOLDIERRECRUITMENT	=	102;
		public const int DS_SOLDIERUPGRADE		=	103;
		public const int DS_SCIENCEUPGRADE		=	104;

		/// <summary>
		/// The constants are grouped by topic rather than by value; DS_NO is 0 and no system is
		/// registered under it.
		/// </summary>
		public const int DS_BUILDINGCREATE		=	100;
		public const int DS_SHOP				=	107;
		public const int DS_ITEM				=	201;
		public const int DS_MAIL				=	300;
		public const int DS_PLAYBACK			=	203;
		public const int DS_ALLIANCE			=	250;
		public const int DS_EMBATTLE			=	204;
		public const int DS_REVENGE				=	303;
        public const int DS_TASKLIST            =   16;
		public const int DS_TALK				=	17;
        public const int DS_ALLIANCEINSTANCEREWARD = 18;
		public const int DS_RUNE				=	304;
        public const int DS_CHICKEN_RUN         =   305;
		public const int DS_ABYSS				=	306;
		public const int DS_RANDOM_EVENT		=	307;
	}
}
