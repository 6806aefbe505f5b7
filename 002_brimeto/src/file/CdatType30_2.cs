/*
 * Reads and writes a record made of a block count followed by up to five length-prefixed blocks of
 * one-byte settings, in the fixed order RTK, CMR, RTCM, options and receiver. readFromStream takes
 * each present block's length byte and fills only as many known fields as that length covers,
 * keeps any further bytes of the block in that block's extra array, and skips blocks past the
 * fifth. writeToStream emits all five blocks from the same fields, each step guarded by the stored
 * length, and bufferedSize derives the byte count from those lengths. The properties expose the
 * lengths read-only and the individual settings read-write.
 */
using System;
using System.IO;

namespace brimeto.file {
   public class CdatType30_2 : CdatRecord {
      /// <summary>
      /// Each *InfoLen field holds the length byte read for its block and decides how many of that
      /// block's fields are read, written and counted in bufferedSize.
      /// </summary>
      private byte          _cmrInfoLen;
      /// <summary>
      /// Each *Extra array holds the bytes of a block beyond its known fields and is set only when
      /// the block is longer than those fields.
      /// </summary>
      private byte[]        _cmrExtra;
      private byte          _cmrInput,
                            _cmrOutput,
                            _cmrPlus,
                            _nBlocks = 5,
                            _opt10HzMeasurements,
                            _opt1ppsEnabled,
                            _opt20HzMeasurements,
                            _optDatalogging,
                            _optEventMarkerEnabled,
                            _optExtTimeInput,
                            _optInfoLen;
      private byte[]        _optExtra;
      private byte          _optRT17SupportEnabled,
                            _optTrimCAN,
                            _rtcmInfoLen;
      private byte[]        _rtcmExtra;
      private byte          _rtcmInput,
                            _rtcmOutput,
                            _rtcmVersion,
                            _rtkFastStatic,
                            _rtkInfoLen;
      private byte[]        _rtkExtra;
      private byte          _rtkMovingBase,
                            _rtkOTF,
                            _rxInfoLen;
      private byte[]        _rxExtra;
      private byte          _rxMultibaseSupport,
                            _rxMultipathSuppressionType,
                            _rxPCodeSupport;

      /// <summary>
      /// The lengths have getters only and change only through readFromStream, so the field layout
      /// stays fixed once a record has been read.
      /// </summary>
      public byte optInfoLen {
         get {
            return _optInfoLen;
         }
      }

      public byte nBlocks {
         get {
            return _nBlocks;
         }
      }

      public byte rtkInfoLen {
         get {
            return _rtkInfoLen;
         }
      }

      public byte rtcmInfoLen {
         get {
            return _rtcmInfoLen;
         }
      }

      public byte rxInfoLen {
         get {
            return _rxInfoLen;
         }
      }

      public byte cmrInfoLen {
         get {
            return _cmrInfoLen;
         }
      }

      /// <summary>
      /// Setters change a value but not its block length, so a field beyond its block's length is
      /// not written; with optInfoLen 5, for example, a new opt20HzMeasurements value does not
      /// reach the output.
      /// </summary>
      public byte optDatalogging {
         get {
            return _optDatalogging;
         }
         set {
            _optDatalogging = value;
         }
      }

      public byte optTrimCAN {
         get {
            return _optTrimCAN;
         }
         set {
            _optTrimCAN = value;
         }
      }

      public byte optRT17SupportEnabled {
         get {
            return _optRT17SupportEnabled;
         }
         set {
            _optRT17SupportEnabled = value;
         }
      }

      public byte optEventMarkerEnabled {
         get {
            return _optEventMarkerEnabled;
         }
         set {
            _optEventMarkerEnabled = value;
         }
      }

      public byte optExtTimeInput {
         get {
            return _optExtTimeInput;
         }
         set {
            _optExtTimeInput = value;
         }
      }

      public byte opt10HzMeasurements {
         get {
            return _opt10HzMeasurements;
         }
         set {
            _opt10HzMeasurements = value;
         }
      }

      public byte opt1ppsEnabled {
         get {
            return _opt1ppsEnabled;
         }
         set {
            _opt1ppsEnabled = value;
         }
      }

      public byte opt20HzMeasurements {
         get {
            return _opt20HzMeasurements;
         }
         set {
            _opt20HzMeasurements = value;
         }
      }

      public byte rtkMovingBase {
         get {
            return _rtkMovingBase;
         }
         set {
            _rtkMovingBase = value;
         }
      }

