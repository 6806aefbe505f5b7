/*
 * Decodes a binary record into fifteen integer fields and fourteen 8-byte floating fields,
 * starting where the CtcomTypex55 base reader stops. unpackData walks one running offset through
 * the shared data buffer, so the order and widths of its reads fix the record layout. Each decoded
 * field is also exposed as a read/write property. Encoding is not supported: packData always
 * throws. ToDatType28_2 copies the stored fields into a new CdatType28_2 through static setter
 * helpers, so it is only useful after unpackData has run or after the properties are set by hand.
 */
using System;
using System.Text;
using System.Resources;
using System.Runtime.CompilerServices;

namespace brimeto.file
{
    /// <summary>
    /// Members used here but not declared here come from CtcomTypex55. These include data, prn,
    /// m_LocRM and the u2tounsignedint, u4tounsignedlong and fp8toIEEEfp helpers.
    /// </summary>
    public class CtcomTypex55_9 : CtcomTypex55
    {
        /// <summary>
        /// Reads this variant's fields after the base fields and returns the offset just past the
        /// last one. If the base returns offset N, the integer block covers 27 bytes (N to N+26)
        /// and the fourteen doubles cover 112 bytes from N+27. The result is therefore N+139. No
        /// length is checked here, so data must hold at least N+139 bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override UInt32 unpackData()
        {
            // The base call must stay first, because every later offset here is counted from the
            // value it returns.
            UInt32 iIndex = base.unpackData();

            // Each multi-byte read is followed by advancing iIndex by exactly its width. Changing
            // a width or the order of reads shifts every later field and the returned length.
            m_weekValid = u2tounsignedint(data, iIndex);
            iIndex += 2;
            // Two week and time-of-week pairs are read back to back. The valid pair sits at N and
            // N+2, and the collect pair at N+6 and N+8.
            m_towValid = u4tounsignedlong(data, iIndex);
            iIndex += 4;
            m_weekCollect = u2tounsignedint(data, iIndex);
            iIndex += 2;
            m_towCollect = u4tounsignedlong(data, iIndex);
            iIndex += 4;
            // dayNumber occupies N+12 and N+13, just before the run of single-byte fields.
            m_dayNumber = u2tounsignedint(data, iIndex);
            iIndex += 2;
            // Single-byte fields use a post-increment, which reads the byte and advances iIndex by
            // one in the same expression.
            m_toe = data[iIndex++];
            m_leapSeconds = data[iIndex++];
            m_flags = data[iIndex++];
            // This 4-byte value sits at N+17 to N+20, in the middle of the byte run. That is why
            // the single-byte fields are not one contiguous block.
            m_ephemerisStartTime = u4tounsignedlong(data, iIndex);
            iIndex += 4;
            m_aod = data[iIndex++];
            m_source = data[iIndex++];
            // The raw byte is reinterpreted as signed. Values 0 to 127 keep their value and 128 to
            // 255 wrap to -128 to -1; for example 0xF9 (249) becomes -7.
            m_fdmaChannel = (SByte)data[iIndex++];
            m_health = data[iIndex++];
            m_generation = data[iIndex++];
            m_ure = data[iIndex++];

            // The fourteen 8-byte values start at N+27, each read through fp8toIEEEfp. They come
            // in this order: x position, velocity and acceleration, the same three for y and then
            // z, followed by A0, a0, a1, dtGPS and deltaTau_n.
            m_xPos = fp8toIEEEfp(data, iIndex);
            iIndex += 8;
            m_xVel = fp8toIEEEfp(data, iIndex);
            iIndex += 8;
            m_xAcc = fp8toIEEEfp(data, iIndex);
            iIndex += 8;
            m_yPos = fp8toIEEEfp(data, iIndex);
            iIndex += 8;
            m_yVel = fp8toIEEEfp(data, iIndex);
            iIndex += 8;
            m_yAcc = fp8toIEEEfp(data, iIndex);
            iIndex += 8;
            m_zPos = fp8toIEEEfp(data, iIndex);
            iIndex += 8;
            m_zVel = fp8toIEEEfp(data, iIndex);
            iIndex += 8;
            m_zAcc = fp8toIEEEfp(data, iIndex);
            iIndex += 8;
            m_A0 = fp8toIEEEfp(data, iIndex);
            iIndex += 8;
            m_a0 = fp8toIEEEfp(data, iIndex);
            iIndex += 8;
            m_a1 = fp8toIEEEfp(data, iIndex);
            iIndex += 8;
            m_dtGPS = fp8toIEEEfp(data, iIndex);
            iIndex += 8;
            // The last read does not advance iIndex. Its 8 bytes are added in the return statement
            // instead.
            m_deltaTau_n = fp8toIEEEfp(data, iIndex);

            // Returns the offset just past deltaTau_n, in the same way base.unpackData() returned
            // the start offset this method began from.
            return iIndex + 8;
        }

