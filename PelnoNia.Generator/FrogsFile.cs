/*
 * Loads and saves the project's FrogContainer as XML in one folder, keeping a temporary working
 * file beside the main file. GetCurrentFrogs reads the working file if it loads, otherwise the
 * main file, otherwise starts empty. It then merges in any legacy entity, enum or older
 * single-file data and saves the merged result to the working file. Save writes only the working
 * file, and Flush later copies it into the main file and deletes it, so work survives between Save
 * and Flush.
 */
using System;
using System.Xml.Serialization;
using PelnoNia.Generator.Enumspace;
using System.IO;
using PelnoNia.Generator.Tools;

namespace PelnoNia.Generator
{
    /// <summary>
    /// 对应的Frog对象。
    /// </summary>
    public class FrogsFile
    {
        public const string FILE_NAME = "nhfrogs.xnf";
        public const string TEMP_FILE_NAME = "nhfrogs~.x__";
        private string _currentPath;

        public FrogsFile(string pCurrentPath)
        {
            _currentPath = pCurrentPath;
        }

        #region 读取文件
        public FrogContainer GetCurrentFrogs()
        {
            // Paths are built as _currentPath, a backslash and the file name.
            string tTempFileName = string.Format(@"{0}\{1}", _currentPath, TEMP_FILE_NAME);
            string tFileName;
            bool tReadFile = false;
            FrogContainer tRtn = null;
            if (File.Exists(tTempFileName))
            {
                // A working file that fails to load is ignored and the main file is used instead.
                // Errors from the main file are not caught and reach the caller.
                try
                {
                    tRtn = fromFile(tTempFileName);
                    tReadFile = true;
                }
                catch
                {
                }
            }
            if (!tReadFile)
            {
                tFileName = string.Format(@"{0}\{1}", _currentPath, FILE_NAME);
                if (File.Exists(tFileName))
                    tRtn = fromFile(tFileName);
                else
                    tRtn = new FrogContainer();
            }

            // Each legacy file that exists is merged through its Build. Only a successful Build
            // renames the file to a .bak copy, replacing any earlier one, so a failed merge keeps
            // the file for the next load. Either way, the container is saved to the working file.
            tFileName = string.Format(@"{0}\{1}", _currentPath, EntitiesFile.FILE_NAME);
            if (File.Exists(tFileName))
            {
                FrogFileEntity tFFEntity = new FrogFileEntity(tFileName);
                if (tFFEntity.Build(tRtn))
                {
                    string tBakFileName = string.Format(@"{0}\{1}.bak", _currentPath, EntitiesFile.FILE_NAME);
                    // Deleting a missing .bak does not throw, so the first migration also
                    // succeeds.
                    File.Delete(tBakFileName);
                    File.Move(tFileName, tBakFileName);
                }
                save(tRtn, tTempFileName);
            }
            tFileName = string.Format(@"{0}\{1}", _currentPath, EnumObjectListFile.FILE_NAME);
            if (File.Exists(tFileName))
            {
                FrogFileEnum tFFEnum = new FrogFileEnum(tFileName);
                if (tFFEnum.Build(tRtn))
                {
                    string tBakFileName = string.Format(@"{0}\{1}.bak", _currentPath, EnumObjectListFile.FILE_NAME);
                    File.Delete(tBakFileName);
                    File.Move(tFileName, tBakFileName);
                }
                save(tRtn, tTempFileName);
            }
            //查看旧版本的文件是否存在
            tFileName = string.Format(@"{0}\nhfrog.xnf", _currentPath);
            if (File.Exists(tFileName))
            {
                FrogFile tFFOld = new FrogFile(tFileName);
                if (tFFOld.Build(tRtn))
                {
                    string tNewFileName = "";
                    // The older file is renamed to the first unused nhfrog_N.xnf, counting from 1.
                    // For example, if nhfrog_1.xnf already exists it becomes nhfrog_2.xnf.
                    string tBakFileNameFormat = string.Format(@"{0}\nhfrog_", _currentPath) + "{0}.xnf";
                    int tK = 0;
                    while (true)
                    {
                        tK++;
                        tNewFileName = string.Format(tBakFileNameFormat, tK);
                        if (!File.Exists(tNewFileName))
                        {
                            File.Move(tFileName, tNewFileName);
                            break;
                        }
                    }
                }
                save(tRtn, tTempFileName);
            }

            return tRtn;
        }

