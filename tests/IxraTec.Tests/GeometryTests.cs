/*
 * Checks the point, line and segment geometry of DorleviaScriptHelper. Points behave as phasors.
 * Helpers place points along or beside a line and fit a circle. Lines cross where their equations
 * meet and give null when parallel. Segments cross only within both ends.
 */
using Xunit;

namespace IxraTec.Tests
{
    public class GeometryTests
    {
        private readonly DorleviaScriptHelper helper = new DorleviaScriptHelper();

        [Fact]
        public void PointsAddSubtractMultiplyAndDivideAsPhasors()
        {
            Point a = helper.CreatePointXY(3, 4);
            // CreatePointDegree takes magnitude then angle in degrees, so 2 at 90 degrees is (0,
            // 2).
            Point b = helper.CreatePointDegree(2, 90);
            Assert.Equal(5, a.Mag, 9);
            // The phase is atan2(4, 3) in degrees, 53.1301.
            Assert.Equal(53.1301, a.Phase, 4);
            Check.XY(0, 2, b);
            Check.XY(3, 6, a.GetAdd(b));
            Check.XY(3, 2, a.GetSubtract(b));
            Check.XY(-3, -4, a.GetNegate());

            // Multiplying multiplies magnitudes and adds angles: 2∠30 × 3∠60 = 6∠90. Dividing
            // divides and subtracts: 6∠90 / 3∠60 = 2∠30.
            Point product = helper.CreatePointDegree(2, 30).GetMultiply(helper.CreatePointDegree(3, 60));
            Assert.Equal(6, product.Mag, 9);
            Assert.Equal(90, product.Phase, 9);
            Point quotient = helper.CreatePointDegree(6, 90).GetDivide(helper.CreatePointDegree(3, 60));
            Assert.Equal(2, quotient.Mag, 9);
            Assert.Equal(30, quotient.Phase, 9);
        }

        [Fact]
        public void HelpersPlacePointsOnAndBesideALineAndFitACircle()
        {
            Point origin = helper.CreatePointXY(0, 0);
            // The point lands 5 past the second point along the direction from the first: (3,4) +
            // 5·(0.6,0.8) = (6,8).
            Check.XY(6, 8, helper.CreatePointOnLine(origin, helper.CreatePointXY(3, 4), 5));
            // The point sits 2 off the second point (1,0), perpendicular to the line; true puts it
            // below, at (1,-2), and false above.
            Check.XY(1, -2, helper.CreatePerpPoint(origin, helper.CreatePointXY(1, 0), 2, true));
            Check.XY(1, 2, helper.CreatePerpPoint(origin, helper.CreatePointXY(1, 0), 2, false));

            double centerX = 0, centerY = 0, radius = 0;
            // The circle through (0,0), (4,0) and (0,2) has centre (2,1) and radius √(2²+1²) = √5.
            helper.CircleFrom3Pts(0, 0, 4, 0, 0, 2, ref centerX, ref centerY, ref radius);
            Assert.Equal(2, centerX, 9);
            Assert.Equal(1, centerY, 9);
            Assert.Equal(System.Math.Sqrt(5), radius, 9);
        }

        [Fact]
        public void LinesCrossWhereTheirEquationsMeetAndParallelLinesDoNot()
        {
            Line sloped = helper.CreateLine();
            // Angle 45 with offset 1 gives y = x + 1, so at x = 2 it crosses the vertical at
            // (2,3).
            sloped.SetDegreeOffset(45, 1);
            Line vertical = helper.CreateLine();
            vertical.SetDegreeXOffset(90, 2);
            Line throughPoint = helper.CreateLine();
            // The 135-degree line through (1,3) is y = -x + 4, meeting y = x + 1 at (1.5, 2.5).
            throughPoint.SetDegreeXY(135, 1, 3);
            Line fromPoints = helper.CreateLine();
            // The line through (0,0) and (2,1) is y = x/2, meeting y = x + 1 at x = -2, so at
            // (-2,-1).
            fromPoints.Set(helper.CreatePointXY(0, 0), helper.CreatePointXY(2, 1));

            Check.XY(2, 3, sloped.FindIntersection(vertical));
            Check.XY(2, 1, vertical.FindIntersection(fromPoints));
            Check.XY(1.5, 2.5, sloped.FindIntersection(throughPoint));
            Check.XY(-2, -1, sloped.FindIntersection(fromPoints));

            Line parallel = helper.CreateLine();
            parallel.SetDegreeOffset(45, -5);
            // Parallel lines, whether sloped or both vertical, have no crossing and return null.
            Assert.Null(sloped.FindIntersection(parallel));
            Line otherVertical = helper.CreateLine();
            otherVertical.Set(helper.CreatePointXY(5, 0), helper.CreatePointXY(5, 1));
            Assert.Null(vertical.FindIntersection(otherVertical));
        }

        [Fact]
        public void LineAtMinus90DegreesIsVertical()
        {
            Line minus90 = helper.CreateLine();
            minus90.SetDegreeXOffset(-90, 0.5);
            Line horizontal = helper.CreateLine();
            horizontal.SetDegreeOffset(0, 0.25);
            Check.XY(0.5, 0.25, minus90.FindIntersection(horizontal));

            PointArray zone = helper.CreatePointArray();
            zone.AddPointXY(-1, -1);
            zone.AddPointXY(1, -1);
            zone.AddPointXY(0, 1);
            zone.Close();
            // ClipTop by this vertical line leaves the closed triangle as it was: four points,
            // with the apex (0,1) still at index 2.
            zone.ClipTop(minus90);
            Assert.Equal(4, zone.NumPoints);
            Check.XY(0, 1, zone.Get(2));
        }

        [Fact]
        public void SegmentsCrossOnlyWithinBothEnds()
        {
            LineSegment rising = helper.CreateLineSegment();
            rising.SetFromPoints(helper.CreatePointXY(0, 0), helper.CreatePointXY(4, 4));
            LineSegment falling = helper.CreateLineSegment();
            falling.SetFromPoints(helper.CreatePointXY(0, 4), helper.CreatePointXY(4, 0));
            LineSegment vertical = helper.CreateLineSegment();
            vertical.SetFromPoints(helper.CreatePointXY(3, -1), helper.CreatePointXY(3, 5));
            LineSegment beside = helper.CreateLineSegment();
            beside.SetFromPoints(helper.CreatePointXY(3, 0), helper.CreatePointXY(5, -2));
            LineSegment parallel = helper.CreateLineSegment();
            parallel.SetFromPoints(helper.CreatePointXY(0, 5), helper.CreatePointXY(5, 0));

            // The last argument is a tolerance. y = x meets y = -x + 4 at (2,2) and meets x = 3 at
            // (3,3), both inside each segment.
            Check.XY(2, 2, rising.FindIntersection(falling, 0.0001));
            Check.XY(3, 3, rising.FindIntersection(vertical, 0.0001));
            // The lines of rising and beside cross at (1.5,1.5), outside beside's span from x = 3
            // to 5, so the result is null.
            Assert.Null(rising.FindIntersection(beside, 0.0001));
            // The lines y = -x + 4 and y = -x + 5 are parallel, so they never cross.
            Assert.Null(falling.FindIntersection(parallel, 0.0001));
        }
    }
}
