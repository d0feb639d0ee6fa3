/*
 * Builds the source of a strongly typed collection class as a CodeDom graph and renders it through
 * a CodeDomProvider supplied by the caller. Build assembles one namespace holding a CollectionBase
 * subclass whose members forward to base.List, plus a nested enumerator from CreateEnumerator;
 * CreateForLoop and CreateConstructor supply the repeated pieces. One flag adds three things
 * together: the System.ComponentModel import, the IBindingList base type and, through
 * buildBindListInterface and its two helpers, the interface members. These must stay in step. The
 * Make overloads chain from file to writer, and the string overload writes to a temporary file,
 * reads it back without its first nine lines and deletes it.
 */
using System;
using System.Reflection;
using System.CodeDom;
using System.IO;
using System.Collections;
using System.CodeDom.Compiler;
using System.ComponentModel;

namespace PelnoNia.Tools.CollectionMaker
{
	/// <summary>
	/// 强类型集合产生器
	/// </summary>
	public sealed class StrongTypeCollection
	{
		/// <summary>
		/// The private constructor keeps the class from being instantiated from outside, and every
		/// member is static.
		/// </summary>
		private StrongTypeCollection()
		{
		}

		/// <summary>
		/// Returns a compile unit with one namespace holding a collection type named
		/// collectionClassName whose item type is the bare name itemClassName. Neither name is
		/// checked, so both are written into the generated source exactly as given. Members are
		/// added in order: constructors, indexer, Add and four AddRange overloads, the search and
		/// edit methods, GetEnumerator, the nested enumerator and then the optional IBindingList
		/// members.
		/// </summary>
		private static CodeCompileUnit Build( string nameSpace,string itemClassName,string collectionClassName, bool pIsIBindingList)
		{
			CodeCompileUnit targetUnit = new CodeCompileUnit();
			CodeNamespace nsSourceCode = new CodeNamespace( nameSpace );

			nsSourceCode.Comments.Clear( );

			// The generated code names CollectionBase, IList, IEnumerable and IEnumerator without
			// a namespace, so these imports are what make it compile; Serializable resolves
			// through System.
			nsSourceCode.Imports.Add( new CodeNamespaceImport( "System" ) );
			nsSourceCode.Imports.Add( new CodeNamespaceImport( "System.Collections" ) );

			// Added only for the binding variant, because IBindingList, ListChangedEventHandler
			// and ListChangedEventArgs are written into the output by short name.
			if( pIsIBindingList)
				nsSourceCode.Imports.Add( new CodeNamespaceImport( "System.ComponentModel" ) );

			targetUnit.Namespaces.Add( nsSourceCode );

			// Make Type Decl

			CodeTypeDeclaration itemCollType = new CodeTypeDeclaration( collectionClassName );

			// CollectionBase supplies the List view that every generated member forwards to. Given
			// as a string, it is emitted as written and depends on the System.Collections import.
			itemCollType.BaseTypes.Add( "CollectionBase" );
			if( pIsIBindingList)
				itemCollType.BaseTypes.Add( "IBindingList" );

			// Add XML comments

			itemCollType.Comments.Add( new CodeCommentStatement( "<summary>", true ) );
			// Each CodeCommentStatement created with true becomes one documentation comment line,
			// so the summary is built tag by tag and the opening and closing tags must balance
			// across these calls.
			itemCollType.Comments.Add( new CodeCommentStatement( "<para>", true ) );
			itemCollType.Comments.Add( new CodeCommentStatement( "A collection that stores <see cref='" + itemClassName + "'/> objects.", true ) );
			itemCollType.Comments.Add( new CodeCommentStatement( "</para>", true ) );
			itemCollType.Comments.Add( new CodeCommentStatement( "</summary>", true ) );
			itemCollType.Comments.Add( new CodeCommentStatement( "<seealso cref='" + collectionClassName + "'/>", true ) );

			// The attribute is given by its short name and resolves through the System import in
			// the generated file.
			itemCollType.CustomAttributes.Add( new CodeAttributeDeclaration("Serializable") );

			nsSourceCode.Types.Add( itemCollType );

			// The item type turned into a rank-1 array: with ArrayElementType set to the item and
			// ArrayRank to 1, a name like Widget comes out as Widget[]. The array constructor,
			// AddRange(array) and CopyTo share this reference.
			CodeTypeReference itemArrayCollType = new CodeTypeReference( itemClassName );

			itemArrayCollType.ArrayElementType = new CodeTypeReference( itemClassName );
			itemArrayCollType.ArrayRank = 1;


			// The default constructor has an empty body, and because paramInfo is empty
			// CreateConstructor adds no param tag to it.
			itemCollType.Members.Add( CreateConstructor(collectionClassName,"","")  );


			// Constructor with InitialLoad
			CodeConstructor ctor2 = CreateConstructor(collectionClassName
				," based on another <see cref='" + collectionClassName + "'/>"
				,"A <see cref='" + collectionClassName + "'/> from which the contents are copied" );
			
			// The parameter must be named val, since CreateConstructor's param tag and the
			// AddRange call below both refer to that name.
			ctor2.Parameters.Add( 
				new CodeParameterDeclarationExpression(
				collectionClassName,
				"val")
				);

			// this.AddRange(val) with an argument of the collection's own type binds to the
			// AddRange overload that takes the collection type, added further down. That overload
			// copies the items with its index loop.
			CodeMethodInvokeExpression invoke2 =  
				new CodeMethodInvokeExpression( 
				new CodeThisReferenceExpression(),
				"AddRange",
				new CodeArgumentReferenceExpression( "val" ) );

			ctor2.Statements.Add( invoke2 );

			itemCollType.Members.Add( ctor2 );

			// Constructor with InitialLoad Array

			CodeConstructor ctor3 = CreateConstructor(collectionClassName
				," containing any array of <see cref='" + itemClassName + "'/> objects"
				,"A array of <see cref='" + itemClassName + "'/> objects with which to intialize the collection" );

			// Also named val, but its static type is the item array, so the same AddRange call
			// resolves to the array overload instead.
			ctor3.Parameters.Add( 
				new CodeParameterDeclarationExpression(
				itemArrayCollType,
				"val")
				);

			CodeMethodInvokeExpression invoke3 =  
				new CodeMethodInvokeExpression( 
				new CodeThisReferenceExpression(),
				"AddRange",
				new CodeArgumentReferenceExpression( "val" ) );

			ctor3.Statements.Add( invoke3 );

			itemCollType.Members.Add( ctor3 );

			// Create Item

			CodeMemberProperty item = new CodeMemberProperty();

			// Because the property is named Item and has an index parameter, the C# generator
			// writes it as the indexer this[int index], not as a property called Item.
			item.Attributes = MemberAttributes.Public | MemberAttributes.Final;
			item.Name = "Item";
			item.Type = new CodeTypeReference( itemClassName );
			item.Parameters.Add( new CodeParameterDeclarationExpression( typeof(int),
				"index" ) );
			item.HasGet = true;
			item.HasSet = true;

			// The getter casts the object stored in base.List back to the item type. A stored
			// element of any other type fails the cast with InvalidCastException.
			item.GetStatements.Add(
				new CodeMethodReturnStatement(
				new CodeCastExpression( itemClassName,
				new CodeIndexerExpression(
				new CodePropertyReferenceExpression( new CodeBaseReferenceExpression(),"List"),
				new CodeArgumentReferenceExpression( "index" ) ) )
				)
				);

			// The setter writes value into base.List, so CollectionBase's range check applies. On
			// an empty collection, assigning at index 0 throws ArgumentOutOfRangeException.
			item.SetStatements.Add(
				new CodeAssignStatement(
				new CodeIndexerExpression(
				new CodePropertyReferenceExpression( new CodeBaseReferenceExpression(),"List" ),
				new CodeArgumentReferenceExpression( "index" ) ),
				new CodeArgumentReferenceExpression( "value" )
				)
				);
  
			item.Comments.Add( new CodeCommentStatement( "<summary>", true ) );
			item.Comments.Add( new CodeCommentStatement( "<para>Represents the entry at the specified index of the <see cref='" + itemClassName + "'/>.</para>", true ) );
			item.Comments.Add( new CodeCommentStatement( "</summary>", true ) );
			item.Comments.Add( new CodeCommentStatement( "<param name='index'><para>The zero-based index of the entry to locate in the collection.</para></param>", true ) );
			item.Comments.Add( new CodeCommentStatement( "<val>", true ) );
			item.Comments.Add( new CodeCommentStatement( "   <para> The entry at the specified index of the collection.</para>", true ) );
			item.Comments.Add( new CodeCommentStatement( "</val>", true ) );
			item.Comments.Add( new CodeCommentStatement( "<exception cref='System.ArgumentOutOfRangeException'><paramref name='index'/> is outside the valid range of indexes for the collection.</exception>", true ) );

			itemCollType.Members.Add( item );

			#region Add
			// Create Add Method with singe parameter
			
			CodeMemberMethod addMethod = new CodeMemberMethod();

			addMethod.Attributes = MemberAttributes.Public | MemberAttributes.Final;
			addMethod.ReturnType = new CodeTypeReference( typeof(int) );
			addMethod.Name = "Add";
			addMethod.Parameters.Add( new CodeParameterDeclarationExpression(
				itemClassName,
				"val" ) );

			// Returns what base.List.Add returns, the index of the new element. Adding to a
			// collection that already holds two items returns 2.
			addMethod.Statements.Add(
				new CodeMethodReturnStatement(
				new CodeMethodInvokeExpression(
				new CodePropertyReferenceExpression( new CodeBaseReferenceExpression(),
				"List"),
				"Add",
				new CodeArgumentReferenceExpression( "val" )
				)
				)
				);

			addMethod.Comments.Add( new CodeCommentStatement( "<summary>", true ) );
			addMethod.Comments.Add( new CodeCommentStatement( "   <para>Adds a <see cref='" + itemClassName + "'/> with the specified val to the", true ) );
			addMethod.Comments.Add( new CodeCommentStatement( "   <see cref='" + collectionClassName + "'/> .</para>", true ) );
			addMethod.Comments.Add( new CodeCommentStatement( "</summary>", true ) );
			addMethod.Comments.Add( new CodeCommentStatement( "<param name='val'>The <see cref='" + itemClassName + "'/> to add.</param>", true ) );
			addMethod.Comments.Add( new CodeCommentStatement( "<returns>", true ) );
			addMethod.Comments.Add( new CodeCommentStatement( "   <para>The index at which the new element was inserted.</para>", true ) );
			addMethod.Comments.Add( new CodeCommentStatement( "</returns>", true ) );
			addMethod.Comments.Add( new CodeCommentStatement( "<seealso cref='" + collectionClassName + ".AddRange(IList)'/>", true ) );

			itemCollType.Members.Add( addMethod );



			// Create Add Method with Array parameter

			CodeMemberMethod addMethodArray = new CodeMemberMethod();

			// There are four AddRange overloads, taking an array, an IList, an IList<T> and the
			// collection type. They differ only in parameter type, so generated callers get the
			// overload matching their argument's static type.
			addMethodArray.Attributes = MemberAttributes.Public | MemberAttributes.Final;
			addMethodArray.Name = "AddRange";
			addMethodArray.Parameters.Add( new CodeParameterDeclarationExpression(  itemArrayCollType,"val" ) );

			// A forloop
			CodeIterationStatement loop = CreateForLoop( "Length" );

			// CreateForLoop's initializer is an assignment, not a declaration, so the counter i
			// has to be declared first or the generated method would not compile. For a
			// three-element array the loop then calls Add for indexes 0, 1 and 2.
			addMethodArray.Statements.Add( new CodeVariableDeclarationStatement( typeof(int), "i" ) );
			addMethodArray.Statements.Add( loop );
      
			addMethodArray.Comments.Add( new CodeCommentStatement( "<summary>", true ) );
			addMethodArray.Comments.Add( new CodeCommentStatement( "<para>Copies the elements of an array to the end of the <see cref='" + collectionClassName + "'/>.</para>", true ) );
			addMethodArray.Comments.Add( new CodeCommentStatement( "</summary>", true ) );
			addMethodArray.Comments.Add( new CodeCommentStatement( "<param name='val'>", true ) );
			addMethodArray.Comments.Add( new CodeCommentStatement( "   An array of type <see cref='" + itemClassName + "'/> containing the objects to add to the collection.", true ) );
			addMethodArray.Comments.Add( new CodeCommentStatement( "</param>", true ) );
			addMethodArray.Comments.Add( new CodeCommentStatement( "<returns>", true ) );
			addMethodArray.Comments.Add( new CodeCommentStatement( "  <para>None.</para>", true ) );
			addMethodArray.Comments.Add( new CodeCommentStatement( "</returns>", true ) );
			addMethodArray.Comments.Add( new CodeCommentStatement( "<seealso cref='" + collectionClassName + ".Add'/>", true ) );

			itemCollType.Members.Add( addMethodArray );
			#endregion
			#region AddRange[IList]

			// Create Add Method with IList parameter

			CodeMemberMethod addMethodIList = new CodeMemberMethod();

			addMethodIList.Attributes = MemberAttributes.Public | MemberAttributes.Final;
			addMethodIList.Name = "AddRange";
			// IList is written by short name and resolves through the System.Collections import.
			addMethodIList.Parameters.Add( new CodeParameterDeclarationExpression( "IList","val" ) );

			// A forloop with a cast of each item
			CodeCastExpression castItem = new CodeCastExpression( itemClassName,
				new CodeIndexerExpression( new CodeArgumentReferenceExpression( "val" ), new CodeVariableReferenceExpression( "i" ) ) );

			// This loop is built inline because CreateForLoop passes val[i] without the cast that
			// IList's object-typed indexer needs here. Apart from the cast, it is the same loop: i
			// = 0; i < val.Count; i = i + 1.
			CodeIterationStatement loopIList = new CodeIterationStatement(
				new CodeAssignStatement( new CodeVariableReferenceExpression( "i" ), new CodePrimitiveExpression( 0 ) ),
				new CodeBinaryOperatorExpression( new CodeVariableReferenceExpression( "i" ),
				CodeBinaryOperatorType.LessThan,
				new CodePropertyReferenceExpression( new CodeArgumentReferenceExpression( "val" ), "Count" ) ),
				new CodeAssignStatement( new CodeVariableReferenceExpression( "i" ),
				new CodeBinaryOperatorExpression( new CodeVariableReferenceExpression( "i" ),
				CodeBinaryOperatorType.Add, new CodePrimitiveExpression( 1 ) ) ),
				new CodeStatement[]{ new CodeExpressionStatement( new CodeMethodInvokeExpression( new CodeThisReferenceExpression(), "Add", castItem ) ) } );

			// i is declared ahead of the loop for the same reason as in the array overload, since
			// the loop only assigns it.
			addMethodIList.Statements.Add( new CodeVariableDeclarationStatement( typeof(int), "i" ) );
			addMethodIList.Statements.Add( loopIList );

			addMethodIList.Comments.Add( new CodeCommentStatement( "<summary>", true ) );
			addMethodIList.Comments.Add( new CodeCommentStatement( "<para>Copies the items of an ilist to the end of the <see cref='" + collectionClassName + "'/>.</para>", true ) );
			addMethodIList.Comments.Add( new CodeCommentStatement( "</summary>", true ) );
			addMethodIList.Comments.Add( new CodeCommentStatement( "<param name='val'>", true ) );
			addMethodIList.Comments.Add( new CodeCommentStatement( "   An array of type <see cref='" + itemClassName + "'/> containing the objects to add to the collection.", true ) );
			addMethodIList.Comments.Add( new CodeCommentStatement( "</param>", true ) );
			addMethodIList.Comments.Add( new CodeCommentStatement( "<returns>", true ) );
			addMethodIList.Comments.Add( new CodeCommentStatement( "  <para>None.</para>", true ) );
			addMethodIList.Comments.Add( new CodeCommentStatement( "</returns>", true ) );
			addMethodIList.Comments.Add( new CodeCommentStatement( "<seealso cref='" + collectionClassName + ".Add'/>", true ) );

			itemCollType.Members.Add( addMethodIList );

			#endregion
			#region AddRange[IList<T>]

			CodeMemberMethod addMethodList = new CodeMemberMethod();
			// The generic name is written fully qualified because System.Collections.Generic is
			// not among the generated imports. Wrapping itemClassName in a CodeTypeParameter makes
			// the type argument appear as that bare name, giving
			// System.Collections.Generic.IList<Widget>.
			CodeTypeReference itemListCollType =  
				new CodeTypeReference( "System.Collections.Generic.IList", new CodeTypeReference( new CodeTypeParameter( itemClassName ) ) );

			addMethodList.Attributes = MemberAttributes.Public | MemberAttributes.Final;
			addMethodList.Name = "AddRange";
			addMethodList.Parameters.Add( new CodeParameterDeclarationExpression(  itemListCollType,"val" ) );

			// A forloop
			CodeIterationStatement loop2 = CreateForLoop( "Count" );

			addMethodList.Statements.Add( new CodeVariableDeclarationStatement( typeof(int), "i" ) );
			addMethodList.Statements.Add( loop2 );
      
			addMethodList.Comments.Add( new CodeCommentStatement( "<summary>", true ) );
			addMethodList.Comments.Add( new CodeCommentStatement( "<para>Copies the elements of an array to the end of the <see cref='" + collectionClassName + "'/>.</para>", true ) );
			addMethodList.Comments.Add( new CodeCommentStatement( "</summary>", true ) );
			addMethodList.Comments.Add( new CodeCommentStatement( "<param name='val'>", true ) );
			addMethodList.Comments.Add( new CodeCommentStatement( "   An array of type <see cref='" + itemClassName + "'/> containing the objects to add to the collection.", true ) );
			addMethodList.Comments.Add( new CodeCommentStatement( "</param>", true ) );
			addMethodList.Comments.Add( new CodeCommentStatement( "<returns>", true ) );
			addMethodList.Comments.Add( new CodeCommentStatement( "  <para>None.</para>", true ) );
			addMethodList.Comments.Add( new CodeCommentStatement( "</returns>", true ) );
			addMethodList.Comments.Add( new CodeCommentStatement( "<seealso cref='" + collectionClassName + ".Add'/>", true ) );

			itemCollType.Members.Add( addMethodList );


			#endregion
			#region AddRange[S.C]

			// Create Add Method with "CLASS" parameter

			CodeMemberMethod addmethodRange = new CodeMemberMethod();

			addmethodRange.Attributes = MemberAttributes.Public | MemberAttributes.Final;
			addmethodRange.Name = "AddRange";
			// This overload serves the copy constructor. Reading val[i] goes through the generated
			// indexer, which returns the item type, so the shared loop works without a cast.
			addmethodRange.Parameters.Add( new CodeParameterDeclarationExpression( collectionClassName,"val" ) );
			// Declared before the loop because CreateForLoop only assigns i and never declares it.
			addmethodRange.Statements.Add(  new CodeVariableDeclarationStatement( typeof(int),"i"));

			CodeIterationStatement loop3 = CreateForLoop( "Count" );

			addmethodRange.Statements.Add( loop3 );

			addmethodRange.Comments.Add( new CodeCommentStatement( "<summary>", true ) );
			addmethodRange.Comments.Add( new CodeCommentStatement( "    <para>", true ) );
			addmethodRange.Comments.Add( new CodeCommentStatement( "      Adds the contents of another <see cref='" + collectionClassName + "'/> to the end of the collection.", true ) );
			addmethodRange.Comments.Add( new CodeCommentStatement( "   </para>", true ) );
			addmethodRange.Comments.Add( new CodeCommentStatement( "</summary>", true ) );
			addmethodRange.Comments.Add( new CodeCommentStatement( "<param name='val'>", true ) );
			addmethodRange.Comments.Add( new CodeCommentStatement( "   A <see cref='" + collectionClassName + "'/> containing the objects to add to the collection.", true ) );
			addmethodRange.Comments.Add( new CodeCommentStatement( "</param>", true ) );
			addmethodRange.Comments.Add( new CodeCommentStatement( "<returns>", true ) );
			addmethodRange.Comments.Add( new CodeCommentStatement( "  <para>None.</para>", true ) );
			addmethodRange.Comments.Add( new CodeCommentStatement( "</returns>", true ) );
			addmethodRange.Comments.Add( new CodeCommentStatement( "<seealso cref='" + collectionClassName + ".Add(" + itemClassName + ")'/>", true ) );

			itemCollType.Members.Add( addmethodRange );
			#endregion
			#region Contains

			// Create Contains Method

			CodeMemberMethod method = new CodeMemberMethod();
      
			method.Name = "Contains";
			method.ReturnType = new CodeTypeReference( typeof(bool) );
			method.Attributes = MemberAttributes.Public | MemberAttributes.Final;
			// Contains, IndexOf and Remove all delegate to base.List, which compares elements with
			// Equals, so an overridden Equals decides what counts as a match.
			method.Parameters.Add( new CodeParameterDeclarationExpression( itemClassName, "val" ) );

			// Add Statement
			method.Statements.Add(
				new CodeMethodReturnStatement(
				new CodeMethodInvokeExpression(
				new CodePropertyReferenceExpression( new CodeBaseReferenceExpression(), "List" ),
				"Contains",
				new CodeArgumentReferenceExpression( "val" )
				)
				)
				);
  
			method.Comments.Add( new CodeCommentStatement( "<summary>", true ) );
			method.Comments.Add( new CodeCommentStatement( "<para>Gets a val indicating whether the", true ) );
			method.Comments.Add( new CodeCommentStatement( "   <see cref='" + collectionClassName + "'/> contains the specified <see cref='" + itemClassName + "'/>.</para>", true ) );
			method.Comments.Add( new CodeCommentStatement( "</summary>", true ) );
			method.Comments.Add( new CodeCommentStatement( "<param name='val'>The <see cref='" + itemClassName + "'/> to locate.</param>", true ) );
			method.Comments.Add( new CodeCommentStatement( "<returns>", true ) );
			method.Comments.Add( new CodeCommentStatement( "<para><see langword='true'/> if the <see cref='" + itemClassName + "'/> is contained in the collection; ", true ) );
			method.Comments.Add( new CodeCommentStatement( "  otherwise, <see langword='false'/>.</para>", true ) );
			method.Comments.Add( new CodeCommentStatement( "</returns>", true ) );
			method.Comments.Add( new CodeCommentStatement( "<seealso cref='" + collectionClassName + ".IndexOf'/>", true ) );

			itemCollType.Members.Add( method );
			#endregion
			#region CopyTo
			// Create CopyTo Method

			CodeMemberMethod copyto = new CodeMemberMethod();
      
			// Both arguments are forwarded unchanged to base.List.CopyTo, and copying starts at
			// array[index]. A collection of three items copied at index 2 therefore needs an array
			// of at least five elements.
			copyto.Name = "CopyTo";
			copyto.Attributes = MemberAttributes.Public | MemberAttributes.Final;
			copyto.Parameters.Add( new CodeParameterDeclarationExpression( itemArrayCollType, "array" ) );
			copyto.Parameters.Add( new CodeParameterDeclarationExpression( typeof(int), "index" ) );

			// Add Statement
			copyto.Statements.Add(
				new CodeMethodInvokeExpression(
				new CodePropertyReferenceExpression( new CodeBaseReferenceExpression(), "List" ),
				"CopyTo",
				new CodeArgumentReferenceExpression( "array" ), 
				new CodeArgumentReferenceExpression( "index" )
				)
				);
  
			copyto.Comments.Add( new CodeCommentStatement( "<summary>", true ) );
			copyto.Comments.Add( new CodeCommentStatement( "<para>Copies the <see cref='" + collectionClassName + "'/> values to a one-dimensional <see cref='System.Array'/> instance at the ", true ) );
			copyto.Comments.Add( new CodeCommentStatement( "   specified index.</para>", true ) );
			copyto.Comments.Add( new CodeCommentStatement( "</summary>", true ) );
			copyto.Comments.Add( new CodeCommentStatement( "<param name='array'><para>The one-dimensional <see cref='System.Array'/> that is the destination of the values copied from <see cref='" + collectionClassName + "'/> .</para></param>", true ) );
			copyto.Comments.Add( new CodeCommentStatement( "<param name='index'>The index in <paramref name='array'/> where copying begins.</param>", true ) );
			copyto.Comments.Add( new CodeCommentStatement( "<returns>", true ) );
			copyto.Comments.Add( new CodeCommentStatement( "  <para>None.</para>", true ) );
			copyto.Comments.Add( new CodeCommentStatement( "</returns>", true ) );
			copyto.Comments.Add( new CodeCommentStatement( "<exception cref='System.ArgumentException'><para><paramref name='array'/> is multidimensional.</para> <para>-or-</para> <para>The number of elements in the <see cref='" + collectionClassName + "'/> is greater than the available space between <paramref name='arrayIndex'/> and the end of <paramref name='array'/>.</para></exception>", true ) );
			copyto.Comments.Add( new CodeCommentStatement( "<exception cref='System.ArgumentNullException'><paramref name='array'/> is <see langword='null'/>. </exception>", true ) );
			copyto.Comments.Add( new CodeCommentStatement( "<exception cref='System.ArgumentOutOfRangeException'><paramref name='arrayIndex'/> is less than <paramref name='array'/>'s lowbound. </exception>", true ) );
			copyto.Comments.Add( new CodeCommentStatement( "<seealso cref='System.Array'/>", true ) );

			itemCollType.Members.Add( copyto );
			#endregion
			#region IndexOf

			// Create IndexOf Method

			CodeMemberMethod indexOf = new CodeMemberMethod();
      
			// Returns base.List.IndexOf's result: the zero-based position of the first matching
			// element, or -1 when none matches.
			indexOf.Name = "IndexOf";
			indexOf.Attributes = MemberAttributes.Public | MemberAttributes.Final;
			indexOf.ReturnType = new CodeTypeReference( typeof(int) );
			indexOf.Parameters.Add( new CodeParameterDeclarationExpression( itemClassName, "val" ) );

			// Add Statement
			indexOf.Statements.Add(
				new CodeMethodReturnStatement(
				new CodeMethodInvokeExpression(
				new CodePropertyReferenceExpression( new CodeBaseReferenceExpression(), "List" ),
				"IndexOf",
				new CodeArgumentReferenceExpression( "val" )
				)
				)
				);
  
			indexOf.Comments.Add( new CodeCommentStatement( "<summary>", true ) );
			indexOf.Comments.Add( new CodeCommentStatement( "   <para>Returns the index of a <see cref='" + itemClassName + "'/> in ", true ) );
			indexOf.Comments.Add( new CodeCommentStatement( "      the <see cref='" + collectionClassName + "'/> .</para>", true ) );
			indexOf.Comments.Add( new CodeCommentStatement( "</summary>", true ) );
			indexOf.Comments.Add( new CodeCommentStatement( "<param name='val'>The <see cref='" + itemClassName + "'/> to locate.</param>", true ) );
			indexOf.Comments.Add( new CodeCommentStatement( "<returns>", true ) );
			indexOf.Comments.Add( new CodeCommentStatement( "<para>The index of the <see cref='" + itemClassName + "'/> of <paramref name='val'/> in the ", true ) );
			indexOf.Comments.Add( new CodeCommentStatement( "<see cref='" + collectionClassName + "'/>, if found; otherwise, -1.</para>", true ) );
			indexOf.Comments.Add( new CodeCommentStatement( "</returns>", true ) );
			indexOf.Comments.Add( new CodeCommentStatement( "<seealso cref='" + collectionClassName + ".Contains'/>", true ) );

			itemCollType.Members.Add( indexOf );
			#endregion
			#region Insert
			// Create Insert Method

			CodeMemberMethod insert = new CodeMemberMethod();
      
			// index may range from 0 to Count inclusive, and inserting at Count appends. Outside
			// that range base.List throws ArgumentOutOfRangeException.
			insert.Name = "Insert";
			insert.Attributes = MemberAttributes.Public | MemberAttributes.Final;
			insert.Parameters.Add( new CodeParameterDeclarationExpression( typeof(int), "index" ) );
			insert.Parameters.Add( new CodeParameterDeclarationExpression( itemClassName, "val" ) );

			// Add Statement
			insert.Statements.Add(
				new CodeMethodInvokeExpression(
				new CodePropertyReferenceExpression( new CodeBaseReferenceExpression(), "List" ),
				"Insert",
				new CodeArgumentReferenceExpression( "index" ),
				new CodeArgumentReferenceExpression( "val" )
				)
				);
  
			insert.Comments.Add( new CodeCommentStatement( "<summary>", true ) );
			insert.Comments.Add( new CodeCommentStatement( "<para>Inserts a <see cref='" + itemClassName +"'/> into the <see cref='"+ collectionClassName +"'/> at the specified index.</para>", true ) );
			insert.Comments.Add( new CodeCommentStatement( "</summary>", true ) );
			insert.Comments.Add( new CodeCommentStatement( "<param name='index'>The zero-based index where <paramref name='val'/> should be inserted.</param>", true ) );
			insert.Comments.Add( new CodeCommentStatement( "<param name=' val'>The <see cref='" + itemClassName + "'/> to insert.</param>", true ) );
			insert.Comments.Add( new CodeCommentStatement( "<returns><para>None.</para></returns>", true ) );
			insert.Comments.Add( new CodeCommentStatement( "<seealso cref='" + collectionClassName + ".Add'/>", true ) );
     
			itemCollType.Members.Add( insert );
			#endregion
			#region GetEnumerator

			// Create GetEnumerator Method

			CodeMemberMethod getEnumerator = new CodeMemberMethod();
      
			getEnumerator.Name = "GetEnumerator";
			// MemberAttributes.New hides CollectionBase.GetEnumerator with a version returning the
			// typed enumerator, so foreach over the collection gets an item-typed Current. Code
			// holding the collection as IEnumerable still reaches the base method.
			getEnumerator.Attributes = MemberAttributes.Public | MemberAttributes.New | MemberAttributes.Final;
			// The type name is itemClassName plus Enumerator, and it must match the name
			// CreateEnumerator gives the nested type.
			getEnumerator.ReturnType = new CodeTypeReference( itemClassName+"Enumerator" );

			// Each call hands this collection to a new enumerator, so separate enumerations keep
			// separate positions.
			getEnumerator.Statements.Add(
				new CodeMethodReturnStatement(
				new CodeObjectCreateExpression(
				itemClassName+"Enumerator",
				new CodeThisReferenceExpression()
				)
				)
				);

			getEnumerator.Comments.Add( new CodeCommentStatement( "<summary>", true ) );
			getEnumerator.Comments.Add( new CodeCommentStatement( "   <para>Returns an enumerator that can iterate through ", true ) );
			getEnumerator.Comments.Add( new CodeCommentStatement( "      the <see cref='" + collectionClassName + "'/> .</para>", true ) );
			getEnumerator.Comments.Add( new CodeCommentStatement( "</summary>", true ) );
			getEnumerator.Comments.Add( new CodeCommentStatement( "<returns><para>None.</para></returns>", true ) );
			getEnumerator.Comments.Add( new CodeCommentStatement( "<seealso cref='System.Collections.IEnumerator'/>", true ) );
     
			itemCollType.Members.Add( getEnumerator );

			#endregion
			#region Remove

			// Create Remove Method

			CodeMemberMethod remove = new CodeMemberMethod();
      
			// base.List.Remove removes only the first element equal to val. Later duplicates stay
			// in the collection.
			remove.Name = "Remove";
			remove.Attributes = MemberAttributes.Public | MemberAttributes.Final;
			remove.Parameters.Add( new CodeParameterDeclarationExpression( itemClassName, "val" ) );

			// Add Statement
			remove.Statements.Add(
				new CodeMethodInvokeExpression(
				new CodePropertyReferenceExpression( new CodeBaseReferenceExpression(), "List" ),
				"Remove",
				new CodeArgumentReferenceExpression( "val" )
				)
				);

			remove.Comments.Add( new CodeCommentStatement( "<summary>", true ) );
			remove.Comments.Add( new CodeCommentStatement( "   <para> Removes a specific <see cref='" + itemClassName + "'/> from the ", true ) );
			remove.Comments.Add( new CodeCommentStatement( "   <see cref='" + collectionClassName + "'/> .</para>", true ) );
			remove.Comments.Add( new CodeCommentStatement( "</summary>", true ) );
			remove.Comments.Add( new CodeCommentStatement( "<param name='val'>The <see cref='" + itemClassName + "'/> to remove from the <see cref='" + collectionClassName + "'/> .</param>", true ) );
			remove.Comments.Add( new CodeCommentStatement( "<returns><para>None.</para></returns>", true ) );
			remove.Comments.Add( new CodeCommentStatement( "<exception cref='System.ArgumentException'><paramref name='val'/> is not found in the Collection. </exception>", true ) );

			itemCollType.Members.Add( remove );

			#endregion
			#region GetEnumeratorType

			// The enumerator is added as a member of the collection type, so it is emitted as a
			// class nested inside the collection.
			itemCollType.Members.Add( CreateEnumerator( itemClassName,collectionClassName ) );

			#endregion

			// The binding members come last and are added only under the same flag that added the
			// ComponentModel import and the IBindingList base type.
			if( pIsIBindingList )
				buildBindListInterface( itemCollType,itemClassName );
			
			return targetUnit;
		}

