/*
 * Supplies localized strings for the DradeRen.Log namespace from a resource set in this assembly.
 * The ResourceManager is created on first access and cached in a static field. Each lookup uses
 * the current UI culture.
 */
namespace DradeRen.Log
{
    using System.Resources;
    using System.Globalization;
    internal sealed class LogResources
    {
        private static ResourceManager resourceManager;
        
        private LogResources()
        {
        }
        
        public static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceManager, null))
                {
                    resourceManager = new ResourceManager(ResourceBaseName, typeof(LogResources).Assembly);
                }
                return resourceManager;
            }
        }
        
        private static string ResourceBaseName
        {
            get
            {
                return DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(39046);
            }
        }
        
        public static string GetString(object name)
        {
            // The cast to string throws an InvalidCastException if name is not a string.
            string text = ResourceManager.GetString((string)name, CultureInfo.CurrentUICulture);
            // A missing resource returns a string formatted from the name and the base name
            // instead of null, so callers always get text.
            if (text == null)
            {
                text = string.Format(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(39122), name, ResourceBaseName);
            }
            return text;
        }
    }
}
