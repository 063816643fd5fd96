/*
 * Checks PointArray zones: building, closing, copying and setting direction on them, arcs, and mho
 * and lens shapes. It also checks the reach along an angle, crossings with a segment, polygon set
 * operations and clipping by a line. Square and Area are local helpers; Area needs a closed
 * outline.
 */
using System;
using Xunit;

namespace IxraTec.Tests
{
    public class ZoneTests
    {
        private readonly DorleviaScriptHelper helper = new DorleviaScriptHelper();

        /// <summary>
        /// Builds a closed counter-clockwise square whose last point repeats the first.
        /// </summary>
        private PointArray Square(double minX, double minY, double maxX, double maxY)
        {
            PointArray square = helper.CreatePointArray();
            square.AddPointXY(minX, minY);
            square.AddPointXY(maxX, minY);
            square.AddPointXY(maxX, maxY);
            square.AddPointXY(minX, maxY);
            square.Close();
            return square;
        }

        /// <summary>
        /// Shoelace formula over consecutive points; with the first point repeated at the end, no
        /// wrap-around term is needed.
        /// </summary>
        private static double Area(PointArray zone)
        {
            double twiceArea = 0;
            for (int i = 0; i + 1 < zone.NumPoints; i++)
            {
                twiceArea += zone.Get(i).x * zone.Get(i + 1).y - zone.Get(i + 1).x * zone.Get(i).y;
            }
            return Math.Abs(twiceArea / 2);
        }

        [Fact]
        public void ZonePointsAreAddedRemovedClosedBoundedAndCopied()
        {
            PointArray zone = helper.CreatePointArray();
            zone.AddPointXY(1, 0);
            zone.AddPointPolar(2, 90);
            zone.AddPoint(helper.CreatePointXY(-3, -1));
            zone.AddPointXY(9, 9);
            // RemoveAt(3) drops (9,9), and Get past the end returns null.
            zone.RemoveAt(3);
            Assert.Equal(3, zone.NumPoints);
            Assert.Null(zone.Get(3));
            // Close appends a copy of the first point, so index 3 becomes (1,0).
            zone.Close();
            Check.XY(1, 0, zone.Get(3));
            Check.XY(0, 2, zone.Get(1));
            Check.Bounds(-3, -1, 1, 2, zone);

            zone.Name = "Zone 2";
            zone.DorleviaCharReach = 5;
            zone.DorleviaValidateZoneForAscending = false;
            zone.DorleviaSetDirectionReverse();
            PointArray copy = helper.CreatePointArray();
            // Copy takes the points, name, reach, validation flag and direction; changing zone's
            // first point afterwards leaves the copy's (1,0).
            copy.Copy(zone);
            zone.Get(0).x = 7;
            Assert.Equal(4, copy.NumPoints);
            Check.XY(1, 0, copy.Get(0));
            Assert.Equal("Zone 2", copy.Name);
            Assert.Equal(5, copy.DorleviaCharReach);
            Assert.False(copy.DorleviaValidateZoneForAscending);
            Assert.True(copy.IsReverse());

            copy.DorleviaSetDirectionForward();
            Assert.True(copy.IsForward() && zone.IsReverse());
            copy.DorleviaSetDirectionNonDirectional();
            Assert.True(copy.IsNonDirectional());
            copy.DorleviaSetDirectionOff();
            Assert.True(copy.IsOff());
            // The off direction reads as 0.
            Assert.Equal(0, copy.DorleviaGetDirection());
        }

