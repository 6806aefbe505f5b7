using System;

namespace brimeto.file
{
    public class CtcomUnknown : CtcomRecord
    {
        internal override UInt32 getInternalDataSize()
        {
            return 0;
        }

        internal override UInt32 getStructureOffset()
        {
            return 0;
        }
    }
}