		/// <summary>
		/// Adds to collectionClass the members IBindingList declares: AddNew, nine read-only
		/// properties, five methods that throw NotSupportedException, and the ListChanged event
		/// with an internal raiser. Sorting and searching are reported as unsupported both by the
		/// false flags and by the throwing members.
		/// </summary>
		private static void buildBindListInterface( CodeTypeDeclaration collectionClass,string itemClassName )
		{
			#region AddNew方法
			// A single reference expression stands for the local objNew in both the Add call and
			// the return. Its name must match the one declared in the snippet below.
			CodeVariableReferenceExpression objNewVariable = new CodeVariableReferenceExpression("objNew");

			CodeMemberMethod addNewMethod = new CodeMemberMethod();

			addNewMethod.Comments.Add( new CodeCommentStatement( "<summary>", true ) );
			addNewMethod.Comments.Add( new CodeCommentStatement( "   <para> 添加新对象. <see cref='IBindingList'/> from the ", true ) );
			addNewMethod.Comments.Add( new CodeCommentStatement( "   <see cref='IBindingList'/> .</para>", true ) );
			addNewMethod.Comments.Add( new CodeCommentStatement( "</summary>", true ) );

			addNewMethod.Attributes = MemberAttributes.Public|MemberAttributes.Final;
			addNewMethod.Name = "AddNew";
			addNewMethod.ReturnType = new CodeTypeReference(typeof(object));

			// new 模式
			addNewMethod.Statements.Add( new CodeAssignStatement( 
				new CodeSnippetExpression(itemClassName +" objNew"),new CodeObjectCreateExpression( itemClassName) ) );

			// Add调用
			addNewMethod.Statements.Add( 
				new CodeMethodInvokeExpression( new CodeThisReferenceExpression(),"Add",objNewVariable ) );

			// 返回新的
			addNewMethod.Statements.Add( new CodeMethodReturnStatement(objNewVariable) );

			collectionClass.Members.Add(addNewMethod);
			#endregion
			#region " 属性 "
			// 属性
			collectionClass.Members.Add(
				buidBindListSimpleGet("AllowEdit","return true;",typeof(bool)));
			collectionClass.Members.Add(
				buidBindListSimpleGet("AllowNew","return true;",typeof(bool)));
			collectionClass.Members.Add(
				buidBindListSimpleGet("AllowRemove","return true;",typeof(bool)));
			collectionClass.Members.Add(
				buidBindListSimpleGet("IsSorted","return false;",typeof(bool)));
			collectionClass.Members.Add(
				buidBindListSimpleGet("SupportsChangeNotification","return true;",typeof(bool)));
			collectionClass.Members.Add(
				buidBindListSimpleGet("SupportsSearching","return false;",typeof(bool)));
			collectionClass.Members.Add(
				buidBindListSimpleGet("SupportsSorting","return false;",typeof(bool)));
			// A null return statement makes buidBindListSimpleGet emit a getter that throws
			// NotSupportedException, which is what both SortDirection and SortProperty do.
			collectionClass.Members.Add(
				buidBindListSimpleGet("SortDirection",null,typeof(ListSortDirection)));
			collectionClass.Members.Add(
				buidBindListSimpleGet("SortProperty",null,typeof(PropertyDescriptor)));
			#endregion
			#region 方法
			// Each unsupported method keeps its IBindingList signature, with the parameters passed
			// in order to buildNotSurportMethod, and a body that only throws.
			collectionClass.Members.Add(
				buildNotSurportMethod(
					"AddIndex",null,new CodeParameterDeclarationExpression(typeof(PropertyDescriptor),"pd")));
			collectionClass.Members.Add(
				buildNotSurportMethod(
					"ApplySort",null,
					new CodeParameterDeclarationExpression(typeof(PropertyDescriptor),"pd"),
					new CodeParameterDeclarationExpression(typeof(ListSortDirection),"dir")));
			// Find is the only one with a return type. Because its body is a throw, no return
			// statement is needed for it to compile.
			collectionClass.Members.Add(
				buildNotSurportMethod(
					"Find",typeof(int),
					new CodeParameterDeclarationExpression(typeof(PropertyDescriptor),"pd"),
					new CodeParameterDeclarationExpression(typeof(object),"key")));
			collectionClass.Members.Add(
				buildNotSurportMethod(
					"RemoveIndex",null,
					new CodeParameterDeclarationExpression(typeof(PropertyDescriptor),"pd")));
			// No parameters are passed, so the params array is empty and RemoveSort is generated
			// with an empty parameter list.
			collectionClass.Members.Add(
				buildNotSurportMethod(
					"RemoveSort",null));
			#endregion
			#region 事件
			// 事件
			CodeMemberField eventField = new CodeMemberField("ListChangedEventHandler","listChangedHandler");
			collectionClass.Members.Add(eventField);

			CodeMemberEvent member = new CodeMemberEvent();
			member.Comments.Add( new CodeCommentStatement( "<summary>", true ) );
			member.Comments.Add( new CodeCommentStatement( "   <para> 事件. <see cref='IBindingList'/> from the ", true ) );
			member.Comments.Add( new CodeCommentStatement( "   <see cref='IBindingList'/> .</para>", true ) );
			member.Comments.Add( new CodeCommentStatement( "</summary>", true ) );

			member.Name = "ListChanged";
			member.Type =  new CodeTypeReference("ListChangedEventHandler");
			// Public and Final with no accessor bodies emit a field-like event, and its backing
			// delegate is what the null check in OnListChanged reads.
			member.Attributes = MemberAttributes.Public|MemberAttributes.Final;
			collectionClass.Members.Add(member);

			CodeMemberMethod methodOnListChanged = new CodeMemberMethod();
			methodOnListChanged.Comments.Add( new CodeCommentStatement( "<summary>", true ) );
			methodOnListChanged.Comments.Add( new CodeCommentStatement( "   <para> 改变的事件. <see cref='IBindingList'/> from the ", true ) );
			methodOnListChanged.Comments.Add( new CodeCommentStatement( "   <see cref='IBindingList'/> .</para>", true ) );
			methodOnListChanged.Comments.Add( new CodeCommentStatement( "</summary>", true ) );
			methodOnListChanged.Comments.Add( new CodeCommentStatement( "<returns><para>None.</para></returns>", true ) );

			// Assembly access makes the raiser internal, so only code in the generated
			// collection's assembly can raise ListChanged through it.
			methodOnListChanged.Attributes = MemberAttributes.Assembly|MemberAttributes.Final;
			methodOnListChanged.Name = "OnListChanged";
			methodOnListChanged.Parameters.Add( new CodeParameterDeclarationExpression("ListChangedEventArgs","args") );

			// Emits this.ListChanged(this, args), passing the collection as sender. args is a
			// snippet and is written as the bare parameter name.
			CodeMethodInvokeExpression methodInvoke = 
				new CodeMethodInvokeExpression(
				new CodeThisReferenceExpression(),"ListChanged",new CodeThisReferenceExpression(),new CodeSnippetExpression("args"));

			// The raw condition ListChanged != null skips the call when no handler is attached.
			// Invoking the null delegate would otherwise throw NullReferenceException.
			methodOnListChanged.Statements.Add( 
				new CodeConditionStatement( new CodeSnippetExpression("ListChanged != null"),
				new CodeExpressionStatement(methodInvoke)) );

			collectionClass.Members.Add(methodOnListChanged);
			#endregion
		}

