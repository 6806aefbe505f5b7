/*
 * Supplies a display name read from the assembly's resources by the key given at construction.
 */
using System.Reflection;
using System.Resources;
using System.Text;
using System.Runtime.CompilerServices;
using System.ComponentModel;
namespace DradeRen.Localization {
    internal class LocalizedDisplayNameAttribute : System.ComponentModel.DisplayNameAttribute {
        public static ResourceManager Resources;
        private readonly string resourceKey;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LocalizedDisplayNameAttribute(string key) {
            resourceKey = key;
            Resources = new ResourceManager("THj33d5ihYjF7XSQr1.sGRQsr7wLJ1JOepsBl", Assembly.GetExecutingAssembly());
        }

        public override string DisplayName {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                // The name is read on each access with no fallback, so a missing key yields null
                // and culture changes take effect on the next read.
                return Resources.GetString(resourceKey);
            }
        }
    }
}
