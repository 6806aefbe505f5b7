using System.Windows.Forms;

namespace Brimeto.DiskIO
{
    /// <summary>
    /// Base class of the pages of the options screen. OptionsManager.OptionsPages lists the
    /// subclasses that plug-in assemblies (named in the "Allalia/DMS/OptionsPages" section of the
    /// application's config) mark with OptionsPageAttribute and that implement IOptionsPage.
    /// </summary>
    public class OptionsPage : UserControl
    {
    }
}
