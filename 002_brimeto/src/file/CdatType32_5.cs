/*
 * Holds one type 32, subtype 5 record of fifteen fields and serializes it in a fixed 95-byte
 * binary layout. readFromStream and writeToStream walk the fields in the same order through the
 * properties, and bufferedSize reports the length of that layout. The properties are unchecked
 * get/set wrappers over private fields. Every member carries NoInlining, so the JIT keeps each one
 * as a separate call.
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
   // CdatType32_5
   //
   //-------------------------------------------------------------------

   public class CdatType32_5 : CdatRecord
   {
      /// <summary>
      /// Each field is zero until readFromStream or a setter assigns it, because the constructor
      /// body sets nothing.
      /// </summary>
      private double _a0;
      private double _a1;
      private double _alpha0;
      private double _alpha1;
      private double _alpha2;
      private double _alpha3;
      private double _beta0;
      private double _beta1;
      private double _beta2;
      private double _beta3;
      private Int16 _delta_t_LS;
      private Int16 _delta_t_LSF;
      private byte _subType;
      /// <summary>
      /// Unlike in the subtype 4 record, tot here is a double, so it takes eight bytes on the
      /// stream rather than four.
      /// </summary>
      private double _tot;
      /// <summary>
      /// WN_t is a signed Int16 read with ReadInt16, so it holds −32768 to 32767, and a stream word
      /// of FF FF comes back as −1.
      /// </summary>
      private Int16 _WN_t;
      //--------------------------------------------------
      // create  a type 32 subtype 5 record
      //--------------------------------------------------

      [MethodImpl (MethodImplOptions.NoInlining)] public
      CdatType32_5 ()
         : base (datType.t32, (byte) 5)
      {
      }
      //--------------------------------------------------
      // returns the buffered size of this type
      //--------------------------------------------------

      [MethodImpl (MethodImplOptions.NoInlining)] public
      override
      int bufferedSize ()
      {
         // 95 equals the bytes writeToStream emits: one subtype byte plus eleven 8-byte doubles
         // plus three 2-byte values, 1 + 11 × 8 + 3 × 2 = 95.
         return 95;
      }
      //--------------------------------------------------
      // read from stream
      //--------------------------------------------------

      [MethodImpl (MethodImplOptions.NoInlining)] public
      override
      void readFromStream (BinaryReader inStream)
      {
         // Field offsets in the stream are subType 0, alpha0 to alpha3 1–32, beta0 to beta3 33–64,
         // a1 65–72, a0 73–80, tot 81–88, delta_t_LS 89–90, delta_t_LSF 91–92 and WN_t 93–94, all
         // little-endian as BinaryReader reads them.
         subType = inStream.ReadByte ();
         alpha0 = inStream.ReadDouble ();
         alpha1 = inStream.ReadDouble ();
         alpha2 = inStream.ReadDouble ();
         alpha3 = inStream.ReadDouble ();
         beta0 = inStream.ReadDouble ();
         beta1 = inStream.ReadDouble ();
         beta2 = inStream.ReadDouble ();
         beta3 = inStream.ReadDouble ();
         // In this layout a1 comes before a0, the reverse of the subtype 4 record. writeToStream
         // keeps the same order, and swapping either pair of lines alone would silently exchange
         // the two values.
         a1 = inStream.ReadDouble ();
         a0 = inStream.ReadDouble ();
         tot = inStream.ReadDouble ();
         delta_t_LS = inStream.ReadInt16 ();
         delta_t_LSF = inStream.ReadInt16 ();
         // A stream shorter than 95 bytes makes the next read throw EndOfStreamException, and the
         // fields read so far are already overwritten.
         WN_t = inStream.ReadInt16 ();
      }
      // REDEFINITION Of METHOD FROM BASE CLASS
      //--------------------------------------------------
      // write to a stream
      //--------------------------------------------------

      [MethodImpl (MethodImplOptions.NoInlining)] public
      override
      void writeToStream (BinaryWriter outStream)
      {
         // The write order mirrors readFromStream, so a record round-trips through all its
         // fields.
         outStream.Write (subType);
         outStream.Write (alpha0);
         outStream.Write (alpha1);
         outStream.Write (alpha2);
         outStream.Write (alpha3);
         outStream.Write (beta0);
         outStream.Write (beta1);
         outStream.Write (beta2);
         outStream.Write (beta3);
         // a1 is written before a0 so the two land at the offsets 65 and 73 that readFromStream
         // expects.
         outStream.Write (a1);
         outStream.Write (a0);
         outStream.Write (tot);
         outStream.Write (delta_t_LS);
         outStream.Write (delta_t_LSF);
         // Every value written is a double, an Int16 or a byte, so the emitted length never varies
         // with the field values.
         outStream.Write (WN_t);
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
      double alpha0
      {
         [MethodImpl (MethodImplOptions.NoInlining)]
         get
         {
            return _alpha0;
         }
         [MethodImpl (MethodImplOptions.NoInlining)]
         set
         {
            _alpha0 = value;
         }
      }

      public
      double alpha1
      {
         [MethodImpl (MethodImplOptions.NoInlining)]
         get
         {
            return _alpha1;
         }
         [MethodImpl (MethodImplOptions.NoInlining)]
         set
         {
            _alpha1 = value;
         }
      }

      public
      double alpha2
      {
         [MethodImpl (MethodImplOptions.NoInlining)]
         get
         {
            return _alpha2;
         }
         [MethodImpl (MethodImplOptions.NoInlining)]
         set
         {
            _alpha2 = value;
         }
      }

      public
      double alpha3
      {
         [MethodImpl (MethodImplOptions.NoInlining)]
         get
         {
            return _alpha3;
         }
         [MethodImpl (MethodImplOptions.NoInlining)]
         set
         {
            _alpha3 = value;
         }
      }

      public
      double beta0
      {
         [MethodImpl (MethodImplOptions.NoInlining)]
         get
         {
            return _beta0;
         }
         [MethodImpl (MethodImplOptions.NoInlining)]
         set
         {
            _beta0 = value;
         }
      }

      public
      double beta1
      {
         [MethodImpl (MethodImplOptions.NoInlining)]
         get
         {
            return _beta1;
         }
         [MethodImpl (MethodImplOptions.NoInlining)]
         set
         {
            _beta1 = value;
         }
      }

      public
      double beta2
      {
         [MethodImpl (MethodImplOptions.NoInlining)]
         get
         {
            return _beta2;
         }
         [MethodImpl (MethodImplOptions.NoInlining)]
         set
         {
            _beta2 = value;
         }
      }

      public
      double beta3
      {
         [MethodImpl (MethodImplOptions.NoInlining)]
         get
         {
            return _beta3;
         }
         [MethodImpl (MethodImplOptions.NoInlining)]
         set
         {
            _beta3 = value;
         }
      }

      /// <summary>
      /// delta_t_LS and delta_t_LSF are signed 16-bit values, so negative numbers round-trip as
      /// two's complement; a value of −2 leaves the writer as the bytes FE FF.
      /// </summary>
      public
      Int16 delta_t_LS
      {
         [MethodImpl (MethodImplOptions.NoInlining)]
         get
         {
            return _delta_t_LS;
         }
         [MethodImpl (MethodImplOptions.NoInlining)]
         set
         {
            _delta_t_LS = value;
         }
      }

      public
      Int16 delta_t_LSF
      {
         [MethodImpl (MethodImplOptions.NoInlining)]
         get
         {
            return _delta_t_LSF;
         }
         [MethodImpl (MethodImplOptions.NoInlining)]
         set
         {
            _delta_t_LSF = value;
         }
      }

      /// <summary>
      /// subType receives the first stream byte; this private backing field is separate from the
      /// subtype value passed to the base constructor.
      /// </summary>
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
      /// tot accepts any double, including NaN or infinity, with no check, and writeToStream emits
      /// it as an 8-byte IEEE 754 value.
      /// </summary>
      public
      double tot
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
      Int16 WN_t
      {
         [MethodImpl (MethodImplOptions.NoInlining)]
         get
         {
            return _WN_t;
         }
         [MethodImpl (MethodImplOptions.NoInlining)]
         set
         {
            _WN_t = value;
         }
      }
   }
}
