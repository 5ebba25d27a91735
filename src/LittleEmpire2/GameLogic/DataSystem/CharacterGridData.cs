using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;

using view;
using config;

namespace LittleEmpire2.GameLogic.DataSystem
{
	/// <summary>
	/// A rectangle on the grid anchored at column c. It covers columns c-width+1 through c and rows
	/// r through r+height-1.
	/// </summary>
	public class GridRect
	{
		public GridRect( int C ,  int R , int W ,  int H)
		{
			c = C;
			r = R ;
			width = W;
			height = H;
		}
		
		public GridRect()
		{
			
		}
		
		
		public void Copy(GridRect rect)
		{
			c = rect.c;
			r = rect.r; 
			width = rect.width;
			height = rect.height;
		}
		
		/// <summary>
		/// Check the Grid Is Contain The col and row
		/// </summary>
		/// <returns><c>true</c> if this instance is contained the specified col and row; otherwise, <c>false</c>.</returns>
		/// <param name="col">Col.</param>
	    /// <param name="row">Row.</param>
		public bool Contains(int col, int row)
		{
			return ((col <= this.c) && (col > this.c - this.width) && (row >= this.r) && (row < this.r + this.height));
		}
		
		/// <summary>
		/// Check If This Rect Is Perfect Match With The New Rect
		/// </summary>
		/// <returns><c>true</c>, if each props is match, <c>false</c> otherwise.</returns>
		/// <param name="newRect">New rect.</param>
		public bool IsPerfectMatch(GridRect newRect)
		{
			return (c == newRect.c && r == newRect.r && width == newRect.width && height == newRect.height);
		}
		
		public int c;
		public int r;
		public int width;
		public int height;
	}
	
	
	/// <summary>
	/// Pairs a warrior gid with its config, which is looked up once when the object is made.
	/// </summary>
	public class CharacterData
	{
		public int gid;
		public PBWarriorItemConf conf;
		
		public CharacterData(int Gid)
		{
			gid = Gid;
			conf = App.Game.ConfigureMgr.GetWarriorConf( gid);
		}
	}
	
}
