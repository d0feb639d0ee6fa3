/*
 * Builds C# source for one entity with CodeDom: GetCSharpCodeString chooses by Kind, producing a
 * class through SimpleCodeGenerator or an interface through SimpleInterfaceGenerator, and each
 * member property writes itself into the generator via ExportToClass before GenerateCode renders
 * the text with a CSharpCodeProvider.
 */
using System.CodeDom.Compiler;
using Microsoft.CSharp;

namespace PelnoNia.Generator
{
	/// <summary>
	/// Summary description for SimpleCodeGenerator.
	/// </summary>
	public class SimpleCodeGenerator:CodeGenerator
	{
		public SimpleCodeGenerator(string pNamespaceName,string pClassName,
			bool pDefaultLazy,bool pFramework2_0)
		{
			
			// Only stores the settings in inherited members.
			ClassName=pClassName;
			NamespaceName=pNamespaceName;
			Framework2_0=pFramework2_0;
			DefaultLazy=pDefaultLazy;

		}


		public static  string GetCSharpCodeString(string pNameSpace,
			Entity pCurEntity,
			bool pDefaultLazy,
			bool pFramework2_0,
			bool bReplace,
			CodeAttach pCodeAttach)
		{
	
		
			if(pCurEntity.Kind==EntityKinds.Entity)
			{
				return getCSharpTypeCodeString(pNameSpace
					,pCurEntity,pDefaultLazy,
					pFramework2_0,bReplace,pCodeAttach);
			}else if(pCurEntity.Kind==EntityKinds.Interface)
			{
				// 获取从父节点继承的属性
				MemberPropertyCollection tempMemberPros=new MemberPropertyCollection();
				EntityContext.GetEntityProperties(pCurEntity,tempMemberPros);
				return getCSharpInterfaceCodeString(pNameSpace,
					pCurEntity.EntityName,
					pCurEntity.DocDescription,
					tempMemberPros,
					bReplace);

			}

			// BaseEntity, and any other kind, yields an empty string.
			return "";

		}



		private static string getCSharpInterfaceCodeString(string pNameSpace,string pEntityName,
			string pEntityDocDescription,MemberPropertyCollection pEntityMemberPropertis,bool bReplace)
		{

			

			CodeGenerator tempCodeGenerator=new SimpleInterfaceGenerator(pNameSpace,pEntityName);

			tempCodeGenerator.ClassDoc=pEntityDocDescription;
     
			
			foreach(MemberProperty tempProperty in pEntityMemberPropertis)
				tempProperty.ExportToClass(tempCodeGenerator);

			
			return tempCodeGenerator.GenerateCode(new CSharpCodeProvider(),bReplace);

		}


		private static string getCSharpTypeCodeString(string pNameSpace,Entity pCurEntity,bool pDefaultLazy,
			bool pFramework2_0,bool bReplace,CodeAttach pCodeAttach)
		{

			
			MemberProperty tempMemberProperty;

			CodeGenerator tempCodeGenerator=new SimpleCodeGenerator(pNameSpace,pCurEntity.EntityName,
				pDefaultLazy,pFramework2_0);


			// The parent entity's name becomes the first base type, added before any attached base
			// types.
			if (pCurEntity.Parent!=null)
				tempCodeGenerator.AddBaseType(pCurEntity.Parent.EntityName);

			tempCodeGenerator.ClassDoc=pCurEntity.DocDescription;

			// pCodeAttach is dereferenced without a check, so it must be non-null for Entity
			// kinds.
			foreach(MemberProperty p in pCodeAttach.MemberProperties)
			{
				tempMemberProperty=p;
				// Attached primary-key and Version-typed properties are skipped; the entity's own
				// properties below are all exported, including such ones.
				if(tempMemberProperty.IsPrimaryKey)
					continue;

				if(tempMemberProperty.ColumnType is ColumnTypeVersion)
				{
					continue;
				}
				
				tempMemberProperty.ExportToClass(tempCodeGenerator);
			}
			


			int tempBaseTypeCount =pCodeAttach.BaseTypes.Count;
			string tempBaseType;

			for(int i=0;i<tempBaseTypeCount;i++)
			{

				tempBaseType =(string) pCodeAttach.BaseTypes[i];
				tempCodeGenerator.AddBaseType(tempBaseType);
			}

			// Own properties come after the attached ones, so ExportToClass receives them in that
			// order.
			foreach(MemberProperty p in pCurEntity.MemberPropertys)
			{
				tempMemberProperty=p;
				tempMemberProperty.ExportToClass(tempCodeGenerator);
			}

			
			return tempCodeGenerator.GenerateCode(new CSharpCodeProvider(),bReplace);

		}

		


	}

}
