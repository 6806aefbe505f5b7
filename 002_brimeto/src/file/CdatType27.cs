/*
 * Reads and writes one binary record made of an epoch header, an optional system-offset block and
 * a list of per-satellite measurement sets, each a header followed by measurement blocks. Every
 * nested type has readFromStream, writeToStream and bufferedSize methods that walk the same field
 * order, with flag bits in bytes already read deciding which optional fields follow. The outer
 * read and write call the nested ones in turn: the epoch header comes first, its flag 32 decides
 * whether the offset block is present, and its nSVs gives the count of measurement sets. Each set
 * header's nBlocks then gives that set's block count. bufferedSize sums the same pieces, so all
 * three methods must change together when the layout changes.
 */
using System;
using System.IO;

namespace brimeto.file {
  /// <summary>
  /// Holds the parsed record in three parts, and writeToStream emits them in the same byte order
  /// readFromStream consumed, using the little-endian encoding of BinaryReader and BinaryWriter.
  /// </summary>
  public class CdatType27 : CdatRecord {

    /// <summary>
    /// epochFlags &amp; 2 adds a 4-byte tauGPS and epochFlags &amp; 16 adds a 1-byte raimInfo;
    /// tmeasGPS and clockRolloverCount are derived during read and are never written.
    /// </summary>
    public class epochHeaderT {
      private byte blockLength_;
      private float clockOffset_; // in milliseconds
      /// <summary>
      /// Has no setter and is set only by readFromStream, so it stays 0 until a record is read.
      /// </summary>
      private int clockRolloverCount_ = 0;
      private byte epochFlags_ = 0;
      private byte nSVs_ = 0;
      private byte raimInfo_;
      private float tauGPS_; // in milliseconds
      private double tmeasGPS_;   // in seconds GPST of week
      private double tmeasRCVR_;
      private ushort week_;

      public byte blockLength {
        get { return blockLength_; }
        set { blockLength_ = value; }
      }
      public float clockOffset {
        get { return clockOffset_; }
        set { clockOffset_ = value; }
      }
      public int clockRolloverCount {
        get { return clockRolloverCount_; }
      }
      public byte epochFlags {
        get { return epochFlags_; }
        set { epochFlags_ = value; }
      }
      public byte nSVs {
        get { return nSVs_; }
        set { nSVs_ = value; }
      }
      public byte raimInfo {
        get { return raimInfo_; }
        set { raimInfo_ = value; }
      }
      public float tauGPS {
        get { return tauGPS_; }
        set { tauGPS_ = value; }
      }
      public double tmeasGPS {
        get { return tmeasGPS_; }
        set { tmeasGPS_ = value; }
      }
      public double tmeasRCVR {
        get { return tmeasRCVR_; }
        set { tmeasRCVR_ = value; }
      }
      public ushort week {
        get { return week_; }
        set { week_ = value; }
      }

      public int bufferedSize() {
        // 17 = blockLength 1 + week 2 + tmeasRCVR 8 + clockOffset 4 + nSVs 1 + epochFlags 1, so
        // with both optional fields present the size is 22.
        int size = 17;

        if((epochFlags_ & 2) != 0) size += 4;

        if((epochFlags_ & 16) != 0) size += 1;
        
        return size;
      }