		/// <summary>
		/// Builds a public read-only property named pName of type pReturnType whose getter body is
		/// the text pReturnStatement, emitted verbatim. The summary names the property and the
		/// IBindingList member it implements.
		/// </summary>
		private  static  CodeMemberProperty buidBindListSimpleGet( string pName,string pReturnStatement, Type pReturnType )
		{
			CodeMemberProperty targetObj = new CodeMemberProperty();

			// 注释
			targetObj.Comments.Add( new CodeCommentStatement( "<summary>", true ) );
			targetObj.Comments.Add(
				new CodeCommentStatement(string.Format( "获取 {0}。实现接口IBindingList.{0}",pName),true));
			targetObj.Comments.Add( new CodeCommentStatement( "</summary>", true ) );

			targetObj.Attributes = MemberAttributes.Public|MemberAttributes.Final;
			targetObj.Name = pName;
			// A reference made from a Type is written with the full type name, so
			// ListSortDirection and PropertyDescriptor need no import in the output, while bool
			// comes out as the keyword.
			targetObj.Type = new CodeTypeReference(pReturnType);

			string txt = pReturnStatement; 
			// A null or empty statement text is replaced by a throw of NotSupportedException,
			// giving a getter that always fails.
			if(string.IsNullOrEmpty(txt))
				txt="throw new NotSupportedException();";

			// Adding a get statement is enough to give the property a getter. No setter is emitted
			// because SetStatements stays empty and HasSet is never set.
			targetObj.GetStatements.Add(
				new CodeSnippetStatement(txt));

			return targetObj;
		}

