/*
 * A tool works from an entity, a namespace name and a CodeDom provider; the form and content
 * methods take all three, while the name method omits the namespace.
 */
using System.Windows.Forms;
using System.CodeDom.Compiler;


namespace PelnoNia.Generator
{
	/// <summary>
	/// Interface ITool
	/// </summary>
	public interface ITool
	{
		//	拥有自己的管理界面
		Form GetToolForm(Entity pEntity,string pNameSpaceName,CodeDomProvider pProvider);
		//	获取到该项的内容
		string GetItemContent(Entity pEntity,string pNameSpaceName,CodeDomProvider pProvider);

		//	获取名称
		string GetItemName(Entity pEntity ,CodeDomProvider pProvider);

		bool   IsOnlyForEntity();

	}
}
