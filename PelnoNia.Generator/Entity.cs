/*
 * Models one entity for the generator: its member properties, child entities forming an
 * inheritance tree, and mapping data such as table name and kind, serialized to XML by attribute.
 * Parent links, PrimaryKey and VersionKey are not serialized, so after loading they are rebuilt by
 * ResetChildParent, ResetPrimaryKey and ResetVersionKey. Setting Parent copies the parent's table
 * name down, so a whole tree shares the root's table name unless a child's is changed later.
 * Equality and hashing rest on EntityName.
 */
using System;
using PelnoNia.Generator.CodeAttribute;

namespace PelnoNia.Generator
{
	/// <summary>
	/// Summary description for Entity.
	/// </summary>
	public class Entity : FrogObject
	{

		private MemberProperty mPrimaryKey;
		[System.Xml.Serialization.XmlIgnore]
		public MemberProperty PrimaryKey
		{
			get {
				return mPrimaryKey;
			}
		}

		private MemberProperty mVersionKey;
		[System.Xml.Serialization.XmlIgnore]
		public MemberProperty VersionKey
		{
			get {
				return mVersionKey;
			}
		}

		public  Entity()
		{
			MemberPropertys=new MemberPropertyCollection();
			EntityName="";
			Childs=new FrogObjectCollection();
			Kind=EntityKinds.Entity;
		}

		/// <summary>
		/// Keeps the most recently added primary-key property and the most recently added
		/// Version-typed property; ResetPrimaryKey and ResetVersionKey instead take the first such
		/// entry in list order.
		/// </summary>
		public void AddProperty(MemberProperty pProperty)
		{
			this.MemberPropertys.Add(pProperty);
			if (IsPrimaryKey(pProperty))
				mPrimaryKey=pProperty;
			if(pProperty.ColumnType is PelnoNia.Generator.ColumnTypeVersion)
			{
				mVersionKey=pProperty;
			}
			
		}


		/// <summary>
		/// 计算实体的关键字
		/// </summary>
		public bool IsPrimaryKey(MemberProperty pProperty)
		{
			return pProperty.IsPrimaryKey;
		}

		/// <summary>
		/// 重新计算关键字 
		/// </summary>
		public void ResetPrimaryKey()
		{
			// Cleared first, so the result is null when no property is a primary key.
			this.mPrimaryKey=null;
			for(int i=0;i<MemberPropertys.Count;i++)
			{
				MemberProperty tempProperty=MemberPropertys[i];
				if(IsPrimaryKey(tempProperty))
				{
			
					mPrimaryKey=tempProperty;
					return;
				}
			
			}
		}

		public void ResetVersionKey()		
		{
			this.mVersionKey=null;
			for(int i=0;i<MemberPropertys.Count;i++)
			{
				MemberProperty tempProperty=MemberPropertys[i];
				if(tempProperty.ColumnType is PelnoNia.Generator.ColumnTypeVersion)
				{
			
					mVersionKey=tempProperty;
					return;
				}
			
			}
		}

		public void ResetChildParent()
		{
			resetChildParent(this);
		}

		/// <summary>
		/// Depth-first: each child gets this entity as Parent, which also copies the table name
		/// down, before its own children are visited; every child must be an Entity or the cast
		/// throws.
		/// </summary>
		private void resetChildParent(Entity pEntity)
		{
			for(int i=0;i<pEntity.Childs.Count;i++)
			{
				Entity tempEntity=(Entity)pEntity.Childs[i];
				tempEntity.Parent=pEntity;
				resetChildParent(tempEntity);
			}
		}

		/// <summary>
		/// 类别
		/// </summary>
		private EntityKinds mKind;
		[System.Xml.Serialization.XmlAttribute]
		public  EntityKinds Kind
		{
			get { return mKind; }
			set { mKind = value; }
		}

		/// <summary>
		/// 实体名称
		/// </summary>
		private string mEntityName;
		[System.Xml.Serialization.XmlAttribute]
		public string EntityName
		{
			get{return mEntityName;}
			set
			{
				mEntityName=value;
			}
		}

		/// <summary>
		/// 继承对象
		/// </summary>
		private string mInheritBaseEntities;
		[System.Xml.Serialization.XmlAttribute]
		public string InheritBaseEntities
		{
			get{return mInheritBaseEntities;}
			set{mInheritBaseEntities=value;}
		}

		/// <summary>
		/// 数据表名称
		/// </summary>
		private string mTableName;
		[System.Xml.Serialization.XmlAttribute]
		public string TableName
		{
			get
			{
				// An unset or empty table name falls back to EntityName, e.g. EntityName Order
				// with no TableName reads as Order.
				if(this.mTableName==null || mTableName=="")
					return this.EntityName;
				
				return mTableName;
			}
			set{ mTableName=value;}
		}

		/// <summary>
		/// 类的注释
		/// </summary>
		private string mDocDescription;
		public string DocDescription
		{
			get {return mDocDescription;}
			set {mDocDescription=value;}
		}

