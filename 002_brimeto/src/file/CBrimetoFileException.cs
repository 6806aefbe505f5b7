using System;

namespace brimeto.file 
{
    /// <summary>
    /// generic exception for Brimeto file reading exceptions.
    /// </summary>
    public class CbrimetoFileException : System.Exception
    {
	    /// <summary>
	    /// The message is passed to the base exception unchanged; no inner exception is carried.
	    /// </summary>
	    public CbrimetoFileException(string errorMsg) : base(errorMsg) 
        { 
        }
    }
}
