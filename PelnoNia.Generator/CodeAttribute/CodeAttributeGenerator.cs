/*
 * Abstract base for attribute generators: a subclass supplies a settings control and turns a
 * member property, an attribute name and a parameter string into a CodeDom attribute declaration.
 */
using System.CodeDom;

namespace PelnoNia.Generator.CodeAttribute
{
	/// <summary>
	/// Summary description for CodeAttributeGenerator.
	/// </summary>
	public abstract class CodeAttributeGenerator
	{

		private string mGenerName;

		public string GeneratorName
		{
			get{return mGenerName;}
			set{mGenerName=value;}
		}
		
		///<summary>
		///取得属性设置的用户控件
		///<summary>	
		public abstract GeneratorUserControl GetGeneratorControl();
		
		public abstract CodeAttributeDeclaration Generator(MemberProperty pProperty,string pName,string pParameterString);

	

		protected CodeAttributeGenerator()
		{
		}
	}
}
