/*
 * Base for column-type parameters kept in a ParameterStringManager: subclasses override Serial and
 * DeSerial, which do nothing here, and GetParameterStringManager returns a fresh manager filled
 * through the virtual Serial.
 */
namespace PelnoNia.Generator
{
	/// <summary>
	/// Summary description for ColumnTypeParameter.
	/// </summary>
	public class ColumnTypeParameter
	{
		


		public ColumnTypeParameter()
		{
		
		}

		
		
		public virtual void Serial(ParameterStringManager manager)
		{
		}
		
		public virtual void DeSerial(ParameterStringManager manager)
		{
		}

		public ParameterStringManager GetParameterStringManager()
		{
			ParameterStringManager tManager=new ParameterStringManager();
			Serial(tManager);
			return tManager;
		}
	}
}