		/// <summary>
		/// Builds a public method named pName whose whole body throws NotSupportedException, and a
		/// null pReturnType leaves it void. Parameters are added in the order given, so they must
		/// match the interface signature exactly.
		/// </summary>
		private  static  CodeMemberMethod buildNotSurportMethod( string pName,Type pReturnType,params CodeParameterDeclarationExpression[] parametes)
		{
			CodeMemberMethod targetObj = new CodeMemberMethod();

			targetObj.Comments.Add( new CodeCommentStatement( "<summary>", true ) );
			targetObj.Comments.Add( new CodeCommentStatement( "   <para> NotSurport IBindingList." + pName+ " method. <see cref='IBindingList'/> from the ", true ) );
			targetObj.Comments.Add( new CodeCommentStatement( "   <see cref='IBindingList'/> .</para>", true ) );
			targetObj.Comments.Add( new CodeCommentStatement( "</summary>", true ) );

			targetObj.Attributes = MemberAttributes.Public|MemberAttributes.Final;
			targetObj.Name = pName;

			if(pReturnType != null)
			{
				// Formatting a Type prints its full name, so Find's returns tag reads
				// System.Int32.
				targetObj.Comments.Add( new CodeCommentStatement(string.Format("<returns><para>{0}</para></returns>",pReturnType), true ) );
				targetObj.ReturnType = new CodeTypeReference(pReturnType);
			}
			else
				targetObj.Comments.Add( new CodeCommentStatement("<returns><para>None.</para></returns>", true ) );

			for(int i=0;i<parametes.Length;i++)
				targetObj.Parameters.Add(parametes[i]);

			// The raw throw statement is the only statement for every method this helper makes,
			// whatever its return type.
			targetObj.Statements.Add( new CodeSnippetStatement("throw new NotSupportedException();") );

			return targetObj;
		}

