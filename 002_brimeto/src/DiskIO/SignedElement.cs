using System;
using System.Configuration;
using System.Diagnostics;
using System.Security.Cryptography;

namespace Brimeto.DiskIO
{
    /// <summary>
    /// A data element containing a key/value pair and a part that can contain 
    /// the digital signature as base64
    /// The signed data is the Value
    /// </summary>
    public class SignedElement : ConfigurationElement
    {
        private static ConfigurationProperty keyprop;
        private static ConfigurationProperty valueprop;
        private static ConfigurationProperty signatureprop;

        private static ConfigurationPropertyCollection _Properties;

        static SignedElement()
        {
            // Create new collection and properties:
            _Properties = new ConfigurationPropertyCollection();
            // Key is a string and the key for this element
            keyprop = new ConfigurationProperty(
                            "key", typeof(string), null,
                            ConfigurationPropertyOptions.IsKey);
            // Value is a string
            valueprop = new ConfigurationProperty("value",
                            typeof(string), null,
                            ConfigurationPropertyOptions.IsRequired);
            // Signature is a string
            signatureprop = new ConfigurationProperty("signature",
                            typeof(string), null,
                            ConfigurationPropertyOptions.None);

            _Properties.Add(keyprop);
            _Properties.Add(valueprop);
            _Properties.Add(signatureprop);
        }

        [ConfigurationPropertyAttribute("key", IsRequired = true)]
        public String Key
        {
            get
            {
                return (string)this[keyprop];
            }
        }

        [ConfigurationPropertyAttribute("value", IsRequired = true)]
        public string Value
        {
            get
            {
                return (string)this[valueprop];
            }
        }

        [ConfigurationPropertyAttribute("signature", IsRequired = false)]
        public String Signature
        {
            get
            {
                return (string)this[signatureprop];
            }
        }

        public override bool IsReadOnly()
        {
            return false;
        }

        /// <summary>
        /// Verifies the signature of the Value
        /// </summary>
        public bool SignatureIsValid
        {
            get
            {
                bool returnValue;

                try
                {
                    if (Signature == null)
                    {
                        return false;
                    }

                    // Decoding once here turns bad base64 into a plain false result instead of an
                    // exception from the verify call below.
                    Convert.FromBase64String(Signature);
                }
                catch (FormatException)
                {
                    return false;
                }

                using (RSACryptoServiceProvider cryptoService = new RSACryptoServiceProvider())
                {
                    // Only the public key is embedded, so any copy of the program can check
                    // signatures but none can create them.
                    cryptoService.FromXmlString("<RSAKeyValue><Modulus>qSZ/hq2oUUUH8p5fWw13sC6KFKb7HVnQq9d/5bmn9nbd+f2NfZx/96erLBww22HvgJ9+2w5K44TAiuaKmpSrYzOKgaCIKY9SQgptCQFfH4rqmcPF9bgV0aMLFtAlbNc9XWfqJQobtaC9w4ssl8BnMfJ20h9su/iBsTgoh32ImyE=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>");
                    // The bytes signed and checked must match exactly, so both sides go through
                    // StringToBytes rather than an encoding that might differ.
                    returnValue = cryptoService.VerifyData(StringToBytes(Value), typeof(SHA256Managed), Convert.FromBase64String(Signature));
                }

                return returnValue;
            }
        }

        /// <summary>
        /// This will calculate the signature of the Value
        /// Note: This function will only succeed in signing if the corresponding private key is available
        /// </summary>
        public void SignWithKeyPairFromXmlString(string keyPair)
        {
            byte[] signature;
            using (RSACryptoServiceProvider cryptoService = new RSACryptoServiceProvider())
            {
                // The XML must include the private parameters; with only the public key, SignData
                // throws.
                cryptoService.FromXmlString(keyPair);

                signature = cryptoService.SignData(StringToBytes(Value), typeof(SHA256Managed));
                // Stored as base64 so the signature fits in a string attribute of the settings
                // entry.
                this[signatureprop] = Convert.ToBase64String(signature);

                // Self-check that the resulting signature validates correctly: 
                Trace.Assert(SignatureIsValid, "Signature just created could not be successfully verified");
            }
        }

        // The reason this isn't using something simple from .NET
        // is that this signing feature is intended to work in .NET CF also.
        private byte[] StringToBytes(string s)
        {
            // Two bytes per UTF-16 char, so "Ab" gives four bytes; a null string throws here.
            byte[] returnValue = new byte[s.Length * 2];
            for (int i = 0; i < s.Length; i++)
            {
                // BitConverter follows machine byte order, which is little-endian on the usual
                // Windows targets, so "A" becomes 0x41 0x00.
                byte[] b = BitConverter.GetBytes(s[i]);
                returnValue[i * 2] = b[0];
                returnValue[i * 2 + 1] = b[1];
            }

            return returnValue;
        }

        #region ConfiguratioElement overrides

        protected override System.Configuration.ConfigurationPropertyCollection Properties
        {
            get
            {
                // The static collection built in the type constructor is shared by every instance,
                // so all elements expose the same three attributes.
                return _Properties;
            }
        }

        #endregion
    }
}
