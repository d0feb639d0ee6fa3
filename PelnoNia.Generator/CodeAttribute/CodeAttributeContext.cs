/*
 * Keeps a process-wide registry of CodeAttributeGenerator objects keyed by name, reached through
 * the static Current instance. A generator can be registered as an object or by type name; a type
 * name is resolved with reflection and built through its parameterless constructor. Both paths
 * write the key onto the generator's GeneratorName before it is stored. Lookups return null for an
 * empty or unknown name instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace PelnoNia.Generator.CodeAttribute
{
    /// <summary>
    /// 属性 代码生成器字典
    /// </summary>
    public class CodeAttributeContext
    {
        /// <summary>
        /// Created once when the type is first used, so every caller of Current shares the same
        /// table, and ClearGenerators on it affects all of them.
        /// </summary>
        private static CodeAttributeContext current = new CodeAttributeContext();

        public CodeAttributeContext()
        {
            mGenerators =new Hashtable();
        }

        /// <summary>
        /// 全局属性处理字典
        /// </summary>
        public static CodeAttributeContext Current
        {
            get { return current; }
        }

        private Hashtable mGenerators;
        /// <summary>
        /// 清空所有的属性处理方式
        /// </summary>
        public void ClearGenerators()
        {
            mGenerators = new Hashtable();
        }

        /// <summary>
        /// 加入一个属性处理方法
        /// </summary>
        /// <param name="pName"></param>
        /// <param name="pGenerator"></param>
        public void AddGenerator(string pName, CodeAttributeGenerator pGenerator)
        {
            pGenerator.GeneratorName = pName;
            // Hashtable.Add throws ArgumentException for a name already present, so re-registering
            // a name needs ClearGenerators first.
            mGenerators.Add(pName, pGenerator);
        }

        /// <summary>
        /// 加入属性生成器
        /// </summary>
        /// <param name="pName">生成器名</param>
        /// <param name="pClassTypeName">生成器类型名</param>
        public void AddGenerator(string pName, string pClassTypeName)
        {
            CodeAttributeGenerator generator = null;
            try
            {
                // Type.GetType returns null for a name it cannot resolve, and then nothing is
                // registered and no error is raised; a resolved type that is not a
                // CodeAttributeGenerator fails the cast and the exception is rethrown.
                System.Type classType = System.Type.GetType(pClassTypeName);
                if (classType != null)
                    generator = (CodeAttributeGenerator)System.Activator.CreateInstance(classType);
                if (generator != null)
                    generator.GeneratorName = pName;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            if (generator != null)
                AddGenerator(pName, generator);
        }

        /// <summary>
        /// 得到属性生成器集合
        /// </summary>
        /// <returns></returns>
        public List<CodeAttributeGenerator> GetGenerators()
        {
            List<CodeAttributeGenerator> list = new List<CodeAttributeGenerator>();
            // Hashtable enumeration does not follow insertion order, so the list order is
            // unspecified.
            foreach (DictionaryEntry entry in mGenerators)
                list.Add((CodeAttributeGenerator)entry.Value);
            return list;
        }

        /// <summary>
        /// 得到属性生成器
        /// </summary>
        /// <param name="pName"></param>
        /// <returns></returns>
        public CodeAttributeGenerator GetGenerator(string pName)
        {
            if (string.IsNullOrEmpty(pName)) return null;

            if (mGenerators.Contains(pName))
                return (CodeAttributeGenerator)mGenerators[pName];
            else return null;
        }
    }
}
