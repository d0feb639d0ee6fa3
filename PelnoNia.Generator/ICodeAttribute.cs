namespace PelnoNia.Generator
{
	/// <summary>
	/// Interface ICodeAttribute
	/// </summary>
	public interface ICodeAttribute
	{
		/// <summary>
		/// Returns the declaration so arguments can be added after the attribute is created.
		/// </summary>
		ICodeAttributeDeclaration AddAttribute(string pName);
	}
}
