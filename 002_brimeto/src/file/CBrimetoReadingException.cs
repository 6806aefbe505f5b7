using System;

namespace brimeto.file 
{
    /// <summary>
    /// exception class for Brimeto file reading exceptions.
    /// </summary>
    public class CbrimetoReadingException : System.Exception
    {
	    /// <summary>
	    /// Raised when reading a record fails; the message passes to the base unchanged.
	    /// </summary>
	    public CbrimetoReadingException(string errorMsg) : base(errorMsg) 
        { 
        }
    }
}  //end of namespace