		/// <summary>
		/// Builds the nested itemClassName + Enumerator type, which wraps the enumerator of the
		/// collection passed to its constructor. The typed Current, MoveNext and Reset are public,
		/// and each has an IEnumerator. twin that forwards to the same baseEnumerator field.
		/// </summary>
		private static CodeTypeDeclaration CreateEnumerator(string itemClassName,string collectionClassName)
		{
			CodeTypeDeclaration objType = new CodeTypeDeclaration( itemClassName+"Enumerator");

			// IEnumerator is written by short name and resolves through the System.Collections
			// import.
			objType.BaseTypes.Add("IEnumerator");

			//  类型注释
			objType.Comments.Add(new CodeCommentStatement( "<summary>", true ) );
			objType.Comments.Add( new CodeCommentStatement( "  Enumerator of  the <see cref='" + collectionClassName + "'/>.", true ) );
			objType.Comments.Add( new CodeCommentStatement( "</summary>", true ) );

			//
			// 字段
			//
			CodeMemberField targetBaseEnumerator = new  CodeMemberField("IEnumerator","baseEnumerator");
			// baseEnumerator holds the iteration position, and temp keeps the collection typed as
			// IEnumerable for the constructor's GetEnumerator call.
			CodeMemberField targetCollect = new CodeMemberField("IEnumerable","temp");

			objType.Members.Add(targetBaseEnumerator);
			objType.Members.Add(targetCollect);

			//
			// 构造函数
			//
			CodeConstructor targetCtor = new CodeConstructor();
			targetCtor.Attributes = MemberAttributes.Public;
			targetCtor.Parameters.Add(
				new CodeParameterDeclarationExpression( collectionClassName,"mappings"));
			// Casting mappings to IEnumerable makes the GetEnumerator call below go through the
			// interface and reach CollectionBase's enumerator. The collection's own hiding
			// GetEnumerator would build another enumerator of this type, whose constructor would
			// call it again without end.
			targetCtor.Statements.Add(
				new CodeAssignStatement(
				new CodePropertyReferenceExpression(
				new CodeThisReferenceExpression(),"temp"),
				new CodeCastExpression("IEnumerable",new CodeArgumentReferenceExpression("mappings"))));
			// baseEnumerator is set once here, so Current, MoveNext and Reset all act on one
			// underlying enumerator that starts before the first element.
			targetCtor.Statements.Add(
				new CodeAssignStatement(
				new CodePropertyReferenceExpression(new
				CodeThisReferenceExpression(),"baseEnumerator"),
				new CodeMethodInvokeExpression(
				new CodeFieldReferenceExpression(
				new CodeThisReferenceExpression(),
				"temp"),
				"GetEnumerator")));

			targetCtor.Comments.Add( new CodeCommentStatement( "<summary>", true ) );
			targetCtor.Comments.Add( new CodeCommentStatement( "The Constructor of" + objType.Name, true ) );
			targetCtor.Comments.Add( new CodeCommentStatement( "</summary>", true ) );
			targetCtor.Comments.Add( new CodeCommentStatement( "<param name='mappings'>  The <see cref='" + collectionClassName + "'/> containing the objects to initialize the collection.</param>", true ) );

			objType.Members.Add(targetCtor);

			//
			//属性
			//
			CodeMemberProperty targetProp = new CodeMemberProperty();
			targetProp.Type = new CodeTypeReference( itemClassName);
			targetProp.Name = "Current";
			targetProp.HasGet = true;
			targetProp.HasSet = false;
			targetProp.Attributes = MemberAttributes.Public | MemberAttributes.Final;
			// Casts the underlying Current to the item type. Read before the first MoveNext or
			// after the end, it throws InvalidOperationException just as the underlying enumerator
			// does.
			targetProp.GetStatements.Add(					
				new CodeMethodReturnStatement(
				new CodeCastExpression( itemClassName,
				new CodePropertyReferenceExpression(
				new CodeFieldReferenceExpression(
				new CodeThisReferenceExpression(), "baseEnumerator"),
				"Current"))));

			targetProp.Comments.Add( new CodeCommentStatement( "<summary>", true ) );
			targetProp.Comments.Add( new CodeCommentStatement( "Get current <see cref='" + itemClassName + "'/>", true ) );
			targetProp.Comments.Add( new CodeCommentStatement( "</summary>", true ) );

			objType.Members.Add(targetProp);

			CodeMemberProperty targetProp2 = new CodeMemberProperty();
			// A dotted name with no access attributes is written as is, giving object
			// IEnumerator.Current, an explicit implementation that returns the element uncast.
			targetProp2.Name = "IEnumerator.Current";
			targetProp2.Type = new CodeTypeReference( typeof(object) );
			targetProp2.Attributes = MemberAttributes.Final;
			targetProp2.HasGet = true;
			targetProp2.HasSet = false;

			targetProp2.GetStatements.Add( 					
				new CodeMethodReturnStatement(
				new CodePropertyReferenceExpression(
				new CodeFieldReferenceExpression( new CodeThisReferenceExpression(), "baseEnumerator"),
				"Current")));

			objType.Members.Add( targetProp2 );

			//
			// 方法
			//

			//MoveNext
			CodeMemberMethod targetMoveNext = new CodeMemberMethod();
			targetMoveNext.Name = "MoveNext";
			targetMoveNext.ReturnType = new CodeTypeReference( typeof(bool) );
			targetMoveNext.Attributes = MemberAttributes.Public | MemberAttributes.Final;
			// Returns the underlying MoveNext result. With three items it returns true three times
			// and then false.
			targetMoveNext.Statements.Add( 					
				new CodeMethodReturnStatement(
				new CodeMethodInvokeExpression(
				new CodeFieldReferenceExpression( new CodeThisReferenceExpression(), "baseEnumerator"),
				"MoveNext")));

			targetMoveNext.Comments.Add( new CodeCommentStatement( "<summary>", true ) );
			targetMoveNext.Comments.Add( new CodeCommentStatement( "   Set the current <see cref='" + itemClassName + "'/> to the next.", true ) );
			targetMoveNext.Comments.Add( new CodeCommentStatement( "</summary>", true ) );
			targetMoveNext.Comments.Add( new CodeCommentStatement( "<returns> If operate success return True else Flase.</returns>", true ) );

			objType.Members.Add( targetMoveNext );

			CodeMemberMethod targetMoveNext2 = new CodeMemberMethod();
			// This is the explicit IEnumerator.MoveNext, and it advances the same underlying
			// enumerator as the public MoveNext.
			targetMoveNext2.Name = "IEnumerator.MoveNext";
			targetMoveNext2.ReturnType = new CodeTypeReference(typeof(bool));
			targetMoveNext2.Attributes = MemberAttributes.Final;
			targetMoveNext2.Statements.Add( 					
				new CodeMethodReturnStatement(
				new CodeMethodInvokeExpression(
				new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "baseEnumerator"),
				"MoveNext")));