      public byte rtkFastStatic {
         get {
            return _rtkFastStatic;
         }
         set {
            _rtkFastStatic = value;
         }
      }

      public byte rtkOTF {
         get {
            return _rtkOTF;
         }
         set {
            _rtkOTF = value;
         }
      }

      public byte rtcmOutput {
         get {
            return _rtcmOutput;
         }
         set {
            _rtcmOutput = value;
         }
      }

      public byte rtcmInput {
         get {
            return _rtcmInput;
         }
         set {
            _rtcmInput = value;
         }
      }

      public byte rtcmVersion {
         get {
            return _rtcmVersion;
         }
         set {
            _rtcmVersion = value;
         }
      }

      public byte rxMultipathSuppressionType {
         get {
            return _rxMultipathSuppressionType;
         }
         set {
            _rxMultipathSuppressionType = value;
         }
      }

      public byte rxMultibaseSupport {
         get {
            return _rxMultibaseSupport;
         }
         set {
            _rxMultibaseSupport = value;
         }
      }

      public byte rxPCodeSupport {
         get {
            return _rxPCodeSupport;
         }
         set {
            _rxPCodeSupport = value;
         }
      }

      public byte cmrOutput {
         get {
            return _cmrOutput;
         }
         set {
            _cmrOutput = value;
         }
      }

      public byte cmrInput {
         get {
            return _cmrInput;
         }
         set {
            _cmrInput = value;
         }
      }

      public byte cmrPlus {
         get {
            return _cmrPlus;
         }
         set {
            _cmrPlus = value;
         }
      }

      public override Int32 bufferedSize() {
         // One count byte, one length byte per block and the block contents; lengths 3, 3, 3, 8
         // and 3 give 1 + 5 + 20 = 26.
         return 1 + _nBlocks + _rtkInfoLen + _cmrInfoLen + _rtcmInfoLen + _optInfoLen + _rxInfoLen;
      }

      public override void readFromStream( BinaryReader inStream ) {
         // The count from the stream may be below five; a block that is not present leaves its
         // length and fields unchanged, so they stay zero on a new object.
         byte blockCount = inStream.ReadByte();

         if (blockCount > 0) {
            // Fields are read in a fixed order until the length runs out; with a length of 2 only
            // rtkMovingBase and rtkFastStatic are read, and rtkOTF keeps its previous value.
            _rtkInfoLen = inStream.ReadByte();
            if (_rtkInfoLen > 0)
               _rtkMovingBase = inStream.ReadByte();
            if (_rtkInfoLen > 1)
               _rtkFastStatic = inStream.ReadByte();
            if (_rtkInfoLen > 2)
               _rtkOTF = inStream.ReadByte();
            if (_rtkInfoLen > 3)
               _rtkExtra = inStream.ReadBytes(_rtkInfoLen - 3);
         }

         if (blockCount > 1) {
            _cmrInfoLen = inStream.ReadByte();
            if (_cmrInfoLen > 0)
               _cmrInput = inStream.ReadByte();
            if (_cmrInfoLen > 1)
               _cmrOutput = inStream.ReadByte();
            if (_cmrInfoLen > 2)
               _cmrPlus = inStream.ReadByte();
            if (_cmrInfoLen > 3)
               _cmrExtra = inStream.ReadBytes(_cmrInfoLen - 3);
         }

         if (blockCount > 2) {
            _rtcmInfoLen = inStream.ReadByte();
            if (_rtcmInfoLen > 0)
               _rtcmInput = inStream.ReadByte();
            if (_rtcmInfoLen > 1)
               _rtcmOutput = inStream.ReadByte();
            if (_rtcmInfoLen > 2)
               _rtcmVersion = inStream.ReadByte();
            if (_rtcmInfoLen > 3)
               _rtcmExtra = inStream.ReadBytes(_rtcmInfoLen - 3);
         }

         if (blockCount > 3) {
            // The option block has eight known fields, so its extra bytes start after the eighth.
            _optInfoLen = inStream.ReadByte();
            if (_optInfoLen > 0)
               _optRT17SupportEnabled = inStream.ReadByte();
            if (_optInfoLen > 1)
               _optEventMarkerEnabled = inStream.ReadByte();
            if (_optInfoLen > 2)
               _opt1ppsEnabled = inStream.ReadByte();
            if (_optInfoLen > 3)
               _optExtTimeInput = inStream.ReadByte();
            if (_optInfoLen > 4)
               _optDatalogging = inStream.ReadByte();
            if (_optInfoLen > 5)
               _optTrimCAN = inStream.ReadByte();
            if (_optInfoLen > 6)
               _opt10HzMeasurements = inStream.ReadByte();
            if (_optInfoLen > 7)
               _opt20HzMeasurements = inStream.ReadByte();
            // A length of 10 leaves 10 - 8 = 2 extra bytes.
            if (_optInfoLen > 8)
               _optExtra = inStream.ReadBytes(_optInfoLen - 8);
         }

         if (blockCount > 4) {
            _rxInfoLen = inStream.ReadByte();
            if (_rxInfoLen > 0)
               _rxPCodeSupport = inStream.ReadByte();
            if (_rxInfoLen > 1)
               _rxMultipathSuppressionType = inStream.ReadByte();
            if (_rxInfoLen > 2)
               _rxMultibaseSupport = inStream.ReadByte();
            if (_rxInfoLen > 3)
               _rxExtra = inStream.ReadBytes(_rxInfoLen - 3);
         }

         // Blocks past the fifth are read as a length byte plus that many bytes and then
         // discarded, so the stream ends up after the whole record; a count of 7 skips two such
         // blocks, and neither is kept or written back.
         for (int block = _nBlocks; block < blockCount; block++) {
            byte blockLen = inStream.ReadByte();
            inStream.ReadBytes(blockLen);
         }
      }