      public void readFromStream(BinaryReader inStream) {
        double tmeasGPSroll;

        blockLength_ = inStream.ReadByte();
        week_ = inStream.ReadUInt16();
        tmeasRCVR_ = inStream.ReadDouble();
        clockOffset_ = inStream.ReadSingle(); // milliseconds
        nSVs_ = inStream.ReadByte();
        // epochFlags has to be read before the optional fields because its bits decide whether
        // they follow; when a bit is clear the field keeps whatever value it held before.
        epochFlags_ = inStream.ReadByte(); 
        if ((epochFlags_ & 2) != 0)
          tauGPS_ = inStream.ReadSingle();  // milliseconds
        if ((epochFlags_ & 16) != 0)
          raimInfo_ = inStream.ReadByte();

        // Example: tmeasRCVR 345600000.5 and clockOffset 0.5 give 345600000.0 / 1000 = 345600.0.
        tmeasGPS_ = (tmeasRCVR_ - clockOffset_) / 1000.0;
        // Rounds tmeasRCVR to the nearest multiple of 100, with halves going up: 1234567 gives
        // floor(12346.17) * 100 = 1234600.
        tmeasGPSroll = Math.Floor((tmeasRCVR_ + 50.0) / 100.0) * 100.0;
        // The difference from that multiple lies roughly between -50 and 50; for 1234567 it is
        // -33. Convert.ToInt32 rounds a fractional difference to the nearest integer, ties to
        // even.
        clockRolloverCount_ = Convert.ToInt32(tmeasRCVR_ - tmeasGPSroll);
      }
      public void writeToStream(BinaryWriter outStream) {
        // blockLength is recomputed from the flags before writing, so a value from an earlier read
        // or the setter is replaced; the result is at most 22, which fits in a byte.
        blockLength_ = Convert.ToByte(bufferedSize());

        outStream.Write(blockLength_);
        outStream.Write(week_);
        outStream.Write(tmeasRCVR_);
        outStream.Write(clockOffset_);
        outStream.Write(nSVs_);
        outStream.Write(epochFlags_);

        if ((epochFlags_ & 2) != 0) {
          outStream.Write(tauGPS_);
        }

        if ((epochFlags_ & 16) != 0) {
          outStream.Write(raimInfo_);
        }
      }
    };

    /// <summary>
    /// One measurement block; flags &amp; 128 means a flags2 byte follows, and only then does
    /// flags2 &amp; 128 mean a flags3 byte follows. flags3 has no property, so it is only carried
    /// from read to write.
    /// </summary>
    public class measBlockT {
      private byte blockLength_;
      private byte blockType_;
      private byte cycleSlipCount_;
      private float doppler_; // lambda/s * 1000000 [=] millicycle/s
      private byte flags_;    // Bitfield
      private byte flags2_;   // Bitfield
      private byte flags3_;   // Bitfield
      private double phase_;  // 64-bit double, cycles (fractional)
      private double range_;  // meters
      private ushort snr_;    // 16-bit uint,  dBHz   
      private byte trackType_;

      public byte blockLength {
        get { return blockLength_; }
        set { blockLength_ = value; }
      }
      public byte blockType {
        get { return blockType_; }
        set { blockType_ = value; }
      }
      public byte cycleSlipCount { 
        get{ return cycleSlipCount_; }
        set { cycleSlipCount_ = value; }
      }
      public float doppler { 
        get{ return doppler_; }
        set { doppler_ = value; }
      }

      public byte flags { 
        get{ return flags_; }
        set { flags_ = value; }
      }
      public byte flags2 {
        get { return flags2_; }
        set { flags2_ = value; }
      }
      public double phase {
        get { return phase_; }
        set { phase_ = value; }
      }
      /// <summary>
      /// Depends only on blockType and trackType: blockType 0 with trackType 1, 19 or 23 gives
      /// +0.25; blockTypes 1 to 5 each give -0.25 for one trackType (0, 7, 12, 15 and 37 in turn);
      /// any other pair, including any blockType above 5, gives 0.0.
      /// </summary>
      public double phaseBias { //biases are -1/4 and +1/4
        get {
          switch (blockType_) {
            case 0:
              if (trackType_ == 1 || trackType_ == 19 || trackType_ == 23)
                return 0.25;
              break;
            case 1:
              if (trackType_ == 0)
                return -0.25;
              break;
            case 2:
              if (trackType_ == 7)
                return -0.25;
              break;
            case 3:
              if (trackType_ == 12)
                return -0.25;
              break;
            case 4:
              if (trackType_ == 15)
                return -0.25;
              break;
            case 5:
              if (trackType_ == 37)
                return -0.25;
              break;
          }
          return 0.0;
        }
      }
      public double range {
        get { return range_; }
        set { range_ = value; }
      }
      public ushort snr {
        get { return snr_; }
        set { snr_ = value; }
      }
      public byte trackType { 
        get{ return trackType_; }
        set { trackType_ = value; }
      }
      /// <summary>
      /// The size with no optional flag bytes is 1+1+1+2+8+8+4+1+1 = 27; flags2 and flags3 add
      /// one byte each when they are present.
      /// </summary>
      public int bufferedSize() {
        int size = 27;
        if((flags_ & 128) != 0) {
          size += 1;
          if((flags2_ & 128) != 0) size += 1;
        }
        return size;
      }

