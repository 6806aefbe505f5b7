/*
 * Holds user-scoped settings on top of ApplicationSettingsBase. Each property reads or writes the
 * base indexer under a string key and casts the boxed result to its declared type. When the user
 * has no stored value, the base falls back to the text in the property's DefaultSettingValue
 * attribute, converted to that type. Callers share one instance through Default, which is wrapped
 * so that access from several threads is serialized. A setter only changes the value in memory
 * until Save is called on the same instance.
 */
using System;
using System.Configuration;
namespace brimeto.convertToRinex
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed class convertToRinex : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Built once, when the type is first used. ApplicationSettingsBase.Synchronized returns a
        /// wrapper that locks around settings access, which is why every caller should go through
        /// Default.
        /// </summary>
        private static convertToRinex defaultInstance = ((convertToRinex)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new convertToRinex())));
        /// <summary>
        /// The indexer key must equal the property name exactly. ApplicationSettingsBase looks
        /// settings up by that name and throws SettingsPropertyNotFoundException if a rename
        /// changes only one side.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AdjustObsAndClks
        {
            get
            {
                // The cast unboxes a value the base has already converted to bool. With no stored
                // user value, the attribute text "False" becomes false.
                return ((bool)(this["AdjustObsAndClks"]));
            }
            set
            {
                // The new value lives only in this instance's memory. It persists for the user
                // only after Save, and Reload or a fresh process without Save brings back the
                // stored or default value.
                this["AdjustObsAndClks"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Brimeto")]
        public string Agency
        {
            get
            {
                // A string setting can be set to null, and the cast then returns null. Nothing
                // here checks for empty text.
                return ((string)(this["Agency"]));
            }
            set
            {
                this["Agency"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AntennaInMotion
        {
            get
            {
                return ((bool)(this["AntennaInMotion"]));
            }
            set
            {
                this["AntennaInMotion"] = value;
            }
        }

        /// <summary>
        /// Returns the same synchronized instance on every call, so a change made by one caller is
        /// seen by all others in the process.
        /// </summary>
        public static convertToRinex Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool LogClockOffset
        {
            get
            {
                return ((bool)(this["LogClockOffset"]));
            }
            set
            {
                this["LogClockOffset"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool LogL1Doppler
        {
            get
            {
                return ((bool)(this["LogL1Doppler"]));
            }
            set
            {
                this["LogL1Doppler"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool LogSNR
        {
            get
            {
                return ((bool)(this["LogSNR"]));
            }
            set
            {
                this["LogSNR"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Observer Name")]
        public string Observer
        {
            get
            {
                return ((string)(this["Observer"]));
            }
            set
            {
                this["Observer"] = value;
            }
        }

        /// <summary>
        /// The default text "2" is converted to the byte 2. Any stored value must also fit a byte
        /// to load.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public byte OutFileVersion
        {
            get
            {
                return ((byte)(this["OutFileVersion"]));
            }
            set
            {
                this["OutFileVersion"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("CTR Operator")]
        public string RunBy
        {
            get
            {
                return ((string)(this["RunBy"]));
            }
            set
            {
                this["RunBy"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SuppressKinematicRecs
        {
            get
            {
                return ((bool)(this["SuppressKinematicRecs"]));
            }
            set
            {
                this["SuppressKinematicRecs"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SuppressMarkerNumberRecs
        {
            get
            {
                return ((bool)(this["SuppressMarkerNumberRecs"]));
            }
            set
            {
                this["SuppressMarkerNumberRecs"] = value;
            }
        }

        /// <summary>
        /// The default text "0" becomes 0.0. Stored text is parsed as a double when the setting is
        /// first read.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double TimeOffset
        {
            get
            {
                return ((double)(this["TimeOffset"]));
            }
            set
            {
                this["TimeOffset"] = value;
            }
        }

        /// <summary>
        /// The default "UTC" is kept as plain text, and no check here limits the value to any set
        /// of zone names.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("UTC")]
        public string TimeZone
        {
            get
            {
                return ((string)(this["TimeZone"]));
            }
            set
            {
                this["TimeZone"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool TruncateMarkerNames
        {
            get
            {
                return ((bool)(this["TruncateMarkerNames"]));
            }
            set
            {
                this["TruncateMarkerNames"] = value;
            }
        }


    /// <summary>
    /// A public constructor lets code build instances beyond Default. Such an instance is not the
    /// synchronized wrapper and keeps its own in-memory values.
    /// </summary>
    public convertToRinex()
    {
    }
        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e)
    {
            }

    private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e)
    {
            }
    }
}
