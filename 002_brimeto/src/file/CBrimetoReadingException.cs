using System;

namespace brimeto.file 
{
    /// <summary>
    /// exception class for Brimeto file reading exceptions.
    /// </summary>
    public class CbrimetoReadingException : System.Exception
    {
	    /// <summary>
	    /// Resource key of the message for a decode called where it does not apply.
	    /// </summary>
	    public const string m_sceInvalidContextStr = "sceInvalidContext";

	    /// <summary>
	    /// Raised when reading a record fails; the message passes to the base unchanged.
	    /// </summary>
	    public CbrimetoReadingException(string errorMsg) : base(errorMsg) 
        { 
        }
    }
}  //end of namespace