			objType.Members.Add( targetMoveNext2 );


			//Reset
			CodeMemberMethod targetReset = new CodeMemberMethod();
			targetReset.Name = "Reset";
			targetReset.Attributes = MemberAttributes.Public | MemberAttributes.Final;
			// Reset forwards to the underlying enumerator, which puts the position before the
			// first element again.
			targetReset.Statements.Add( 					
				new CodeMethodInvokeExpression(
				new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "baseEnumerator"),
				"Reset"));

			targetReset.Comments.Add( new CodeCommentStatement( "<summary>", true ) );
			targetReset.Comments.Add( new CodeCommentStatement( "    Reset current point of the IEnumerator.", true ) );
			targetReset.Comments.Add( new CodeCommentStatement( "</summary>", true ) );

			objType.Members.Add( targetReset );

			CodeMemberMethod targetReset2 = new CodeMemberMethod();
			// This is the explicit IEnumerator.Reset, and it forwards to the same underlying
			// enumerator.
			targetReset2.Name = "IEnumerator.Reset";
			targetReset2.Attributes = MemberAttributes.Final;
			targetReset2.Statements.Add( 					
				new CodeMethodInvokeExpression(
				new CodeFieldReferenceExpression(new CodeThisReferenceExpression(),"baseEnumerator"),
				"Reset"));

