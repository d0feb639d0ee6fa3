using System;
using System.Xml;
using System.IO;

namespace PelnoNia.Generator
{
    /// <summary>
    /// Builds the NHibernate hbm mapping XML for one entity.
    /// </summary>
    public class HbmGenerator
    {
        private XmlDocument _doc;
        private XmlElement _root;
        private XmlElement _classNode;
        private string _version;

        private bool _defaultLazy;
        private string mNamespaceName;
        private Entity mEntity;
        public HbmGenerator(string pNamespaceName, Entity pEntity, string pVersion,bool pDefaultLazy)
        {
           
			_doc=null;
			_root=null;

            NamespaceName = pNamespaceName;
            this.Entity = pEntity;
			_version=pVersion;
            _defaultLazy = pDefaultLazy;
        }


        public string NamespaceName
        {
            get { return mNamespaceName; }
            set { mNamespaceName = value; }
        }
        
        /// <summary>
        /// 生成的映射对象
        /// </summary>
        public Entity Entity
        {
            get { return mEntity; }
            set { mEntity = value; }
        }
        private void generateDocument()
		{
			_doc=new System.Xml.XmlDocument();
			_root=null;
			XmlElement rootElement=_doc.CreateElement("hibernate-mapping");
			// E.g. version "2.2" gives the namespace urn:nhibernate-mapping-2.2.
			rootElement.SetAttribute("xmlns",string.Format("urn:nhibernate-mapping-{0}",this._version));
            // default-lazy is written only for mapping 2.2 with lazy loading off; otherwise the
            // schema default applies.
            if (this._version=="2.2" && !_defaultLazy)
                rootElement.SetAttribute("default-lazy", "false");
            _doc.AppendChild(rootElement);
			_root=_doc.DocumentElement;

			XmlElement classNode=_doc.CreateElement("class");
            
			// The assembly name is taken to equal the namespace, e.g. namespace "Shop" and entity
			// "Order" give "Shop.Order,Shop".
			classNode.SetAttribute("name",string.Format("{0}.{1},{0}",NamespaceName,this.Entity.EntityName));
			classNode.SetAttribute("table",this.Entity.TableName);
            
            // Only an entity with children gets a discriminator value, since the single-table
            // subclasses are mapped inside it.
            if (Entity.Childs.Count>0 )
            classNode.SetAttribute("discriminator-value", this.Entity.EntityName);

            if (this.Entity.InheritMethod == InheritMethod.HEAVY_WEIGHT)
                classNode.SetAttribute("polymorphism", "explicit");

            _classNode = classNode;
			_root.AppendChild(classNode);

		}
		private void setIDField(MemberProperty pIDProperty )
		{
			if (pIDProperty==null) return;
            XmlElement idNode = _doc.CreateElement("id");
		
			idNode.SetAttribute("name", pIDProperty.PropertyName);
			// ColumnName falls back to PropertyName, so a column attribute is written only when a
			// distinct column name was set.
			if (pIDProperty.ColumnName != "" && pIDProperty.ColumnName != pIDProperty.PropertyName)
                idNode.SetAttribute("column", pIDProperty.ColumnName);
			


			idNode.SetAttribute("type", pIDProperty.ColumnType.TypeName);

            // Length is written only for column types that declare they need one.
            if (pIDProperty.ColumnType.NeedLength)
                idNode.SetAttribute("length", pIDProperty.Length.ToString());
			

			XmlElement generatorNode =_doc.CreateElement("generator");
			
			generatorNode.SetAttribute("class", pIDProperty.ColumnType.IDAccessDescript );

            idNode.AppendChild(generatorNode);
            
			_classNode.AppendChild(idNode);

		}
        /// <summary>
        /// 输出版本控制字段
        /// </summary>
        /// <param name="pVersionProperty"></param>
        private void setVersionField(MemberProperty pVersionProperty)
        {
            if (pVersionProperty == null) return;

            XmlElement versionNode = _doc.CreateElement("version");

            versionNode.SetAttribute("name", pVersionProperty.PropertyName);
            // An empty column name falls back to the property name.
            versionNode.SetAttribute("column",
                string.IsNullOrEmpty(pVersionProperty.ColumnName) ?
                pVersionProperty.PropertyName : pVersionProperty.ColumnName);
            // The version column is always Int64; an unsaved value of 0 marks an instance not yet
            // stored, and generated "never" leaves the value to NHibernate rather than the
            // database.
            versionNode.SetAttribute("type", "Int64");
            versionNode.SetAttribute("unsaved-value", "0");
            versionNode.SetAttribute("generated", "never");
            _classNode.AppendChild(versionNode);

        }
        /// <summary>
        /// Builds a fresh document on each call. SUB_CLASS entities return an empty string because
        /// they are mapped inside their parent's class element. HEAVY_WEIGHT flattens the whole
        /// parent chain into one class. Any other kind writes its own id, version and properties,
        /// then its subclasses. The base entity properties are appended last, the elements are
        /// reordered, and the XML declaration is stripped.
        /// </summary>
        public string GenerateCode(MemberPropertyCollection pBaseEntityMemberProperties, bool pIsDotnet2)
        {
            generateDocument();
            StringWriter writer = new StringWriter();

         //单表继承对象的ID和继承自父对象，所以子类不需要输出
            switch (this.Entity.InheritMethod)
            {
                case InheritMethod.SUB_CLASS:
                    return "";
                case InheritMethod.HEAVY_WEIGHT:
                    //如果是 重量级继承 则输出 父对象的所有属性
                        exportHeavyWeightXmlElement(this.Entity, pIsDotnet2);
                        break;
                default:
            {
            
                   setIDField(this.Entity.PrimaryKey);
                    setVersionField(Entity.VersionKey);
        
                    foreach (MemberProperty memberProperty in Entity.MemberPropertys)
                    {
                        // The table name is set on the column type before it builds the element
                        // for this table.
                        memberProperty.ColumnType.TableName = this.Entity.TableName;
                        // The id and version were already written by setIDField and
                        // setVersionField.
                        if (Entity.IsPrimaryKey(memberProperty))
                            continue;
                        if (memberProperty.ColumnType is ColumnTypeVersion)
                            continue;

                        string preFix=memberProperty.ColumnType.GetElementPreFix(memberProperty);
                        XmlElement memberNode=_doc.CreateElement(preFix);
                        memberProperty.ExportToXmlElement(memberNode,pIsDotnet2);
                        _classNode.AppendChild(memberNode);

                    }
                    //如果是单表继承，输出子类的属性
                    for (int i = 0; i < this.Entity.Childs.Count; i++)
                        exportSubclassXmlElement(_classNode, (Entity)this.Entity.Childs[i], pIsDotnet2);
                     }
                     break;
            }
         
            // Here the primary key is recognised by the property's own flag, not by
            // Entity.IsPrimaryKey.
            foreach(MemberProperty memberProperty in pBaseEntityMemberProperties)
            {
                memberProperty.ColumnType.TableName = this.Entity.TableName;
                if (memberProperty.IsPrimaryKey)
                    continue;
                if (memberProperty.ColumnType is ColumnTypeVersion)
                    continue;
              

                string preFix=memberProperty.ColumnType.GetElementPreFix(memberProperty);
                XmlElement memberNode=_doc.CreateElement(preFix);
                memberProperty.ExportToXmlElement(memberNode,pIsDotnet2);
                _classNode.AppendChild(memberNode);

            }
            // This must run after every element is appended, or the later ones end up outside the
            // required order.
            sortClassElements();

            _doc.Save(writer);
            string xmlstring=writer.ToString();
            
            // Removes the XML declaration and the line breaks after it; a StringWriter always
            // declares utf-16, which would not match the file the text is written into.
            System.Text.RegularExpressions.Regex reg1 = new System.Text.RegularExpressions.Regex(@"(<\?xml version=).*(>)([\r\n]*)", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Multiline);
            xmlstring = reg1.Replace(xmlstring, "");
                
            return xmlstring;
    }
       
