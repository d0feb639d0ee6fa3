using System;
using System.IO;
using System.Security;
using System.Security.Policy;
using System.Configuration;

namespace PelnoNia.Generator.Schema
{
	/// <summary>
	/// 安全的AppDomain
	/// </summary>
	public class GeneratorDomain
	{
		#region Properties

		/// <summary>
		/// Null before Load and again after Unload.
		/// </summary>
		public AppDomain AppDomain
		{
			get
			{
				return domain;
			}
		}

		public TextWriter Out
		{
			get
			{
				return outWriter;
			}
			set
			{
				outWriter = value;
			}
		}
		public TextWriter Error
		{
			get
			{
				return errorWriter;
			}
			set
			{
				errorWriter = value;
			}
		}
		/// <summary>
		/// Defaults to true; the setter throws ArgumentException once Load has created a domain.
		/// </summary>
		public bool ShadowCopyFiles
		{
			get
			{
				return shadowCopyFiles;
			}
			set
			{
				if (domain != null)
					throw new System.ArgumentException("ShadowCopyFiles may not be set after domain is created");
				shadowCopyFiles = value;
			}
		}

		#endregion
		bool shadowCopyFiles = true;

		private AppDomain domain = null;
		private string cachePath;
		private  TextWriter outWriter;
		private  TextWriter errorWriter;

		public GeneratorDomain(TextWriter pOut,TextWriter pError)
		{
			outWriter = pOut;
			errorWriter = pError;
		}

		/// <summary>
		/// Both writers become TextWriter.Null.
		/// </summary>
		public GeneratorDomain():this(TextWriter.Null,TextWriter.Null)
		{
		}

		/// <summary>
		/// A second call overwrites the stored domain reference without unloading the first domain,
		/// so Unload then reaches only the newest one.
		/// </summary>
		public SchemaExportor Load(string assemblyFileName)
		{
			CreateDomain(assemblyFileName);
			return makeSchemaExportor();
		}

		/// <summary>
		/// Loads the assembly that holds SchemaExportor into the new domain by its code base.
		/// Because SchemaExportor derives from MarshalByRefObject, the unwrapped object is a proxy,
		/// and calls on it run inside that domain.
		/// </summary>
		private SchemaExportor makeSchemaExportor()
		{
			string CodeBase = typeof(SchemaExportor).Assembly.CodeBase;
			SchemaExportor exportor = null;
			try
			{
				exportor = (SchemaExportor) domain.CreateInstanceFromAndUnwrap(CodeBase, typeof(SchemaExportor).FullName);
			}
			catch (Exception ex)
			{
				throw ex;
			}
			return exportor;
		}

		private void CreateDomain(string assemblyFileName)
		{
			FileInfo fi = new FileInfo(assemblyFileName);
			string fullPath =Path.GetFullPath( assemblyFileName );
			// For "C:\gen\Model.dll" the domain is named "domain-Model.dll", its base and bin path
			// are "C:\gen", and its config file is "Model.dll.config".
			string domainName = string.Format("domain-{0}",Path.GetFileName(assemblyFileName));
			domain = MakeAppDomain(domainName,fi.DirectoryName,fi.Name + ".config",fi.DirectoryName);
		}

		private void CreateDomain(string testFileName, string appBase, string configFile, string binPath, string[] assemblies)
		{
			domain = MakeAppDomain(testFileName, appBase, configFile, binPath);
		}

		private AppDomain MakeAppDomain(string domainName, string appBase, string configFile, string binPath)
		{
			Evidence evidence = AppDomain.CurrentDomain.Evidence;
			// The new domain gets a copy of the current domain's evidence.
			Evidence domainEvidence = new Evidence( evidence );
			AppDomainSetup domainSetup = new AppDomainSetup();
			domainSetup.ApplicationName = "Tests";

			if (ShadowCopyFiles)
			{
				domainSetup.ShadowCopyFiles = "true";
				// Only assemblies under appBase are shadow-copied, which leaves the original files
				// unlocked while the domain runs.
				domainSetup.ShadowCopyDirectories = appBase;
			}
			else 
			{
				domainSetup.ShadowCopyFiles = "false";
			}
			domainSetup.ApplicationBase = appBase;
			domainSetup.ConfigurationFile = configFile;
			domainSetup.PrivateBinPath = binPath;

			AppDomain ad= AppDomain.CreateDomain(domainName, domainEvidence, domainSetup);
			if (ShadowCopyFiles)
				ConfigureCachePath(ad);
			return ad;
		}

		/// <summary>
		/// The cache root comes from appSetting "shadowfiles.path" with environment variables
		/// expanded, or from a subfolder of the temp path when that setting is missing or empty. A
		/// subfolder named after the current tick count is appended, so each domain gets its own
		/// folder.
		/// </summary>
		private void ConfigureCachePath(AppDomain domain)
		{
			cachePath = ConfigurationManager.AppSettings["shadowfiles.path"];

			if (cachePath == "" || cachePath == null)
				cachePath = Path.Combine(Path.GetTempPath(),@"pelnonia\ShadowCopyCache");
			else
				cachePath = System.Environment.ExpandEnvironmentVariables(cachePath);

			cachePath = Path.Combine(cachePath, DateTime.Now.Ticks.ToString());

			// A leftover folder with the same name is removed first, and any failure is wrapped in
			// ApplicationException naming the path.
			try
			{
				DirectoryInfo dirCache = new DirectoryInfo(cachePath);
				if (dirCache.Exists)
					dirCache.Delete(true);
			}
			catch (Exception ex)
			{
				throw new ApplicationException(string.Format("Invalid cache path: {0}",cachePath),ex);
			}
			domain.SetCachePath(cachePath);
		}

		/// <summary>
		/// Clears the read-only attribute on subfolders and files, depth first, before deleting the
		/// tree, because read-only entries can make the recursive delete fail.
		/// </summary>
		private void DeleteCacheDir(DirectoryInfo cacheDir)
		{
			if (cacheDir.Exists)
			{
				foreach(DirectoryInfo dir in cacheDir.GetDirectories())
				{
					dir.Attributes &= ~FileAttributes.ReadOnly;
					DeleteCacheDir(dir);
				}
				foreach(FileInfo file in cacheDir.GetFiles())
				{
					file.Attributes &= ~FileAttributes.ReadOnly;
				}
				cacheDir.Delete(true);
			}
		}

		#region IDisposable Members
		/// <summary>
		/// Does nothing when no domain is loaded. The cache is deleted only after the unload
		/// succeeds, so the shadow copies are no longer in use. A CannotUnloadAppDomainException is
		/// swallowed and skips the cache delete, and the finally block clears the field so later
		/// calls return at once.
		/// </summary>
		public void Unload()
		{
			if (domain != null)
			{
				try
				{
					AppDomain.Unload( domain );
					if (ShadowCopyFiles)
						DeleteCacheDir( new DirectoryInfo(cachePath) );
				}
				catch (System.CannotUnloadAppDomainException)
				{
					//ignore
				}
				finally 
				{
					domain = null;
				}
			}
		}


	
		#endregion
	}
}