      public void readFromStream(BinaryReader inStream) {
        // The field order here must match writeToStream and the 27-byte sum in bufferedSize.
        blockLength_ = inStream.ReadByte();  
        blockType_ = inStream.ReadByte();  
        trackType_ = inStream.ReadByte();  
        snr_ = inStream.ReadUInt16();    // 16-bit uint,  dBHz  
        range_ = inStream.ReadDouble();  // meters
        phase_ = inStream.ReadDouble();  // 64-bit double, cycles (fractional)
        doppler_ = inStream.ReadSingle(); // lambda   multiply by 1000000 for millicycles
        cycleSlipCount_ = inStream.ReadByte();  
        flags_ = inStream.ReadByte();    // Bitfield
        // A flags3 byte can appear only when flags2 was present; when a bit is clear, flags2 or
        // flags3 keeps its earlier value.
        if((flags_ & 128) != 0) {
          flags2_ = inStream.ReadByte();   // Bitfield
          if((flags2_ & 128) != 0)
            flags3_ = inStream.ReadByte();   // Bitfield
        }
      }
      public void writeToStream(BinaryWriter outStream) {

        // blockLength is written as stored, not recomputed from bufferedSize the way the epoch
        // header does it.
        outStream.Write(blockLength_);
        outStream.Write(blockType_);
        outStream.Write(trackType_);
        outStream.Write(snr_);    // 16-bit uint,  dBHz  
        outStream.Write(range_);  // 64-bit double, meters
        outStream.Write(phase_);  // 64-bit double, cycles (fractional)
        outStream.Write(doppler_); // lambda   multiply by 1000000 for millicycles
        outStream.Write(cycleSlipCount_);
        outStream.Write(flags_);    // Bitfield
        if((flags_ & 128) != 0) {
          outStream.Write(flags2_);   // Bitfield
          if((flags2_ & 128) != 0)
            outStream.Write(flags3_);   // Bitfield
        }
      }
    }

    /// <summary>
    /// Per-satellite header: the third byte packs a 6-bit type and a 2-bit antenna number, nBlocks
    /// tells measT how many measBlockT follow, and the optional tail uses the same bit-128 chaining
    /// of flags and flags2 as measBlockT.
    /// </summary>
    public class measHeaderT {
      private byte antennaNumber_;
      private ushort azimuth_;
      private byte blockLength_;
      private short elevation_;

      private byte flags_;
      private byte flags2_;
      private byte geometricSlipCounter_;  // times integration VAL went below 15 degrees.
      private byte ionSlipCounter_;        // times integration VAL ambiguity reset by changing ioDelay
      private byte nBlocks_;               // In this SET
      private byte reserved_;
      private byte svChannel_;
      private byte svID_;
      private byte svType_;   

      public byte antennaNumber {
        get { return antennaNumber_; }
        set { antennaNumber_ = value; }
      }

      public ushort azimuth {
        get { return azimuth_; }
        set { azimuth_ = value; }
      }
      public byte blockLength {
        get { return blockLength_; }
        set { blockLength_ = value; }
      }
      public short elevation {
        get { return elevation_; }
        set { elevation_ = value; }
      }
      public byte flags {
        get { return flags_; }
        set { flags_ = value; }
      }
      public byte flags2 {
        get { return flags2_; }
        set { flags2_ = value; }
      }
      public byte geometricSlipCounter {
        get { return geometricSlipCounter_; }
        set { geometricSlipCounter_ = value; }
      }
      public byte ionSlipCounter {
        get { return ionSlipCounter_; }
        set { ionSlipCounter_ = value; }
      }
      public byte nBlocks {
        get { return nBlocks_; }
        set { nBlocks_ = value; }
      }
      public byte reserved {
        get { return reserved_; }
        set { reserved_ = value; }
      }
      public byte svChannel {
        get { return svChannel_; }
        set { svChannel_ = value; }
      }
      public byte svID {
        get { return svID_; }
        set { svID_ = value; }
      }
      public byte svType {
        get { return svType_; }
        set { svType_ = value; }
      }

