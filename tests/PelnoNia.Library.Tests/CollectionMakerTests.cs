using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.ComponentModel;
using Microsoft.CSharp;
using PelnoNia.Tools.CollectionMaker;
using Xunit;

namespace PelnoNia.Library.Tests
{
    public class CollectionMakerTests
    {
        private static Type compile(string pCollectionCode)
        {
            CompilerParameters options = new CompilerParameters(new string[] { "System.dll" });
            options.GenerateInMemory = true;
            CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(options,
                "namespace Shop { public class Order { public int ID; } }", pCollectionCode);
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
            Assert.Same(order, collectionType.GetProperty("Item", new Type[] { typeof(int) }).GetValue(collection, new object[] { 0 }));
        }
    }
}
