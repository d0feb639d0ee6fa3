/*
 * Loads a model file into a FrogContainer by reading XML nodes by element name. Build walks the
 * grandchildren of the root element. Entities go through buildEntityObj, which adds them to the
 * container's Frogs, while enum objects and groups are built by getEnumObj and getObjectGroup and
 * then added by Build. Groups fill their own FrogObjects through buildObjectGroup, which reuses
 * the entity builder and uses buildEnumObj for enums. Unrecognized element names are skipped in
 * each switch, and only a failed load of the file returns false.
 */
using System;
using PelnoNia.Generator.Enumspace;

namespace PelnoNia.Generator.Tools
{
    /// <summary>
    /// 主要包含文件操作结构
    /// </summary>
    public class FrogFile
    {
        private String fileName;

        public FrogFile(String pFileFullName)
        {
            this.fileName = pFileFullName;
        }

        #region 读取引导实体文件

        public Boolean Build(FrogContainer pFrogContainer)
        {
            Boolean loaded = false;
            System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
            // With no resolver, the document does not fetch external resources such as DTDs or
            // entities while loading.
            xmlDocument.XmlResolver = null;
            // Any load failure, such as a missing file or malformed XML, is caught and turned into
            // a false result; later parse errors are not caught here.
            try
            {
                xmlDocument.Load(fileName);
                loaded = true;
            }
            catch { }
            if (!loaded) return false;

            FrogObject _tmpObject;
            // Objects sit two levels below the root: the root's child elements act as wrappers
            // whose children are dispatched by name.
            foreach (System.Xml.XmlNode item in xmlDocument.DocumentElement.ChildNodes)
            {
                foreach (System.Xml.XmlNode _tmpNode in item.ChildNodes)
                {
                    _tmpObject = null;
                    switch (_tmpNode.Name)
                    {
                        case "Entity":
                            // buildEntityObj adds to Frogs itself, so _tmpObject stays null and
                            // the entity is not added a second time below.
                            buildEntityObj(pFrogContainer.Frogs, _tmpNode);
                            break;
                        case "EnumObject":
                            _tmpObject = getEnumObj(_tmpNode);
                            break;
                        case "ObjectGroup":
                            _tmpObject = getObjectGroup(_tmpNode);
                            break;
                        default: break;
                    }
                    // Only enum objects and groups reach here with a value; unknown names leave it
                    // null and add nothing.
                    if (_tmpObject != null) pFrogContainer.Frogs.Add(_tmpObject);
                }
            }
            return true;
        }

        /// <summary>
        /// Builds one Entity from an element and adds it to pContainer. A Childs element adds the
        /// entity at that point and recurses, passing the Childs element itself. The Entity
        /// children of Childs each hit the Entity case and are added to that Childs collection, and
        /// hasChild keeps the wrapper entity made by the recursive call from being added. For
        /// &lt;Entity&gt;&lt;EntityName&gt;A&lt;/EntityName&gt;&lt;Childs&gt;&lt;Entity&gt;…B…&lt;/Entity&gt;&lt;/Childs&gt;&lt;/Entity&gt;,
        /// A goes into pContainer and B into A.Childs.
        /// </summary>
        private void buildEntityObj(FrogObjectCollection pContainer,
            System.Xml.XmlNode pNode)
        {
            Entity _tmpObj = new Entity();
            Boolean hasChild = false;
            foreach (System.Xml.XmlNode item in pNode.ChildNodes)
            {
                switch (item.Name)
                {
                    case "EntityName":
                        _tmpObj.EntityName = item.InnerText;
                        break;
                    case "TableName":
                        _tmpObj.TableName = item.InnerText;
                        break;
                    case "DocDescription":
                        _tmpObj.DocDescription = item.InnerText;
                        break;
                    case "Memo":
                        _tmpObj.Memo = item.InnerText;
                        break;
                    case "MemberPropertys":
                        buildProperties(_tmpObj, item);
                        break;
                    case "Childs":
                        // The entity is added before any elements after Childs are read, so fields
                        // set by later elements still reach the same object already in the
                        // collection.
                        pContainer.Add(_tmpObj);
                        hasChild = true;
                        if (item.ChildNodes.Count > 0)
                            buildEntityObj(_tmpObj.Childs, item);
                        break;
                    case "Entity":
                        // A nested Entity is added to the same container as this one, and it marks
                        // this node as a wrapper so its own Entity object is not added.
                        hasChild = true;
                        buildEntityObj(pContainer, item);
                        break;
                    default: break;
                }
            }
            // Without Childs or nested Entity elements, the entity is added once here, after all
            // its fields are read.
            if (!hasChild) pContainer.Add(_tmpObj);
        }

