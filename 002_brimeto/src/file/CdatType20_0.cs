using System;
using System.IO;

namespace brimeto.file
{
    /// <summary>
    /// Weather data.
    /// </summary>
    /// <remarks><para>The class implements the type code 20 and subtype 0 of the record header, which is the
    /// record header number for the ASIII-version of the file.</para>
    /// <para>There are the following preferred properties:</para>
    /// <list type="bullet">
    ///  <item><description><see cref="CdatRecord.header"/>,
    ///    returning the corresponding <see cref="CdatHeader"/>,</description></item>
    ///  <item><description><see cref="humidity"/>,</description></item>
    ///  <item><description><see cref="pressure"/>,</description></item>
    ///  <item><description><see cref="tempDryBulb"/>,</description></item>
    ///  <item><description><see cref="tempWetBulb"/>,</description></item>
    ///  <item><description><see cref="timeOfWeek"/>,</description></item>
    ///  <item><description><see cref="weatherCode"/>,</description></item>
    /// </list>
    /// </remarks>
    public class CdatType20_0 : CdatRecord
    {

		/// <summary>
		/// gpsWeek is held only in memory. readFromStream and writeToStream never touch it, so it
		/// is not part of the 20 stored bytes and reads back as 0 after a read.
		/// </summary>
		private int gpsWeek_field;
		/// <summary>
		/// Stored as a signed 16-bit value, so the scaled value is limited to -32768 to 32767.
		/// </summary>
		private short humidity_field;
		/// <summary>
		/// A short holds at most 32767. Pascal values above that cannot be stored without wrapping
		/// in the caller's cast.
		/// </summary>
		private short pressure_field;
		/// <summary>
		/// Tenths of a degree Fahrenheit. For example, 725 means 72.5 °F.
		/// </summary>
		private short tempDryBulb_field;
		private short tempWetBulb_field;
		private double timeOfWeek_field;
		/// <summary>
		/// A packed 32-bit bit field, stored and returned unchanged. No bits are validated or
		/// decoded here.
		/// </summary>
		private uint weatherCode_field;

		/// <summary>
		/// Fixes the record header to type 20, subtype 0. The default instance has every
		/// measurement at zero.
		/// </summary>
		public CdatType20_0() : base((datType)20 , (byte)0)
		{
		}

		/// <summary>
		/// Size of this block in its buffered representation.
		/// </summary>
        public override int bufferedSize()
        {
            // This is a fixed size: 8 bytes for the double timeOfWeek, 4 × 2 bytes for the shorts,
            // and 4 bytes for the uint weatherCode, giving 8 + 8 + 4 = 20. It must change whenever
            // a serialized field is added or removed.
            return 20;
        }

		/// <summary>
		/// Reads the block from a stream.
		/// </summary>
        public override void readFromStream(BinaryReader inStream)
        {
            // The field order here is the on-disk layout: time, pressure, dry bulb, wet bulb,
            // humidity, then weather code. It must stay identical to writeToStream. BinaryReader
            // reads little-endian values.
            timeOfWeek_field = inStream.ReadDouble();
            pressure_field = inStream.ReadInt16();
            tempDryBulb_field = inStream.ReadInt16();
            tempWetBulb_field = inStream.ReadInt16();
            humidity_field = inStream.ReadInt16();
            weatherCode_field = inStream.ReadUInt32();
        }

		/// <summary>
		/// Writes the block to a stream.
		/// </summary>
        public override void writeToStream(BinaryWriter outStream)
        {
            // Mirrors readFromStream field for field. Reordering either method without the other
            // corrupts every following record.
            outStream.Write(timeOfWeek_field);
            outStream.Write(pressure_field);
            outStream.Write(tempDryBulb_field);
            outStream.Write(tempWetBulb_field);
            outStream.Write(humidity_field);
            outStream.Write(weatherCode_field);
        }

        /// <summary>
        /// The GPS week.
        /// </summary>
        /// <example>The following shows how to create a sample record and display its GPS week.
        /// <code source="Programmers_guide_samples/ctype19_0.cs" lang="cs" region="Readwrite" /> 
        /// </example>
        public int gpsWeek
        {
            get
            {
                return gpsWeek_field;
            }
            set
            {
                gpsWeek_field = value;
            }
        }
        /// <summary>
        /// The humidity. Dew point in degree Fahrenheit multiplied by 10. Convert this value by the
        /// following formula: humidity/10*9/5 + 32 = humidity_in_F
        /// </summary>
        public short humidity
        {
            get
            {
                return humidity_field;
            }
            set
            {
                humidity_field = value;
            }
        }

        /// <summary>
        /// The pressure in [Pascal].
        /// </summary>
        public short pressure
        {
            get
            {
                return pressure_field;
            }
            set
            {
                pressure_field = value;
            }
        }
        /// <summary>
        /// Temperature. Deg Fahr * 10.
        /// </summary>
        /// <example>The following shows how to create a sample record and display its temperatures.
        /// <code source="Programmers_guide_samples/ctype19_0.cs" lang="cs" region="Readwrite" /> 
        /// </example>
        public short tempDryBulb
        {
            get
            {
                return tempDryBulb_field;
            }
            set
            {
                tempDryBulb_field = value;
            }
        }

