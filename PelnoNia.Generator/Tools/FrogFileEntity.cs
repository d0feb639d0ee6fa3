using System;

namespace PelnoNia.Generator.Tools
{
    /// <summary>
    /// 引导实体文件
    /// </summary>
    public class FrogFileEntity
    {
        private String fileName;

        public FrogFileEntity(String pFileFullName)
        {
            this.fileName = pFileFullName;
        }

        public Boolean Build(FrogContainer pFrogContainer)
        {
            Boolean loaded = false;
            System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
            // With no resolver set, loading does not fetch any external DTD or entity that the
            // file refers to.
            xmlDocument.XmlResolver = null;
            try
            {
                xmlDocument.Load(fileName);
                loaded = true;
            }
            catch { }
            // Any load failure, such as a missing file or malformed XML, is swallowed and reported
            // only by returning false. The container is then left unchanged.
            if (!loaded) return false;
            // Every root child node is processed, including XML comments. A node with none of the
            // known children still yields an empty Entity.
            foreach (System.Xml.XmlNode item in xmlDocument.DocumentElement.ChildNodes)
                buildEntityObj(pFrogContainer.Frogs, item);
            return true;
        }

        /// <summary>
        /// Builds one entity from pNode and adds it to pContainer, unless pNode only wraps "Entity"
        /// elements. Child names not listed below are ignored.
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
                        // The entity is added as soon as "Childs" is met. hasChild then stops the
                        // add at the end, so the entity goes in only once.
                        pContainer.Add(_tmpObj);
                        hasChild = true;
                        if (item.ChildNodes.Count > 0)
                            buildEntityObj(_tmpObj.Childs, item);
                        break;
                    case "Entity":
                        // Marks pNode as a wrapper, so the placeholder entity built for it is not
                        // added at the end. Only the nested entity reaches pContainer.
                        hasChild = true;
                        buildEntityObj(pContainer, item);
                        break;
                    default: break;
                }
            }
            if (!hasChild) pContainer.Add(_tmpObj);
        }

        /// <summary>
        /// Each child of "MemberPropertys" becomes one MemberProperty, which is added even when
        /// none of its fields are present.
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
                            _tmpProperty.ColumnTypeName = _tmpNode.InnerText;
                            break;
                        case "Length":
                            // int.Parse and Boolean.Parse throw on malformed text and nothing here
                            // catches it. Build then ends with that exception, and entities added
                            // earlier stay in the container.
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

        /// <summary>
        /// Creates an instance of the type named by pAssembly and sets its properties from
        /// "name=value" strings. Keys are compared with the lower-cased property name, so
        /// "notnull=true" matches a NotNull property but "NotNull=true" does not.
        /// </summary>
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
                    // Entries without exactly one '=' are skipped; for example, "a=b=c" splits
                    // into three parts.
                    if (_tmpPS.Length != 2) continue;
                    foreach (System.Reflection.PropertyInfo _tmpInfo in _tmpInfos)
                    {
                        if (_tmpInfo.Name.ToLower() == _tmpPS[0])
                        {
                            // Properties of any other type keep their default values.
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
            // Every failure ends up here, including a type name that does not resolve. The result
            // is null if creation failed; otherwise it is the object with whatever was set before
            // the error.
            return _tmpObj;
        }
    }
}
