/*
 * Defines an empty class with only a parameterless constructor.
 */
using System.CodeDom;

namespace PelnoNia.Generator
{
    public class SimpleCodeFilter
    {
        public SimpleCodeFilter()
        { }
    }
}
