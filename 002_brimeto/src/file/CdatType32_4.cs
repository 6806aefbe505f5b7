/*
 * Holds one type 32, subtype 4 record as sixteen fields and moves it to and from a binary stream
 * in a fixed 61-byte layout. readFromStream fills the fields through their properties in one fixed
 * order, and writeToStream emits them in the same order, so a record written by one is read back
 * by the other. bufferedSize reports the byte count of that layout. The properties are plain
 * get/set wrappers over the private fields, with no checks. Every member carries NoInlining, so
 * the JIT keeps each one as its own call.
 */
using System;
using System.Linq;
using System.IO;
using brimeto.file; 
using System.Runtime.CompilerServices; 

namespace brimeto.file
{
   //-------------------------------------------------------------------
   //
   // CdatType32_4
   //
   //-------------------------------------------------------------------

   public class CdatType32_4 : CdatRecord
   {
      /// <summary>
      /// Each field holds the last value read or set; until then it stays at its type's default of
      /// zero, because the constructor body assigns nothing.
      /// </summary>
      private double _a0;
      private double _a1;
      private double _ai0;
      private double _ai1;
      private double _ai2;
      private Int16 _deltaTls;
      private byte _flags;
      private byte _satelliteID;
      /// <summary>
      /// sf is kept as a double but crosses the stream as one byte. A read widens that byte to a
      /// value from 0 to 255. A write converts back with Convert.ToByte, which rounds a fractional
      /// value to the nearest whole number (ties go to even, so 2.5 gives 2) and throws
      /// OverflowException outside 0–255.
      /// </summary>
      private double _sf;
      private byte _source;
      private byte _subType;
      private UInt32 _tot;
      private UInt32 _tow;
      private UInt16 _week;
      private UInt16 _wnlsf;
      private UInt16 _wnot;
      //--------------------------------------------------
      // create  a type 32 subtype 4 record
      //--------------------------------------------------

      [MethodImpl (MethodImplOptions.NoInlining)] public
      CdatType32_4 ()
         : base (datType.t32, (byte) 4)
      {
      }
      // returns the buffered size of this type

      [MethodImpl (MethodImplOptions.NoInlining)] public
      override
      int bufferedSize ()
      {
         // 61 is the sum of the sizes writeToStream emits: four single bytes, week 2, tow 4, three
         // doubles 24, sf 1, two doubles 16, deltaTls 2, tot 4, wnot 2 and wnlsf 2, so 4 + 2 + 4 +
         // 24 + 1 + 16 + 2 + 4 + 2 + 2 = 61. Changing any field's width or count means changing
         // this number too.
         return 61;
      }
      //--------------------------------------------------
      // read from stream
      //--------------------------------------------------

      [MethodImpl (MethodImplOptions.NoInlining)] public
      override
      void readFromStream (BinaryReader inStream)
      {
         // Reads follow stream order, little-endian as BinaryReader always is, and each width
         // follows the property's type. By offset, the four single bytes occupy 0–3, week 4–5, tow
         // 6–9, ai0 to ai2 10–33, sf 34, a0 and a1 35–50, deltaTls 51–52, tot 53–56, wnot 57–58
         // and wnlsf 59–60.
         subType = inStream.ReadByte ();
         satelliteID = inStream.ReadByte ();
         source = inStream.ReadByte ();
         flags = inStream.ReadByte ();
         week = inStream.ReadUInt16 ();
         tow = inStream.ReadUInt32 ();
         ai0 = inStream.ReadDouble ();
         ai1 = inStream.ReadDouble ();
         ai2 = inStream.ReadDouble ();
         // ReadByte for sf matches the single byte that is written, not an 8-byte double; reading
         // a double here would shift every later field by seven bytes.
         sf = inStream.ReadByte ();
         a0 = inStream.ReadDouble ();
         a1 = inStream.ReadDouble ();
         deltaTls = inStream.ReadInt16 ();
         tot = inStream.ReadUInt32 ();
         wnot = inStream.ReadUInt16 ();
         // If the stream ends early, the read in progress throws EndOfStreamException and the
         // fields already assigned keep their new values, so the record is left partly updated.
         wnlsf = inStream.ReadUInt16 ();
      }
      //--------------------------------------------------
      // write to a stream
      //--------------------------------------------------

      [MethodImpl (MethodImplOptions.NoInlining)] public
      override
      void writeToStream (BinaryWriter outStream)
      {
         // Each Write overload is picked by the argument's static type, so the property types set
         // the emitted widths. Reordering these lines or changing a property's type breaks the
         // match with readFromStream and bufferedSize.
         outStream.Write (subType);
         outStream.Write (satelliteID);
         outStream.Write (source);
         outStream.Write (flags);
         outStream.Write (week);
         outStream.Write (tow);
         outStream.Write (ai0);
         outStream.Write (ai1);
         outStream.Write (ai2);
         // sf goes out as the single byte that readFromStream reads.
         outStream.Write (Convert.ToByte (sf));
         outStream.Write (a0);
         outStream.Write (a1);
         outStream.Write (deltaTls);
         outStream.Write (tot);
         outStream.Write (wnot);
         outStream.Write (wnlsf);
      }

