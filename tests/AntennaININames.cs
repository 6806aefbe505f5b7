namespace Brimeto.Geodetic.Antenna.UnitTests
{
    /// <summary>
    /// RINEX names of antenna INI entries that the first commit's UTAntennaFactory asks for.
    /// </summary>
    public static class AntennaININames
    {
        public const string RINEX_APAPM_Integrated_Name = "APAPM INTEGRATED";

        public const string RINEX_CR3_Integrated_3Pin_Name = "CR3 INTEGRATED 3PIN";
    }
}
