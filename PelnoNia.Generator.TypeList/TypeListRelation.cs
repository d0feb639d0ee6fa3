/*
 * Defines the two relation column types: Items, a collection of another entity, and EntityObject,
 * a reference to a single entity. On every call each one deserializes the property's stored
 * parameter into a fresh parameter object. It then uses those settings to name the .NET type,
 * describe the relation in the documentation and fill the hbm.xml mapping element whose name
 * ElementPreFix gives.
 */
using System.Xml;

namespace PelnoNia.Generator.TypeList
{
    /// <summary>
    /// 集合属性：一对多（RelationField）或经对应表的多对多，在 hbm.xml 中为 bag
    /// </summary>
    public class Items : ColumnType
    {
        public Items()
        {
        }
        public override string TypeName
        {
            get { return "Items"; }
        }
        public override string ElementPreFix
        {
            get { return "bag"; }
        }
        public override bool NeedLength
        {
            get { return false; }
        }
        /// <summary>
        /// No column of its own; the HTML exporter shows a blank field name for such properties.
        /// </summary>
        public override bool NotNeedColumn
        {
            get { return true; }
        }
        public override bool CanPrimaryKey
        {
            get { return false; }
        }
        public override bool NeedBuildCustomShowControl
        {
            get { return true; }
        }

        public override ColumnTypeParameter NewParameter()
        {
            return new ItemsParameter();
        }

        public override string ParameterAssembly
        {
            get
            {
                return "PelnoNia.Generator.TypeList.ItemsParameter,PelnoNia.Generator.TypeList";
            }
        }

        public override ColumnTypeUserControl BuildCustomShowControl(MemberProperty pProperty)
        {
            return new ItemsCustomControl();
        }

        /// <summary>
        /// A custom collection gives EntityName + "Collection", for example "OrderCollection".
        /// Otherwise .NET 2.0 gets IList&lt;Order&gt; and older frameworks get the non-generic
        /// IList.
        /// </summary>
        public override string GetDotNetTypeName(MemberProperty pProperty, bool pIsDotnet2)
        {
            ItemsParameter para = new ItemsParameter();
            pProperty.DeSerialColumnTypeParameter(para);
            if (para.IsCustomCollection) return para.EntityName + "Collection";
            if (pIsDotnet2) return string.Format("System.Collections.Generic.IList<{0}>", para.EntityName);
            else
                return "System.Collections.IList";
        }

        /// <summary>
        /// Returns the item entity and, through pFieldName, the relation field; the exporter shows
        /// them as "Entity.Field".
        /// </summary>
        public override string GetDocDbRelationName(MemberProperty pProperty, out string pFieldName)
        {
            ItemsParameter para = new ItemsParameter();
            pProperty.DeSerialColumnTypeParameter(para);
            pFieldName = para.RelationField;
            return para.EntityName;
        }

        public override void BuildHbmElement(XmlElement pXmlElement, MemberProperty pProperty, bool pIsDotnet2)
        {
            ItemsParameter para = new ItemsParameter();
            pProperty.DeSerialColumnTypeParameter(para);

            pXmlElement.SetAttribute("name", pProperty.PropertyName);
            // The join table is written only for many-to-many. Inverse and cascade appear only
            // when they are set.
            if (para.ByMany) pXmlElement.SetAttribute("table", para.ManyTable);
            // bool.ToString gives "True" or "False", so it is lowercased to "true" or "false".
            pXmlElement.SetAttribute("lazy", para.Lazy.ToString().ToLower());
            if (para.Inverse) pXmlElement.SetAttribute("inverse", "true");
            if (!string.IsNullOrEmpty(para.Cascade)) pXmlElement.SetAttribute("cascade", para.Cascade);

            // The class is written as "Namespace.Entity,Assembly", for example "Shop.Order,Shop"
            // for namespace and assembly Shop with entity Order.
            string className = string.Format("{0}.{1},{2}", ProjectContext.NamespaceName, para.EntityName, ProjectContext.AssemblyName);
            XmlElement keyNode = pXmlElement.OwnerDocument.CreateElement("key");
            XmlElement itemNode;
            // For many-to-many, the key column and the item column both come from the join table
            // settings. For one-to-many, the key is the relation field and no column is set on the
            // item element.
            if (para.ByMany)
            {
                keyNode.SetAttribute("column", para.ManyKeyField);
                itemNode = pXmlElement.OwnerDocument.CreateElement("many-to-many");
                itemNode.SetAttribute("class", className);
                itemNode.SetAttribute("column", para.ManyItemField);
            }
            else
            {
                keyNode.SetAttribute("column", para.RelationField);
                itemNode = pXmlElement.OwnerDocument.CreateElement("one-to-many");
                itemNode.SetAttribute("class", className);
            }
            // The key must precede the one-to-many or many-to-many element inside the bag, so this
            // append order matters.
            pXmlElement.AppendChild(keyNode);
            pXmlElement.AppendChild(itemNode);
        }
    }

