/*
 * Wraps one GeneratorDomain and the SchemaExportor proxy it loads. The expected order is:
 * construct (loads the assembly), Load (connection settings), AddHbmFile, then Creat or
 * PreViewSchemaCreationScript, and finally Dispose or UnLoad.
 */
using System;

namespace PelnoNia.Generator.Schema
{
	/// <summary>
	/// 对SchemaExportor 的封装
	/// </summary>
	public class RunGenerator:IDisposable
	{
		/// <summary>
		/// 执行完成后调用的事件
		/// </summary>
		public event System.EventHandler OnFinish;
		GeneratorDomain domain;
		SchemaExportor export;
		public RunGenerator(string pAssemblyFile)
		{
			domain = new GeneratorDomain();
			export = domain.Load(pAssemblyFile);
			// TextWriter derives from MarshalByRefObject, so the exporter in the other domain
			// writes back to this process's console.
			export.Out = Console.Out;
			export.Error = Console.Error;
		}

		public void Load(string ConnectionDriverClass,string ConnectionProvider,string Dialect,string ConnectString)
		{
			export.Config(ConnectionDriverClass,ConnectionProvider,Dialect,ConnectString);
		}
		public void UnLoad()
		{
			// Repeated calls return early once the domain has been cleared.
			if (domain == null)
				return;
			domain.Unload();
			domain = null;
		}

		public void AddHbmFile(string pHbmFile,string pOutScriptTableName)
		{
			try
			{
				export.AddHbmXml(pHbmFile,pOutScriptTableName);
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// OnFinish is raised only if the export returns without throwing.
		/// </summary>
		public void Creat()
		{
			export.Creat();
			if (OnFinish != null)
				OnFinish(this,new EventArgs());
		}

		public void PreViewSchemaCreationScript()
		{
			export.PreViewSchemaCreationScript();
		}

		#region IDisposable Members

		public void Dispose()
		{
			UnLoad();
		}

		#endregion
	}
}
