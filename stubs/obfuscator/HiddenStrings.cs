// Stand-in for the obfuscator's runtime: the hidden-string tables. Nothing is decoded: every
// hidden string comes back as the placeholder "#" + its id.
namespace DE0EGndXRNQ9ZTDvK7t
{
    internal class sTSCXMdPpxL8BF5yWuy
    {
        internal static string BZXpPqfLm2(int id)
        {
            return "#" + id;
        }
    }
}

internal static class StringTable
{
    internal static string Get(int id)
    {
        return "#" + id;
    }
}

internal static class StringBase
{
    internal static string makeFromCodeUnit(char id)
    {
        return "#" + (int)id;
    }
}

internal static class c1sPLrd6fP05DJGz1zm
{
    internal static readonly string pexzsYEYf3zcIL03Rlo = "#pexzsYEYf3zcIL03Rlo";
}
