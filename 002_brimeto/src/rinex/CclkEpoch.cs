/*
 * Holds one epoch of clock data (bias, rate, acceleration and their sigmas) for a named receiver
 * or satellite, and writes it as a RINEX clock data record. The setters for type and epoch check
 * their input: an unknown type becomes noClk, and an epoch outside 1980 to 2079 becomes
 * CdateTime.invalidTime. ToString writes the type code, name, date and value count, then writes as
 * many values as that count asks for. The first two values go on the first line and up to four
 * more go on a second line, each built by CrinexFile.fortranDFormat. The static constructor sets
 * the shared format and time bounds before any instance uses them.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using brimeto.datetime;

namespace brimeto.rinex
{
   /// <summary>Class for handling 1 epoch of receiver clock offset data from 1 receiver</summary>
   public class CclkEpoch
   {
      /// <summary>
      /// Inclusive bounds shared by every instance and used only by the epochTime setter.
      /// </summary>
      static CdateTime     minTime;
      static CdateTime     maxTime;
      private double       clkAccel;
      private double       clkAccelSigma;
      private double       clkBias;
      private double       clkBiasSigma;
      private clkTypeT     clkType;
      private double       clkRate;
      private double       clkRateSigma;
      private CdateTime    epoch;
      private ushort       numValues;
      private string       name;
      /// <summary>
      /// A new NumberFormatInfo is culture-independent, so output uses a period as the decimal
      /// point whatever the current culture is.
      /// </summary>
      static NumberFormatInfo numFormat;

      /// <summary>Constructor</summary>
      public CclkEpoch()
      {
         // Goes through the setter, so invalidTime is checked against the bounds like any other
         // value. The name starts as an empty string, not null.
         epochTime = CdateTime.invalidTime;
         rcvrSatName = "";
      }

      /// <summary>
      /// Runs before the first instance is built, so the bounds already exist when the instance
      /// constructor calls the epochTime setter.
      /// </summary>
      static CclkEpoch()
      {
         numFormat = new NumberFormatInfo();
         minTime = new CdateTime(1980, 1, 1, 0, 0, 0.0);
         maxTime = new CdateTime(2079, 12, 31, 23, 59, 59.999);
      }

      /// <summary>Convert data to text string</summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public override string ToString()
      {
         string                text;
         StringWriter          stwr;
         YMDHMS                yr;

         
         // The writer takes numFormat as its format provider, so every formatted Write below uses
         // the invariant separators.
         stwr     = new StringWriter(numFormat);

         yr = epochTime.getYMDHMS();

         // This default is kept when the type is noClk, so the record always starts with a
         // two-letter code.
         text = "AS";

         if (clockDataType == clkTypeT.AR)
            text = "AR";
         else if (clockDataType == clkTypeT.AS)
            text = "AS";
         else if (clockDataType == clkTypeT.CR)
            text = "CR";
         else if (clockDataType == clkTypeT.DR)
            text = "DR";
         else if (clockDataType == clkTypeT.MS)
            text = "MS";

         stwr.Write("{0}", text);
         stwr.Write(" {0}", rcvrSatName);
         stwr.Write(" {0}", yr.year);
         stwr.Write(" {0:00}", yr.month);
         stwr.Write(" {0:00}", yr.day);
         stwr.Write(" {0:00}", yr.hour);
         stwr.Write(" {0:00}", yr.min);
         // Seconds are padded to two digits with six decimals, for example 5.25 becomes
         // "05.250000".
         stwr.Write(" {0:00.000000}", yr.sec);
         // Count is written as given, even above six, though at most six values are ever output.
         // The count takes 3 columns and the values start 3 columns after it, in column 41.
         stwr.Write("{0,3}   ", numDataValues);

         // Values follow a fixed order: bias, bias sigma, rate, rate sigma, acceleration,
         // acceleration sigma. A count of n writes the first n of them, so a count of 3 puts bias
         // and sigma on line one and only the rate on line two.
         if (numDataValues >= 1)
         {
            // The first value on each line is 19 wide and later ones are 20, all with 12 decimals.
            stwr.Write(CrinexFile.fortranDFormat(clockBias, 19, 12));
         }

         if (numDataValues >= 2)
         {
            stwr.Write(CrinexFile.fortranDFormat(clockBiasSigma, 20, 12));
         }

         // The first line always ends here, even with a count of zero.
         stwr.WriteLine();

         if (numDataValues >= 3)
         {
            stwr.Write(CrinexFile.fortranDFormat(clockRate, 19, 12));

            if (numDataValues >= 4)
            {
               stwr.Write(CrinexFile.fortranDFormat(clockRateSigma, 20, 12));
            }

            if (numDataValues >= 5)
            {
               stwr.Write(CrinexFile.fortranDFormat(clockAcceleration, 20, 12));
            }

            if (numDataValues >= 6)
            {
               stwr.Write(CrinexFile.fortranDFormat(clockAccelSigma, 20, 12));
            }

            stwr.WriteLine();
         }

         return stwr.ToString();
      }

      /// <summary>Clock acceleration (sec/sec**2)</summary>
      public double clockAcceleration
      {
         get {return clkAccel;}
         set {clkAccel = value;}
      }

      /// <summary>Clock acceleration sigma (sec/sec**2)</summary>
      public double clockAccelSigma
      {
         get {return clkAccelSigma;}
         set {clkAccelSigma = value;}
      }

      /// <summary>Clock bias (sec)</summary>
      public double clockBias
      {
         get {return clkBias;}
         set {clkBias = value;}
      }
   
      /// <summary>Clock bias sigma (sec)</summary>
      public double clockBiasSigma
      {
         get {return clkBiasSigma;}
         set {clkBiasSigma = value;}
      }
   
      /// <summary>Clock data type</summary>
      public clkTypeT clockDataType
      {
         get {return clkType;}
         set 
         {
            // Any value outside the five known types, including noClk itself, is stored as noClk.
            if (value != clkTypeT.AR && value != clkTypeT.AS &&
                value != clkTypeT.CR && value != clkTypeT.DR &&
                value != clkTypeT.MS)
            {
               clkType = clkTypeT.noClk;
            }
            else
               clkType = value;
         }
      }
   
      /// <summary>Clock rate</summary>
      public double clockRate
      {
         get {return clkRate;}
         set {clkRate = value;}
      }
   
      /// <summary>Clock rate sigma</summary>
      public double clockRateSigma
      {
         get {return clkRateSigma;}
         set {clkRateSigma = value;}
      }
   
      /// <summary>Epoch time</summary>
      public CdateTime epochTime
      {
         get {return epoch;}
         set 
         {
            // For example, a time in 1979 is stored as invalidTime.
            if (value >= minTime && value <= maxTime)
               epoch = value;
            else
               epoch = CdateTime.invalidTime;
         }
      }
   
      /// <summary>Number of clock parameters this epoch</summary>
      public ushort numDataValues
      {
         // Nothing checks this count against the values that were actually set.
         get {return numValues;}
         set {numValues = value;}
      }
   
      /// <summary>Receiver or satellite name</summary>
      public string rcvrSatName
      {
         get {return name;}
         set {name = value;}
      }
   }
} 
