/*
 * Holds a tree node together with a server object as one unit; both properties store and return
 * their fields without any checks.
 */
using System.Windows.Forms; 

namespace PelnoNia.Generator.Schema.Gui
{public class DbSchemaWorkItem
	{
		#region Constructor
		private TreeNode mRootNode;
		private PelnoNia.Generator.Schema.Forms.DbServer mDbConnect; 

		public TreeNode RootNode
		{
			get{return mRootNode;}
			set{mRootNode = value;}
		}

		public PelnoNia.Generator.Schema.Forms.DbServer DbConnect
		{
			get{return mDbConnect;}
			set{mDbConnect = value;}
		}
		#endregion
	}
}
