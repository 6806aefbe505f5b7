/*
 * Holds a sensor's h, x, y and z values and its metTypeT observation type as auto-properties.
 */
namespace brimeto.rinex
{
    public class CsensorPosition
    {

        public double h { get; set; }
        public brimeto.rinex.metTypeT metObsType { get; set; }
        public double x { get; set; }
        public double y { get; set; }
        public double z { get; set; }

        /// <summary>
        /// All coordinates default to zero and the type to noMet.
        /// </summary>
        public CsensorPosition()
        {
            this.h = 0.0;
            this.x = 0.0;
            this.y = 0.0;
            this.z = 0.0;
            this.metObsType = metTypeT.noMet;
        }
    }
}
