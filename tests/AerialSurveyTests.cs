/*
 * Tests AerialSurveyAreaGenerator's Generate, which is expected to turn a boundary polygon and a
 * flying height into elevation layers of survey areas, using terrain that UAV.srtm reads from a
 * tile each test writes. SetUp gives each test a new temporary folder that is both the current
 * directory and srtm's data folder. TearDown restores the directory and deletes the folder, so
 * tiles and the locations.kml output do not carry over between tests. writeTile makes a tile whose
 * height rises linearly from west to east, so the heights under the boundary, and with them the
 * expected layer limits, can be worked out by hand.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GMap.NET;
using NUnit.Framework;
using Generator = AerialSurveyAreaGenerator.AerialSurveyAreaGenerator;

namespace tests
{
    [TestFixture]
    public class AerialSurveyTests
    {
        /// <summary>
        /// Per-test folder holding the tile and the files Generate writes.
        /// </summary>
        private string m_dir;
        /// <summary>
        /// Current directory before SetUp, put back in TearDown.
        /// </summary>
        private string m_cwd;

        // A square boundary about 2.2 km a side inside tile N34E108.
        private static readonly List<PointLatLng> Boundary = new List<PointLatLng>
        {
            new PointLatLng(34.50, 108.50), new PointLatLng(34.52, 108.50),
            new PointLatLng(34.52, 108.52), new PointLatLng(34.50, 108.52)
        };

        [SetUp]
        public void SetUp()
        {
            // A new Guid in the name keeps repeated or parallel runs from sharing a folder.
            m_dir = Path.Combine(Path.GetTempPath(), "aerial" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_dir);
            m_cwd = Environment.CurrentDirectory;
            // locations.kml is later read from this folder, which is also the current directory.
            Environment.CurrentDirectory = m_dir;
            // srtm.datadirectory is static, so every test must point it at its own folder again.
            UAV.srtm.datadirectory = m_dir;
        }

        [TearDown]
        public void TearDown()
        {
            // Restored before the delete, so the folder is no longer the process's current
            // directory when it is removed.
            Environment.CurrentDirectory = m_cwd;
            Directory.Delete(m_dir, true);
        }

        // Writes a 101 x 101 tile N34E108.hgt whose height is base + slope * column (west to east).
        private void writeTile(int baseHeight, int slope)
        {
            // srtm derives the grid side as the square root of the sample count, here 101, and
            // indexes columns by round((lng - 108) * 100), so one column spans 0.01 degree.
            const int size = 101;
            byte[] data = new byte[size * size * 2];
            for (int row = 0; row < size; row++)
            {
                for (int col = 0; col < size; col++)
                {
                    // Heights stay below 32767, so they fit the signed 16-bit samples srtm reads
                    // back.
                    int h = baseHeight + slope * col, k = 2 * (row * size + col);
                    // High byte first, matching the big-endian order in which srtm decodes each
                    // sample.
                    data[k] = (byte)(h >> 8);
                    data[k + 1] = (byte)h;
                }
            }
            File.WriteAllBytes(Path.Combine(m_dir, "N34E108.hgt"), data);
        }

        [Test]
        public void MainRunsAsWritten()
        {
            // Runs the generator assembly's entry point with no arguments and only checks that it
            // does not throw.
            Assert.DoesNotThrow(() => typeof(Generator).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] }));
        }

        [Test]
        public void SlopeGivesLayersWithFlyingHeightsAndOneKmlLinePerArea()
        {
            // Longitudes 108.50 to 108.52 fall on columns 50 to 52, so the ground under the
            // boundary spans 1000 + 100 * 50 = 6000 to 1000 + 100 * 52 = 6200 m.
            writeTile(1000, 100);
            var layers = new Generator().Generate(Boundary, 300);
            // A 200 m spread cannot fit into a single layer narrower than 300 / 3 = 100 m, so more
            // than one layer is expected.
            Assert.Greater(layers.Count, 1);
            for (int k = 0; k < layers.Count; k++)
            {
                ElevationLayerCheck(layers[k], 300);
                if (k > 0)
                    Assert.Greater(layers[k].MinAlt, layers[k - 1].MaxAlt);
            }
            Assert.AreEqual(6000, layers[0].MinAlt);
            Assert.AreEqual(6200, layers[layers.Count - 1].MaxAlt);
            var areas = layers.Values.SelectMany(l => l.Areas.Values).ToList();
            foreach (var area in areas)
            {
                Assert.IsNotEmpty(area.Locations);
                foreach (var p in area.Locations)
                {
                    // Every area point must stay within the boundary, allowing a margin of 0.001
                    // degree.
                    Assert.That(p.Lat, Is.InRange(34.499, 34.521));
                    Assert.That(p.Lng, Is.InRange(108.499, 108.521));
                }
            }
            string[] lines = File.ReadAllLines(Path.Combine(m_dir, "locations.kml"));
            Assert.AreEqual(areas.Count, lines.Length);
            // KML coordinates are written longitude first, then latitude and altitude, and the
            // tuples are separated by spaces.
            StringAssert.StartsWith(areas[0].Locations[0].Lng + "," + areas[0].Locations[0].Lat + ",0 ", lines[0]);
        }

        private static void ElevationLayerCheck(global::AerialSurveyAreaGenerator.ElevationLayer layer, int flyalt)
        {
            Assert.LessOrEqual(layer.MinAlt, layer.MaxAlt);
            // With a flying height of 300, each layer must span less than 100 m.
            Assert.Less(layer.MaxAlt - layer.MinAlt, flyalt / 3);
            Assert.AreEqual(flyalt, layer.ReFlyAlt);
            Assert.AreEqual((layer.MinAlt + layer.MaxAlt) / 2 + flyalt, layer.AbsFlyAlt);
            Assert.IsNotEmpty(layer.Areas);
        }

        [Test]
        public void FlatGroundGivesOneLayerCoveringTheBoundary()
        {
            writeTile(500, 0);
            var layers = new Generator().Generate(Boundary, 300);
            Assert.AreEqual(1, layers.Count);
            Assert.AreEqual(500, layers[0].MinAlt);
            Assert.AreEqual(500, layers[0].MaxAlt);
            // Half of 500 + 500, plus the flying height of 300, gives 800.
            Assert.AreEqual(800, layers[0].AbsFlyAlt);
            Assert.AreEqual(1, layers[0].Areas.Count);
            CollectionAssert.AreEqual(Boundary, layers[0].Areas[0].Locations);
        }

        [Test]
        public void FewerThanThreePointsGiveNoLayers()
        {
            writeTile(500, 0);
            // Two points do not enclose an area; an empty result is expected here, not null.
            Assert.IsEmpty(new Generator().Generate(Boundary.Take(2).ToList(), 300));
        }

        [Test]
        public void APointOverNoTileGivesNull()
        {
            writeTile(500, 0);
            // Shifting the boundary to latitudes 34.99 to 35.01 puts part of it in tile N35E108,
            // which is never written, so srtm reports invalid there and Generate is expected to
            // return null.
            var acrossTheTileEdge = Boundary.Select(p => new PointLatLng(p.Lat + 0.49, p.Lng)).ToList();
            Assert.IsNull(new Generator().Generate(acrossTheTileEdge, 300));
        }

        [Test]
        public void IsEqualToLastBounderAfterGenerate()
        {
            writeTile(500, 0);
            var generator = new Generator();
            generator.Generate(Boundary, 300);
            // The copy is a new list holding the same points, so the comparison is expected to go
            // by point values rather than by list identity.
            Assert.IsTrue(generator.IsEqualToLastBounder(new List<PointLatLng>(Boundary)));
            var changed = new List<PointLatLng>(Boundary);
            changed[2] = new PointLatLng(34.53, 108.52);
            Assert.IsFalse(generator.IsEqualToLastBounder(changed));
        }

        [Test]
        public void ValidAreaMarksTheCellsInsideThePolygon()
        {
            // height x width, row-major as Generate lays out its height image; a triangle of (row, column) points
            byte[,] mask = new byte[7, 9];
            // Arguments are the width 9, the height 7 and the points (1,1), (6,1) and (1,6). In
            // the expected picture, rows 2 to 5 hold 4 + 3 + 2 + 1 = 10 marked cells. Cells on row
            // 1 and column 1 stay unmarked, while those with row + column = 7 on the third edge
            // are marked.
            int inside = Generator.getValidArea(mask, 9, 7, new[] { 1, 1, 6, 1, 1, 6 }, 3);
            string[] rows = Enumerable.Range(0, 7).Select(r => new string(Enumerable.Range(0, 9).Select(c => mask[r, c] == 1 ? '#' : '.').ToArray())).ToArray();
            Assert.AreEqual(new[] { ".........", ".........", "..####...", "..###....", "..##.....", "..#......", "........." }, rows);
            Assert.AreEqual(10, inside);
        }
    }
}
