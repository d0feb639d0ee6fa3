/*
 * Copies an embedded manifest resource to a file on disk, skipping the copy when the file exists
 * and overwriting is not requested.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace PelnoNia.Generator.Tools
{
    public class ResourceTool
    {
        public static void FileFromResource(String pFileFullName, Assembly pAssemblyReference,
            string pResourceName, bool pOverWrite)
        {
            FileInfo FI = new FileInfo(pFileFullName);
            if (!FI.Exists || pOverWrite)
            {
                if (!FI.Directory.Exists) FI.Directory.Create();
                Stream S = pAssemblyReference.GetManifestResourceStream(pResourceName);
                // A missing resource returns quietly with no file written, though the directory
                // may already have been created.
                if (S == null) return;
                BinaryReader BR = new BinaryReader(S);
                FileStream F = null;
                try
                {
                    F = new FileStream(pFileFullName, FileMode.Create);
                    while (true)
                    {
                        Byte[] B = BR.ReadBytes(1024);
                        for (int I = 0; I < B.Length; I++) F.WriteByte(B[I]);
                        // A short read marks the end: 2500 bytes are read as 1024, 1024 and 452,
                        // while 2048 bytes end on an empty third read.
                        if (B.Length < 1024) break;
                    }
                }
                finally
                {
                    S.Close();
                    if (F != null) F.Close();
                    BR.Close();
                }
            }
        }
    }
}