    /// <summary>
    /// 引用另一实体：在 hbm.xml 中为 many-to-one，属性类型为该实体
    /// </summary>
    public class EntityObject : ColumnType
    {
        public EntityObject()
        {
        }
        public override string TypeName
        {
            get { return "EntityObject"; }
        }
        public override string ElementPreFix
        {
            get { return "many-to-one"; }
        }
        public override bool NeedLength
        {
            get { return false; }
        }
        public override bool CanPrimaryKey
        {
            get { return false; }
        }
        public override bool NeedBuildCustomShowControl
        {
            get { return true; }
        }

        public override ColumnTypeParameter NewParameter()
        {
            return new EntityObjectParameter();
        }

        public override string ParameterAssembly
        {
            get
            {
                return "PelnoNia.Generator.TypeList.EntityObjectParameter,PelnoNia.Generator.TypeList";
            }
        }

        public override ColumnTypeUserControl BuildCustomShowControl(MemberProperty pProperty)
        {
            return new EntityObjectCustomControl();
        }

        public override string GetDotNetTypeName(MemberProperty pProperty, bool pIsDotnet2)
        {
            EntityObjectParameter para = new EntityObjectParameter();
            pProperty.DeSerialColumnTypeParameter(para);
            // The property's type is only the entity name, without a namespace, whatever
            // pIsDotnet2 is.
            return para.EntityName;
        }

        public override string GetDocDbRelationName(MemberProperty pProperty, out string pFieldName)
        {
            EntityObjectParameter para = new EntityObjectParameter();
            pProperty.DeSerialColumnTypeParameter(para);
            // The settings control clears PropertyRef when the primary key is chosen, so the
            // exporter then shows only the entity name.
            pFieldName = para.PropertyRef;
            return para.EntityName;
        }

        public override void BuildHbmElement(XmlElement pXmlElement, MemberProperty pProperty, bool pIsDotnet2)
        {
            EntityObjectParameter para = new EntityObjectParameter();
            pProperty.DeSerialColumnTypeParameter(para);

            pXmlElement.SetAttribute("name", pProperty.PropertyName);
            // The column is written only when a column name is set and differs from the property
            // name.
            if (pProperty.ColumnName != "" && pProperty.ColumnName != pProperty.PropertyName)
                pXmlElement.SetAttribute("column", pProperty.ColumnName);
            pXmlElement.SetAttribute("class", string.Format("{0}.{1},{2}",
                ProjectContext.NamespaceName, para.EntityName, ProjectContext.AssemblyName));
            // property-ref is written only when the reference is not to the primary key.
            if (!para.IsRefPrimaryKey) pXmlElement.SetAttribute("property-ref", para.PropertyRef);
            // lazy is left out when IsLazyDefault holds; otherwise LazyMethod is written as is,
            // for example "proxy".
            if (!para.IsLazyDefault) pXmlElement.SetAttribute("lazy", para.LazyMethod);
            // Each of these flags is added only when set; update and insert are written as "false"
            // to turn them off.
            if (pProperty.IsUnique) pXmlElement.SetAttribute("unique", "true");
            if (pProperty.NotNull) pXmlElement.SetAttribute("not-null", "true");
            if (pProperty.IgnoreUpdate) pXmlElement.SetAttribute("update", "false");
            if (pProperty.IgnoreInsert) pXmlElement.SetAttribute("insert", "false");
        }
    }
}
