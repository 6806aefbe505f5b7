using System;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;

namespace brimeto.file
{
    public class CtcomTypex55_1 : CtcomTypex55
    {

        //    typedef struct _ctcom_type1100_rec
        //    {
        //        unsigned char    prn;
        //        unsigned short    week;          //GPS Week
        //        unsigned short    iodc;          //Issue of Data clock
        //        unsigned char    iode;          //Issue of Data ephemeris
        //        int                towCollect;    //An integer combining old "TOW Collect" and "Fit Interval" fields.
        //        int                toc;           //Clock Data Reference Time of Week (s)
        //        int                toe;           //Ephemeris Reference Time (s)
        //        double            tGD;           //Group Delay Time (s)
        //        double            af2;           //Clock Aging Parameter (s/s^2)
        //        double            af1;           //Clock Aging Parameter (s/s)
        //        double            af0;           //Clock Aging Parameter (s)
        //        double            crs;           //Radius Sine Harmonic Perturbation (meters)
        //        double            deltan;        //Mean Motion Difference from computed value (radians/s)
        //        double            msub0;         //Mean Anomaly at Reference Time (radians)
        //        double            cucSC;         //Argument of Latitude Cosine Harmonic Perturbation (radians)
        //        double            eccent;        //Eccentricity (dimensionless)
        //        double            cusSC;         //Argument of Latitude Sine Harmonic Perturbation (radians)
        //        double            sqrta;         //Square Root of Semi-major Axis (m^1/2)
        //        double            cicSC;         //Inclination Cosine Harmonic Perturbation (radians)
        //        double            bigomega0;     //RAAN of Orbit Plane at Reference Time (radians)
        //        double            cisSC;         //Inclination Sine Harmonic Perturbation (radians)
        //        double            isub0;         //Inclination Angle at Ref. Time (radians)
        //        double            crc;           //Radius Cosine Harmonic Perturbation (meters)
        //        double            lilomega;      //Argument of Perigee (radians)
        //        double            bigomegaDot;   //Time Rate of Change of RAAN (radians/s)
        //        double            idot;          //Inclination Rate of Change (radians/s)
        //        int                ephemerisFlags;//Ephemeris Flags
        //    } CTCOM_TYPE1100_REC;

        private byte reservedByte;

        /// <summary>
        /// Reads the fields in the fixed wire order, starting at the offset the base class returns
        /// after the common header. Each step advances _srcIndex by the field's byte width, so
        /// reordering or resizing one read shifts every field after it. In total this adds 174
        /// bytes: 2+2+1+1 = 6, then 3×4 = 12, then 19×8 = 152, then 4.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override UInt32 unpackData()
        {
            // The base call decodes the common header (prn included) and returns the offset of the
            // first record-specific byte.
            uint _srcIndex = base.unpackData();

            this.week = this.u2tounsignedint(data, _srcIndex);
            _srcIndex += 2;

            this.iodc = this.u2tounsignedint(data, _srcIndex);
            _srcIndex += 2;

            // This byte sits between iodc and iode on the wire. It must be consumed to keep
            // alignment, but it is never copied into the output record.
            this.reservedByte = this.u1tounsignedbyte(data, _srcIndex);
            _srcIndex += 1;

            this.iode = this.u1tounsignedbyte(data, _srcIndex);
            _srcIndex += 1;

            // Signed 4-byte read, so a value with the top bit set becomes negative.
            this.towCollect = this.u4tosignedlong(data, _srcIndex);
            _srcIndex += 4;

            this.toc = this.u4tosignedlong(data, _srcIndex);
            _srcIndex += 4;

            this.toe = this.u4tosignedlong(data, _srcIndex);
            _srcIndex += 4;

            // The nineteen 8-byte values follow in this exact order. Their sequence differs from
            // the property order below, so match each read to the layout rather than to the
            // property list.
            this.tGD = this.fp8toIEEEfp(data, _srcIndex);
            _srcIndex += 8;

            this.af2 = this.fp8toIEEEfp(data, _srcIndex);
            _srcIndex += 8;

            this.af1 = this.fp8toIEEEfp(data, _srcIndex);
            _srcIndex += 8;

            this.af0 = this.fp8toIEEEfp(data, _srcIndex);
            _srcIndex += 8;

            this.crs = this.fp8toIEEEfp(data, _srcIndex);
            _srcIndex += 8;

            this.deltan = this.fp8toIEEEfp(data, _srcIndex);
            _srcIndex += 8;

            this.msub0 = this.fp8toIEEEfp(data, _srcIndex);
            _srcIndex += 8;

            this.cucSC = this.fp8toIEEEfp(data, _srcIndex);
            _srcIndex += 8;

            this.eccent = this.fp8toIEEEfp(data, _srcIndex);
            _srcIndex += 8;

            this.cusSC = this.fp8toIEEEfp(data, _srcIndex);
            _srcIndex += 8;

            this.sqrta = this.fp8toIEEEfp(data, _srcIndex);
            _srcIndex += 8;

            this.cicSC = this.fp8toIEEEfp(data, _srcIndex);
            _srcIndex += 8;

            this.bigomega0 = this.fp8toIEEEfp(data, _srcIndex);
            _srcIndex += 8;

            this.cisSC = this.fp8toIEEEfp(data, _srcIndex);
            _srcIndex += 8;

            this.isub0 = this.fp8toIEEEfp(data, _srcIndex);
            _srcIndex += 8;

            this.crc = this.fp8toIEEEfp(data, _srcIndex);
            _srcIndex += 8;

            this.lilomega = this.fp8toIEEEfp(data, _srcIndex);
            _srcIndex += 8;

            this.bigomegaDot = this.fp8toIEEEfp(data, _srcIndex);
            _srcIndex += 8;

            this.idot = this.fp8toIEEEfp(data, _srcIndex);
            _srcIndex += 8;

            // Unlike the three time fields, this is read as unsigned.
            this.ephemerisFlags = this.u4tounsignedlong(data, _srcIndex);
            _srcIndex += 4;

            // The returned offset is the end of this record and lets a caller check how many bytes
            // were consumed.
            return _srcIndex;
        }

