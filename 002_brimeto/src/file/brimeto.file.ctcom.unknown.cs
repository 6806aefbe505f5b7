/*
 * Record for unrecognized types or subtypes; its packing and unpacking handle no data and return
 * zero.
 */
using System;

namespace brimeto.file
{
    public class CtcomUnknown : CtcomRecord
    {
        internal override UInt32 unpackData()
        {
            return 0;
        }

        internal override UInt32 packData()
        {
            return 0;
        }
    }
}