		/// <summary>
		/// 类的补充注释
		/// </summary>
		private string mMemo;
		public string Memo
		{
			get {return mMemo;}
			set {mMemo=value;}
		}

		
		/// <summary>
		/// 属性集合
		/// </summary>
		private MemberPropertyCollection mMemberPropertys;


		public MemberPropertyCollection MemberPropertys
		{
			get
			{
				return mMemberPropertys;
			}
			set
			{
				mMemberPropertys=value;
			}
		}

		public void AddChildEntity(Entity pEntity)
		{
		

			if(Childs==null)
				Childs=new FrogObjectCollection();

			// Setting Parent already copies the table name; Childs.Add then places the child by
			// the collection's ordering rather than at the end.
			pEntity.Parent=this;

			pEntity.TableName=TableName;
			Childs.Add(pEntity);
		}

		private Entity mParent;

		[System.Xml.Serialization.XmlIgnore]
		public Entity Parent
		{
			get{return mParent;}
			// Assigning null clears the link but leaves TableName as it was.
			set
			{
				Entity temp=value;
				mParent=temp;
				if(temp!=null)
					TableName=temp.TableName;
			}

		}

		private string mInheritMethod;
		[System.Xml.Serialization.XmlAttribute]
		public String InheritMethod
		{
			get{return mInheritMethod;}
			set{mInheritMethod=value;}

		}

		
		private FrogObjectCollection mChilds;
		[System.Xml.Serialization.XmlArrayItem (Type=typeof(Entity))]
		public FrogObjectCollection Childs
		{
			get
			{return mChilds;}
			set{mChilds=value;}
		}

		public override string ToString()
		{
			return EntityName;
		}

		public override bool Equals(object obj)
		{
			if(obj is Entity)
			{

  
				Entity comObj=(Entity)obj;

				// Entities compare equal by name alone, so lookups and removals by Equals treat
				// two entities with the same name as the same one.
				return comObj.EntityName==EntityName;

			}
			else
			{
    
				return false;

			}

		}

		public override int GetHashCode()
		{
			if(EntityName==null)
				return base.GetHashCode();

			return EntityName.GetHashCode();
		}


		public void SetParent(Entity pEntity)
		{
		
			Entity temp=pEntity;
			// Unlike the Parent setter, this also moves the entity between Childs lists: it leaves
			// the old parent's list, joins the new one's and copies its table name; null just
			// detaches it.
			if(mParent!=null)
				mParent.Childs.Remove(this);


			mParent=temp;
			if(temp!=null)
			{
				temp.Childs.Add(this);
				this.TableName=temp.TableName;
			}
		}
		#region FrogObject 成员

		public override string GetName()
		{
			return this.EntityName;

		}

		public override bool CanAddChild(FrogObject pChildObject)
		{
			if(pChildObject is Entity)
			{
				// Only an entity with a different name may be added; anything that is not an
				// Entity is refused.
				if(pChildObject.GetName()==EntityName)
					return false;
				
				
				return true;
			}
               
			return false;
		}

		public override void  AddChild(FrogObject pChildObject)
		{
			if(pChildObject is Entity)
			{
				Entity tempChild=(Entity)pChildObject;
				tempChild.Parent=this;
			
				// Under an Entity every child becomes Entity; under BaseEntity or Interface a
				// child of kind Entity becomes BaseEntity and other kinds stay, e.g. an Interface
				// child under an Interface stays Interface. CanAddChild is not consulted here.
				if (this.Kind == EntityKinds.Entity)
				{
					tempChild.Kind= EntityKinds.Entity;
				}
				else
				{
					if (tempChild.Kind== EntityKinds.Entity)
						tempChild.Kind=  EntityKinds.BaseEntity;
				}

				this.Childs.Add(tempChild);
			}
			
		}

		public override FrogObjectCollection GetChildrenFrog()
		{
			return Childs;
		}

		public override void RemoveChild(FrogObject pChildObject)
		{
			if(pChildObject is Entity)
				Childs.Remove((Entity)pChildObject);
		}

		public override void ReSetObject()
		{
			ResetPrimaryKey();
			ResetVersionKey();
		}

		public override void SetContainerFrog(FrogObject pParent)
		{
			// An Entity container becomes Parent; any other container is kept in ContainerFrog,
			// which GetContainerFrog prefers over Parent.
			if(pParent is Entity)
				Parent=(Entity)pParent;
			else
				ContainerFrog=pParent;
		}

		
		public override FrogObject GetContainerFrog()
		{
			if(ContainerFrog==null)
				return Parent;
			else
				return ContainerFrog;

		}

		#endregion

		#region FrogObject 成员

		public override bool CanPaste(object pCopyObject)
		{
			return (pCopyObject is MemberProperty);
		}

		public override void Paste(object pCopyObject)
		{
			// Added straight to MemberPropertys, not through AddProperty, so PrimaryKey and
			// VersionKey change only after ReSetObject.
			if(pCopyObject is MemberProperty)
				MemberPropertys.Add(pCopyObject as MemberProperty);
		}

		#endregion
	}
}