        /// <summary>
        /// Each child of MemberPropertys becomes one MemberProperty, which is added even if none of
        /// its elements are recognized.
        /// </summary>
        private void buildProperties(Entity pEntity, System.Xml.XmlNode pNode)
        {
            MemberProperty _tmpProperty;
            foreach (System.Xml.XmlNode item in pNode.ChildNodes)
            {
                _tmpProperty = new MemberProperty();
                foreach (System.Xml.XmlNode _tmpNode in item.ChildNodes)
                {
                    switch (_tmpNode.Name)
                    {
                        case "Property":
                            _tmpProperty.PropertyName = _tmpNode.InnerText;
                            break;
                        case "Column":
                            _tmpProperty.ColumnName = _tmpNode.InnerText;
                            break;
                        case "Type":
                            // Only the type name text is stored; nothing here checks it against
                            // known column types.
                            _tmpProperty.ColumnTypeName = _tmpNode.InnerText;
                            break;
                        case "Length":
                            // int.Parse and Boolean.Parse throw on malformed text, and since Build
                            // only catches the load step, such an error escapes Build after part
                            // of the file has already been added.
                            _tmpProperty.Length = int.Parse(_tmpNode.InnerText);
                            break;
                        case "NotNull":
                            _tmpProperty.NotNull = Boolean.Parse(_tmpNode.InnerText);
                            break;
                        case "PrimaryKey":
                            _tmpProperty.IsPrimaryKey = Boolean.Parse(_tmpNode.InnerText);
                            break;
                        case "Parameter":
                            _tmpProperty.ColumnTypeParameter = _tmpNode.InnerText;
                            break;
                        case "Doc":
                            _tmpProperty.DocDescription = _tmpNode.InnerText;
                            break;
                        case "Memo":
                            _tmpProperty.Memo = _tmpNode.InnerText;
                            break;
                        default: break;
                    }
                }
                pEntity.MemberPropertys.Add(_tmpProperty);
            }

        }

        private Object buildParameter(String pAssembly, String[] pProperties)
        {
            if (pAssembly == null || pProperties.Length == 0) return null;
            Object _tmpObj = null;
            try
            {
                System.Type _tmpType = System.Type.GetType(pAssembly);
                _tmpObj = System.Activator.CreateInstance(_tmpType);
                System.Reflection.PropertyInfo[] _tmpInfos = _tmpType.GetProperties();
                for (int I = 0; I < pProperties.Length; I++)
                {
                    String _tmpS = pProperties[I];
                    String[] _tmpPS = _tmpS.Split(new char[] { '=' });
                    if (_tmpPS.Length != 2) continue;
                    foreach (System.Reflection.PropertyInfo _tmpInfo in _tmpInfos)
                    {
                        if (_tmpInfo.Name.ToLower() == _tmpPS[0])
                        {
                            switch (_tmpInfo.PropertyType.Name)
                            {
                                case "Boolean":
                                    _tmpInfo.SetValue(_tmpObj, Boolean.Parse(_tmpPS[1]), null);
                                    break;
                                case "String":
                                case "string":
                                    _tmpInfo.SetValue(_tmpObj, _tmpPS[1], null);
                                    break;
                                case "Int32":
                                case "int":
                                    _tmpInfo.SetValue(_tmpObj, Int32.Parse(_tmpPS[1]), null);
                                    break;
                                case "Int64":
                                case "System.Int64":
                                case "long":
                                    _tmpInfo.SetValue(_tmpObj, Int64.Parse(_tmpPS[1]), null);
                                    break;
                                default: break;
                            }
                        }
                    }
                }
            }
            catch { }
            return _tmpObj;
        }

        #endregion

        #region 枚举类型

