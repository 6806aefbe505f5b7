/*
 * Supplies a component category name looked up by the resource key given at construction, ignoring
 * the value passed in. When the resource has no entry, it falls back to the base attribute's
 * lookup of that same key.
 */
using System.Reflection;
using System.Resources;
using System.Text;
using System.Runtime.CompilerServices;
namespace DradeRen.Localization {
    internal class LocalizedCategoryAttribute : System.ComponentModel.CategoryAttribute {
        public static ResourceManager Resources;
        private readonly string resourceKey;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LocalizedCategoryAttribute(string key) {
            resourceKey = key;
            // Every construction replaces the shared static manager with a new one for the same
            // resource set.
            Resources = new ResourceManager("THj33d5ihYjF7XSQr1.sGRQsr7wLJ1JOepsBl", Assembly.GetExecutingAssembly());
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetLocalizedString(string value) {
            string text = Resources.GetString(resourceKey);
            if (text != null) {
                return text;
            }
            text = base.GetLocalizedString(resourceKey);
            return text;
        }
    }
}