      public override void writeToStream( BinaryWriter outStream ) {
         // The count is always written as five, and all five blocks follow even when fewer were
         // read; a block that was not read goes out with its current length, zero on a new object.
         outStream.Write(_nBlocks);

         // The write order matches readFromStream exactly, and a stored record can be read back
         // only if the two stay in step.
         outStream.Write(_rtkInfoLen);
         if (_rtkInfoLen > 0)
            outStream.Write(_rtkMovingBase);
         if (_rtkInfoLen > 1)
            outStream.Write(_rtkFastStatic);
         if (_rtkInfoLen > 2)
            outStream.Write(_rtkOTF);
         if (_rtkInfoLen > 3)
            outStream.Write(_rtkExtra);

         outStream.Write(_cmrInfoLen);
         if (_cmrInfoLen > 0)
            outStream.Write(_cmrInput);
         if (_cmrInfoLen > 1)
            outStream.Write(_cmrOutput);
         if (_cmrInfoLen > 2)
            outStream.Write(_cmrPlus);
         if (_cmrInfoLen > 3)
            outStream.Write(_cmrExtra);

         outStream.Write(_rtcmInfoLen);
         if (_rtcmInfoLen > 0)
            outStream.Write(_rtcmInput);
         if (_rtcmInfoLen > 1)
            outStream.Write(_rtcmOutput);
         if (_rtcmInfoLen > 2)
            outStream.Write(_rtcmVersion);
         if (_rtcmInfoLen > 3)
            outStream.Write(_rtcmExtra);

         // The same length guards as in readFromStream decide which of the eight option fields are
         // written, so a length of 3 writes only the first three.
         outStream.Write(_optInfoLen);
         if (_optInfoLen > 0)
            outStream.Write(_optRT17SupportEnabled);
         if (_optInfoLen > 1)
            outStream.Write(_optEventMarkerEnabled);
         if (_optInfoLen > 2)
            outStream.Write(_opt1ppsEnabled);
         if (_optInfoLen > 3)
            outStream.Write(_optExtTimeInput);
         if (_optInfoLen > 4)
            outStream.Write(_optDatalogging);
         if (_optInfoLen > 5)
            outStream.Write(_optTrimCAN);
         if (_optInfoLen > 6)
            outStream.Write(_opt10HzMeasurements);
         if (_optInfoLen > 7)
            outStream.Write(_opt20HzMeasurements);
         if (_optInfoLen > 8)
            outStream.Write(_optExtra);

         // The receiver block is written last and, like the others, even when the count that was
         // read was below five.
         outStream.Write(_rxInfoLen);
         if (_rxInfoLen > 0)
            outStream.Write(_rxPCodeSupport);
         if (_rxInfoLen > 1)
            outStream.Write(_rxMultipathSuppressionType);
         if (_rxInfoLen > 2)
            outStream.Write(_rxMultibaseSupport);
         if (_rxInfoLen > 3)
            outStream.Write(_rxExtra);
      }
   }
}
