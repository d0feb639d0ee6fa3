/*
 * Contract with a single parameterless FormClosing method that returns nothing.
 */
namespace PelnoNia.Generator.Windows
{
    public interface IFormHandler
    {
        void FormClosing();
    }
}
