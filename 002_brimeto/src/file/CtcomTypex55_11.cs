/*
 * Decodes one fixed-layout navigation record from the inherited data buffer into typed fields, and
 * converts it to a CdatType28_4 export object. unpackData lets the base class consume its part of
 * the buffer first, then continues from the offset the base returns. It reads each field in a
 * fixed order and advances the offset by that field's width. The fields can also be read or
 * replaced through plain properties. ToDatType28_4 copies whatever values are current, so it
 * reflects decoded data only when called after unpackData.
 */
using System;
using System.Text;

namespace brimeto.file
{
    /// <summary>
    /// Holds the fields of one navigation record subtype, filled from the raw buffer by unpackData
    /// and copied into the export type by ToDatType28_4.
    /// </summary>
    public class CtcomTypex55_11 : CtcomTypex55
    {
        /// <summary>
        /// Backing fields for the properties below. unpackData fills every one of them except
        /// m_satelliteID and m_subType, which change only through their setters.
        /// </summary>
        private double m_af0;
        private double m_af1;
        private double m_af2;
        private double m_bgd1;
        private double m_bgd2;
        private double m_cic;
        private double m_cis;
        private double m_crc;
        private double m_crs;
        private double m_cuc;
        private double m_cus;
        private double m_deltan;
        private double m_eccent;
        private ushort m_hsdvs;
        private double m_idot;
        private ushort m_iodnav;
        private double m_isub0;
        private byte m_model1;
        private byte m_model2;
        private double m_msub0;
        private double m_omega;
        private double m_omegadot;
        private double m_omegasub0;
        private byte m_satelliteID;
        private byte m_sisa;
        private byte m_source;
        private double m_sqrta;
        private byte m_subType;
        private uint m_toc;
        private int m_toe;
        private int m_tow;
        private ushort m_week;

        /// <summary>
        /// Returns the offset just past the last byte it consumed. It reads 182 bytes after the
        /// base offset, so a base result of 10 gives 192. The read order is the byte layout: moving
        /// or removing one read shifts every field after it.
        /// </summary>
        internal override uint unpackData()
        {

            uint num = base.unpackData();
            // Single bytes advance the offset with a post-increment. For multi-byte reads, num is
            // passed by value, so the helper cannot move it, and the explicit add after each call
            // is required.
            m_source = data[num++];
            m_week = u2tounsignedint(data, num);
            num += 2U;
            // tow and toe are read as signed 4-byte values into int, while toc further down is
            // read unsigned into uint.
            m_tow = u4tosignedlong(data, num);
            num += 4U;
            m_iodnav = u2tounsignedint(data, num);
            num += 2U;
            m_toe = u4tosignedlong(data, num);
            num += 4U;
            // Fifteen consecutive 8-byte floating values follow, crs through idot, taking 120
            // bytes. After idot the offset is the base offset plus 133.
            m_crs = fp8toIEEEfp(data, num);
            num += 8U;
            m_deltan = fp8toIEEEfp(data, num);
            num += 8U;
            m_msub0 = fp8toIEEEfp(data, num);
            num += 8U;
            m_cuc = fp8toIEEEfp(data, num);
            num += 8U;
            m_eccent = fp8toIEEEfp(data, num);
            num += 8U;
            m_cus = fp8toIEEEfp(data, num);
            num += 8U;
            m_sqrta = fp8toIEEEfp(data, num);
            num += 8U;
            m_cic = fp8toIEEEfp(data, num);
            num += 8U;
            m_omegasub0 = fp8toIEEEfp(data, num);
            num += 8U;
            m_cis = fp8toIEEEfp(data, num);
            num += 8U;
            m_isub0 = fp8toIEEEfp(data, num);
            num += 8U;
            m_crc = fp8toIEEEfp(data, num);
            num += 8U;
            m_omega = fp8toIEEEfp(data, num);
            num += 8U;
            m_omegadot = fp8toIEEEfp(data, num);
            num += 8U;
            m_idot = fp8toIEEEfp(data, num);
            num += 8U;
            // sisa is a single byte at base plus 133, followed by the 2-byte hsdvs and the 4-byte
            // toc, which end at base plus 140.
            m_sisa = data[num++];
            m_hsdvs = u2tounsignedint(data, num);
            num += 2U;
            m_toc = u4tounsignedlong(data, num);
            num += 4U;
            m_af0 = fp8toIEEEfp(data, num);
            num += 8U;
            m_af1 = fp8toIEEEfp(data, num);
            num += 8U;
            m_af2 = fp8toIEEEfp(data, num);
            num += 8U;
            m_bgd1 = fp8toIEEEfp(data, num);
            num += 8U;
            // Each model byte sits directly after its bgd value, so the tail is 8, 1, 8, 1 bytes:
            // offsets base plus 172, 173, 181, then 182.
            m_model1 = data[num++];
            m_bgd2 = fp8toIEEEfp(data, num);
            num += 8U;
            m_model2 = data[num++];
            return num;
        }

        /// <summary>
        /// This subtype always throws here, so callers must not route it through packData.
        /// </summary>
        internal override uint packData()
        {
            throw new InvalidOperationException(CtcomTypex55.m_LocRM.GetString("InvalidSubtypeObjectError"));
        }

