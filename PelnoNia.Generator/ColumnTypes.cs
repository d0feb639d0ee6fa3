/*
 * Keeps a process-wide registry of ColumnType instances keyed by TypeName. The static constructor
 * seeds it with ColumnTypeNotDefine and ColumnTypeVersion, and Clear reseeds it with the same two.
 * Types are added through RegistColumnType, either directly or through AddFromAssembly, which
 * loads a DLL and registers every concrete ColumnType subclass found in it. GetType resolves a
 * name against the registry and falls back to ColumnTypeNotDefine, so a name must be registered
 * before it is looked up.
 */
using System;
using System.Collections.Generic;

namespace PelnoNia.Generator {
    public class ColumnTypes {
        public ColumnTypes() {
        }

        static ColumnTypes() {
            Current = new SortedList<string, ColumnType>();
            RegistColumnType(new ColumnTypeNotDefine());
            RegistColumnType(new ColumnTypeVersion());
            position = 0;
        }

        private static int position;

        private static SortedList<string, ColumnType> mCurrent;
        public static SortedList<string, ColumnType> Current {
            get { return mCurrent; }
            set { mCurrent = value; }
        }

        public static void Clear() {
            Current = new SortedList<string, ColumnType>();
            RegistColumnType(new ColumnTypeNotDefine());
            RegistColumnType(new ColumnTypeVersion());
        }

        public static int Count {
            get { return Current.Count; }
        }

        /// <summary>
        /// Registering a TypeName that is already present replaces the earlier instance, so the
        /// last registration wins; this is how a loaded assembly can override a seeded type.
        /// </summary>
        public static void RegistColumnType(ColumnType pColumnType) {
            if (Current.ContainsKey(pColumnType.TypeName))
                Current[pColumnType.TypeName] = pColumnType;
            else
                Current.Add(pColumnType.TypeName, pColumnType);
        }

        /// <summary>
        /// Unknown names do not throw; each such call returns a new ColumnTypeNotDefine instance
        /// that is not placed in the registry.
        /// </summary>
        public static ColumnType GetType(string pColumnTypeName) {
            if (Current.ContainsKey(pColumnTypeName))
                return Current[pColumnTypeName];
            else
                return new ColumnTypeNotDefine();
        }


        public static void AddFromAssembly(string DllFilePath) {
            if (!System.IO.File.Exists(DllFilePath))
                throw new Exception("指定的文件不存在");

            //动态载入dll到当前的内存当中
            try {
                System.Reflection.Assembly _ColumnTypeAssembly = System.Reflection.Assembly.LoadFrom(DllFilePath);
                if (_ColumnTypeAssembly == null) throw new Exception("LoadForm返回为空");

                Type[] _Types = _ColumnTypeAssembly.GetTypes();
                foreach (Type _Type in _Types) {
                    // Only concrete classes deriving from ColumnType are instantiated, and
                    // CreateInstanceFrom needs a public parameterless constructor on each of them.
                    if (_Type.IsClass && !_Type.IsAbstract && _Type.IsSubclassOf(typeof(ColumnType))) {
                        //生成一个自定义的类ColumnTypeXXX的实例
                        System.Runtime.Remoting.ObjectHandle _ObjectHandle
                            = System.Activator.CreateInstanceFrom(DllFilePath, _Type.ToString());
                        object obj = _ObjectHandle.Unwrap();
                        if (obj == null) throw new Exception("创建对象失败");

                        ColumnType p = (ColumnType)obj;
                        RegistColumnType(p);
                    }
                }
            } catch (Exception ex) {
                throw ex;
            }
        }
    }
}