        /// <summary>
        /// 通过节点结构构建枚举对象
        /// </summary>
        /// <param name="pContainer">枚举对象所加入的集合</param>
        /// <param name="pNode">节点结构</param>
        private void buildEnumObj(FrogObjectCollection pContainer, System.Xml.XmlNode pNode)
        {
            // Used for enums inside a group; it reads the same elements as getEnumObj but adds the
            // result to pContainer instead of returning it.
            EnumObject _tmpEnum = new EnumObject();

            #region 构建枚举主体

            foreach (System.Xml.XmlNode item in pNode.ChildNodes)
            {
                switch (item.Name)
                {
                    case "Name":
                        _tmpEnum.Name = item.InnerText;
                        break;
                    case "DocDescription":
                        _tmpEnum.DocDescription = item.InnerText;
                        break;
                    case "Memo":
                        _tmpEnum.Memo = item.InnerText;
                        break;
                    case "BaseTypeName":
                        _tmpEnum.BaseTypeName = item.InnerText;
                        break;
                    case "FieldList":
                        buildEnumFields(_tmpEnum, item);
                        break;
                    default: break;
                }
            }

            #endregion

            pContainer.Add(_tmpEnum);
        }

        /// <summary>
        /// Used for top-level enums in Build, which adds the returned object to Frogs.
        /// </summary>
        private FrogObject getEnumObj(System.Xml.XmlNode pNode)
        {
            EnumObject _tmpEnum = new EnumObject();

            #region 构建枚举主体

            foreach (System.Xml.XmlNode item in pNode.ChildNodes)
            {
                switch (item.Name)
                {
                    case "Name":
                        _tmpEnum.Name = item.InnerText;
                        break;
                    case "DocDescription":
                        _tmpEnum.DocDescription = item.InnerText;
                        break;
                    case "Memo":
                        _tmpEnum.Memo = item.InnerText;
                        break;
                    case "BaseTypeName":
                        _tmpEnum.BaseTypeName = item.InnerText;
                        break;
                    case "FieldList":
                        buildEnumFields(_tmpEnum, item);
                        break;
                    default: break;
                }
            }

            #endregion

            return _tmpEnum;
        }
        /// <summary>
        /// 通过节点构建选项集合
        /// </summary>
        /// <param name="enumObj">枚举对象</param>
        /// <param name="pNode">节点结构</param>
        private void buildEnumFields(EnumObject enumObj, System.Xml.XmlNode pNode)
        {
            EnumField _tmpField;
            foreach (System.Xml.XmlNode item in pNode.ChildNodes)
            {
                // Each child of FieldList becomes one EnumField in document order; a missing Value
                // element leaves Value unset here, and a non-numeric one makes int.Parse throw.
                _tmpField = new EnumField();
                foreach (System.Xml.XmlNode _tmpNode in item.ChildNodes)
                {
                    switch (_tmpNode.Name)
                    {
                        case "Name":
                            _tmpField.Name = _tmpNode.InnerText;
                            break;
                        case "Value":
                            _tmpField.Value = int.Parse(_tmpNode.InnerText);
                            break;
                        case "DocDescription":
                            _tmpField.DocDescription = _tmpNode.InnerText;
                            break;
                        case "Memo":
                            _tmpField.Memo = _tmpNode.InnerText;
                            break;
                        default: break;
                    }
                }
                enumObj.FieldList.Add(_tmpField);
            }
        }
        #endregion

        #region ObjectGroup

        /// <summary>
        /// Reads the group's Name and its FrogObjects list; the group is returned to Build, which
        /// adds it to Frogs.
        /// </summary>
        private ObjectGroup getObjectGroup(System.Xml.XmlNode pNode)
        {
            ObjectGroup _tmpGroup = new ObjectGroup();
            foreach (System.Xml.XmlNode item in pNode.ChildNodes)
            {
                switch (item.Name)
                {
                    case "Name":
                        _tmpGroup.Name = item.InnerText;
                        break;
                    case "FrogObjects":
                        buildObjectGroup(_tmpGroup, item);
                        break;
                    default: break;
                }
            }
            return _tmpGroup;
        }

        private void buildObjectGroup(ObjectGroup group, System.Xml.XmlNode pNode)
        {
            // Enumerating the node yields its child nodes; only Entity and EnumObject children are
            // kept, so nested groups are skipped.
            foreach (System.Xml.XmlNode item in pNode)
            {
                switch (item.Name)
                {
                    case "Entity":
                        // Entities are added to the group's FrogObjects, not to the container's
                        // Frogs.
                        buildEntityObj(group.FrogObjects, item);
                        break;
                    case "EnumObject":
                        buildEnumObj(group.FrogObjects, item);
                        break;
                    default: break;
                }
            }
        }
        #endregion
    }
}