        [Fact]
        public void ArcsRunFromTheStartAngleToTheEndAngle()
        {
            PointArray arc = helper.CreatePointArray();
            // One point per degree is expected, so index 45 lies at 45 degrees: (1 + 2cos45, 1 +
            // 2sin45) = (1+√2, 1+√2).
            arc.AddArcPointsFromCenterXY(1, 1, 2, 0, 90, false);
            Check.XY(3, 1, arc.Get(0));
            Check.XY(1 + Math.Sqrt(2), 1 + Math.Sqrt(2), arc.Get(45));
            Check.XY(1, 3, arc.Get(arc.NumPoints - 1));

            PointArray clockwise = helper.CreatePointArray();
            // With the clockwise flag the arc runs from 90 down to 0 degrees, and index 45 is
            // still at 45 degrees.
            clockwise.AddArcPointsFromCenterXY(0, 0, 1, 90, 0, true);
            Check.XY(0, 1, clockwise.Get(0));
            Check.XY(Math.Sqrt(0.5), Math.Sqrt(0.5), clockwise.Get(45));
            Check.XY(1, 0, clockwise.Get(clockwise.NumPoints - 1));

            PointArray between = helper.CreatePointArray();
            // The arc from (1,0) to (-1,0) passes over the top, reaching (0,1) at index 90.
            between.AddArcPointsFrom2XYPoints(1, 0, -1, 0, 1);
            Check.XY(1, 0, between.Get(0));
            Check.XY(0, 1, between.Get(90));
            Check.XY(-1, 0, between.Get(between.NumPoints - 1));
        }

        [Fact]
        public void MhoAndLensSpanTheirReachAlongTheAngle()
        {
            PointArray mho = helper.CreateMho(10, 90, 2);
            // The mho should span 10 along 90 degrees from -2 to 8, a circle of diameter 10
            // shifted back by 2, with 361 points.
            Assert.Equal(361, mho.NumPoints);
            Check.Bounds(-5, -2, 5, 8, mho);

            // Each lens is 2 wide on each side of the axis and reaches 10; a third argument of 1
            // extends it to -1 behind the origin.
            Check.Bounds(-2, 0, 2, 10, helper.CreateLensTomato(10, 90, 0, 2), 2);
            Check.Bounds(-2, -1, 2, 10, helper.CreateLensTomato(10, 90, 1, 2), 2);
            Assert.Equal("Zone 1", helper.CreateZone("Zone 1").Name);
        }

        [Fact]
        public void ReachAtEveryAngleMeetsTheOutline()
        {
            // An empty array has reach 0.
            Assert.Equal(0, helper.CreatePointArray().GetZAtAngle(0));
            PointArray square = Square(-1, -1, 1, 1);
            PointArray mho = helper.CreateMho(10, 75, 0);
            for (double angle = 0; angle < 360; angle += 0.5)
            {
                double radians = angle * Math.PI / 180;
                // From the centre to the square's edge the distance is 1/max(|cos|,|sin|); at 45
                // degrees that is 1/0.7071 ≈ 1.414.
                double toEdge = 1 / Math.Max(Math.Abs(Math.Cos(radians)), Math.Abs(Math.Sin(radians)));
                Assert.Equal(toEdge, square.GetZAtAngle(angle), 3);
                // A mho through the origin reaches 10·cos(angle - 75), clamped at 0 behind the
                // origin; its polygon outline justifies the 0.1 tolerance.
                double toCircle = Math.Max(0, 10 * Math.Cos((angle - 75) * Math.PI / 180));
                double mhoReach = mho.GetZAtAngle(angle);
                Assert.True(Math.Abs(toCircle - mhoReach) < 0.1, $"mho reach at {angle}: {mhoReach}");
            }
        }

        [Fact]
        public void CrossingsWithASegmentSpanningALine()
        {
            Line lineAngle = helper.CreateLine();
            lineAngle.SetDegreeXY(75, 0, 0);
            LineSegment alongLine = helper.CreateLineSegment();
            // The 75-degree line spans y from -10 to 10, where x = ±10/tan75 = ±2.679.
            alongLine.SetFromLine(lineAngle, 10);
            Check.XY(-2.679, -10, alongLine.PtA);
            Check.XY(2.679, 10, alongLine.PtB);

            Point[] crossings = helper.CreateMho(10, 75, 0).FindIntersections(alongLine);
            // Sorted by magnitude, the crossings run from the origin to the mho's far end 10∠75 =
            // (2.588, 9.659).
            Array.Sort(crossings, (a, b) => a.Mag.CompareTo(b.Mag));
            Check.XY(0, 0, crossings[0]);
            Check.XY(2.588, 9.659, crossings[crossings.Length - 1]);

            Line vertical = helper.CreateLine();
            vertical.SetDegreeXOffset(90, 3);
            alongLine.SetFromLine(vertical, 10);
            Check.XY(3, -10, alongLine.PtA);
            Check.XY(3, 10, alongLine.PtB);
            Line horizontal = helper.CreateLine();
            horizontal.SetDegreeOffset(0, 2);
            // A horizontal line instead spans x from -10 to 10.
            alongLine.SetFromLine(horizontal, 10);
            Check.XY(-10, 2, alongLine.PtA);
            Check.XY(10, 2, alongLine.PtB);
        }