        /// <summary>
        /// Encoding is refused: packData always throws InvalidOperationException and writes nothing
        /// to data. The message is looked up in the resource manager m_LocRM under a key produced
        /// by the DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2 call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override UInt32 packData()
        {
            throw new InvalidOperationException((string)GetResourceString(m_LocRM, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(14776)));
        }

        /// <summary>
        /// Builds a CdatType28_2 from the current field values without changing this object. Each
        /// call returns a fresh instance, so later edits to this object do not reach earlier
        /// results.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CdatType28_2 ToDatType28_2()
        {
            CdatType28_2 cdatType28_ = new CdatType28_2();
            // Subtype 2 is set before any data field. The remaining fields are then copied one at
            // a time through the static helpers below.
            SetSubType(cdatType28_, 2);
            // prn is set by the base reader, so this method is only meaningful after unpackData
            // has run. Otherwise every copied field holds its default value.
            SetSatelliteID(cdatType28_, prn);
            // Several target fields are named differently from their sources: weekCollect goes to
            // week, ephemerisStartTime to tk, source to ephemerisSource, dtGPS to tauGPS and
            // deltaTau_n to tgd. A rename on either side must keep these pairs matched.
            SetWeek(cdatType28_, m_weekCollect);
            SetTowCollect(cdatType28_, m_towCollect);
            SetDayNumber(cdatType28_, m_dayNumber);
            SetToe(cdatType28_, m_toe);
            SetLeapSeconds(cdatType28_, m_leapSeconds);
            SetFlags(cdatType28_, m_flags);
            SetTk(cdatType28_, m_ephemerisStartTime);
            SetAod(cdatType28_, m_aod);
            SetEphemerisSource(cdatType28_, m_source);
            // The signed channel is passed through unchanged, so a raw byte of 249 decoded as -7
            // arrives in the result as -7.
            SetFdmaChannel(cdatType28_, m_fdmaChannel);
            SetHealth(cdatType28_, m_health);
            SetGeneration(cdatType28_, m_generation);
            SetUre(cdatType28_, m_ure);
            SetXPos(cdatType28_, m_xPos);
            SetXVel(cdatType28_, m_xVel);
            SetXAcc(cdatType28_, m_xAcc);
            SetYPos(cdatType28_, m_yPos);
            SetYVel(cdatType28_, m_yVel);
            SetYAcc(cdatType28_, m_yAcc);
            SetZPos(cdatType28_, m_zPos);
            SetZVel(cdatType28_, m_zVel);
            SetZAcc(cdatType28_, m_zAcc);
            SetA0(cdatType28_, m_A0);
            Seta0(cdatType28_, m_a0);
            Seta1(cdatType28_, m_a1);
            SetTauGPS(cdatType28_, m_dtGPS);
            SetTgd(cdatType28_, m_deltaTau_n);
            return cdatType28_;
        }

