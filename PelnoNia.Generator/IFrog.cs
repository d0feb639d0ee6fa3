namespace PelnoNia.Generator
{
	/// <summary>
	/// Interface IFrog
	/// </summary>
	public interface IFrog
	{
	
		/// <summary>
		/// Implementers must allow both reading and replacing the FrogObject they work on.
		/// </summary>
		FrogObject FrogObject
		{
			set;
			get;
		}
	}
}
