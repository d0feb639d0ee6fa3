/*
 * Code filters produce code from either a CodeGenerator or a source string; FilterMthod tells
 * which GetCode overload the filter uses.
 */
namespace PelnoNia.Generator
{
	/// <summary>
	///  CodeFilterMethods 的摘要说明。
	/// </summary>
	public enum CodeFilterMethods
	{
		CodeGenerator,
		CodeString
	}
	/// <summary>
	/// 代码过滤接口
	/// </summary>
	public interface ICodeFilter
	{
		CodeFilterMethods FilterMthod {get;}
		string GetCode(CodeGenerator pGenerator,bool isReplace);
		string GetCode(string pSourceCode,bool isReplace);
	}
}
