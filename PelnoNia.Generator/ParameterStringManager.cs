/*
 * Stores column-type parameters as a key/value map and converts it to and from text of the form
 * "key=value;key=value". Keys are lower-cased on write, on parse and on read, so lookups ignore
 * case.
 */
using System;
using System.Collections;

namespace PelnoNia.Generator {
    public class ParameterStringManager {
        private Hashtable parameters;

        public ParameterStringManager() {
            parameters = new Hashtable();
        }

        /// <summary>
        /// "Len=10;Scale=2" gives the keys "len" and "scale". Segments that do not split into
        /// exactly two parts, such as "a=b=c" or an empty segment, are dropped, and a repeated key
        /// throws from Hashtable.Add.
        /// </summary>
        public ParameterStringManager(string pSerialString) {
            parameters = new Hashtable();
            if (string.IsNullOrEmpty(pSerialString)) return;

            string key = "";
            foreach (string s1 in pSerialString.Split(';')) {
                string[] str = s1.Split('=');
                if (str.Length == 2) {
                    key = str[0].ToLower();
                    parameters.Add(key, str[1]);
                }
            }
        }

        public void WriteAttibute(string pAttibuteName, string pAttibuteValue) {
            string key = pAttibuteName.ToLower();
            // Hashtable.Add throws if the same lower-cased key has already been written.
            parameters.Add(key, pAttibuteValue);
        }

        public string ReadAttibute(string pAttibuteName) {
            string key = pAttibuteName.ToLower();
            if (parameters.Contains(key))
                return (string)parameters[key];
            else
                return null;
        }

        /// <summary>
        /// Entry order follows the Hashtable and is not guaranteed; the final ";" is trimmed, so an
        /// empty map gives "".
        /// </summary>
        public override string ToString() {
            string reval = "";
            foreach (DictionaryEntry de in parameters)
                reval += string.Format("{0}={1};", de.Key, de.Value);

            int len = reval.Length;
            if (len > 0 && reval.Substring(len-1, 1) == ";")
                reval = reval.Substring(0, len-1);

            return reval;
        }
    }
}