      /// <summary>
      /// The size without the optional flags2 and slip-counter bytes is 10; flags2 adds one byte,
      /// and the slip counters with the reserved byte add three.
      /// </summary>
      public int bufferedSize() {
        // 10 = blockLength, svID, svType, svChannel and nBlocks at 1 byte each, plus elevation 2,
        // azimuth 2 and flags 1.
        int size = 10;
        if((flags_ & 128) != 0) {
          size += 1;
          if((flags2_ & 128) != 0) size += 3;
        }
        return size;
      }

      public void readFromStream(BinaryReader inStream) {
        blockLength_ = inStream.ReadByte();  
        svID_ = inStream.ReadByte();   // PRN
        svType_ = inStream.ReadByte(); // 6bits + 2bits 
        // The antenna number is shifted out before the mask leaves the 6-bit type.
        antennaNumber_ = (byte)(svType_ >> 6);
        // For a raw byte of 131 (binary 10000011), antennaNumber becomes 2 and svType becomes 3.
        svType_ &= 63;
        svChannel_ = inStream.ReadByte(); 
        nBlocks_ = inStream.ReadByte();    // number of blocks following this.
        // Signed, so a stored 4512 is 45.12 degrees and negative elevations can be held.
        elevation_ = inStream.ReadInt16(); // degrees, times 100
        azimuth_ = inStream.ReadUInt16();  // degrees, times 100
        flags_ = inStream.ReadByte();    // Bitfield
        if((flags_ & 128) != 0) {
          flags2_ = inStream.ReadByte();   // Bitfield
          if((flags2_ & 128) != 0) {
            geometricSlipCounter_ = inStream.ReadByte(); // times integration VAL dropped below 15 degrees.
            ionSlipCounter_ = inStream.ReadByte(); // times integration VAL ambiguity reset by changing ioDelay
            reserved_ = inStream.ReadByte();   // must be zero
          }
        }
      }

      public void writeToStream(BinaryWriter outStream) {
        outStream.Write(blockLength_);
        outStream.Write(svID_);
        // The antenna number goes back into the high 2 bits of the type byte, as read.
        outStream.Write((byte)(svType_ | antennaNumber_ << 6));
        outStream.Write(svChannel_);
        outStream.Write(nBlocks_);
        outStream.Write(elevation_);
        outStream.Write(azimuth_);
        outStream.Write(flags_);
        if((flags_ & 128) != 0) {
          outStream.Write(flags2_);
          if((flags2_ & 128) != 0) {
            outStream.Write(geometricSlipCounter_);
            outStream.Write(ionSlipCounter_);
            outStream.Write(reserved_);
          }
        }
      }

    };

    /// <summary>
    /// One satellite's set: read takes exactly header.nBlocks blocks, but write emits every element
    /// of data whatever nBlocks holds, so the two must be kept equal for the output to read back
    /// correctly.
    /// </summary>
    public class measT {
      private measBlockT[] data_;
      private measHeaderT header_;

      public measBlockT[] data {
        get { return data_; }
        set { data_ = value; }
      }
      public measHeaderT header {
        get { return header_; }
        set { header_ = value; }
      }

      public measT() {
        header_ = new measHeaderT();
        // Starts as an empty array rather than null, so bufferedSize and writeToStream work before
        // any read.
        data_ = new measBlockT[0];
      }

      public int bufferedSize() {
        int size = 0;

        size = header_.bufferedSize();
        foreach(measBlockT block in data_) {
          size += block.bufferedSize();
        }

        return size;
      }

      public void readFromStream(BinaryReader inStream) {
        int i;

        header_.readFromStream(inStream);
        // Resize keeps existing blocks up to the new length and fills any added slots with null,
        // which the loop below replaces; an nBlocks of 0 leaves the array empty.
        Array.Resize<measBlockT>(ref data_, (int)header_.nBlocks);
        for(i = 0; i < header_.nBlocks; i++) {
          if(data_[i] == null) {
            data_[i] = new measBlockT();
          }

          data_[i].readFromStream(inStream);
        }
      }

      public void writeToStream(BinaryWriter outStream) {

        header_.writeToStream(outStream);
        foreach(measBlockT block in data_) {
          block.writeToStream(outStream);
        }

      }
    };

