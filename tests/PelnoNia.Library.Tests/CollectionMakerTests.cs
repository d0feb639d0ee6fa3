/*
 * Checks that the strongly typed collection generator produces C# that compiles next to a small
 * Order class and behaves as a list, with and without IBindingList support; the generated source
 * is compiled in memory and exercised through reflection.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using Microsoft.CSharp;
using PelnoNia.Tools.CollectionMaker;
using Xunit;

namespace PelnoNia.Library.Tests
{
    public class CollectionMakerTests
    {
        private static Type compile(string pCollectionCode)
        {
            // Only System.dll is referenced; the Order source is compiled together with the
            // generated code so the collection's element type resolves.
            CompilerParameters options = new CompilerParameters(new string[] { "System.dll" });
            options.GenerateInMemory = true;
            CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(options,
                "namespace Shop { public class Order { public int ID; } }", pCollectionCode);
            // On failure the first compiler error becomes the assertion message.
            Assert.False(results.Errors.HasErrors, results.Errors.Count > 0 ? results.Errors[0].ToString() : "");
            return results.CompiledAssembly.GetType("Shop.OrderCollection");
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void MakesACollectionThatCompilesAndHoldsItems(bool pIsIBindingList)
        {
            string code = StrongTypeCollection.Make("Order", "Shop", "OrderCollection", pIsIBindingList, new CSharpCodeProvider());

            Type collectionType = compile(code);
            Assert.Equal(pIsIBindingList, typeof(IBindingList).IsAssignableFrom(collectionType));
            IList collection = (IList)Activator.CreateInstance(collectionType);
            object order = Activator.CreateInstance(collectionType.Assembly.GetType("Shop.Order"));
            collection.Add(order);
            // The indexer is found as the Item property taking an int, and must return the same
            // instance that Add stored.
            Assert.Same(order, collectionType.GetProperty("Item", new Type[] { typeof(int) }).GetValue(collection, new object[] { 0 }));
            if (!pIsIBindingList) return;

            //不支持排序时不能报告已排序；OnListChanged 送到 ListChanged 的订阅者
            IBindingList bindingList = (IBindingList)collection;
            Assert.False(bindingList.IsSorted);
            ListChangedEventArgs received = null;
            bindingList.ListChanged += delegate(object sender, ListChangedEventArgs e) { received = e; };
            ListChangedEventArgs sent = new ListChangedEventArgs(ListChangedType.ItemAdded, 0);
            // OnListChanged is non-public, so it is reached through reflection with instance and
            // non-public binding flags.
            collectionType.GetMethod("OnListChanged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(collection, new object[] { sent });
            Assert.Same(sent, received);
        }
    }
}