        /// <summary>
        /// Wet bulb temperature. Deg Fahr * 10.
        /// </summary>
        public short tempWetBulb
        {
            get
            {
                return tempWetBulb_field;
            }
            set
            {
                tempWetBulb_field = value;
            }
        }
        /// <summary>
        /// The time of the observation in GPS-week seconds.
        /// </summary>
        /// <example>The following shows how to create a sample record and display its GPS week.
        /// <code source="Programmers_guide_samples/ctype19_0.cs" lang="cs" region="Readwrite" /> 
        /// </example>
        public double timeOfWeek
        {
            get
            {
                return timeOfWeek_field;
            }
            set
            {
                timeOfWeek_field = value;
            }
        }

        /// <summary>
        /// The weather code.
        /// </summary>
        /// <example>The following shows how to create a sample record and display its weather code.
        /// <code source="Programmers_guide_samples/ctype19_0.cs" lang="cs" region="Readwrite" /> 
        /// </example>
        /// <remarks><para>The bits of this 4-Byte value are interpreted as follows:</para>
        /// <para>Bits 3...0 Cloud Cover:</para>
        /// <list type="bullet">
        ///   <item><description> 0 = Clear skies (from 0.0 to 0.1 coverage).</description></item>
        ///   <item><description> 1 = Low cloud cover (over 0.1 to 0.5 coverage).</description></item>
        ///   <item><description> 2 = Scattered cloud cover (over 0.5 to 0.9 coverage).</description></item>
        ///   <item><description> 3 = Clouded (over 0.9 to 1.0 coverage).</description></item>
        /// </list>
        /// <para>Bits 7...4 Precipitation (kind):</para>
        /// <list type="bullet">
        ///  <item><description>0 = No precipitation</description></item>
        ///  <item><description>1 = Rain</description></item>
        ///  <item><description>2 = Drizzle</description></item>
        ///  <item><description>3 = Snow</description></item>
        ///  <item><description>4 = Drifting / Blowing Snow</description></item>
        ///  <item><description>5 = Thunderstorm</description></item>
        /// </list>
        /// <para>Bits 11...8 Precipitation Intensity</para>
        /// <list type="bullet">
        ///  <item><description>0 = No precipitation</description></item>
        ///  <item><description>1 = Slight - noted as "-", as in -RA.</description></item>
        ///  <item><description>2 = Moderate - noted as nothing, as in RA.</description></item>
        ///  <item><description>3 = Heavy - noted as "+", as in +RA. Bits</description></item>
        /// </list>
        /// <para>Bits 15...12 Visibility</para>
        /// <list type="bullet">
        ///  <item><description>0 = >10,000 meters</description></item>
        ///  <item><description>1 = 10,000 meters</description></item>
        ///  <item><description>2 = 5,000 meters</description></item>
        ///  <item><description>3 = 2,000 meters</description></item>
        ///  <item><description>4 = 1,000 meters</description></item>
        ///  <item><description>5 = 500 meters</description></item>
        ///  <item><description>6 = 200 meters</description></item>
        /// </list>
        /// <para>Bits 19...16 Atmospheric Conditions</para>
        /// <para>See below. In EVVELIO binary files version from 2.51, these are stored in bits
        /// 23...16. This change allows for a large number of options for atmospheric
        /// conditions.</para>
        /// <para> Bit 19 = 1 Thunder</para>
        /// <para>Bit 18 = 1 FC: Funnel Cloud, including Tornadoes</para>
        /// <para>Bit 17 = 1 Ground Conditions: GR-G1, GR-G2, GR-G3, GR-G4, GR-G5,
        /// GR-G6 See EVVELIO documentation</para>
        /// <para>Bit 16 ND: Norwegian Defect</para>
        /// <para>Bit 23 = 1 TO: TOrnado / FC: Funnel Cloud</para>
        /// <para> Bit 22 = 1 Conditions:</para>
        /// <para>GR-G1</para>
        /// <para>GR-G2</para>
        /// <para> GR-G3</para>
        /// <para>GR-G4</para>
        /// <para>GR-G5</para>
        /// <para>GR-G6</para>
        /// <para>See EVVELIO documentation</para>
        /// <para>Bit 21...18 Surface Wind (direction)</para>
        /// <para>0 N (360 - 15)</para>
        /// <para> 1 NNE (15 - 45)</para>
        /// <para> 2 NE (45 - 75)</para>
        /// <para> 3 ENE (75 - 105)</para>
        /// <para> 4 E (105 - 135)</para>
        /// <para> 5 ESE (135 - 165)</para>
        /// <para> 6  SE (165 - 195)</para>
        /// <para> 7 SSE (195 - 225)</para>
        /// <para> 8  S (225 - 255)</para>
        /// <para> 9 SSW (255 - 285)</para>
        /// <para> 10 W (285 - 315)</para>
        /// <para> 11 WNW (315 - 345)</para>
        /// <para> 12 NW (345 - 15)</para>
        /// <para>Bit 24 JN - Jet Stream</para>
        /// <para>Bit 25 FG - Fog</para>
        /// <para>Bit 26 MC - Ice on runway</para>
        /// <para>Bit 27 SC - Spray over roadway</para>
        /// <para>Bit 28 FZFG - Freezing Fog</para>
        /// <para>Bit 29 BL - Blowing</para>
        /// <para>Bit 30 SA - Sand Storm</para>
        /// <para>Bit 31 RM - Rime</para>
        /// <para>Fl - Flood</para>
        /// <para>(Gale)</para>
        /// </remarks>
        public uint weatherCode
        {
            get
            {
                return weatherCode_field;
            }
            set
            {
                weatherCode_field = value;
            }
        }	
    }
}