        /// <summary>
        /// 按映射架构的顺序排列类的子元素：id、discriminator、version、其他属性、subclass
        /// </summary>
        private void sortClassElements()
        {
            // Appending an existing node moves it, so subclass elements go last in their original
            // order.
            XmlNodeList subclasses = _classNode.SelectNodes("subclass");
            for (int i = 0, count = subclasses.Count; i < count; i++)
                _classNode.AppendChild(subclasses[i]);
            // Each PrependChild puts the node first, so the reversed list leaves id,
            // discriminator, version at the top.
            foreach (string name in new string[] { "version", "discriminator", "id" })
            {
                XmlNode node = _classNode.SelectSingleNode(name);
                if (node != null) _classNode.PrependChild(node);
            }
        }

        /// <summary>
        /// 输出单表继承子类的实体字段
        /// </summary>
        /// <param name="pParentElement"></param>
        /// <param name="pEntity"></param>
        /// <param name="pIsDotnet2"></param>
        ///生成子类对象的映射
        private void exportSubclassXmlElement(XmlElement pParentElement, Entity pEntity, bool pIsDotnet2)
        {
            // A child that is not SUB_CLASS is skipped together with all of its descendants.
            XmlElement subclassElement = null;
            if (pEntity.InheritMethod == InheritMethod.SUB_CLASS)
            {
                subclassElement = _doc.CreateElement("subclass");

                subclassElement.SetAttribute("name", string.Format("{0}.{1},{0}", NamespaceName, pEntity.EntityName));
                subclassElement.SetAttribute("discriminator-value", pEntity.EntityName);
                pParentElement.AppendChild(subclassElement);
                foreach (MemberProperty memberProperty in pEntity.MemberPropertys)
                {
                    // A subclass's column types get the subclass's own table name.
                    memberProperty.ColumnType.TableName = pEntity.TableName;
                    string preFix = memberProperty.ColumnType.GetElementPreFix(memberProperty);
                    XmlElement memberNode = _doc.CreateElement(preFix);
                    memberProperty.ExportToXmlElement(memberNode,pIsDotnet2);
                    subclassElement.AppendChild(memberNode);
                }
                //继续输出 自己的子对象
                for (int i = 0; i < pEntity.Childs.Count; i++)
                    exportSubclassXmlElement(subclassElement, (Entity)pEntity.Childs[i], pIsDotnet2);
            }


        }