			objType.Members.Add( targetReset2 );

			return objType;
		}

		/// <summary>
		/// Builds the loop for (i = 0; i &lt; val.P; i = i + 1) this.Add(val[i]), where P is
		/// valPropertyName: Length for arrays, Count for lists. The loop only assigns i, so each
		/// caller's method must declare int i first and must name its parameter val. Elements are
		/// passed uncast, so the source's indexer must already return the item type.
		/// </summary>
		private static CodeIterationStatement CreateForLoop( string valPropertyName )
		{
			
			CodeAssignStatement initStatement = new CodeAssignStatement(new CodeVariableReferenceExpression("i"),
				new CodePrimitiveExpression(0));
			
			CodeBinaryOperatorExpression expression = new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("i"),
				CodeBinaryOperatorType.LessThan,
				new CodePropertyReferenceExpression(new CodeArgumentReferenceExpression("val"),valPropertyName));
			
			CodeAssignStatement incrementStatement = new CodeAssignStatement( new CodeVariableReferenceExpression("i"),
				new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("i"),
				CodeBinaryOperatorType.Add,new CodePrimitiveExpression(1)));
			
			// The body calls this.Add for each element, so items go through the typed Add one by
			// one and end up at the end of the collection in source order.
			CodeIterationStatement loop = new CodeIterationStatement(initStatement,expression,incrementStatement,
				new CodeStatement[]{new CodeExpressionStatement(new CodeMethodInvokeExpression(new CodeThisReferenceExpression(),"Add",
				new CodeIndexerExpression(new CodeArgumentReferenceExpression("val"),new CodeVariableReferenceExpression("i"))))} );
			
			return loop;
		}
 
		/// <summary>
		/// Returns a public constructor with no parameters or statements, only its doc comment, and
		/// callers add the parameter and body. paraEnd is appended to the summary sentence just
		/// before its period.
		/// </summary>
		private static CodeConstructor CreateConstructor( string collectionClassName,string paraEnd,string paramInfo )
		{
			CodeConstructor ctor = new CodeConstructor();
			ctor.Attributes = MemberAttributes.Public;

			ctor.Comments.Add( new CodeCommentStatement( "<summary>", true ) );
			ctor.Comments.Add( new CodeCommentStatement( "    <para>", true ) );
			ctor.Comments.Add( new CodeCommentStatement( "      Initializes a new instance of <see cref='" + collectionClassName + "'/>"+paraEnd + ".",true));
			ctor.Comments.Add( new CodeCommentStatement( "   </para>", true ) );
			ctor.Comments.Add( new CodeCommentStatement( "</summary>", true ) );

			// An empty paramInfo, as the default constructor passes, skips the param tag.
			// Otherwise the text documents a parameter named val, and a null value throws
			// NullReferenceException here.
			if( paramInfo.Length>0)
			{
				ctor.Comments.Add( new CodeCommentStatement( "<param name='val'>", true ) );
				ctor.Comments.Add( new CodeCommentStatement( "      "+paramInfo , true ) );
				ctor.Comments.Add( new CodeCommentStatement( "</param>", true ) );
			}

			return ctor;

		}

		/// <summary>
		/// Generates the class and outputs it to the provided TextWriter.
		/// </summary>
		public static void Make( string itemTypeName, string nameSpace,string collectionClassName, bool pIsIBindingList, CodeDomProvider pProvider,TextWriter textWriter)
		{
			// The given provider renders the compile unit, so the output language is whatever that
			// provider generates.
			CodeDomProvider provider = pProvider;
			ICodeGenerator generator = provider.CreateGenerator();

			// The IndentedTextWriter indents each nesting level with four spaces.
			IndentedTextWriter writer = new IndentedTextWriter( textWriter, "    " );
			CodeGeneratorOptions options = new CodeGeneratorOptions();
			options.BlankLinesBetweenMembers = true;
			// C bracing puts each opening brace on its own line, and ElseOnClosing places else,
			// catch and finally on the line of the preceding closing brace.
			options.BracingStyle = "C";
			options.ElseOnClosing = true;

			generator.GenerateCodeFromCompileUnit( Build( nameSpace, itemTypeName,collectionClassName,pIsIBindingList), writer, options );
			// Closing the IndentedTextWriter also closes textWriter, so the caller's writer can't
			// be written to after this call.
			writer.Close();
			
		}

		/// <summary>
		/// Generates the class and outputs it to the provided TextWriter.
		/// </summary>
		public static void Make( string itemTypeName, string nameSpace,string collectionClassName, bool pIsIBindingList, CodeDomProvider pProvider,string fileName )
		{
			// With append set to false, any existing file at fileName is overwritten.
			TextWriter writer = new StreamWriter( fileName, false );
			Make( itemTypeName, nameSpace, collectionClassName,pIsIBindingList,pProvider, writer );
			// The writer was already closed inside the TextWriter overload, and closing it again
			// has no further effect.
			writer.Close();
		}

		public static string Make( string itemTypeName, string nameSpace,string collectionClassName, bool pIsIBindingList, CodeDomProvider pProvider )
		{
			// GetTempFileName creates an empty file with a unique name, which the file overload
			// then overwrites with the generated code.
			string fileName = Path.GetTempFileName( );

			Make(itemTypeName, nameSpace, collectionClassName,pIsIBindingList,pProvider, fileName);

			string result = string.Empty;

			using( StreamReader st = new StreamReader( fileName ) )
			{
				// The first nine lines are read and thrown away whatever they hold, so the result
				// starts at the tenth line. Output shorter than that yields an empty string.
				for(int i=0;i<9;i++)
					st.ReadLine();

				result = st.ReadToEnd();  

			}

			// The file is deleted only after the using block has closed the reader, so the file is
			// no longer open when it is removed.
			File.Delete( fileName );

			return result;
		}

	}
}
