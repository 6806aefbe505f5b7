namespace brimeto.convertToRinex.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up images.
    /// </summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("brimeto.convertToRinex.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap convert {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("convert")));
            }
        }
    }
}
