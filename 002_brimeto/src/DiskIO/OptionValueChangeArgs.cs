/*
 * Event data for a change to one option, carrying its key and its values before and after the
 * change. The constructor fills all three through the property setters, and each property only
 * reads or writes its backing field.
 */
namespace Brimeto.DiskIO
{
    using System;
    using System.Runtime.CompilerServices;

    public class OptionValueChangeArgs : EventArgs
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OptionValueChangeArgs(string key, object oldValue, object newValue)
        {
            Key = key;
            OldValue = oldValue;
            NewValue = newValue;
        }

        /// <summary>
        /// Backing fields for Key, OldValue and NewValue. The setters are public, so any code
        /// holding these args can overwrite them.
        /// </summary>
        private string keyName;
        private object previousValue;
        private object currentValue;

        public string Key
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => keyName;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set => keyName = value;
        }

        public object OldValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => previousValue;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set => previousValue = value;
        }

        public object NewValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => currentValue;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set => currentValue = value;
        }
    }
}
