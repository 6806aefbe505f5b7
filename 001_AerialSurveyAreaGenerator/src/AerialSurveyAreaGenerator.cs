/*
 * Splits a survey polygon into elevation bands for choosing flight altitudes. Generate samples
 * terrain heights on a 20-metre grid over the polygon's bounding box, padded with a no-data
 * border, and passes the grid to a native routine. That routine reports layers and contour points
 * back through two callbacks, which fill the shared ElevationLayers dictionary. Generate then maps
 * each contour's grid points back to latitude and longitude and writes them to a text file.
 * Terrain that is flat relative to the requested flying height skips the native step and yields
 * one layer holding the original polygon.
 */
using System;
using System.Collections.Generic;
using GMap.NET;
using System.Runtime.InteropServices;
using System.Windows;
using System.IO;
using System.Text;

namespace AerialSurveyAreaGenerator
{
    /// <summary>
    /// Signature of the per-point callback handed to the native routine; the handler here keeps a
    /// point only if its layer index was created earlier through the layer callback.
    /// </summary>
    public delegate void AddContourPointEvent(int layer_index,int area_index, int i,int j);
    public delegate void CreateElevationLayerEvent(int index, int minalt, int maxalt, int flyalt);
    public class AerialSurveyAreaGenerator
    {
        private static double OneLat = 111133.6;//1度纬度约111133米

        private static double OneLng = 111319.5;//1度赤道经度约111319米

        private static double deg2rad = Math.PI / 180.0; // ≈ 0.0174532925199432957

        /// <summary>
        /// Holds the very list passed to the last Generate call, not a copy, so later edits to that
        /// list also show up here.
        /// </summary>
        public List<PointLatLng> LastBounder = new List<PointLatLng>();
        
        /// <summary>
        /// Replaced with a fresh dictionary at the start of each Generate, then filled by Generate
        /// itself or by the two native callbacks.
        /// </summary>
        private Dictionary<int, ElevationLayer> ElevationLayers;

