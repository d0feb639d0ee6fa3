/*
 * Static helpers that convert an XmlDocument or an XmlSerializer-compatible object to an XML
 * string, and a string back to an object. The object overload of GetObjectXml serializes into a
 * MemoryStream, decodes the buffer as UTF-8, then strips a fixed declaration, the default xsi/xsd
 * namespace attributes and padding characters. FromObjectXml encodes the string as UTF-8 and
 * deserializes it as the given type. The CollectionBase overload keeps the declaration and
 * namespaces and trims only '\0'.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml; 
using System.Xml.Serialization;

namespace PelnoNia.Generator
{
	/// <summary>
	/// InterXml 的摘要说明。
	/// </summary>
	public class InterXml
	{
		public InterXml()
		{
		}



		public static string GetDocumentString(XmlDocument  pDoc)
		{
			string xmlstring="";
            StringWriter streamOut = new StringWriter();
            try
			{
				pDoc.Save(streamOut);
        
				xmlstring=streamOut.ToString();
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
                streamOut.Close();
            }
			return xmlstring;

		}

		/// <summary>
		/// 得到对象的XML字串
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public static string GetObjectXml(object obj)
		{
            if (obj==null) return null;
			string xmlstring="";
            MemoryStream streamOut = new MemoryStream(512);
            try
            {
                // Uses the runtime type, so a derived object is written with its own members, and
                // that type must be serializable by XmlSerializer.
                Type type = obj.GetType();

                XmlSerializer xmlSerializer = new XmlSerializer(type);
                
                
                xmlSerializer.Serialize(streamOut, obj);
              
                streamOut.Position=0;
                // GetBuffer returns the whole internal array, including unused capacity past
                // Length, which is filled with zeros.
                byte[] buffer=streamOut.GetBuffer();
                xmlstring=System.Text.Encoding.UTF8.GetString(buffer);
            }
            catch(Exception ex)
            {
                throw ex;
            }
            finally
            {
                streamOut.Close();
            }
            xmlstring=xmlstring.Replace("<?xml version=\"1.0\"?>","");
            // Removed only when the attributes appear in exactly this order and spacing.
            xmlstring=xmlstring.Replace("xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"","");
            // Trim works on both ends in sequence: "...\r\n\0\0" loses its zeros, then the '\r'
            // pass stops at '\n', the '\n' pass leaves "...\r", and the last '\r' pass gives
            // "...".
            xmlstring=xmlstring.Trim('\0');
             xmlstring=xmlstring.Trim('\r');
            xmlstring=xmlstring.Trim('\n');
             xmlstring=xmlstring.Trim('\r');
            return xmlstring;

		}
        public static object FromObjectXml(System.Type  pObjType,string pObjXml)
        {
            // Null or empty input returns null without creating a serializer.
            if (string.IsNullOrEmpty(pObjXml)) return null;
            using(MemoryStream mem=new MemoryStream() )
            {
                // UTF-8, matching the decoding in GetObjectXml.
                byte[] buf=System.Text.Encoding.UTF8.GetBytes(pObjXml);
                mem.Write(buf,0,buf.Length);
                mem.Position=0;
                object result=null;
                try
                {
                    XmlSerializer serializer=new XmlSerializer(pObjType);
                    result=serializer.Deserialize(mem);
                }
                catch(Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    mem.Close();

                }
                return result;
            }


        }



		/// <summary>
		/// 得到对象的XML字串
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public static string GetObjectXml(CollectionBase obj)
		{
            
			// Chosen at compile time for CollectionBase-typed arguments; it has no null check, so
			// a null argument fails at GetType.
			string xmlstring="";
            MemoryStream streamOut = new MemoryStream(512);
            try
            {
                Type type = obj.GetType();

                XmlSerializer xmlSerializer = new XmlSerializer(type);
                
                xmlSerializer.Serialize(streamOut, obj);
              
                // GetBuffer ignores the stream position, so no rewind is needed before it.
                byte[] buffer=streamOut.GetBuffer();
                xmlstring=System.Text.Encoding.UTF8.GetString(buffer);
            }
            catch(Exception ex)
            {
                throw ex;
            }
            finally
            {
                streamOut.Close();
            }
			return xmlstring.Trim('\0');


		}
	}
}
