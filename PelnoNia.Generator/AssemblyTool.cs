/*
 * Loads one assembly from a DLL path in the constructor and finds types in it by short name under
 * a fixed namespace prefix.
 */
using System;
using System.Reflection;

namespace PelnoNia.Generator
{
	/// <summary>
	/// AssemblyTool 的摘要说明。
	/// </summary>
	public class AssemblyTool
	{
		Assembly _Assembly; 
		public AssemblyTool(string pAssemblyDllPath)
		{
			_Assembly=System.Reflection.Assembly.LoadFrom(pAssemblyDllPath);
   

		}


		public void AddAssembly()
		{

		}

		public Type GetAssemblyType(string pTypeName)
		{
			Type tempType=null;

			try
			{

				// Case is ignored, and a missing type throws instead of yielding null.
				tempType=_Assembly.GetType("BRINENOR.Supercargo." + pTypeName, true, true);

			}
			catch(Exception e)
			{
				throw e;
			}

			return tempType;

		}
	}
}
