/*
 * Holds a connector's Name and Type strings, both set to empty by the constructor; Type is stored
 * in the mClassName field.
 */
using System;

namespace PelnoNia.Generator.Config {
    public class ConnectorConfig {            

        private string mName;

        private string mClassName;

        public ConnectorConfig() {
            Name = "";
            Type = "";
        }

        public string Name {
            get { return mName; }
            set { mName = value; }
        }

        public string Type {
            get { return mClassName; }
            set { mClassName = value; }
        }

    }
}
