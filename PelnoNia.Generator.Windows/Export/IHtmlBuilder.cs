/*
 * Contract for building an HTML string from a FrogContainer and a format string.
 */
namespace PelnoNia.Generator.Windows.Export
{
    public interface IHtmlBuilder
    {
        string Build(FrogContainer frogs, string pFormat);
    }
}