      public
      double a0
      {
         [MethodImpl (MethodImplOptions.NoInlining)]
         get
         {
            return _a0;
         }
         [MethodImpl (MethodImplOptions.NoInlining)]
         set
         {
            _a0 = value;
         }
      }

      public
      double a1
      {
         [MethodImpl (MethodImplOptions.NoInlining)]
         get
         {
            return _a1;
         }
         [MethodImpl (MethodImplOptions.NoInlining)]
         set
         {
            _a1 = value;
         }
      }

      public
      double ai0
      {
         [MethodImpl (MethodImplOptions.NoInlining)]
         get
         {
            return _ai0;
         }
         [MethodImpl (MethodImplOptions.NoInlining)]
         set
         {
            _ai0 = value;
         }
      }

      public
      double ai1
      {
         [MethodImpl (MethodImplOptions.NoInlining)]
         get
         {
            return _ai1;
         }
         [MethodImpl (MethodImplOptions.NoInlining)]
         set
         {
            _ai1 = value;
         }
      }

      public
      double ai2
      {
         [MethodImpl (MethodImplOptions.NoInlining)]
         get
         {
            return _ai2;
         }
         [MethodImpl (MethodImplOptions.NoInlining)]
         set
         {
            _ai2 = value;
         }
      }

      /// <summary>
      /// deltaTls is the only signed field of this record and travels as a two's-complement Int16,
      /// so −1 is written as the bytes FF FF.
      /// </summary>
      public
      Int16 deltaTls
      {
         [MethodImpl (MethodImplOptions.NoInlining)]
         get
         {
            return _deltaTls;
         }
         [MethodImpl (MethodImplOptions.NoInlining)]
         set
         {
            _deltaTls = value;
         }
      }

      public
      byte flags
      {
         [MethodImpl (MethodImplOptions.NoInlining)]
         get
         {
            return _flags;
         }
         [MethodImpl (MethodImplOptions.NoInlining)]
         set
         {
            _flags = value;
         }
      }

      public
      byte satelliteID
      {
         [MethodImpl (MethodImplOptions.NoInlining)]
         get
         {
            return _satelliteID;
         }
         [MethodImpl (MethodImplOptions.NoInlining)]
         set
         {
            _satelliteID = value;
         }
      }

      public
      double sf
      {
         [MethodImpl (MethodImplOptions.NoInlining)]
         get
         {
            return _sf;
         }
         [MethodImpl (MethodImplOptions.NoInlining)]
         set
         {
            _sf = value;
         }
      }

      public
      byte source
      {
         [MethodImpl (MethodImplOptions.NoInlining)]
         get
         {
            return _source;
         }
         [MethodImpl (MethodImplOptions.NoInlining)]
         set
         {
            _source = value;
         }
      }

      public
      byte subType
      {
         [MethodImpl (MethodImplOptions.NoInlining)]
         get
         {
            return _subType;
         }
         [MethodImpl (MethodImplOptions.NoInlining)]
         set
         {
            _subType = value;
         }
      }

      /// <summary>
      /// tot and tow are unsigned 32-bit values on the stream, while week, wnot and wnlsf are
      /// unsigned 16-bit values.
      /// </summary>
      public
      UInt32 tot
      {
         [MethodImpl (MethodImplOptions.NoInlining)]
         get
         {
            return _tot;
         }
         [MethodImpl (MethodImplOptions.NoInlining)]
         set
         {
            _tot = value;
         }
      }

      public
      UInt32 tow
      {
         [MethodImpl (MethodImplOptions.NoInlining)]
         get
         {
            return _tow;
         }
         [MethodImpl (MethodImplOptions.NoInlining)]
         set
         {
            _tow = value;
         }
      }

      public
      UInt16 week
      {
         [MethodImpl (MethodImplOptions.NoInlining)]
         get
         {
            return _week;
         }
         [MethodImpl (MethodImplOptions.NoInlining)]
         set
         {
            _week = value;
         }
      }

      public
      UInt16 wnlsf
      {
         [MethodImpl (MethodImplOptions.NoInlining)]
         get
         {
            return _wnlsf;
         }
         [MethodImpl (MethodImplOptions.NoInlining)]
         set
         {
            _wnlsf = value;
         }
      }

      public
      UInt16 wnot
      {
         [MethodImpl (MethodImplOptions.NoInlining)]
         get
         {
            return _wnot;
         }
         [MethodImpl (MethodImplOptions.NoInlining)]
         set
         {
            _wnot = value;
         }
      }
   }
}
