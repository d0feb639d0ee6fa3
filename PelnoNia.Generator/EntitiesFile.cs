/*
 * Loads and saves the entity list for a directory through two files. Save writes edits to the
 * temporary file, and Flush copies them into the main file. GetEntityList prefers the temporary
 * file, falls back to the main one, and returns an empty list when neither exists. IsHere reports
 * whether either file exists, and SetExpire renames both to ".bak" copies. Every path is built as
 * the directory, a backslash, then the file name.
 */
namespace PelnoNia.Generator {
    public class EntitiesFile {
        public const string FILE_NAME = "nhfrogentity.xnf";
        public const string TEMP_FILE_NAME = "nhfrogentity~.x__";

        private string _currentPath;

        public EntitiesFile(string pCurrentPath) {
            _currentPath = pCurrentPath;
        }

        /// <summary>
        /// A temporary file that exists but fails to load is skipped without error and the main
        /// file is read instead; a failure while loading the main file is not caught.
        /// </summary>
        public EntityList GetEntityList() {
            string fullFileName = string.Format(@"{0}\{1}", _currentPath, TEMP_FILE_NAME);
            EntityList reval = null;
            bool isTmp = false;
            if (System.IO.File.Exists(fullFileName)) {
                try {
                    reval = EntityList.FromFile(fullFileName);
                    isTmp = true;
                } catch {
                }
            }
            if (isTmp) return reval;

            fullFileName = string.Format(@"{0}\{1}", _currentPath, FILE_NAME);
            if (System.IO.File.Exists(fullFileName))
                reval = EntityList.FromFile(fullFileName);
            else
                return new EntityList();

            return reval;
        }

        /// <summary>
        /// Writes only to the temporary file; the main file stays unchanged until Flush runs.
        /// </summary>
        public void Save(EntityList pEntities) {
            string fullFileName = string.Format(@"{0}\{1}", _currentPath, TEMP_FILE_NAME);
            pEntities.Save(fullFileName);
        }

        /// <summary>
        /// If the temporary file is missing or cannot be read, nothing is written and no file is
        /// removed.
        /// </summary>
        public void Flush() {
            EntityList entities = null;
            string fullFileName = string.Format(@"{0}\{1}", _currentPath, TEMP_FILE_NAME);
            if (System.IO.File.Exists(fullFileName)) {
                try {
                    entities = EntityList.FromFile(fullFileName);
                } catch {
                }
            }
            fullFileName = string.Format(@"{0}\{1}", _currentPath, FILE_NAME);
            if (entities != null) {
                entities.Save(fullFileName);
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
        /// Each existing file replaces any earlier ".bak" copy, so once both moves succeed IsHere
        /// returns false.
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
