using System.Configuration;

namespace Brimeto.DiskIO
{
    /// <summary>
    /// A custom configuration section that extends <see cref="System.Configuration.ConfigurationSection" />.
    /// This section class contains SignedElementsCollection class property.
    /// </summary>

    public class SignedElementsSection : ConfigurationSection
    {
        /// <summary>
        /// Built once in the static constructor and returned from Properties, so every instance
        /// shares one property list.
        /// </summary>
        private static ConfigurationPropertyCollection _Properties;
        private static readonly ConfigurationProperty _SignedElements;

        /// <summary>
        /// Initializes the <see cref="SignedElementsSection"/> class.
        /// </summary>
        static SignedElementsSection()
        {
            // The name "signedElements" must match the attribute on the SignedElements property
            // and the element name used in the configuration file.
            _SignedElements =
                new ConfigurationProperty("signedElements", typeof(SignedElementsCollection),
                    null, ConfigurationPropertyOptions.None);

            _Properties = new ConfigurationPropertyCollection();
            _Properties.Add(_SignedElements);
        }

        /// <summary>
        /// Gets the collection of <see cref="SignedElement"/> elements.
        /// </summary>
        /// <value>The <see cref="SignedElementsCollection"/>.</value>
        [ConfigurationProperty("signedElements")]
        public SignedElementsCollection SignedElements
        {
            get
            {
                // The cast holds because the property was registered with
                // typeof(SignedElementsCollection).
                return (SignedElementsCollection)base[_SignedElements];
            }
        }

        /// <summary>
        /// Gets the properties collection.
        /// </summary>
        /// <returns>The <see cref="T:System.Configuration.ConfigurationPropertyCollection"></see> of properties for the element.</returns>
        protected override ConfigurationPropertyCollection Properties
        {
            get
            {
                return _Properties;
            }
        }
    }
}
