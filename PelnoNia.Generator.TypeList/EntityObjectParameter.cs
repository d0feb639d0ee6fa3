/*
 * Holds the settings of a column that points to another entity: the target entity name, an
 * optional referenced property and its type, a lazy-loading mode, and whether the reference
 * targets the primary key. Serial writes these through a ParameterStringManager as named
 * attributes, and DeSerial reads the same names back. Optional attributes are left out when they
 * are empty.
 */
using System;
using System.Xml.Serialization;

namespace PelnoNia.Generator.TypeList
{
    public class EntityObjectParameter : ColumnTypeParameter
    {
        private string mEntityName;
        [XmlAttribute]
        public string EntityName
        {
            get
            {
                return mEntityName;
            }
            set
            {
                mEntityName = value;
            }
        }

        /// <summary>
        /// An empty or null LazyMethod counts as default, so both "" and "default" give true and
        /// any other text gives false.
        /// </summary>
        public bool IsLazyDefault
        {
            get
            {
                if (string.IsNullOrEmpty(LazyMethod)) return true;
                else
                    return LazyMethod == "default";
            }
        }

        /// <summary>
        /// The defaults describe a reference to the primary key with default lazy loading; because
        /// PropertyRef starts empty, IsRefPrimaryKey reports true whatever flag is stored.
        /// </summary>
        public EntityObjectParameter()
        {

            EntityName = "";
            PropertyRef = "";
            IsRefPrimaryKey = true;
            LazyMethod = "default";
        }
        private string lazyMethod;

        public string LazyMethod
        {
            get { return lazyMethod; }
            set { lazyMethod = value; }
        }

        private bool mIsRefPrimaryKey;

        public bool IsRefPrimaryKey
        {
            get
            {
                if (string.IsNullOrEmpty(PropertyRef)) return true;
                else
                    return mIsRefPrimaryKey;

            }
            set { mIsRefPrimaryKey = value; }
        }

        private string mPropertyRef;
        [XmlAttribute]
        public string PropertyRef
        {
            get
            {
                return mPropertyRef;
            }
            set
            {
                mPropertyRef = value;
            }
        }

        private string mPropertyRefType;

        public string PropertyRefType
        {
            get { return mPropertyRefType; }
            set { mPropertyRefType = value; }
        }
        public override void Serial(ParameterStringManager manager)
        {
            manager.WriteAttibute("EntityName", EntityName);
            if (!string.IsNullOrEmpty(PropertyRefType)) manager.WriteAttibute("PropertyRefType", PropertyRefType);
            if (!string.IsNullOrEmpty(PropertyRef)) manager.WriteAttibute("PropertyRef", PropertyRef);
            manager.WriteAttibute("Lazy", LazyMethod);
            // The flag is written only when it is true, and DeSerial turns any value other than
            // "true" into false. An empty PropertyRef still makes IsRefPrimaryKey read true after
            // a round trip.
            if (IsRefPrimaryKey) manager.WriteAttibute("IsRefPrimaryKey", "true");
        }

        public override void DeSerial(ParameterStringManager manager)
        {
            EntityName = manager.ReadAttibute("EntityName");
            PropertyRefType = manager.ReadAttibute("PropertyRefType");
            PropertyRef = manager.ReadAttibute("PropertyRef");
            LazyMethod = manager.ReadAttibute("Lazy");
            IsRefPrimaryKey = manager.ReadAttibute("IsRefPrimaryKey") == "true";
            
        }
    }
}