        /// <summary>
        /// Builds a new export object on every call and copies each field by assignment. All fields
        /// are value types, so later setter calls on this object do not change an object already
        /// returned.
        /// </summary>
        public CdatType28_4 ToDatType28_4()
        {

            CdatType28_4 datType = new CdatType28_4();
            // Written as the constant 4, not taken from m_subType, so the subType property has no
            // effect on the export.
            datType.subType = 4;
            // unpackData does not set this field, so the exported value is whatever the
            // satelliteID setter stored, or zero if it was never assigned.
            datType.satelliteID = m_satelliteID;
            datType.source = m_source;
            datType.week = m_week;
            datType.tow = m_tow;
            datType.iodnav = m_iodnav;
            datType.toe = m_toe;
            datType.crs = m_crs;
            datType.deltan = m_deltan;
            datType.msub0 = m_msub0;
            datType.cuc = m_cuc;
            datType.eccent = m_eccent;
            datType.cus = m_cus;
            datType.sqrta = m_sqrta;
            datType.cic = m_cic;
            datType.omegasub0 = m_omegasub0;
            datType.cis = m_cis;
            datType.isub0 = m_isub0;
            datType.crc = m_crc;
            datType.omega = m_omega;
            datType.omegadot = m_omegadot;
            datType.idot = m_idot;
            datType.sisa = m_sisa;
            datType.hsdvs = m_hsdvs;
            datType.toc = m_toc;
            datType.af0 = m_af0;
            datType.af1 = m_af1;
            datType.af2 = m_af2;
            datType.bgd1 = m_bgd1;
            datType.model1 = m_model1;
            datType.bgd2 = m_bgd2;
            datType.model2 = m_model2;
            return datType;
        }

        /// <summary>
        /// The properties below store and return values with no range or consistency checks.
        /// Assigning one after unpackData replaces the decoded value, and ToDatType28_4 will export
        /// the new one.
        /// </summary>
        public double af0
        {
            get { return m_af0; }
            set { m_af0 = value; }
        }

        public double af1
        {
            get { return m_af1; }
            set { m_af1 = value; }
        }

        public double af2
        {
            get { return m_af2; }
            set { m_af2 = value; }
        }

        public double bgd1
        {
            get { return m_bgd1; }
            set { m_bgd1 = value; }
        }

        public double bgd2
        {
            get { return m_bgd2; }
            set { m_bgd2 = value; }
        }

        public double cic
        {
            get { return m_cic; }
            set { m_cic = value; }
        }

        public double crc
        {
            get { return m_crc; }
            set { m_crc = value; }
        }

        public double crs
        {
            get { return m_crs; }
            set { m_crs = value; }
        }

        public double cuc
        {
            get { return m_cuc; }
            set { m_cuc = value; }
        }

        public double cus
        {
            get { return m_cus; }
            set { m_cus = value; }
        }

        public double deltan
        {
            get { return m_deltan; }
            set { m_deltan = value; }
        }

        public double eccent
        {
            get { return m_eccent; }
            set { m_eccent = value; }
        }

        public ushort hsdvs
        {
            get { return m_hsdvs; }
            set { m_hsdvs = value; }
        }

        public double idot
        {
            get { return m_idot; }
            set { m_idot = value; }
        }

        public ushort iodnav
        {
            get { return m_iodnav; }
            set { m_iodnav = value; }
        }

        public double isub0
        {
            get { return m_isub0; }
            set { m_isub0 = value; }
        }

        public byte model1
        {
            get { return m_model1; }
            set { m_model1 = value; }
        }

        public byte model2
        {
            get { return m_model2; }
            set { m_model2 = value; }
        }

        public double msub0
        {
            get { return m_msub0; }
            set { m_msub0 = value; }
        }

        public double omega
        {
            get { return m_omega; }
            set { m_omega = value; }
        }

        public double omegadot
        {
            get { return m_omegadot; }
            set { m_omegadot = value; }
        }

        /// <summary>
        /// The only shown way to give m_satelliteID a value, which ToDatType28_4 then copies.
        /// </summary>
        public byte satelliteID
        {
            get { return m_satelliteID; }
            set { m_satelliteID = value; }
        }

        public byte sisa
        {
            get { return m_sisa; }
            set { m_sisa = value; }
        }

        public byte source
        {
            get { return m_source; }
            set { m_source = value; }
        }

        public double sqrta
        {
            get { return m_sqrta; }
            set { m_sqrta = value; }
        }

        /// <summary>
        /// Stored and returned only; neither unpackData nor ToDatType28_4 reads or writes this
        /// field.
        /// </summary>
        public byte subType
        {
            get { return m_subType; }
            set { m_subType = value; }
        }

        /// <summary>
        /// Unsigned, unlike toe and tow below, which are signed and can hold negative values if the
        /// decoded bytes produce them.
        /// </summary>
        public uint toc
        {
            get { return m_toc; }
            set { m_toc = value; }
        }

        public int toe
        {
            get { return m_toe; }
            set { m_toe = value; }
        }

        public int tow
        {
            get { return m_tow; }
            set { m_tow = value; }
        }

        public ushort week
        {
            get { return m_week; }
            set { m_week = value; }
        }
    }
}
