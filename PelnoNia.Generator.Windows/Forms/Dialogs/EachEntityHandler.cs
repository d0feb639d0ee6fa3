/*
 * Handler signature for events that carry EachEntityEventArgs.
 */
namespace PelnoNia.Generator.Windows.Forms.Dialogs
{
    public delegate void EachEntityHandler(object sender, EachEntityEventArgs e);
}
