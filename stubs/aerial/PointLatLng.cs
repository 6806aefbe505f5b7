// Stand-in for GMap.NET's PointLatLng (GMap.NET is not served here): a latitude/longitude pair,
// with only the members that AerialSurveyAreaGenerator calls.
namespace GMap.NET
{
    public struct PointLatLng
    {
        public PointLatLng(double lat, double lng)
        {
            Lat = lat;
            Lng = lng;
        }

        public double Lat { get; set; }

        public double Lng { get; set; }

        public static bool operator ==(PointLatLng a, PointLatLng b)
        {
            return a.Lat == b.Lat && a.Lng == b.Lng;
        }

        public static bool operator !=(PointLatLng a, PointLatLng b)
        {
            return !(a == b);
        }
    }
}