        [Fact]
        public void PolygonsIntersectUniteSubtractAndXor()
        {
            PointArray a = Square(0, 0, 2, 2);
            PointArray b = Square(1, 1, 3, 3);
            a.Name = "Zone 1";

            PointArray intersection = a.ClipIntersection(b);
            // Two 2×2 squares overlapping in a 1×1 cell: the intersection has area 1, the union 4
            // + 4 - 1 = 7 and the difference 4 - 1 = 3; the intersection keeps a's name.
            Assert.Equal(1, Area(intersection), 6);
            Check.Bounds(1, 1, 2, 2, intersection);
            Assert.Equal("Zone 1", intersection.Name);
            Assert.Equal(7, Area(a.ClipUnion(b)), 6);
            PointArray difference = a.ClipDifference(b);
            Assert.Equal(3, Area(difference), 6);
            Check.Bounds(0, 0, 2, 2, difference);
            Assert.Equal(3, Area(a.ClipXor(b)), 6);
            // Disjoint squares intersect in an empty zone.
            Assert.Equal(0, a.ClipIntersection(Square(5, 5, 6, 6)).NumPoints);
        }

        [Fact]
        public void ClippingByALineKeepsThePartOnTheOtherSide()
        {
            Line horizontal = helper.CreateLine();
            horizontal.SetDegreeOffset(0, 0);
            Line vertical = helper.CreateLine();
            vertical.SetDegreeXOffset(90, 0.5);
            Line sloped = helper.CreateLine();
            sloped.SetDegreeXY(60, 0.5, 0);

            // Each call clips a fresh square from -1 to 1, so each case starts from the same
            // shape.
            void Kept(Action<PointArray> clip, double minX, double minY, double maxX, double maxY, double area)
            {
                PointArray square = Square(-1, -1, 1, 1);
                clip(square);
                Check.Bounds(minX, minY, maxX, maxY, square);
                Assert.Equal(area, Area(square), 3);
            }
            // ClipTop and ClipBottom by y = 0 keep the lower and upper halves, each of area 2.
            Kept(zone => zone.ClipTop(horizontal), -1, -1, 1, 0, 2);
            Kept(zone => zone.ClipBottom(horizontal), -1, 0, 1, 1, 2);
            // ClipRight by x = 0.5 keeps the left part, of area 3.
            Kept(zone => zone.ClipRight(vertical), -1, -1, 0.5, 1, 3);
            Kept(zone => zone.ClipLeft(vertical), 0.5, -1, 1, 1, 1);
            // The 60-degree line through (0.5,0) meets y = -1 at x = -0.0774 and x = 1 at y =
            // 0.866. The right-hand triangle it cuts off has legs 1.0774 and 1.866.
            Kept(zone => zone.ClipRight(sloped), -1, -1, 1, 1, 4 - 1.0774 * 1.8660 / 2);
            Kept(zone => zone.ClipLeft(sloped), -0.0774, -1, 1, 0.8660, 1.0774 * 1.8660 / 2);

            PointArray awayFromOrigin = Square(1, -1, 3, 1);
            // On a square away from the origin, ClipBottom by y = 0 still keeps the upper half,
            // from 0 to 1.
            awayFromOrigin.ClipBottom(horizontal);
            Check.Bounds(1, 0, 3, 1, awayFromOrigin);
        }
    }
}
