/*
 * Base node of the frog tree. Subclasses override the virtual members to report a name, children
 * and a parent, and to accept children or pasted objects; the defaults report no children and
 * refuse both. CodeManager and ContainerFrog are XmlIgnore, so they stay null after XML loading
 * until they are set again. The two operators order nodes by their "type.name" text.
 */
using System.Xml.Serialization;

namespace PelnoNia.Generator {
    public class FrogObject {
        public FrogObject() {
        }

        #region 清洁对象 [XmlIgnore]
        private CodeManager mCodeManager;
        [XmlIgnore]
        public CodeManager CodeManager {
            get { return mCodeManager; }
            set { mCodeManager = value; }
        }

        private FrogObject mParent;
        [XmlIgnore]
        public FrogObject ContainerFrog {
            get { return mParent; }
            set { mParent = value; }
        }

        #endregion
        #region "操作符, 用于排序目的(这两个操作符，只用于排序)"
        public static bool operator >(FrogObject pObj, FrogObject pObj2) {
            // Joins the runtime full type name and GetName, for example
            // "PelnoNia.Generator.ObjectGroup.Sales", so nodes sort by type first and then by
            // name.
            string first = string.Format("{0}.{1}", pObj.GetType(), pObj.GetName());
            string second = string.Format("{0}.{1}", pObj2.GetType(), pObj2.GetName());
            return isMax(first, second);
        }

        public static bool operator <(FrogObject pObj, FrogObject pObj2) {
            string first = string.Format("{0}.{1}", pObj.GetType(), pObj.GetName());
            string second = string.Format("{0}.{1}", pObj2.GetType(), pObj2.GetName());
            return isMax(second, first);
        }

        /// <summary>
        /// Ordinal character comparison that returns true when str sorts after str2. For "ab"
        /// against "a", index 1 passes the end of str2, giving true; "a" against "ab", and equal
        /// strings, give false.
        /// </summary>
        private static bool isMax(string str, string str2) {
            for (int i = 0; i < str.Length; i++) {
                if (str2.Length <= i) return true;

                if (str[i] > str2[i]) return true;
                if (str[i] < str2[i]) return false;
            }
            return false;
        }
        #endregion

        public virtual void ReSetObject() {
        }

        public virtual void SetContainerFrog(FrogObject pParent) {
            this.ContainerFrog = pParent;
        }

        public virtual FrogObject GetContainerFrog() {
            return ContainerFrog;
        }

        public virtual FrogObjectCollection GetChildrenFrog() {
            return null;
        }

        public virtual string GetName() {
            return "未定义";
        }

        public virtual bool CanAddChild(FrogObject pChildObject) {
            return false;
        }

        public virtual void AddChild(FrogObject pChildObject) {
        }

        public virtual void RemoveChild(FrogObject pChildObject) {
        }

        public virtual bool CanPaste(object pCopyObject) {
            return false;
        }

        public virtual void Paste(object pCopyObject) {
        }

        /// <summary>
        /// Returns null when no CodeManager is attached.
        /// </summary>
        public FrogView GetCodeViewControl() {
            if (this.CodeManager == null) return null;
            return this.CodeManager.GetCodeViewControl();
        }

        public FrogView GetDesignViewControl() {
            if (this.CodeManager == null) return null;
            return this.CodeManager.GetDesignViewControl();
        }
    }
}
