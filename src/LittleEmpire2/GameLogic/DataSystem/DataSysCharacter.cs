/*
 * Holds the currently selected character as an id/gid pair in static state shared by every caller;
 * an all-zero pair means nothing is selected.
 */
using LBE.Data;
using LittleEmpire2.GameLogic.DataSystem;

namespace LittleEmpire2.GameLogic.DataSystem
{
	public class SelectCharacterIDs
	{
		public int GID;
		public long ID ;
		
		public SelectCharacterIDs(long id , int gid)
		{
			GID = gid;
			ID = id;
		}
		
		public SelectCharacterIDs(SelectCharacterIDs ids)
		{
			GID = ids.GID;
			ID = ids.ID;
		}
		
		/// <summary>
		/// True only when both values are 0, which is the state Clear sets.
		/// </summary>
		public bool HaveNoData()
		{
			return GID ==0 && 0 == ID;
		}
		
		public void Clear()
		{
			GID = 0;
			ID = 0;
		}
		
		public bool IsHeroData()
		{
			return  DataSysUser.IsHero(this.GID);
		}
	}
	
	
	public class DataSysCharacter : DataSys
	{
		public DataSysCharacter( int  id  ) : base(id)
		{
			
		}
		
		/// <summary>
		/// Static, so the selection is shared; the setter swaps the reference, and an object taken
		/// from the getter earlier does not see later selections.
		/// </summary>
		static SelectCharacterIDs activeCharacterIDs = new SelectCharacterIDs(0, 0);
		
		public static SelectCharacterIDs CurrentActiveCharacterGID
		{
			get
			{
				return activeCharacterIDs;
			}
			set
			{
				activeCharacterIDs = value;
			}
			
		}
	}
}
