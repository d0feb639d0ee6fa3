/*
 * Group node that holds other frogs, serialized as a FrogObjects array whose items may be
 * EnumObject, ObjectGroup or Entity. It accepts any child, reports its children to tree walks and
 * uses Name as its frog name.
 */
using System;
using System.Collections.Generic;
using PelnoNia.Generator.Enumspace;
using System.Xml.Serialization;

namespace PelnoNia.Generator {
    public class ObjectGroup:FrogObject {
        public ObjectGroup() {
            FrogObjects = new FrogObjectCollection();
        }

        [XmlArrayItem(Type = typeof(EnumObject))]
        [XmlArrayItem(Type = typeof(ObjectGroup))]
        [XmlArrayItem(Type = typeof(Entity))]
        public FrogObjectCollection FrogObjects {
            get { return mFrogObjects; }
            set { mFrogObjects = value; }
        }

        public override bool CanAddChild(FrogObject pChildObject) {
            return true;
        }

        /// <summary>
        /// Sets the child's container before adding it, so each child reached through
        /// GetChildrenFrog points back to this group; RemoveChild leaves the removed child's
        /// container unchanged.
        /// </summary>
        public override void AddChild(FrogObject pChildObject) {
            pChildObject.SetContainerFrog(this);
            FrogObjects.Add(pChildObject);
        }

        public override void RemoveChild(FrogObject pChildObject) {
            FrogObjects.Remove(pChildObject);
        }

        public override FrogObjectCollection GetChildrenFrog()
        {
 	        return FrogObjects;
        }

        public override string GetName()
        {
 	        return Name;
        }

        private FrogObjectCollection mFrogObjects;

        [XmlAttribute]
        public string Name { get; set; }
    }
}