        /// <summary>
        /// 输出重量级继承的父类对象的实体字段
        /// </summary>
        /// <param name="pEntity"></param>
        /// <param name="pIsDotnet2"></param>
        private void exportHeavyWeightXmlElement(Entity pEntity, bool pIsDotnet2)
        {
              //先输出父类
            if (pEntity.Parent != null) 
                  exportHeavyWeightXmlElement(pEntity.Parent, pIsDotnet2);

            // The parent chain is exported first, so ancestor members come before this entity's
            // own members. Each level writes the id and version it defines.
            setIDField(pEntity.PrimaryKey);
            setVersionField(pEntity.VersionKey);
     
            foreach (MemberProperty memberProperty in pEntity.MemberPropertys)
            {
                // All levels use the mapped entity's table, because the flattened columns belong
                // to that one table.
                memberProperty.ColumnType.TableName=this.Entity.TableName;
                    
                if (pEntity.IsPrimaryKey(memberProperty)) continue;
                if (memberProperty.ColumnType is ColumnTypeVersion) continue;
                //是否可以编码生成 实体属性
                if (memberProperty.ColumnType.DotNetTypeName == null || memberProperty.ColumnType.DotNetTypeName  == "")
                    continue;

                string preFix=memberProperty.ColumnType.GetElementPreFix(memberProperty);
                XmlElement memberNode=_doc.CreateElement(preFix);
                memberProperty.ExportToXmlElement(memberNode,pIsDotnet2);
                _classNode.AppendChild(memberNode);

            }
        }


        /// <summary>
        /// A non-SUB_CLASS entity writes its members straight into the parent element. No id or
        /// version property is skipped here.
        /// </summary>
        private void exportXmlElement2(XmlElement pParentElement, Entity pEntity, bool pIsDotnet2)
        {
           

                XmlElement currentElement=null;
                if (pEntity.InheritMethod==InheritMethod.SUB_CLASS) 
                {
                    currentElement= _doc.CreateElement("subclass");

                    currentElement.SetAttribute("name", string.Format("{0}.{1},{0}",NamespaceName,pEntity.EntityName));
                    currentElement.SetAttribute("discriminator-value",pEntity.EntityName);
                    pParentElement.AppendChild(currentElement);
                   
                }else
                {
                    currentElement =pParentElement ;
                }




                    foreach(MemberProperty memberProperty in pEntity.MemberPropertys)
                    {
                        memberProperty.ColumnType.TableName=this.Entity.TableName;

                        string  preFix=memberProperty.ColumnType.GetElementPreFix(memberProperty);
                        XmlElement memberNode=_doc.CreateElement(preFix);
                        memberProperty.ExportToXmlElement(memberNode,pIsDotnet2);
                        currentElement.AppendChild(memberNode);

                    }

                    for(int i=0 ;i<pEntity.Childs.Count;i++)
                        exportXmlElement2(currentElement,(Entity)pEntity.Childs[i],pIsDotnet2);



        }
    }
}
