using System.Runtime.CompilerServices;

namespace Brimeto.Geodetic.Receiver.UnitTests
{
    /// <summary>
    /// The other half of the first commit's UTRecBase: the message of its fixtures' assertions,
    /// and the constructor hook that its constructor calls, which stands in for the obfuscator's
    /// runtime and does nothing.
    /// </summary>
    public partial class UTRecBase
    {
        protected const string ShouldBeEqualTo = "should be equal to the expected value";

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void B0v4p4tQzds0vOgF6FM4(object instance)
        {
        }
    }
}
