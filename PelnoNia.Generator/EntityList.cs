/*
 * Top-level list of entities that saves itself to and loads itself from an XML file through
 * XmlSerializer, with name-based lookup and removal over an inner ArrayList. FromFile rebuilds
 * each entity's primary key and the parent links of every entity tree after deserializing, since
 * those are not stored.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;
using System.IO;


namespace PelnoNia.Generator
{
	/// <summary>
	/// Summary description for EntityList.
	/// </summary>
	public class EntityList : System.Collections.ICollection
	{
		
		

		private System.Collections.ArrayList entArray=new System.Collections.ArrayList();

		public EntityList()
		{
		}

		public void ResetEntityPrimaryKey()
		{
			for(int i=0;i<entArray.Count;i++)
			{
				Entity tempEntity=(Entity)entArray[i];
				tempEntity.ResetPrimaryKey();
			}
		}

		public void ResetEntityParent()
		{
			for(int i=0;i<entArray.Count;i++)
			{
				Entity tempEntity=(Entity)entArray[i];
				tempEntity.ResetChildParent();
			}

		}

		public bool Contains(string pEntityName)
		{
			for(int i=0;i<entArray.Count;i++)
			{
				Entity tempEntity=(Entity)entArray[i];
				if(tempEntity.EntityName==pEntityName)
					return true;
			}

			return false;
		}



		public void Save(string pFileName)
		{
	
			TextWriter tempWriter=null;

			try
			{
				XmlSerializer fromXml=new XmlSerializer(typeof(EntityList));
				// false means an existing file is overwritten, not appended to.
				tempWriter=new StreamWriter(pFileName, false);

				fromXml.Serialize(tempWriter,this);

			}		
			catch(Exception e)
			{
				throw e;
			}

			finally
			{
				// The writer is closed even when serialization throws.
				if(tempWriter!=null)
					tempWriter.Close();
			}
		}




		public static EntityList FromFile(string pFileName)
		{
			

		
			EntityList tempEntityList=null;
			TextReader tempReader=null;

			try
			{
				XmlSerializer fromXml=new XmlSerializer(typeof(EntityList));
				tempReader=new StreamReader(pFileName);

				XmlReaderSettings tempSettings=new XmlReaderSettings();
				// DTDs in the file are skipped and, with no resolver, no external resources are
				// fetched while reading.
				tempSettings.DtdProcessing=DtdProcessing.Ignore;
				tempSettings.XmlResolver=null;
				
				object tempObj= fromXml.Deserialize(XmlReader.Create(tempReader,tempSettings));
				if(tempObj!=null)
					tempEntityList=(EntityList)tempObj;

				

				}		
			catch(Exception e)
				{
					throw e;
				}
				
			finally
				{
					if(tempReader!=null)
						tempReader.Close();
				}

			// Parent links and primary keys are not in the XML, so they are rebuilt here; version
			// keys are not rebuilt by FromFile.
			tempEntityList.ResetEntityPrimaryKey();
			tempEntityList.ResetEntityParent();
			
			return tempEntityList;

		}

		public Entity this[int index]
		{
			get{return (Entity)entArray[index];}
		}

		/// <summary>
		/// Returns the first entity whose EntityName matches, or null if none does.
		/// </summary>
		public Entity this[string pEntityName]
		{
			get
			{
				for(int i=0;i<entArray.Count;i++)
				{
					Entity tempEntity=(Entity)entArray[i];
					if(tempEntity.EntityName==pEntityName)
						return tempEntity;
				}

				return null;
			}


		}
			

		/// <summary>
		/// 增加实体
		/// </summary>
		public void Add(Entity newEntity)
		{
			entArray.Add(newEntity);

		}

		/// <summary>
		/// 删除实体
		/// </summary>
		public void Remove(Entity curEntity)
		{
			entArray.Remove(curEntity);

		}

		public void Remove(string pEntityName)
		{
			// Each entity with the given name triggers ArrayList.Remove, which drops the first
			// element that Equals it, and Entity.Equals also compares names.
			for(int i=entArray.Count-1;i>=0;i--)
			{
				Entity tempEntity=(Entity)entArray[i];
				if(tempEntity.EntityName==pEntityName)
					entArray.Remove(tempEntity);
			}
		}


		#region ICollection 成员

		public bool IsSynchronized
		{
			get { return entArray.IsSynchronized;}
		}

		public int Count
		{
			get { return entArray.Count;}
		}

		public void CopyTo(System.Array array, int index)
		{
			entArray.CopyTo(array,index);

		}

		public object SyncRoot
		{
			get { return entArray.SyncRoot;}
		}

		#endregion

		#region IEnumerable 成员

		/// <summary>
		/// Plain ArrayList enumeration, so changing the list while enumerating makes the enumerator
		/// throw.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return entArray.GetEnumerator();
		}

		#endregion
	}
}
