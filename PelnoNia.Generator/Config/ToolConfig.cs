/*
 * Plain record of a tool's title, class name and assembly; the parameterless constructor sets all
 * three to empty strings so they start non-null, while the other constructor stores its arguments
 * as given, null included.
 */
namespace PelnoNia.Generator.Config
{
	/// <summary>
	/// Summary description for ToolConfig.
	/// </summary>
	public class ToolConfig
	{
		
		public ToolConfig()
		{
			this.Title="";
			this.ClassName="";
			this.Assembly="";
		}

		public ToolConfig(string pTitle,string pClassName,string pAssembly)
		{
			this.Title=pTitle;
			this.ClassName=pClassName;
			this.Assembly=pAssembly;
		}
		
		
		private string mTitle;

		public string Title
		{
			get
			{
				return mTitle;
			}
			set
			{
				mTitle=value;
			}

		}

		private string mClassName;

		public string ClassName
		{
			get
			{
				return mClassName;
			}

			set
			{
				mClassName=value;
			}
		}

		private string mAssembly;

		public string Assembly
		{
			get
			{
				return mAssembly;
			}
			set
			{
				mAssembly=value;
			}
		}

	}
}
