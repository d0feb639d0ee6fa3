namespace PelnoNiaWizard.Init
{
    public class AddinPlaceholder
    {
    }
}
