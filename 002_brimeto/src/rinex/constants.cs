namespace brimeto.rinex
{
    public class constants
    {
        /// <summary>
        /// Fixed limits shared across the converter; changing one alters array sizes and range
        /// checks wherever they are used.
        /// </summary>
        public const ushort maxAuxHeaderRecTypes = 9;
        public const ushort maxAuxTypes =  3;
        public const ushort maxBdsID    = 35; 
        public const ushort maxClkHeaderRecTypes = 15;
        public const ushort maxClkTypes          = 5; 
        public const ushort maxComNavHeaderRecTypes = 8;
        public const ushort maxGalID    = 52;
        public const ushort maxGalNavHeaderRecTypes = 9;
        /// <summary>
        /// The GEO range is minGeoID to maxGeoID, 120 to 158, which gives 39 IDs.
        /// </summary>
        public const ushort maxGeoID    = 158;
        public const ushort maxGeoNavHeaderRecTypes = 7;
        public const ushort maxGeoRawHeaderRecTypes = 5;
        /// <summary>
        /// IDs are inclusive ranges starting at the matching min value, e.g. 1 to 24 gives 24
        /// slots.
        /// </summary>
        public const ushort maxGloID    = 24;
        public const ushort maxGloNavHeaderRecTypes = 9;
        public const ushort maxIrnssNavHeaderRecTypes = 8;
        public const ushort maxMetHeaderRecTypes  = 9;
        public const ushort maxMetTypes           = 6;
        public const ushort maxNavHeaderRecTypes  = 8;
        public const ushort maxObsHeaderRecTypes = 26;
        /// <summary>
        /// One less than numObsTypes; the other max/num pairs differ by one in the same way (aux
        /// 3/4, clk 5/6, met 6/7).
        /// </summary>
        public const ushort maxObsTypes          = 29;
        public const ushort maxPrnID                = 32;
        /// <summary>
        /// The QZSS range is minQzssID to maxQzssID, 193 to 197, which gives 5 IDs.
        /// </summary>
        public const ushort maxQzssID               = 197;
        public const ushort maxQzssNavHeaderRecTypes = 8;
        public const ushort maxSatPerEpoch          = 49;

        // Minimum ID numbers for satellites
        public const ushort minBdsID = 1;
        public const ushort minGalID = 1;
        /// <summary>
        /// The minimum IDs are not all 1, so an index derived from an ID must subtract the matching
        /// min value.
        /// </summary>
        public const ushort minGeoID = 120;
        public const ushort minGloID = 1;
        public const ushort minPrnID = 1;
        public const ushort minQzssID = 193;
        public const ushort numAuxTypes   = 4;
        public const ushort numClkTypes   = 6;
        public const ushort numMetTypes   = 7;
        // number of observations in a RAW file
        public const ushort numObsTypes   = 30;
        // number of required Aux Header Records;
        public const ushort numReqrAuxHeaderRec = 7;

        // number of required Clock Header Records;
        public const ushort numReqrClkHeaderRec  = 4;

        // number of required Met  Header Records;
        public const ushort numReqrMetHeaderRec   =  7;

        // Rinex .nav files: number of required Nav Header Records
        public const ushort numReqrNavHeaderRec   = 3;

        // Rinex .obs file: number of required Obs Header Records
        public const ushort numReqrObsHeaderRec   = 12;
        // RINEX standard rec size (+1 for special char separators)
        public const ushort rinexRecSize          = 83;
    }
}
