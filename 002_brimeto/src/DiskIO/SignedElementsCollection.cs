using System;
using System.Configuration;

namespace Brimeto.DiskIO
{
    /// <summary>
    /// A custom collection that extends <see cref="System.Configuration.ConfigurationElementCollection" />.
    /// This collection class contains the <see cref="SignedElement" /> elements.
    /// </summary>
    [ConfigurationCollection(typeof(SignedElement), AddItemName = "signed", 
		CollectionType = ConfigurationElementCollectionType.BasicMap)]
    public class SignedElementsCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// Left empty on purpose: the collection exposes no attributes of its own, only its child
        /// elements.
        /// </summary>
        private static ConfigurationPropertyCollection _Properties;

        /// <summary>
        /// Initializes the <see cref="SignedElementsCollection"/> class.
        /// </summary>
        static SignedElementsCollection()
        {
            _Properties = new ConfigurationPropertyCollection();
        }

        #region Protected Methods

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

        /// <summary>
        /// When overridden in a derived class, creates a new <see cref="T:System.Configuration.ConfigurationElement"></see>.
        /// </summary>
        /// <returns>A newly created <see cref="T:System.Configuration.ConfigurationElement"></see>.</returns>
        protected override ConfigurationElement CreateNewElement()
        {
            return new SignedElement();
        }

        /// <summary>
        /// Gets the element key for a specified configuration element.
        /// </summary>
        /// <param name="element">The <see cref="T:System.Configuration.ConfigurationElement"></see> to return the key for.</param>
        /// <returns>An <see cref="T:System.Object"></see> that acts as the key for the specified 
        /// <see cref="T:System.Configuration.ConfigurationElement"></see>.
        /// </returns>
        protected override object GetElementKey(ConfigurationElement element)
        {
            // Entries are keyed by SignedElement.Key, so two entries with the same key map to one
            // slot in the collection.
            return ((SignedElement)element).Key;
        }
        #endregion


        /// <summary>
        /// Gets the type of the <see cref="T:System.Configuration.ConfigurationElementCollection"></see>.
        /// </summary>
        /// <returns>The <see cref="T:System.Configuration.ConfigurationElementCollectionType"></see> of this collection.</returns>
        public override ConfigurationElementCollectionType CollectionType
        {
            get
            {
                // BasicMap must agree with the CollectionType in the class attribute; with it,
                // entries are written as plain "signed" items without add, remove or clear tags.
                return ConfigurationElementCollectionType.BasicMap;
            }
        }

        /// <summary>
        /// Gets the name used to identify this collection of elements 
        /// in the configuration file when overridden in a derived class.
        /// </summary>
        /// <returns>The name of the collection; otherwise, an empty string. 
        /// The default is an empty string.</returns>
        protected override string ElementName
        {
            get
            {
                // Must match AddItemName in the class attribute, or entries named "signed" in the
                // configuration file will not be recognised.
                return "signed";
            }
        }

        /// <summary>
        /// Gets the <see cref="Brimeto.DiskIO.SignedElement"/> at the specified index.
        /// </summary>
        public SignedElement this[int index]
        {
            get
            {
                // The cast holds because CreateNewElement only ever produces SignedElement
                // instances.
                return (SignedElement)BaseGet(index);
            }
            set
            {
                // Removing first makes the setter replace the entry at that index instead of
                // inserting beside it, so the count stays the same.
                if (BaseGet(index)!=null)
                {
                    BaseRemoveAt(index);
                }

                BaseAdd(index, value);

            }
        }

        /// <summary>
        /// Gets the <see cref="Brimeto.DiskIO.SignedElement"/> with the specified key.
        /// </summary>
        public SignedElement this[string key]
        {
            get
            {
                // Returns null when no entry has this key.
                return (SignedElement)BaseGet(key);
            }
        }
    }
}
