/*
 * A serializable pair holding an option's key and an untyped value; both public fields stay
 * writable after construction.
 */
namespace Brimeto.DiskIO
{
    using System;
    using System.Runtime.CompilerServices;

    [Serializable]
    public class OptionItem
    {
        public string Key;
        public object Value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public OptionItem(string Key, object Value)
        {
            this.Key = Key;
            this.Value = Value;
        }
    }
}