        /// <summary>
        /// The second binary layout is rejected. Every call throws, so callers must decode through
        /// unpackData.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override UInt32 packData()
        {
            throw new InvalidOperationException(
                CtcomTypex55.m_LocRM.GetString("LibBrimetoCtcomConsole_CtcomType1100_NotImplYet")
                );
        }

        /// <summary>
        /// Copies the decoded values into the standard ephemeris record. The narrowing conversions
        /// are checked: Convert.ToInt16 throws OverflowException when week or iodc exceeds 32767
        /// (for example, week 40000). ephemerisFlags is copied bit for bit into the signed field, so
        /// a value with the top bit set becomes negative. The week and iodc conversions therefore
        /// fail instead of wrapping.
        /// </summary>
        public CdatType21 ToDatType21()
        {
            var res = new CdatType21
            {
                prn = this.prn,
                week = Convert.ToInt16(this.week),
                iodc = Convert.ToInt16(this.iodc),
                iode = this.iode,
                towCollect = this.towCollect,
                toc = this.toc,
                toe = this.toe,
                tGD = this.tGD,
                af2 = this.af2,
                af1 = this.af1,
                af0 = this.af0,
                crs = this.crs,
                deltan = this.deltan,
                msub0 = this.msub0,
                cucSC = this.cucSC,
                eccent = this.eccent,
                cusSC = this.cusSC,
                sqrta = this.sqrta,
                cicSC = this.cicSC,
                bigomega0 = this.bigomega0,
                cisSC = this.cisSC,
                isub0 = this.isub0,
                crc = this.crc,
                lilomega = this.lilomega,
                bigomegaDot = this.bigomegaDot,
                idot = this.idot,
                ephemerisFlags = unchecked((int)this.ephemerisFlags)
            };
            return res;
        }

        public Double af0 { get; set; }

        public Double af1 { get; set; }

        public Double af2 { get; set; }

        public Double bigomega0 { get; set; }

        public Double bigomegaDot { get; set; }

        public Double cicSC { get; set; }

        public Double cisSC { get; set; }

        public Double crc { get; set; }

        public Double crs { get; set; }

        public Double cucSC { get; set; }

        public Double cusSC { get; set; }

        public Double deltan { get; set; }

        public Double eccent { get; set; }

        /// <summary>
        /// Holds the raw unsigned flags. ToDatType21 copies all 32 bits into the signed field.
        /// </summary>
        public UInt32 ephemerisFlags { get; set; }

        public Double idot { get; set; }

        public UInt16 iodc { get; set; }

        public Byte iode { get; set; }

        public Double isub0 { get; set; }

        public Double lilomega { get; set; }

        public Double msub0 { get; set; }

        public Double sqrta { get; set; }

        public Double tGD { get; set; }

        public Int32 toc { get; set; }

        public Int32 toe { get; set; }

        public Int32 towCollect { get; set; }

        /// <summary>
        /// Holds the full unsigned 16-bit week, but ToDatType21 accepts only 0 to 32767.
        /// </summary>
        public UInt16 week { get; set; }
    }
}
