using System;

namespace brimeto.file
{
    /// <summary>
    /// Exception thrown when a required record is missing in Brimeto file.
    /// </summary>
    public class CrequiredRecordMissingException : System.Exception
    {
	    /// <summary>
	    /// Raised when a required record is absent; the message passes to the base unchanged.
	    /// </summary>
	    public CrequiredRecordMissingException(string errorMsg) : base(errorMsg) 
        { 
        }
    }
}  //end of namespace
