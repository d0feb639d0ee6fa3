/*
 * XML-serializable settings read from and written to frog.config in the folder of the assembly
 * that contains this class. FromFile deserializes a new instance with XmlSerializer, and Save
 * writes the current instance back to the same path, replacing the file. The public array fields
 * and the AttributeAssemblies property are written as XML arrays, with item element names taken
 * from XmlArrayItem. GetConnector maps a connector name to its configured type.
 */
using System;
using System.IO;
using System.Xml.Serialization;

using System.Windows.Forms;

namespace PelnoNia.Generator.Config
{
    /// <summary>
    /// 从frog.config文件中读取的配置内容
    /// </summary>
    public class FrogConfig
    {
        /// <summary>
        /// 工作目录
        /// </summary>
        private static string workFold=null;
        /// <summary>
        /// 映射对象类型
        /// </summary>
        [XmlArrayItem("Assembly")]
        public string[] TypeAssemblys;
     
        /// <summary>
        /// 数据库链接程序
        /// </summary>
        [XmlArrayItem("Assembly")]
        public string[] ConnectBuilders;

        /// <summary>
        /// 数据库链接
        /// </summary>
      
        [XmlArrayItem("Connector")]
        public ConnectorConfig[] Connectors;

        
        /// <summary>
        /// 生成工具
        /// </summary>
        [XmlArrayItem("Tool")]
        public ToolConfig[] Tools;


        /// <summary>
        /// 根据 名称得到数据库链接的类型
        /// </summary>
        /// <param name="pName"></param>
        /// <returns></returns>
        public string GetConnector(string pName)
        {
            // Linear scan that returns the Type of the first connector whose Name matches exactly,
            // or null when none does; Connectors must be non-null, and XmlSerializer leaves it
            // null when the file has no such element.
            for(int i=0;i<Connectors.Length;i++)
            {
                if (Connectors[i].Name==pName) return Connectors[i].Type;
            }
            return null;
        }
        /// <summary>
        /// 生成配置信息文件
        /// </summary>
        public void Save()
        {
			
            // Joined with a backslash, so a folder "C:\app" gives "C:\app\frog.config".
            string fileName=string.Format(@"{0}\frog.config",WorkFold);
            TextWriter writer=null; 
            try
            {
                XmlSerializer  xmlSerializer=new XmlSerializer(typeof(FrogConfig));
              
                // Opening a StreamWriter on a path replaces any existing file.
                writer=new StreamWriter(fileName);

                xmlSerializer.Serialize(writer,this);
            }
            catch(Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs on success and on failure, so the file handle is released before an
                // exception propagates.
                if (writer!=null) writer.Close();
            }


        }

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create instances when
        /// reading.
        /// </summary>
        public FrogConfig()
        {
        }

        public static string WorkFold
        {
            get 
            {
            	// Computed on the first call and returned from the cache after that.
            	if (workFold!=null )
					return workFold;
           		
				// This is the location of the assembly holding FrogConfig, which need not be the
				// running executable.
				string location= System.Reflection.Assembly.GetExecutingAssembly().Location;
				workFold=System.IO.Path.GetDirectoryName(location);
				return workFold;
            }
        }

        /// <summary>
        /// 从文件读入对象实体
        /// </summary>
        /// <returns></returns>
        public static FrogConfig FromFile()
        {
            string fileName=string.Format(@"{0}\frog.config",WorkFold);
            FrogConfig config=null;

            TextReader reader=null; 
            try
            {
                XmlSerializer  xmlSerializer=new XmlSerializer(typeof(FrogConfig));
              
                reader=new StreamReader(fileName);

                // A missing file raises FileNotFoundException and malformed XML raises
                // InvalidOperationException; both are rethrown after the reader is closed.
                config=(FrogConfig)xmlSerializer.Deserialize(reader);
            }
            catch(Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (reader!=null) reader.Close();
            }
            
            return config;
        }

        /// <summary>
        /// Each array element is written as an AssemblyType element.
        /// </summary>
        [XmlArrayItem("AssemblyType")]
        public AttributeAssembly[] AttributeAssemblies
        {
            get { return mAttributeAssemblies; }
            set { mAttributeAssemblies = value; }
        }
        private AttributeAssembly[] mAttributeAssemblies;

      
    }
}
