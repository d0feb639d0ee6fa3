/*
 * Loads and saves an enum object list for a directory through nhfrogenum.xnf and a temporary
 * nhfrogenum~.x__ file. Save writes the temporary file. Flush reads the temporary file back,
 * writes it to the main file and then deletes the temporary file. GetEnumObjectList reads the
 * temporary file first. IsHere checks for either file, and SetExpire moves both aside to ".bak"
 * names.
 */
namespace PelnoNia.Generator.Enumspace {
    public class EnumObjectListFile {
        public const string FILE_NAME = "nhfrogenum.xnf";
        public const string TEMP_FILE_NAME = "nhfrogenum~.x__";

        private string _currentPath;

        public EnumObjectListFile(string pCurrentPath) {
            _currentPath = pCurrentPath;
        }

        /// <summary>
        /// A temporary file that loads wins even when the main file is newer. A temporary file that
        /// fails to load is skipped and the main file is read, with any error from it propagating.
        /// When neither file exists, a new empty list is returned.
        /// </summary>
        public EnumObjectList GetEnumObjectList() {
            string fullFileName = string.Format(@"{0}\{1}", _currentPath, TEMP_FILE_NAME);
            EnumObjectList reval = null;
            bool isTmp = false;
            if (System.IO.File.Exists(fullFileName)) {
                try {
                    reval = EnumObjectList.FromFile(fullFileName);
                    isTmp = true;
                } catch {
                }
            }
            if (isTmp) return reval;

            fullFileName = string.Format(@"{0}\{1}", _currentPath, FILE_NAME);
            if (System.IO.File.Exists(fullFileName))
                reval = EnumObjectList.FromFile(fullFileName);
            else
                return new EnumObjectList();

            return reval;
        }

        public void Save(EnumObjectList pEnumobjects) {
            string fullFileName = string.Format(@"{0}\{1}", _currentPath, TEMP_FILE_NAME);
            pEnumobjects.Save(fullFileName);
        }

        /// <summary>
        /// The temporary file is deleted only after the main file is written, so a failed write
        /// keeps the pending edits; an unreadable temporary file is left in place.
        /// </summary>
        public void Flush() {
            EnumObjectList enumObjects = null;
            string fullFileName = string.Format(@"{0}\{1}", _currentPath, TEMP_FILE_NAME);
            if (System.IO.File.Exists(fullFileName)) {
                try {
                    enumObjects = EnumObjectList.FromFile(fullFileName);
                } catch {
                }
            }
            fullFileName = string.Format(@"{0}\{1}", _currentPath, FILE_NAME);
            if (enumObjects != null) {
                enumObjects.Save(fullFileName);
                //写入成功后才删除临时文件
                System.IO.File.Delete(string.Format(@"{0}\{1}", _currentPath, TEMP_FILE_NAME));
            }
        }

        public bool IsHere() {
            string fullFileName = string.Format(@"{0}\{1}", _currentPath, TEMP_FILE_NAME);
            if (System.IO.File.Exists(fullFileName)) return true;

            fullFileName = string.Format(@"{0}\{1}", _currentPath, FILE_NAME);
            if (System.IO.File.Exists(fullFileName)) return true;

            return false;
        }

        /// <summary>
        /// Any existing ".bak" is deleted first, because File.Move fails when the target already
        /// exists.
        /// </summary>
        public void SetExpire() {
            string fullFileName = string.Format(@"{0}\{1}", _currentPath, TEMP_FILE_NAME);
            if (System.IO.File.Exists(fullFileName)) {
                System.IO.File.Delete(fullFileName + ".bak");
                System.IO.File.Move(fullFileName, fullFileName + ".bak");
            }

            fullFileName = string.Format(@"{0}\{1}", _currentPath, FILE_NAME);
            if (System.IO.File.Exists(fullFileName)) {
                System.IO.File.Delete(fullFileName + ".bak");
                System.IO.File.Move(fullFileName, fullFileName + ".bak");
            }
        }
    }
}
