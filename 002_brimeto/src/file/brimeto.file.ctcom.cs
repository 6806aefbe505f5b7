using System;

namespace brimeto.file
{
    /// <summary>
    /// Maps a record's type and subtype to the matching CtcomRecord subclass. Unrecognised
    /// combinations never throw; they yield a CtcomUnknown so a converter can keep reading past
    /// them.
    /// </summary>
    public sealed class CtcomFactory
    {
        #region Public methods

        /// <summary>Creates a given record type
        /// </summary>
        /// <param name="header">Header that contains specific record type information
        /// </param>
        /// <returns>CtcomRecord of the specified subclass
        /// </returns>
        public static CtcomRecord createRecord(CtcomHeader header)
        {
            // The subtype is the one the header's status byte holds.
            return createRecord(header, header.status);
        }


        /// <summary>Creates a given record type
        /// </summary>
        /// <param name="_tcomRecord">Record whose type will be copied.  Data will NOT be copied
        /// </param>
        /// <returns>CtcomRecord of the specified subclass
        /// </returns>
        public static CtcomRecord createRecord(CtcomRecord _tcomRecord)
        {
            // A new instance of the argument's own subclass is returned; no data is carried over.
            return (CtcomRecord)Activator.CreateInstance(_tcomRecord.GetType(), true);
        }


        /// <summary>Creates a record object of the 1st version given the record type
        /// </summary>
        /// <param name="type">Specifies which record type to create (enumerated value from tcomType)
        /// </param>
        /// <returns>CtcomRecord of the specified subclass
        /// </returns>
        public static CtcomRecord createRecord(tcomType type)
        {
            return createRecord(type, 0);
        }


        /// <summary>Creates a record object of the given version number from the given header
        /// </summary>
        /// <param name="header">Header containing tcom record version information
        /// </param>
        /// <param name="subType">Record's subtype
        /// </param>
        /// <returns>CtcomRecord of the subclass version specified by subType
        /// </returns>
        public static CtcomRecord createRecord(CtcomHeader header, byte subType)
        {
            // The header's type byte is cast straight to tcomType, so a byte with no named value
            // reaches the outer default and becomes CtcomUnknown.
            CtcomRecord rec = createRecord((tcomType)header.type, subType);
            // The header is attached after construction, so the record shares the caller's header
            // object rather than holding a copy.
            rec.header = header;
            return rec;
        }


        /// <summary>Creates a given record type (both type and version specified)
        /// </summary>
        /// <param name="type">Record type
        /// </param>
        /// <param name="subType">Record's subtype/version number
        /// </param>
        /// <returns>CtcomRecord of the appropriate subclass
        /// </returns>
        public static CtcomRecord createRecord(tcomType type, byte subType)
        {
            // RET_TIME is handled before the switch and ignores subType, matching hasSubtype
            // reporting false for this type.
            if (type == tcomType.RET_TIME)
            {
                // Type 15: Time
                return new CtcomTypex15();
            }

            switch (type)
            {
                // This subtype interpretation is not specified in the COM
                // documentation, but is documented in the Survey 4.10 help.
                // Type 55: subtypes vary from 0-11 and 21
                case tcomType.RET_SVDATA:
                    // Subtypes 4 and 5 have no case, so they fall to the default like any value
                    // above 11 other than 21.
                    switch (subType)
                    {
                        case 0:
                            return new CtcomTypex55_0();
                        case 1:
                            return new CtcomTypex55_1();
                        case 2:
                            return new CtcomTypex55_2();
                        case 3:
                            return new CtcomTypex55_3();
                        case 6:
                            return new CtcomTypex55_6();
                        case 7:
                            return new CtcomTypex55_7();
                        case 8:
                            return new CtcomTypex55_8();
                        case 9:
                            return new CtcomTypex55_9();
                        case 10:
                            return new CtcomTypex55_10();
                        case 11:
                            return new CtcomTypex55_11();
                        case 21:
                            return new CtcomTypex55_21();
                        default:
                            return new CtcomUnknown();
                    }
                // End of Type 55

                // Raw data request
                case tcomType.GET_RAWDATA:
                    // A raw data request has no record class here and is treated like an
                    // unrecognised type.
                    return new CtcomUnknown();

                //------------------------------------------------------//
                //   Survey records
                //------------------------------------------------------//

                // Type 57: Survey records subtypes vary from 0-8
                case tcomType.RET_RAWDATA:
                    // Any subtype above 8 gives CtcomUnknown.
                    switch (subType)
                    {
                        case 0:
                            return new CtcomTypex57_0();
                        case 1:
                            return new CtcomTypex57_1();
                        case 2:
                            return new CtcomTypex57_2();
                        case 3:
                            return new CtcomTypex57_3();
                        case 4:
                            return new CtcomTypex57_4();
                        case 5:
                            return new CtcomTypex57_5();
                        case 6:
                            return new CtcomTypex57_6();
                        case 7:
                            return new CtcomTypex57_7();
                        case 8:
                            return new CtcomTypex57_8();
                        default:
                            return new CtcomUnknown();
                    }
                // End of Type 57

                // This is not a valid type or version - return an unknown record
                default:
                    return new CtcomUnknown();
            }
        }

        #endregion
    }
}
