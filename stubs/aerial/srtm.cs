// Stand-in for the host program's terrain service UAV.srtm: heights read from SRTM .hgt tiles
// (a square grid of big-endian 16-bit heights in metres, north row first, one tile per degree,
// named like N34E108.hgt) in the folder that datadirectory names (by default the SRTM_DIR
// environment variable). A point whose tile is not there gives tiletype.invalid.
using System;
using System.Collections.Generic;
using System.IO;

namespace UAV
{
    public static class srtm
    {
        public enum tiletype
        {
            valid,
            ocean,
            invalid
        }

        public static string datadirectory = Environment.GetEnvironmentVariable("SRTM_DIR") ?? ".";

        private static Dictionary<string, short[]> m_tiles = new Dictionary<string, short[]>();

        public static tiletype getAltitude(ref double alt, double lat, double lng, int zoom)
        {
            int tileLat = (int)Math.Floor(lat);
            int tileLng = (int)Math.Floor(lng);
            string name = string.Format("{0}{1:00}{2}{3:000}.hgt", tileLat < 0 ? "S" : "N", Math.Abs(tileLat),
                tileLng < 0 ? "W" : "E", Math.Abs(tileLng));
            string path = Path.Combine(datadirectory, name);
            short[] tile;
            lock (m_tiles)
            {
                if (!m_tiles.TryGetValue(path, out tile))
                {
                    if (!File.Exists(path))
                    {
                        return tiletype.invalid;
                    }
                    byte[] data = File.ReadAllBytes(path);
                    tile = new short[data.Length / 2];
                    for (int k = 0; k < tile.Length; k++)
                    {
                        tile[k] = (short)(data[2 * k] << 8 | data[2 * k + 1]);
                    }
                    m_tiles[path] = tile;
                }
            }
            int size = (int)Math.Round(Math.Sqrt(tile.Length));
            int row = (int)Math.Round((tileLat + 1 - lat) * (size - 1));
            int col = (int)Math.Round((lng - tileLng) * (size - 1));
            alt = tile[row * size + col];
            return tiletype.valid;
        }
    }
}