        private FrogContainer fromFile(string pFileName)
        {
            FrogContainer tRtn = null;
            StreamReader sr = null;
            try
            {
                // The whole container is deserialized in one call; the reader is closed even on
                // failure, and any error is rethrown.
                XmlSerializer xs = new XmlSerializer(typeof(FrogContainer));
                sr = new StreamReader(pFileName);
                object tO = xs.Deserialize(sr);
                if (tO != null)
                    tRtn = (FrogContainer)tO;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (sr != null) sr.Close();
            }
            // Parent links and per-object state are rebuilt across the whole tree before the
            // container is returned.
            if (tRtn != null)
                reSetFrogObject(tRtn.Frogs, null);

            return tRtn;
        }

        /// <summary>
        /// 获取原来的类列表，并修改原文件的名称
        /// </summary>
        /// <param name="pEntList"></param>
        /// <param name="enumList"></param>
        /// <returns>是否需要从原先的文件读取数据</returns>
        private bool getOldDatabase(out EntityList pEntList, out EnumObjectList enumList)
        {
            // Both out lists are always assigned, and each is empty when its file is missing. Each
            // file that is found is marked expired after reading, and true means at least one file
            // existed.
            bool tRtn = false;

            EntitiesFile tEF = new EntitiesFile(_currentPath);
            if (tEF.IsHere())
            {
                pEntList = tEF.GetEntityList();
                tEF.SetExpire();
                tRtn = true;
            }
            else
            {
                pEntList = new EntityList();
            }
            EnumObjectListFile tEOLF = new EnumObjectListFile(_currentPath);
            if (tEOLF.IsHere())
            {
                enumList = tEOLF.GetEnumObjectList();
                tEOLF.SetExpire();
                tRtn = true;
            }
            else
            {
                enumList = new EnumObjectList();
            }

            return tRtn;
        }

        private void reSetFrogObject(FrogObjectCollection frogs, FrogObject parent)
        {
            // Top-level objects get a null parent, and recursion stops at objects without
            // children.
            foreach (FrogObject frog in frogs)
            {
                frog.SetContainerFrog(parent);
                frog.ReSetObject();
                FrogObjectCollection tN = frog.GetChildrenFrog();
                if (tN == null || tN.Count == 0)
                    continue;
                reSetFrogObject(tN, frog);
            }

        }
        #endregion

        #region 生成文件
        public void Save(FrogContainer pObjects)
        {
            // Writes only the working file; the main file changes only when Flush runs.
            string tFileName = string.Format(@"{0}\{1}", _currentPath, TEMP_FILE_NAME);
            save(pObjects, tFileName);
        }


        private void save(FrogContainer frog, string fileName)
        {
            TextWriter tw = null;
            try
            {
                XmlSerializer xs = new XmlSerializer(typeof(FrogContainer));
                // false overwrites any existing file instead of appending to it.
                tw = new StreamWriter(fileName, false);
                xs.Serialize(tw, frog);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (tw != null) tw.Close();
            }
        }



        /// <summary>
        /// 保存到固定位置,并删除临时文件
        /// </summary>
        public void Flush()
        {
            string tFileName = string.Format(@"{0}\{1}", _currentPath, TEMP_FILE_NAME);
            FrogContainer tFrog = null;
            // Without a working file nothing is pending, and the main file is left as it is.
            if (!File.Exists(tFileName))
                return;
            try
            {
                tFrog = fromFile(tFileName);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            string tOldFileName = string.Format(@"{0}\{1}", _currentPath, FILE_NAME);
            if (tFrog != null)
            {
                save(tFrog, tOldFileName);
                //写入成功后才删除临时文件，写入失败时下次打开仍读临时文件
                File.Delete(tFileName);
            }
        }
        #endregion
    }
}