        /// <summary>
        /// Takes the altitude grid with width as the column count and height as the row count, and
        /// reports each layer and each contour point through the two delegates.
        /// </summary>
        [DllImport("AerialSurveyElevationPartition.dll", EntryPoint = "elevation", CallingConvention = CallingConvention.Cdecl)]
        public static extern int opencv(int[,] altimage, int width, int height, int flyalt = 376, CreateElevationLayerEvent addLayerCallback = null, AddContourPointEvent addPointCallback = null);
        [DllImport("AerialSurveyElevationPartition.dll", EntryPoint = "getValidArea", CallingConvention = CallingConvention.Cdecl)]
        public static extern int getValidArea(byte[,] validarea, int width, int height,int[]points,int count);
        /// <summary>
        /// Two null lists count as equal and one null as different; otherwise the lists match only
        /// with the same count and equal points in the same order, so a rotated copy of the polygon
        /// counts as different.
        /// </summary>
        public bool IsEqualToLastBounder(List<PointLatLng> bounder)
        {
            if (LastBounder == null && bounder == null)
            {
                return true;
            }
            else if(LastBounder == null || bounder == null)
            {
                return false;
            }
            if (bounder.Count != LastBounder.Count)
            {
                return false;
            }
            bool r = true;
            for (int i = 0; i < bounder.Count; i++)
            {
                if (bounder[i] != LastBounder[i])
                {
                    r = false;
                    break;
                }
            }
            return r;
        }
        public Dictionary<int, ElevationLayer> Generate(List<PointLatLng> bounder,int flyalt)
        {
            double altitude = 0;
            // Stored even when the input is rejected below, so a later IsEqualToLastBounder call
            // still sees this input.
            LastBounder = bounder;
            ElevationLayers = new Dictionary<int, ElevationLayer>();
            // Fewer than three vertices cannot enclose an area, so the empty dictionary is
            // returned.
            if (bounder == null || bounder.Count < 3)
            {
                return ElevationLayers;
            }

            ElevationLayers = new Dictionary<int, ElevationLayer>();

            double maxlat = 0, minlat = 0, maxlng = 0, minlng=0;
            if (bounder != null)
            {
                // Starting from the opposite extremes lets the first vertex set all four bounds.
                minlng = minlat = double.MaxValue;
                maxlng = maxlat = double.MinValue;
                foreach (PointLatLng pllp in bounder)
                {
                    if (pllp.Lat < minlat)
                    {
                        minlat = pllp.Lat;
                    }
                    if (pllp.Lat > maxlat)
                    {
                        maxlat = pllp.Lat;
                    }
                    if (pllp.Lng < minlng)
                    {
                        minlng = pllp.Lng;
                    }
                    if (pllp.Lng > maxlng)
                    {
                        maxlng = pllp.Lng;
                    }
                }
            }
            double latsize = maxlat - minlat;
            double lngsize = maxlng - minlng;

            double maplength = latsize * OneLat;
            // Longitude degrees shrink with the cosine of the box's middle latitude; a 0.01 by
            // 0.01 degree box at 30 degrees gives about 1111 m by 964 m.
            double mapwidth = lngsize * OneLng * Math.Cos((minlat + maxlat) / 2.0 * deg2rad);

            int Precision = 20;//精度20米
            // One cell per 20 m plus one, so that box gives 56 rows and 49 columns; indices run
            // 0..rows and 0..cols, hence the +1 array sizes below.
            int rows = (int)(maplength / Precision) + 1;
            int cols = (int)(mapwidth / Precision) + 1;

            // Ten cells of padding on every side form a no-data border once filled with 0xffff, so
            // the 56 by 49 example becomes a 77 by 70 image.
            int extend = 10;
            bool[,] mapCheckMark = new bool[rows + 1, cols + 1];
            int[,] altimage = new int[rows + 1 + extend * 2, cols + 1 + extend * 2];
            for (int i = 0; i < rows + 1 + extend * 2; i++)
            {
                for (int j = 0; j < cols + 1 + extend * 2; j++)
                {
                    altimage[i, j] = 0xffff;
                }
            }
            Console.WriteLine("Calculate Start");
            DateTime now = DateTime.Now;
            Console.WriteLine("1111111111111111");
            List<int> locations = new List<int>();
            foreach (PointLatLng loc in bounder)
            {
                // Vertices become (row, column) grid coordinates; a vertex on maxlat lands on row
                // rows, the last valid index.
                locations.Add((int)((loc.Lat - minlat) * rows / latsize));
                locations.Add((int)((loc.Lng - minlng) * cols / lngsize));
            }

            List<Point> polygon = new List<Point>();
            for (int i = 0; i < locations.Count; i += 2)
            {
                polygon.Add(new Point(locations[i], locations[i + 1]));
            }
            bool isok = false;
            while (!isok)
            {
                isok = true;
                // Rows are walked from north to south, and mapCheckMark records cells already
                // resolved. A tile result other than valid or ocean returns null at once, leaving
                // ElevationLayers empty.
                for (int i = rows; i >= 0; i--)
                {
                    for (int j = 0; j <= cols; j++)
                    {
                        if (!mapCheckMark[i, j])
                        {
                            if (IsPointInPolygon(polygon, i, j))
                            {
                                // Samples the terrain at the cell's latitude and longitude, which
                                // inverts the vertex mapping above.
                                var rt = UAV.srtm.getAltitude(ref altitude, minlat + i * latsize / rows, minlng + j * lngsize / cols, 0);
                                if (rt == UAV.srtm.tiletype.valid)
                                {
                                    // Readings of 65535 or -32768 are stored as the 0xffff no-data
                                    // mark rather than as heights.
                                    if (altitude != 65535d && altitude != -32768d)
                                    {
                                        // Rows are flipped so that grid row 0, the southern edge,
                                        // lands near the bottom of the image, and both indices are
                                        // shifted by the padding.
                                        altimage[altimage.GetLength(0) - 1 - (i + extend), j + extend] = (int)altitude;
                                    }
                                    else
                                    {
                                        altimage[altimage.GetLength(0) - 1 - (i + extend), j + extend] = 0xffff;
                                    }
                                    mapCheckMark[i, j] = true;
                                }
                                else if (rt == UAV.srtm.tiletype.ocean)//海洋
                                {
                                    altimage[altimage.GetLength(0) - 1 - (i + extend), j + extend] = 0xffff;
                                    mapCheckMark[i, j] = true;
                                }
                                else
                                {
                                    isok = false;
                                    return null;
                                }
                            }
                            else
                            {
                                //不在bounder内
                                altimage[altimage.GetLength(0) - 1 - (i + extend), j + extend] = 0xffff;
                                mapCheckMark[i, j] = true;
                            }
                        }
                    }
                }
            }

            TimeSpan ts = DateTime.Now - now;
            double result = ts.TotalMilliseconds;
            Console.WriteLine(result.ToString() + "ms");

            int maxalt = int.MinValue;
            int minalt = int.MaxValue;
            // The maximum ignores the 0xffff mark; the minimum need not, since any stored height
            // below 0xffff replaces it.
            foreach (var alt in altimage)
            {
                if (alt > maxalt && alt < 0xffff)
                {
                    maxalt = alt;
                }
                if (alt < minalt)
                {
                    minalt = alt;
                }
            }
            // Relief under a third of the flying height gives a single layer 0 covering the whole
            // polygon; with flyalt 300, a spread under 100 m (integer division) takes this path.
            if (maxalt - minalt < flyalt / 3)
            {
                CreateElevationLayer(0, minalt, maxalt, flyalt);
                this.ElevationLayers[0].Areas = new Dictionary<int, ElevationArea>();
                this.ElevationLayers[0].Areas[0] = new ElevationArea(0);
                this.ElevationLayers[0].Areas[0].Locations = new List<PointLatLng>(bounder);
                return this.ElevationLayers;
            }
            // CreateElevationLayer and AddContourPointEvent are handed over as callbacks, and they
            // fill ElevationLayers with the layers and their contour points.
            opencv(altimage, cols + 1 + extend * 2, rows + 1 + extend * 2, flyalt, CreateElevationLayer, AddContourPointEvent);
            // Each area becomes one line of space-separated lng,lat,0 triples in ./locations.kml,
            // relative to the working directory; the file is overwritten on each run.
            using (StreamWriter sw = new StreamWriter("./locations.kml"))
            {
                foreach (var layer in this.ElevationLayers.Values)
                {
                    foreach(var area in layer.Areas.Values)
                    {
                        area.Locations.Clear();
                        for(int i = 0; i < area.Points.Count; i++)
                        {
                            // Undoes the row flip and padding used when filling altimage, so X is
                            // treated as an image row and Y as a column, then scales both back to
                            // degrees as in the sampling step.
                            double x = altimage.GetLength(0) - 1 - (area.Points[i].X + extend);
                            double y = (area.Points[i].Y - extend);
                            area.Locations.Add( new PointLatLng(minlat + x * latsize / rows, minlng + y * lngsize / cols));
                        }

                        StringBuilder b = new StringBuilder();
                        for (int i = 0; i < area.Points.Count; i++)
                        {
                            b.Append(string.Format("{0},{1},{2} ", area.Locations[i].Lng, area.Locations[i].Lat, 0));
                        }
                        sw.WriteLine(b);
                    }
                 
                }
            }
            Console.WriteLine(minalt+maxalt);
            return this.ElevationLayers;
        }
        /// <summary>
        /// Creates the layer on its first report and overwrites its bounds and relative flying
        /// height when the same index is reported again.
        /// </summary>
        private void CreateElevationLayer(int index,int minalt,int maxalt,int flyalt)
        {           
            if (!ElevationLayers.ContainsKey(index))
            {
                ElevationLayers[index] = new ElevationLayer(index);
            }
            ElevationLayers[index].MinAlt = minalt;
            ElevationLayers[index].MaxAlt = maxalt;
            ElevationLayers[index].ReFlyAlt = flyalt;
        }
        /// <summary>
        /// Points for an unknown layer index are dropped; a new area index starts an empty area.
        /// </summary>
        private void AddContourPointEvent(int layer_index,int area_index, int i, int j)
        {
            if (ElevationLayers.ContainsKey(layer_index))
            {
                if (!ElevationLayers[layer_index].Areas.ContainsKey(area_index))
                {
                    ElevationLayers[layer_index].Areas[area_index] = new ElevationArea(area_index);
                }
                ElevationLayers[layer_index].Areas[area_index].Points.Add(new Point(i, j));
            }
        }
        /// <summary>
        /// Even-odd ray test with x as the grid row and y as the column: each edge that has one end
        /// strictly below y and the other at or above it toggles the result when its crossing lies
        /// at smaller x. The asymmetric comparison counts a vertex shared by two edges once.
        /// </summary>
        private bool IsPointInPolygon(List<Point> polygon, double x, double y)
        {
            int i, j = polygon.Count - 1;
            bool oddNodes = false;
            for (i = 0; i < polygon.Count; i++)
            {
                if ((polygon[i].Y < y && polygon[j].Y >= y || polygon[j].Y < y && polygon[i].Y >= y))
                {
                    if ((polygon[i].X <= x || polygon[j].X <= x))
                    {
                        oddNodes ^= polygon[i].X + (y - polygon[i].Y) / (polygon[j].Y - polygon[i].Y) * (polygon[j].X - polygon[i].X) < x;
                    }
                }
                j = i;
            }
            return oddNodes;
        }
    }
    /// <summary>
    /// Points holds the grid pairs reported by the native routine, and Locations holds them
    /// converted to latitude and longitude, or the original polygon for a single flat layer.
    /// </summary>
    public class ElevationArea
    {
        public ElevationArea(int index)
        {
            this.Index = index;
        }
        public int Index
        {
            get; set;
        }
        public List<Point> Points = new List<Point>();
        public List<PointLatLng> Locations = new List<PointLatLng>();
    }
    /// <summary>
    /// One terrain band with its height range, its relative flying height and its areas keyed by
    /// area index.
    /// </summary>
    public class ElevationLayer
    {
        public ElevationLayer(int index)
        {
            this.Index = index;
        }
        public int Index
        {
            get; set;
        }
        public int MinAlt
        {
            get; set;
        }
        public int MaxAlt
        {
            get; set;
        }
        public int AveAlt
        {
            get
            {
                // Integer midpoint, truncated: MinAlt 100 and MaxAlt 205 give 152.
                return (MinAlt + MaxAlt) / 2;
            }
        }
        public int ReFlyAlt
        {
            get; set;
        }
        public int AbsFlyAlt
        {
            get
            {
                // Absolute flying height: an AveAlt of 152 with a ReFlyAlt of 300 gives 452.
                return AveAlt + ReFlyAlt;
            }
        }
        public Dictionary<int, ElevationArea> Areas = new Dictionary<int, ElevationArea>();
    }



    class Program
    {
        static void Main(string[] args)
        {
            var v = new AerialSurveyAreaGenerator();
            // A null boundary returns an empty dictionary straight away, so this run samples no
            // terrain.
            v.Generate(null,0);
        }
    }
}
