/*
 * Static, process-wide holder for the current frog tree: the root and current collections, the
 * container and a changed flag. GetEntity searches the tree depth first, starting from RootFrogs.
 */
using System;

namespace PelnoNia.Generator {
    public class FrogContext {
        public FrogContext() {
        }

        private static FrogObjectCollection mCurrentFrogs;
        public static FrogObjectCollection CurrentFrogs {
            get { return mCurrentFrogs; }
            set { mCurrentFrogs = value; }
        }

        private static bool mIsChanged;
        public static bool IsChanged {
            get { return mIsChanged; }
            set { mIsChanged = value; }
        }

        private static FrogContainer mFrogContainer;
        public static FrogContainer FrogContainer {
            get { return mFrogContainer; }
            set { mFrogContainer = value; }
        }

        private static FrogObjectCollection mRootFrogs;
        public static FrogObjectCollection RootFrogs {
            get { return mRootFrogs; }
            set { mRootFrogs = value; }
        }

        public static FrogObject GetEntity(Type type, string pName) {
            return getEntity(RootFrogs, type, pName);
        }

        /// <summary>
        /// Pre-order search in which each frog is tested before its children and the first match
        /// wins. The type must equal the runtime type exactly, so subclasses do not match. A null
        /// or empty collection ends that branch.
        /// </summary>
        private static FrogObject getEntity(FrogObjectCollection frogs, Type type, string pName) {
            if (frogs == null || frogs.Count == 0) return null;

            foreach (FrogObject f in frogs) {
                if (f.GetType().Equals(type) && f.GetName() == pName) return f;
                FrogObject t = getEntity(f.GetChildrenFrog(), type, pName);
                if (t != null) return t;
            }

            return null;
        }
    }
}