        /// <summary>
        /// Each property below is a plain read/write wrapper over the matching m_ field. A value
        /// set here changes what ToDatType28_2 copies, and the next unpackData call overwrites it.
        /// </summary>
        public Double a0
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_a0;
		    }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
				m_a0 = value;
		    }
	    }

        public Double A0
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_A0;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
				m_A0 = value;
		    }
	    }

        public Double a1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_a1;
		    }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
				m_a1 = value;
		    }
	    }

        public Byte aod
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_aod;
		    }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
				m_aod = value;
		    }
	    }

        public UInt16 dayNumber
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_dayNumber;
		    }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
				m_dayNumber = value;
		    }
	    }

        public Double deltaTau_n
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_deltaTau_n;
		    }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
				m_deltaTau_n = value;
		    }
	    }

        public Double dtGPS
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_dtGPS;
		    }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
				m_dtGPS = value;
		    }
	    }

        public UInt32 ephemerisStartTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_ephemerisStartTime;
		    }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
				m_ephemerisStartTime = value;
		    }
	    }

        /// <summary>
        /// This property is signed, unlike the other single-byte properties, because unpackData
        /// reinterprets its raw byte as SByte.
        /// </summary>
        public SByte fdmaChannel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_fdmaChannel;
		    }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
				m_fdmaChannel = value;
		    }
	    }

        public Byte flags
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_flags;
		    }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
				m_flags = value;
		    }
	    }

        public Byte generation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_generation;
		    }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
				m_generation = value;
		    }
	    }

        public Byte health
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_health;
		    }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
				m_health = value;
		    }
	    }

        public Byte leapSeconds
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_leapSeconds;
		    }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
				m_leapSeconds = value;
		    }
	    }

        public Byte source
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_source;
		    }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
				m_source = value;
		    }
	    }

        public Byte toe
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_toe;
		    }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
				m_toe = value;
		    }
	    }

        public UInt32 towCollect
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_towCollect;
		    }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
				m_towCollect = value;
		    }
	    }

        /// <summary>
        /// Filled by unpackData from offsets N+2 to N+5, alongside weekValid from N and N+1.
        /// </summary>
        public UInt32 towValid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_towValid;
		    }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
				m_towValid = value;
		    }
	    }

        public Byte ure
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_ure;
		    }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
				m_ure = value;
		    }
	    }

        public UInt16 weekCollect
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_weekCollect;
		    }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
				m_weekCollect = value;
		    }
	    }

        public UInt16 weekValid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_weekValid;
		    }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
				m_weekValid = value;
		    }
	    }


        /// <summary>
        /// The nine position, velocity and acceleration properties below are filled from
        /// consecutive 8-byte slots. x occupies N+27 to N+50, y N+51 to N+74 and z N+75 to N+98.
        /// </summary>
        public Double xAcc
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_xAcc;
		    }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
				m_xAcc = value;
		    }
	    }

        public Double xPos
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_xPos;
		    }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
				m_xPos = value;
		    }
	    }

        public Double xVel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_xVel;
		    }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
				m_xVel = value;
		    }
	    }

        public Double yAcc
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_yAcc;
		    }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
				m_yAcc = value;
		    }
	    }

        public Double yPos
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_yPos;
		    }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
				m_yPos = value;
		    }
	    }

        public Double yVel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_yVel;
		    }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
				m_yVel = value;
		    }
	    }

        public Double zAcc
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_zAcc;
		    }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
				m_zAcc = value;
		    }
	    }

        public Double zPos
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_zPos;
		    }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
				m_zPos = value;
		    }
	    }

        public Double zVel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_zVel;
		    }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
				m_zVel = value;
		    }
	    }

        /// <summary>
        /// These backing fields all start at zero until unpackData fills them in a single pass.
        /// ToDatType28_2 reads them exactly as they stand.
        /// </summary>
        double m_a0;

        double m_A0;

        double m_a1;

        byte m_aod;

        ushort m_dayNumber;

        double m_deltaTau_n;

        double m_dtGPS;

        uint m_ephemerisStartTime;

        sbyte m_fdmaChannel;

        byte m_flags;

        byte m_generation;

        byte m_health;

        byte m_leapSeconds;

        byte m_source;

        byte m_toe;

        uint m_towCollect;

        uint m_towValid;

        byte m_ure;

        ushort m_weekCollect;

        ushort m_weekValid;

        double m_xAcc;

        double m_xPos;

        double m_xVel;

        double m_yAcc;

        double m_yPos;

        double m_yVel;

        double m_zAcc;

        double m_zPos;

        double m_zVel;

        /// <summary>
        /// Looks up a resource string by name. a must be a ResourceManager and b a string, or the
        /// casts throw InvalidCastException. A null a throws NullReferenceException, and GetString
        /// returns null when no resource has the given name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetResourceString(object a, object b)
        {
            return ((ResourceManager)a).GetString((string)b);
        }

        /// <summary>
        /// The setter helpers below share one shape: each casts its object argument to CdatType28_2
        /// and assigns one field. A wrong type throws InvalidCastException and a null argument
        /// throws NullReferenceException. Because the field is assigned through the cast reference,
        /// the caller's instance receives the value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSubType(object a, byte value)
        {
            ((CdatType28_2)a).subType = value;
        }

        /// <summary>
        /// Receives prn from ToDatType28_2, the one copied value that this class does not decode
        /// itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSatelliteID(object a, byte value)
        {
            ((CdatType28_2)a).satelliteID = value;
        }

        /// <summary>
        /// Fills week, which ToDatType28_2 supplies from m_weekCollect decoded at N+6, not from
        /// m_weekValid.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetWeek(object a, ushort value)
        {
            ((CdatType28_2)a).week = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTowCollect(object a, uint value)
        {
            ((CdatType28_2)a).towCollect = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDayNumber(object a, ushort value)
        {
            ((CdatType28_2)a).dayNumber = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetToe(object a, byte value)
        {
            ((CdatType28_2)a).toe = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLeapSeconds(object a, byte value)
        {
            ((CdatType28_2)a).leapSeconds = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFlags(object a, byte value)
        {
            ((CdatType28_2)a).flags = value;
        }

        /// <summary>
        /// Fills tk, the target's name for the 4-byte value decoded as ephemerisStartTime at N+17.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTk(object a, uint value)
        {
            ((CdatType28_2)a).tk = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAod(object a, byte value)
        {
            ((CdatType28_2)a).aod = value;
        }

        /// <summary>
        /// Fills ephemerisSource, which ToDatType28_2 supplies from m_source decoded at N+22.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEphemerisSource(object a, byte value)
        {
            ((CdatType28_2)a).ephemerisSource = value;
        }

        /// <summary>
        /// Takes an sbyte so the signed channel value reaches the target without conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFdmaChannel(object a, sbyte value)
        {
            ((CdatType28_2)a).fdmaChannel = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetHealth(object a, byte value)
        {
            ((CdatType28_2)a).health = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetGeneration(object a, byte value)
        {
            ((CdatType28_2)a).generation = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetUre(object a, byte value)
        {
            ((CdatType28_2)a).ure = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetXPos(object a, double value)
        {
            ((CdatType28_2)a).xPos = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetXVel(object a, double value)
        {
            ((CdatType28_2)a).xVel = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetXAcc(object a, double value)
        {
            ((CdatType28_2)a).xAcc = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetYPos(object a, double value)
        {
            ((CdatType28_2)a).yPos = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetYVel(object a, double value)
        {
            ((CdatType28_2)a).yVel = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetYAcc(object a, double value)
        {
            ((CdatType28_2)a).yAcc = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetZPos(object a, double value)
        {
            ((CdatType28_2)a).zPos = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetZVel(object a, double value)
        {
            ((CdatType28_2)a).zVel = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetZAcc(object a, double value)
        {
            ((CdatType28_2)a).zAcc = value;
        }

        /// <summary>
        /// A0 and a0 differ only by letter case. SetA0 and Seta0 are distinct methods writing
        /// distinct target fields, so the case must match on both sides.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetA0(object a, double value)
        {
            ((CdatType28_2)a).A0 = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Seta0(object a, double value)
        {
            ((CdatType28_2)a).a0 = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Seta1(object a, double value)
        {
            ((CdatType28_2)a).a1 = value;
        }

        /// <summary>
        /// Fills tauGPS, which ToDatType28_2 supplies from m_dtGPS decoded at N+123.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTauGPS(object a, double value)
        {
            ((CdatType28_2)a).tauGPS = value;
        }

        /// <summary>
        /// Fills tgd, which ToDatType28_2 supplies from m_deltaTau_n. This is the last value in the
        /// payload, decoded at N+131.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTgd(object a, double value)
        {
            ((CdatType28_2)a).tgd = value;
        }
	}
}
