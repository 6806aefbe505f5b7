using System;

namespace brimeto.rinex
{
   /// <summary>
   /// Thrown when an illegal use of Crinex is discovered or a file cannot be read.
   /// </summary>
   public class CrinexFileException : Exception
   {
      /// <summary>
      /// The message is passed unchanged to Exception, so it becomes Message; no inner exception is
      /// kept, so the cause must be written into the text.
      /// </summary>
      public CrinexFileException(string errorMsg)
         : base(errorMsg)
      {
      }
   }

   /// <summary>
   /// Thrown when a required RINEX record is missing.
   /// </summary>
   public class CrequiredRecordMissingException : Exception
   {
      /// <summary>
      /// Derives directly from Exception, not from CrinexFileException, so handlers catching the
      /// file exception do not catch this one.
      /// </summary>
      public CrequiredRecordMissingException(string errorMsg)
         : base(errorMsg)
      {
      }
   }

   /// <summary>
   /// Thrown when there is an error while reading RINEX files.
   /// </summary>
   public class CrinexReadingException : Exception
   {
      /// <summary>
      /// Constructor for this class where an error message can be provided.
      /// </summary>
      /// <param name="errorMsg">Error message.</param>
      public CrinexReadingException(string errorMsg)
         : base(errorMsg)
      {
      }
	
   }

}
