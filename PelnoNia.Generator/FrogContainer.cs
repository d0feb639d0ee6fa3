/*
 * Root container of the model object tree, kept in Frogs and serialized through XmlSerializer
 * attributes. GuidInGroup lazily finds or creates the top-level group used for imported entities,
 * and GuideIn adds entities to it. BaseEntities is a name-keyed index of the entities whose Kind
 * is not EntityKinds.Entity. It is built by walking the tree recursively, either lazily on first
 * read or again whenever InitBaseEntities is called.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PelnoNia.Generator
{
    /// <summary>
    /// 整个模型对象树的容器
    /// </summary>
    public class FrogContainer
    {
        public FrogContainer()
        {
            this.Frogs = new FrogObjectCollection();
            // Goes through the setter, leaving the index null so the first read of BaseEntities
            // builds it from Frogs.
            this.BaseEntities = null;
            this.DefaultLazy = false;
        }

        #region 属性

        private Boolean mFramework2_0;
        /// <summary>
        /// 是否是.net 2.0的框架
        /// </summary>
        public Boolean Framework2_0
        {
            get { return mFramework2_0; }
            set { mFramework2_0 = value; }
        }

        private Boolean mDefaultLazy;

        public Boolean DefaultLazy
        {
            get { return mDefaultLazy; }
            set { mDefaultLazy = value; }
        }

        /// <summary>
        /// The XmlArrayItem attributes on Frogs list the concrete types XmlSerializer may meet in
        /// the array, so Entity, ObjectGroup and EnumObject items keep their type on save and load.
        /// </summary>
        private FrogObjectCollection mFrogs;
        /// <summary>
        /// 所有FrogObject对象
        /// </summary>
        [XmlArrayItem(Type = typeof(Entity))]
        [XmlArrayItem(Type = typeof(ObjectGroup))]
        [XmlArrayItem(Type = typeof(Enumspace.EnumObject))]
        public FrogObjectCollection Frogs
        {
            get { return mFrogs; }
            set { mFrogs = value; }
        }

        /// <summary>
        /// 导入实体的根对象
        /// </summary>
        private ObjectGroup _guidInGroup;
        /// <summary>
        /// 导入实体的根对象
        /// </summary>
        public ObjectGroup GuidInGroup
        {
            get
            {
                // Only the top-level Frogs are searched, and the first group with the fixed import
                // name wins; nested groups of that name are not found.
                if (_guidInGroup == null)
                {
                    foreach (FrogObject item in this.Frogs)
                    {
                        ObjectGroup _tmpgroup = item as ObjectGroup;
                        if (_tmpgroup != null)
                        {
                            if (_tmpgroup.Name == "导入实体")
                            {
                                _guidInGroup = _tmpgroup;
                                break;
                            }
                        }
                    }
                    // When no such group exists, one is created and appended to Frogs, so reading
                    // this property can change the collection.
                    if (_guidInGroup == null)
                    {
                        _guidInGroup = new ObjectGroup();
                        _guidInGroup.Name = "导入实体";
                        this.Frogs.Add(_guidInGroup);
                    }
                }
                return _guidInGroup;
            }
        }

        /// <summary>
        /// 添加导入实体
        /// </summary>
        /// <param name="pEntity"></param>
        public void GuideIn(Entity pEntity)
        {
            this.GuidInGroup.AddChild(pEntity);
        }

        public void InitBaseEntities()
        {
            // Replaces any earlier index with a fresh one, so entities added since the last build
            // are picked up.
            this.mBaseEntities = new Dictionary<string, Entity>();
            buildBaseEntities(this.Frogs);
        }

        private Dictionary<string, Entity> mBaseEntities;
        /// <summary>
        /// 所有基础实体
        /// </summary>
        [XmlIgnore()]
        public Dictionary<String, Entity> BaseEntities
        {
            get 
            {
                if (mBaseEntities == null)
                {
                    mBaseEntities = new Dictionary<string, Entity>();
                    buildBaseEntities(this.Frogs);
                }
                return mBaseEntities; 
            }
            set { mBaseEntities = value; }
        }


        private void buildBaseEntities(FrogObjectCollection pFrogs)
        {
            foreach (FrogObject item in pFrogs)
            {
                Entity _tmpentity = item as Entity;
                if (_tmpentity != null)
                {
                    // The continue also skips GetChildrenFrog, so children under an entity of this
                    // kind are never indexed.
                    if (_tmpentity.Kind == EntityKinds.Entity) continue;
                    // Dictionary.Add throws ArgumentException when two indexed entities share an
                    // EntityName, and ArgumentNullException when the name is null.
                    mBaseEntities.Add(_tmpentity.EntityName, _tmpentity);
                }
                FrogObjectCollection _tmpChilds = item.GetChildrenFrog();
                if (_tmpChilds != null && _tmpChilds.Count > 0)
                    buildBaseEntities(_tmpChilds);
            }
        }

        #endregion
    }


    /// <summary>
    /// 主要用来包含可以使用的实体集合
    /// </summary>
    public class ColumnTypeList
    {
        private System.Collections.ArrayList typeList;

        public ColumnTypeList()
        {
            typeList = new System.Collections.ArrayList();
        }

        public void AddType(ColumnType pNewType)
        {
            typeList.Add(pNewType);
        }
    }
}