    /// <summary>
    /// System-offset block: a reference system id, then numSystems pairs of a 1-byte system id and
    /// an 8-byte offset.
    /// </summary>
    public class sysOffsetT {
      private byte blockLength_;
      private byte numSystems_;
      private double[] offset_ = new double[0];    // in meters.
      private byte[] systemID_ = new byte[0];
      private byte referenceSystem_;

      public byte blockLength {
        get { return blockLength_; }
        set { blockLength_ = value; }
      }
      public byte numSystems {
        get { return numSystems_; }
        set { numSystems_ = value; }
      }
      public byte referenceSystem {
        get { return referenceSystem_; }
        set { referenceSystem_ = value; }
      }

      public int bufferedSize() {
        // 3 header bytes plus 9 per system; for example, 2 systems give 3 + 2 + 16 = 21.
        return (3 + numSystems_ + numSystems_ * 8);
      }
      public void readFromStream(BinaryReader inStream) {
        int i;
        blockLength_ = inStream.ReadByte();
        referenceSystem_ = inStream.ReadByte();
        numSystems_ = inStream.ReadByte();

        // Both arrays are sized to the count just read; ids and offsets are interleaved in the
        // stream, not stored as two separate runs.
        Array.Resize<byte>(ref systemID_, numSystems_);
        Array.Resize<double>(ref offset_, numSystems_);

        for(i = 0; i < numSystems_; i++) {
          systemID_[i] = inStream.ReadByte();
          offset_[i] = inStream.ReadDouble();
        }
      }

      public void writeToStream(BinaryWriter outStream) {
        int i;
        outStream.Write(blockLength_);
        outStream.Write(referenceSystem_);
        outStream.Write(numSystems_);

        // The loop runs over numSystems, not the array lengths, so both arrays need at least that
        // many entries; readFromStream sizes them to match.
        for(i = 0; i < numSystems_; i++) {
          outStream.Write(systemID_[i]);
          outStream.Write(offset_[i]);
        }
      }
    };
    /// <summary>
    /// The parts are created up front so the record can be sized or written before any read; meas
    /// starts empty.
    /// </summary>
    private epochHeaderT epochHeader_ = new epochHeaderT();
    private measT[] meas_ = new measT[0];
    private sysOffsetT sysOffset_ = new sysOffsetT();

    public CdatType27() : base(datType.t27) {
    }

    public epochHeaderT epochHeader {
      get { return epochHeader_; }
      set { epochHeader_ = value; }
    }
    public measT[] meas {
      get { return meas_; }
      set { meas_ = value; }
    }

    public override int bufferedSize() {
      int size = 0;

      size += epochHeader_.bufferedSize();
      // The system-offset block is counted only when epoch flag 32 is set, as read and write do.
      if((epochHeader_.epochFlags & 32) != 0)
        size += sysOffset_.bufferedSize();
      // Adds each measurement set, header plus blocks; the count comes from meas.Length, not from
      // epochHeader.nSVs.
      for(int i = 0; i < meas_.Length; i++) {
        size += meas_[i].bufferedSize();
      }

      return size;
    }

    public override void readFromStream(BinaryReader inStream) {
      int i;

      // The epoch header must come first, because its flag 32 and its nSVs decide what follows.
      epochHeader_.readFromStream(inStream);

      if((epochHeader_.epochFlags & 32) != 0) {
        sysOffset_.readFromStream(inStream);
      }

      // Each read builds a new array and new measT objects, so earlier sets are dropped; an nSVs
      // of 0 leaves the array empty.
      meas_ = new measT[(int)epochHeader_.nSVs];
      for(i = 0; i < meas_.Length; i++) {
        meas_[i] = new measT();
        meas_[i].readFromStream(inStream);
      }
    }

    public override void writeToStream(BinaryWriter outStream) {
      measT meas;
      measT[] measCp;
      int j;
      // Writing the epoch header also resets its blockLength to its computed size.
      epochHeader_.writeToStream(outStream);
      if((epochHeader_.epochFlags & 32) != 0) {
        sysOffset_.writeToStream(outStream);
      }
      measCp = meas_;
      // Writes every element of meas in order, whatever epochHeader.nSVs holds, so a reader
      // relying on nSVs needs the two to match.
      for(j = 0; j < measCp.Length; j++) {
        meas = measCp[j];
        meas.writeToStream(outStream);
      }
    }
  }
}
