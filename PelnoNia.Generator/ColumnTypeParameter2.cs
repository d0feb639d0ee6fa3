/*
 * Stores a parameter object as XML text plus a type name, written as a Parameter element with an
 * Assembly attribute and the object's XML as its text.
 */
using System;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

namespace PelnoNia.Generator
{
	[XmlRoot("Parameter")]
	public class ColumnTypeParameter2
	{
		private string mAssembly;

		public ColumnTypeParameter2()
		{
		}

		public object BuildParameter()
		{
			
			// An unresolvable name makes Type.GetType return null, and so BuildParameter returns
			// null too.
			Type tempType=Type.GetType(this.Assembly);
			
			if(tempType==null)
				return null;

		 
			return InterXml.FromObjectXml(tempType,this.Parameter);
		}

		/// <summary>
		/// Only the XML text is set here; Assembly must name the object's type separately for
		/// BuildParameter to rebuild it.
		/// </summary>
		public void SetParameter(object pParameter)	
		{
			if(pParameter==null)
				Parameter=null;
			else
				Parameter=InterXml.GetObjectXml(pParameter);

		
			
		}
		[XmlAttribute]
		public string Assembly
		{
			get{return mAssembly;}
			set{mAssembly=value;}
		}

		
		private string mParameter;

		[XmlText]
		public string Parameter
		{
			get{return mParameter;}
			set{mParameter=value;}

		}
	
	}
}
