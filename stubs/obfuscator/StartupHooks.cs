// Stand-in for the obfuscator's runtime: the startup call and the constructor hooks that the
// obfuscated classes call. They have nothing to set up here and do nothing.
namespace xWbfRQdvYmjg8KV2MP0
{
    internal static class EtV4J2deGAfcat7Bk0I
    {
        internal static void EHlcBsLzuPKBB()
        {
            StartupSupport.StartupHook.Initialize();
        }
    }
}

namespace RuntimeBootstrap
{
    internal static class Loader
    {
        internal static void Initialize()
        {
            StartupSupport.StartupHook.Initialize();
        }
    }
}

namespace StartupSupport
{
    internal partial class StartupHook
    {
        private static void JMiwsntRTSpfr4GCeFga(object instance)
        {
        }
    }
}

namespace MetadataSupport
{
    internal partial class MetadataTokenResolver
    {
        private static void qPsLFEtRLV0bMrK5TeLe(object instance)
        {
        }
    }
}

namespace brimeto.convertToRinex
{
    internal partial class AboutBox
    {
        private static void lZtVM5AmpZsR7Af4IUP(object instance)
        {
        }
    }
}

namespace DradeRen
{
    internal partial class AntennaNameConverter
    {
        private static void yK1flettzW4FFHd8hqVl(object instance)
        {
        }
    }
}

namespace DradeRen
{
    internal partial class AntennaCorrectionTypeConverter
    {
        private static void Ie3LBttiSSGaaFjS84Sa(object instance)
        {
        }
    }
}

namespace DradeRen
{
    internal partial class ExtensionTypeConverter
    {
        private static void OvLu3RtiH60dLI3uqxGq(object instance)
        {
        }
    }
}

namespace DradeRen
{
    internal partial class GeoMath
    {
        private static void OJU7mKsM4wjgUOvJiOe(object instance)
        {
        }
    }
}

namespace DradeRen
{
    internal partial class AntennaReceiverInterop
    {
        private static void Setup(object instance)
        {
        }
    }
}

namespace Brimeto.Geodetic.Receiver
{
    internal partial class ReceiverList
    {
        private static void n7xnartQaa1LyEXjY9Gp(object instance)
        {
        }
    }
}

namespace Brimeto.Geodetic.Receiver
{
    internal partial class ReceiverList
    {
        public partial class ValueTable
        {
            private static void mrU79ktQJRAlMsocahgT(object instance)
            {
            }
        }
    }
}

namespace GCSConverter.Configure
{
    internal partial class MarkerTypeConverter
    {
        private static void zuhKUItipUS298yMVUsd(object instance)
        {
        }
    }
}

namespace brimeto.rinex
{
    public partial class CmetEpoch
    {
        private static void VjMavP2CZmotwkJaytk(object instance)
        {
        }
    }
}
