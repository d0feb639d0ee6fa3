namespace PelnoNia.Generator
{
	/// <summary>
	/// Interace ICodeAttributeDeclaration
	/// </summary>
	public interface ICodeAttributeDeclaration
	{
		/// <summary>
		/// Adds one named argument and its value to the attribute being declared.
		/// </summary>
		void AddArguments(string pName,object pValue);
	}
}
