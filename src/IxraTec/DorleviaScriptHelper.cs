/*
 * Builds 2D geometry for script callers reached through COM. DorleviaScriptHelper is a factory for
 * points, lines, segments and polygon point lists, and it assembles mho circles and two-arc lens
 * shapes from reach, angle and offset values. Line keeps a slope-intercept form and marks a
 * vertical line with a slope of positive infinity plus a separate fixed x. LineSegment intersects
 * two segments within a tolerance, and PointArray uses it edge by edge to measure how far a ray
 * from the origin travels before it crosses the polygon. PointArray also cuts its polygon with a
 * Line or with another polygon, handing the boolean work to Clipper2 after scaling coordinates to
 * 64-bit integers and reading back only the first result path.
 */
using Clipper2Lib;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IxraTec {
    /// <summary>
    /// Holds no state: its methods build fresh objects or forward to GeometryUtil, and
    /// GetCustomDataSim hands back the object held in GeometryUtil.m_CustomData rather than a new
    /// one.
    /// </summary>
    [ComVisible(true)]
    [Guid("77ee8393-7a91-4e39-acd6-ff8181e7b43b")]
    [ProgId("IxraTec.DorleviaScriptHelper")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class DorleviaScriptHelper {

        [ComVisible(true)]
        public string Hi() {
            return "hi";
        }

        public Point CreatePoint() {
            return new Point();
        }

        /// <summary>
        /// The magnitude and phase go straight to Point.SetPolar, so the angle unit is whatever
        /// SetPolar uses; CreateMho feeds it whole-degree steps.
        /// </summary>
        public Point CreatePointDegree(double mag, double phase) {
            Point polarPoint = new Point();
            polarPoint.SetPolar(mag, phase);
            return polarPoint;
        }

        public Point CreatePointXY(double x, double y) {
            Point xyPoint = new Point();
            xyPoint.Set(x, y);
            return xyPoint;
        }

        /// <summary>
        /// The object parameters are cast to Point, so a value of another type throws
        /// InvalidCastException before GeometryUtil is reached; CreatePerpPoint behaves the same
        /// way.
        /// </summary>
        public Point CreatePointOnLine(object point1, object point2, double distanceFromPoint2AwayFromPoint1) {
            return GeometryUtil.CreatePointOnLine((Point)point1, (Point)point2, distanceFromPoint2AwayFromPoint1);
        }

        public Point CreatePerpPoint(object point1, object point2, double distanceFromPoint2, bool pt1ToPt2Right) {
            return GeometryUtil.CreatePerpPoint((Point)point1, (Point)point2, distanceFromPoint2, pt1ToPt2Right);
        }

        /// <summary>
        /// Results come back only through the three ref parameters; the method itself returns
        /// nothing.
        /// </summary>
        public void CircleFrom3Pts(double xCoord1, double yCoord1, double xCoord2, double yCoord2, double xCoord3, double yCoord3, ref double retCenterX, ref double retCenterY, ref double retRadius) {
            GeometryUtil.CircleFrom3Pts(xCoord1, yCoord1, xCoord2, yCoord2, xCoord3, yCoord3, ref retCenterX, ref retCenterY, ref retRadius);
        }

        public Line CreateLine() {
            return new Line();
        }

        public LineSegment CreateLineSegment() {
            return new LineSegment();
        }

        /// <summary>
        /// A point list with an empty name; CreateZone does the same with a name the caller gives.
        /// </summary>
        public PointArray CreatePointArray() {
            return new PointArray("");
        }

        public PointArray CreateZone(string zoneName) {
            return new PointArray(zoneName);
        }

        public Relay CreateRelay() {
            return new Relay();
        }

        public Element CreateElement(string name) {
            return new Element(name);
        }

        /// <summary>
        /// Returns the current GeometryUtil.m_CustomData object itself, not a copy, so changes made
        /// through it land in that field's object.
        /// </summary>
        public CustomDataSim GetCustomDataSim() {
            return GeometryUtil.m_CustomData;
        }

        /// <summary>
        /// The constructor gets an empty string, and the name is then set through the Name property
        /// in the initializer.
        /// </summary>
        public FaultType CreateFaultType(string name) {
            return new FaultType("") { Name = name };
        }

        /// <summary>
        /// The circle has radius reach / 2, and its center lies reach / 2 - offset along the mta
        /// direction, so along that direction it runs from -offset to reach - offset. Example:
        /// reach 10 and offset 2 put the center at 3 with radius 5, so the circle crosses the mta
        /// line at 8 and -2; offset 0 makes it pass through the origin and out to 10.
        /// </summary>
        public PointArray CreateMho(double reach, double mta, double offset) {
            PointArray mhoOffsetArray = new PointArray();
            Point offsetPoint = new Point();
            offsetPoint.SetPolar(reach / 2 - offset, mta);
            // One point for each whole angle from 0 to 359, each placed on a circle of radius
            // reach / 2 about the origin and then shifted by offsetPoint.
            for (int i = 0; i < 360; i++)
            {
                Point point = new Point();
                point.SetPolar(reach / 2, i);
                point.Add(offsetPoint);
                mhoOffsetArray.AddPoint(point);
            }
            // The closing point is a new Point with the first point's coordinates, so the ring
            // ends where it starts without the two entries being the same object; the array ends
            // with 361 points.
            Point point2 = new Point();
            point2.x = mhoOffsetArray.Get(0).x;
            point2.y = mhoOffsetArray.Get(0).y;
            mhoOffsetArray.AddPoint(point2);
            return mhoOffsetArray;
        }

        public PointArray CreateLensTomato(double reach, double mta, double offset, double centerWidth) {
            PointArray lensArray = new PointArray();
            Point reachPoint = Point.CreatePolar(reach, mta);
            Point origin = Point.CreateXY(0, 0);
            // With offset 0 the lens starts at the origin; otherwise
            // GeometryUtil.CreatePointOnLine places the start from the reach point, the origin and
            // offset.
            Point startPoint = offset == 0 ? origin : GeometryUtil.CreatePointOnLine(reachPoint, origin, offset);
            // The second arc runs back from the reach point to the start, so together the two arcs
            // close the outline; each arc ends with a point computed at its exact end angle, which
            // matches the other arc's first point up to rounding.
            lensArray.AddArcPointsFrom2XYPoints(startPoint.x, startPoint.y, reachPoint.x, reachPoint.y, centerWidth);
            lensArray.AddArcPointsFrom2XYPoints(reachPoint.x, reachPoint.y, startPoint.x, startPoint.y, centerWidth);
            return lensArray;
        }
    }

    /// <summary>
    /// A straight line y = Slope·x + Offset; a vertical line stores Slope as positive infinity and
    /// its x in fixedX, and the methods here then do not use its Offset.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("B27CD550-1399-4604-A418-F70F87DCC068")]
    [ProgId("IxraTec.Line")]
    public class Line {
        /// <summary>
        /// The x position of a vertical line. Several setters reset it to 0 for other lines, and fY
        /// and FindIntersection read it only when Slope is positive infinity.
        /// </summary>
        private double fixedX;
        public double Slope { get; set; }
        public double Offset { get; set; }
        // phase of 0 will be a horizontal line, 90 a vertical line
        public void SetDegreeOffset(double degree, double offset) {
            // The vertical tests below compare the cleaned angle exactly, so only cleaned values
            // of exactly 90 or 270 count as vertical.
            degree = GeometryUtil.CleanUpAngle(degree);
            Slope = GeometryUtil.dTan(degree);
            Offset = offset;
            fixedX = 0;
            // Forcing positive infinity matters because IsVertical checks for exactly that value.
            // In this method fixedX stays 0, so a vertical line set here always runs through x = 0
            // and the offset argument has no effect on it.
            if (degree == 90 || degree == 270) {
                // infinite slope
                Slope = double.PositiveInfinity;
            }
        }
        /// <summary>
        /// Builds the line that crosses y = 0 at xOffset. For a non-vertical angle Offset =
        /// -Slope·xOffset, so slope 1 with xOffset 2 gives Offset -2, and y is 0 at x = 2; at 90 or
        /// 270 the line is x = xOffset instead.
        /// </summary>
        public void SetDegreeXOffset(double degree, double xOffset) {
            degree = GeometryUtil.CleanUpAngle(degree);
            Slope = GeometryUtil.dTan(degree);
            if (degree == 90 || degree == 270) {
                fixedX = xOffset;
                Slope = double.PositiveInfinity;
            }
            else {
                Offset = Slope * -1  * xOffset;
            }
        }

        /// <summary>
        /// Line through (x, y) at the given angle. Example: a slope of 2 through (1, 3) gives
        /// Offset = -(2·1) + 3 = 1.
        /// </summary>
        public void SetDegreeXY(double degree, double x, double y) {
            degree = GeometryUtil.CleanUpAngle(degree);
            if (degree == 90 || degree == 270) {
                Offset = 0;
                fixedX = x;
                Slope = double.PositiveInfinity;
            }
            else {
                fixedX = 0;
                Slope = GeometryUtil.dTan(degree);
                Offset = -(Slope * x) + y;
            }
        }

        /// <summary>
        /// Only exact positive infinity marks a vertical line, so code that sets Slope directly
        /// must use that value to get vertical handling.
        /// </summary>
        public bool IsVertical {
            get {
                return Slope == double.PositiveInfinity;
            }
        }
        /// <summary>
        /// On a vertical line y is not a function of x, so the input is returned as the output.
        /// </summary>
        public double fX(double x) {
            double y;
            if(IsVertical) {
                y = x;
            } else {
                // Example: Slope 2 and Offset 1 give fX(3) = 7.
                y = (Slope * x) + Offset;
            }

            return y;
        }

        /// <summary>
        /// Inverse of fX. For a sloped line x = (y - Offset) / Slope, so Slope 2, Offset 1 and y =
        /// 5 give x = 2. A vertical line returns fixedX for any y.
        /// </summary>
        public double fY(double y) {
            double x;
            if(IsVertical == false) {
                if(Slope != 0) {
                    x = (y - Offset) / Slope;
                } else {
                    // A horizontal line has no single x for a given y, so, like fX on a vertical
                    // line, the input comes back unchanged; ClipWithLine skips Left and Right
                    // clips for slope 0, where this value would be meaningless.
                    x = y;
                }
            } else {
                x = fixedX;
            }

            return x;
        }
        /// <summary>
        /// Sets the line directly; fixedX is reset, so passing positive infinity here yields the
        /// vertical line x = 0.
        /// </summary>
        public void Set(double slope, double offset) {
            Slope = slope;
            Offset = offset;
            fixedX = 0;
        }

        /// <summary>
        /// Cast wrapper for late-bound callers; an argument that is not a Point throws
        /// InvalidCastException.
        /// </summary>
        public void Set(object point1, object point2) {
            Set((Point)point1, (Point)point2);
        }
        /// <summary>
        /// Two points with the same x, including one point given twice, give a vertical line at
        /// that x with Offset NaN. Otherwise, for (0, 1) and (2, 5): Slope = 4 / 2 = 2 and Offset =
        /// 1 - 2·0 = 1.
        /// </summary>
        public void Set(Point point1, Point point2) {
            if(point1.x == point2.x) {
                Slope = double.PositiveInfinity;
                fixedX = point1.x;
                Offset = double.NaN;
            } else {
                Slope = (point2.y - point1.y) / (point2.x - point1.x);
                Offset = point1.y - (Slope * point1.x);
                fixedX = 0;
            }
        }

        public void Set(object point, double slope) {
            Set((Point)point, slope);
        }
        /// <summary>
        /// Line through the point with the given slope; fixedX keeps its previous value.
        /// </summary>
        public void Set(Point point, double slope) {
            Slope = slope;
            Offset = point.y - (Slope * point.x);
        }

        public Point FindIntersection(object OtherLine) {
            return FindIntersection((Line)OtherLine);
        }
        /// <summary>
        /// Equal slopes return null, so parallel lines, identical lines and two vertical lines give
        /// no point. Otherwise a vertical line supplies its fixedX as x, and the other line's
        /// equation gives y. Example: y = 2x + 1 and y = -x + 4 give x = (4 - 1) / (2 - (-1)) = 1
        /// and y = 3.
        /// </summary>
        public Point FindIntersection(Line Other) {
            if(Slope == Other.Slope) {
                return null;
            } else {
                double x, y;
                if(!IsVertical && !Other.IsVertical) {
                    x = (Other.Offset - Offset) / (Slope - Other.Slope);
                    y = (Slope * x) + Offset;
                } else if(IsVertical) {
                    x = fixedX;
                    y = (Other.Slope * x) + Other.Offset;
                } else if(Other.IsVertical) {
                    x = Other.fixedX;
                    y = (Slope * x) + Offset;
                }
                else {
                    return null;
                }

                Point returnPoint = new Point();
                returnPoint.Set(x, y);
                return returnPoint;
            }
        }
    }

    /// <summary>
    /// A segment between PtA and PtB, with a tolerance-based intersection test against another
    /// segment.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("C8F1E69E-40A8-44A5-BBDD-E70BE8A75BE9")]
    [ProgId("IxraTec.LineSegment")]
    public class LineSegment {
        public void SetFromLine(object srcLineSegment, double minMax) {
            SetFromLine((Line)srcLineSegment, minMax);
        }
        /// <summary>
        /// The endpoints are taken at y = ±minMax, at the x where the line reaches them, so they lie
        /// on the line. A vertical line keeps x = fixedX, and a horizontal line instead spans x =
        /// ±minMax at y = Offset.
        /// </summary>
        public void SetFromLine(Line srcLineSegment, double minMax) {
            // Example: Slope 2, Offset 1 and minMax 100 give PtA = (-50.5, -100) and PtB = (49.5,
            // 100). The coordinates are written into the existing PtA and PtB objects.
            PtA.x = srcLineSegment.fY(-minMax);
            PtA.y = srcLineSegment.Slope == 0 ? srcLineSegment.Offset : -minMax;
            PtB.x = srcLineSegment.fY(minMax);
            PtB.y = srcLineSegment.Slope == 0 ? srcLineSegment.Offset : minMax;
        }

        public void SetFromPoints(object point1, object point2) {
            SetFromPoints((Point)point1, (Point)point2);
        }
        /// <summary>
        /// Fills PtA and PtB through Point.Copy; the segment keeps its own two Point objects.
        /// </summary>
        public void SetFromPoints(Point point1, Point point2) {
            PtA.Copy(point1);
            PtB.Copy(point2);
        }
        /// <summary>
        /// Each segment starts with its own Point objects, so the setters above can write
        /// coordinates without a null check.
        /// </summary>
        public Point PtA { get; set; } = new Point();
        public Point PtB { get; set; } = new Point();
        public Point FindIntersection(object otherLineSegment, double tolerance) {
            return FindIntersection((LineSegment)otherLineSegment, tolerance);
        }
        /// <summary>
        /// Returns null for segments on one shared vertical or horizontal line, for two vertical or
        /// two horizontal segments, and whenever the crossing of the two carrier lines falls
        /// outside either segment's box, so collinear overlapping segments never report a point.
        /// tolerance is in coordinate units and is used both for the axis tests and for the
        /// residual check.
        /// </summary>
        public Point FindIntersection(LineSegment otherLineSegment, double tolerance) {
           
            // Extract points from the first line segment
            double x1 = PtA.x, y1 = PtA.y, x2 = PtB.x, y2 = PtB.y;
            // Extract points from the second line segment
            double x3 = otherLineSegment.PtA.x, y3 = otherLineSegment.PtA.y, x4 = otherLineSegment.PtB.x, y4 = otherLineSegment.PtB.y;

            // check for same line at this tolerance
            if (Math.Abs(x1 - x2) < tolerance && Math.Abs(x3 - x4) < tolerance && Math.Abs(x1 - x3) < tolerance) return null;
            // Each of these tests needs all three differences below tolerance, so a tolerance of 0
            // can never trigger them.
            if (Math.Abs(y1 - y2) < tolerance && Math.Abs(y3 - y4) < tolerance && Math.Abs(y1 - y3) < tolerance) return null;

            // No intersection possible
            if (Math.Abs(x1 - x2) < tolerance && Math.Abs(x3 - x4) < tolerance) return null;
            // Two parallel axis-aligned segments that do not share a line cannot meet, so they
            // stop here before any slope is computed.
            if (Math.Abs(y1 - y2) < tolerance && Math.Abs(y3 - y4) < tolerance) return null;

            double intersectionX;
            double intersectionY;

            // Vertical lines (handles potential infinite slopes)
            if (Math.Abs(x1 - x2) < tolerance) {
                // Only this segment is vertical here, so the crossing sits at x1 on the other
                // segment's line; for example, x1 = 1 against the line through (0, 0) and (2, 2)
                // gives (1, 1).
                double slope2 = (y4 - y3) / (x4 - x3);// This could be infinite if x3 = x4 (caught above)
                double offset2 = -slope2 * x3 + y3;
                intersectionX = x1;
                intersectionY = offset2 + slope2 * x1;
            }
            else if (Math.Abs(x3 - x4) < tolerance) {
                // The mirror case: the other segment is vertical, so x is fixed at x3 and y comes
                // from this segment's line. This branch and the one above skip the residual check
                // below.
                double slope1 = (y2 - y1) / (x2 - x1);
                double offset1 = -slope1 * x1 + y1;
                intersectionX = x3;
                intersectionY = offset1 + slope1 * x3;
            }
            else {
                // Calculate slopes of the two lines
                // Standard line intersection formula
                double slope1 = (y2 - y1) / (x2 - x1);
                // Example: (0, 0)-(2, 2) and (0, 2)-(2, 0) give slope1 1, offset1 0, slope2 -1 and
                // offset2 2, so the crossing is x = (0 - 2) / (-1 - 1) = 1 and y = 2 - 1 = 1.
                double offset1 = -slope1 * x1 + y1;

                double slope2 = (y4 - y3) / (x4 - x3);
                double offset2 = -slope2 * x3 + y3;
                
                // Calculate the X coordinate of the intersection point
                intersectionX = (offset1 - offset2) / (slope2 - slope1);
                // For parallel segments that are not axis-aligned, the division above is by zero:
                // different offsets give an infinite x, and equal offsets give NaN. Either case
                // makes the residual test below fail, so the method returns null for them.
                intersectionY = offset2 + slope2 * intersectionX; 
                // due to floating point error, verify the point lies on both lines within the tolerance
                if (!(Math.Abs((-slope1 * intersectionX + intersectionY) - offset1) < tolerance) || !(Math.Abs((-slope2 * intersectionX + intersectionY) - offset2) < tolerance))
                    return null; // still not a valid intersection point because it is not on both lines
            }
 
            // Check if the intersection point is within the bounds of both line segments
            if (IsInsideLine(this, intersectionX, intersectionY, tolerance) && IsInsideLine(otherLineSegment, intersectionX, intersectionY, tolerance))
            {
                // The point of intersection is within both segments
                return new Point { x = intersectionX, y = intersectionY };
            }

            // No intersection within the line segments
            return null;
        }

        // Check if the point (x,y) is within the bounds of the line segment
        private static bool IsInsideLine(LineSegment segment, double x, double y, double tolerance)
        {
            // This is an inclusive bounding-box test on both axes, widened by tolerance, so a
            // crossing at an endpoint counts even when rounding puts it a hair outside the box.
            return ((x >= segment.PtA.x - tolerance && x <= segment.PtB.x + tolerance) || (x >= segment.PtB.x - tolerance && x <= segment.PtA.x + tolerance)) &&
                   ((y >= segment.PtA.y - tolerance && y <= segment.PtB.y + tolerance) || (y >= segment.PtB.y - tolerance && y <= segment.PtA.y + tolerance));
        }
    }

    /// <summary>
    /// Axis-aligned box. A NaN side means no point has been measured, and an empty PointArray
    /// returns all four sides as NaN.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("311A168C-1962-4AA3-A024-74BA38751BD4")]
    [ProgId("IxraTec.Bounds")]
    public class Bounds {
        public double MaxX { get; set; } = double.NaN;
        public double MaxY { get; set; } = double.NaN;
        public double MinX { get; set; } = double.NaN;
        public double MinY { get; set; } = double.NaN;
    }

    /// <summary>
    /// An ordered list of vertices treated as a polygon. It has a name, a direction and several
    /// Dorlevia setting values that copies and clip results inherit.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("0634BE0D-9F4D-48C0-BB87-CF9EDDC7A16E")]
    [ProgId("IxraTec.PointArray")]
    public class PointArray {
        /// <summary>
        /// Picks which side ClipWithLine cuts away: the part between the line and the top, bottom,
        /// left or right of the bounding box.
        /// </summary>
        private enum SimpleClipDir { Top, Bottom, Left, Right };
        /// <summary>
        /// Scale for Clipper2's integer coordinates: each value is multiplied by 10000 and rounded,
        /// so 1.23456 becomes 12346 and comes back as 1.2346, and finer detail is lost on every
        /// clip.
        /// </summary>
        private const double CLIPPER_PRECISION = 10000;
        /// <summary>
        /// The member order fixes the numbers DorleviaGetDirection returns: OFF 0,
        /// FORWARD_DIRECTION 1, REVERSE_DIRECTION 2, NON_DIRECTIONAL 3.
        /// </summary>
        protected enum DIRECTIONAL_OPTIONS { OFF, FORWARD_DIRECTION, REVERSE_DIRECTION, NON_DIRECTIONAL };
        /// <summary>
        /// Defaults to OFF, the first enum member, so a new array reports IsOff as true.
        /// </summary>
        protected DIRECTIONAL_OPTIONS _direction;
        public string Name { get; set; } = "";
        /// <summary>
        /// The vertices in order; shapes built here usually end with a copy of the first point, and
        /// clip results replace the whole list.
        /// </summary>
        protected List<Point> m_PointArray { get; set; } = new List<Point>();

        public PointArray(string name) {
            Name = name;
        }

        public PointArray() { }

        /// <summary>
        /// USE with DorleviaScriptApi not ascii!!!
        /// </summary>
        public float DorleviaExpectedTripTimeMs { get; set; } = 0;

        /// <summary>
        /// USE with DorleviaScriptApi not ascii!!!
        /// </summary>
        public double DorleviaCharReach { get; set; } = 0;
        /// <summary>
        /// USE with DorleviaScriptApi not ascii!!!
        /// </summary>
        public double DorleviaCharAngle { get; set; } = 0;


        /// <summary>
        /// Like the other Dorlevia values, these are only carried along by CopyNoPoints in this
        /// class, and through it they reach the results of the Clip methods.
        /// </summary>
        public double DorleviaQuickSetResistiveAngle { get; set; } = 0;
        public bool DorleviaValidateZoneForAscending { get; set; } = true;

        /// <summary>
        /// Tests every edge from each point to the next, plus a wrap-around edge from the last
        /// point back to the first, against the given segment, reusing one LineSegment for all
        /// edges. A crossing exactly at a vertex lies within both neighbouring edges' boxes and can
        /// be reported twice. An empty list gives an empty result.
        /// </summary>
        private List<Point> FindIntersectionsList(LineSegment intersectSeg) {
            LineSegment lineSeg = new LineSegment();
            List<Point> foundPoints = new List<Point>();

            for(int i = 0; i < m_PointArray.Count; i++) {
                Point point1 = m_PointArray[i];
                // For a closed array the last point equals the first, so this wrap-around edge has
                // zero length.
                Point point2 = i + 1 < m_PointArray.Count ? m_PointArray[i + 1] : m_PointArray[0];

                lineSeg.SetFromPoints(point1, point2);
                // Each hit is a new Point from FindIntersection, so reusing lineSeg does not
                // disturb the points already collected.
                Point point = lineSeg.FindIntersection(intersectSeg, GeometryUtil.IntersectionZeroEpsilon);
                if(point != null) {
                    foundPoints.Add(point);
                }
            }

            return foundPoints;
        }
        public Point[] FindIntersections(object intersectLineSegment) {
            return FindIntersections((LineSegment)intersectLineSegment);
        }
        /// <summary>
        /// Crossings come back in edge order, not sorted, and may include a vertex twice.
        /// </summary>
        public Point[] FindIntersections(LineSegment intersectLineSegment) {
            return FindIntersectionsList(intersectLineSegment).ToArray();
        }

        /// <summary>
        /// Distance from the origin to the shape along the ray at the given angle, or 0 when the
        /// shape is empty or the ray misses it.
        /// </summary>
        public double GetZAtAngle(double degrees) {
            if(m_PointArray.Count == 0) {
                return 0.0;
            }

            LineSegment ls = new LineSegment();

            ls.PtA.Set(0, 0);   // essentially 0,0
            // The ray ends at GeometryUtil.LineToLineSegmentMinMax, so crossings farther out are
            // not found.
            ls.PtB.SetPolar(GeometryUtil.LineToLineSegmentMinMax, degrees);   //a infinite line

            List<Point> points = FindIntersectionsList(ls);
            if(points == null || points.Count == 0) {
                return 0.0;
            }

            points.Sort((A, B) => A.Mag != B.Mag ? A.Mag < B.Mag ? -1 : 1 : 0);

            double mag = 0.0;
            foreach(Point point in points) {
                mag = point.Mag;
                // Crossings within IntersectionZeroEpsilon of the origin are skipped, so a shape
                // through the origin, such as a zero-offset mho, reports its far side: a mho with
                // reach 10 gives about 10 at its mta. If every crossing is that close, the loop
                // ends on the last one and returns its tiny magnitude.
                if(mag > GeometryUtil.IntersectionZeroEpsilon) {
                    break;
                }
            }

            return mag;
        }

        //This function is used to create a clip spanning two corners that is offset by the line from the clip corners
        private void CreateClipWithLine(PointArray clip, Line line, Point corner1, Point corner2) {
            // Corners that coincide, or that differ in both x and y, leave clip empty, because the
            // edge must be axis-aligned.
            clip.m_PointArray.Clear();

            if(corner1.x == corner2.x && corner1.y == corner2.y) {
                return;
            }
            if(corner1.x != corner2.x && corner1.y != corner2.y) {
                return;
            }

            // start with the corners, then move to the fX|fY
            double intersect1X = corner1.x;
            double intersect2X = corner2.x;
            double intersect1Y = corner1.y;
            double intersect2Y = corner2.y;
            bool addCorner1 = false;
            bool addCorner2 = false;

            // Horizontal edge: the line is sampled at both corner x values, which gives where it
            // meets the box's two vertical sides.
            if(corner1.x != corner2.x) {
                intersect1Y = line.fX(corner1.x);
                intersect2Y = line.fX(corner2.x);

                // For a horizontal edge, a corner joins the clip when the line passes on the inside
                // of it, judged by the direction the edge runs.
                addCorner1 = corner1.x > corner2.x ? intersect1Y < corner1.y : intersect1Y > corner1.y;
                addCorner2 = corner1.x > corner2.x ? intersect2Y < corner2.y : intersect2Y > corner2.y;
            }

            // Vertical edge: fY gives the line's x at each corner's height. The guard above means
            // only one of these two blocks runs.
            if(corner1.y != corner2.y) {
                intersect1X = line.fY(corner1.y);
                intersect2X = line.fY(corner2.y);

                // ClipLeft example with MinX -10 and the vertical line x = -3: the corners are
                // (-10, 10) then (-10, -10), so corner1.y > corner2.y, and both fY values of -3
                // exceed -10. Both corners join, and the ring is (-3, 10), (-10, 10), (-10, -10),
                // (-3, -10), the strip left of x = -3.
                addCorner1 = corner1.y > corner2.y ? intersect1X > corner1.x : intersect1X < corner1.x;
                addCorner2 = corner1.y > corner2.y ? intersect2X > corner2.x : intersect2X < corner2.x;
            }

            // ClipTop example with box x from -10 to 10, top 10 and line y = 5: the corners are
            // (10, 10) then (-10, 10), and both line heights of 5 lie below 10, so the ring (10,
            // 5), (10, 10), (-10, 10), (-10, 5) covers the band above the line.
            if(addCorner1 == true) {
                clip.AddPointXY(intersect1X, intersect1Y);
                clip.AddPointXY(corner1.x, corner1.y);
            } else {
                clip.AddPointXY(intersect1X, intersect1Y);
            }

            // The ring runs intersection 1, corner 1, corner 2, intersection 2, so it never crosses
            // itself.
            if(addCorner2 == true) {
                clip.AddPointXY(corner2.x, corner2.y);
                clip.AddPointXY(intersect2X, intersect2Y);
            } else {
                clip.AddPointXY(intersect2X, intersect2Y);
            }

            // Close repeats the first point, so a ring with both corners has five entries.
            clip.Close();
        }

        private void CreateClipWithLine(PointArray clip, Line line, double corner1x, double corner1y, double corner2x, double corner2y) {
            CreateClipWithLine(clip, line, new Point { x = corner1x, y = corner1y }, new Point { x = corner2x, y = corner2y });
        }

        /// <summary>
        /// Cuts away the part of the shape on the chosen side of the line by building a clip ring
        /// against the bounding box and subtracting it with ClipDifference.
        /// </summary>
        private void ClipWithLine(Line line, SimpleClipDir dir) {
            // The bounds are scaled by 1.1 away from the origin and take in the origin, so the clip
            // box reaches past the shape even when the shape lies away from the origin.
            Bounds bounds = GetBoundsWithMult(1.1);
            bounds.MinX = Math.Min(bounds.MinX, 0);
            bounds.MinY = Math.Min(bounds.MinY, 0);
            bounds.MaxX = Math.Max(bounds.MaxX, 0);
            bounds.MaxY = Math.Max(bounds.MaxY, 0);
            PointArray clip = new PointArray();

            // Top and Bottom skip vertical lines, and Left and Right skip horizontal ones, because
            // fX and fY return their input for those; clip then stays empty and the shape is
            // unchanged.
            switch(dir) {
                case SimpleClipDir.Top:
                    if(!line.IsVertical) {
                        CreateClipWithLine(clip, line, bounds.MaxX, bounds.MaxY, bounds.MinX, bounds.MaxY);
                    }
                    break;
                case SimpleClipDir.Bottom:
                    if(!line.IsVertical) {
                        CreateClipWithLine(clip, line, bounds.MinX, bounds.MinY, bounds.MaxX, bounds.MinY);
                    }
                    break;
                case SimpleClipDir.Left:
                    if(line.Slope!=0) {
                        CreateClipWithLine(clip, line, bounds.MinX, bounds.MaxY, bounds.MinX, bounds.MinY);
                    }
                    break;
                case SimpleClipDir.Right:
                    if(line.Slope != 0) {
                        CreateClipWithLine(clip, line, bounds.MaxX, bounds.MinY, bounds.MaxX, bounds.MaxY);
                    }
                    break;
            }

            // A ring with two or fewer points has no area to subtract. When the difference splits
            // the shape, one piece survives; when it removes everything, the list becomes empty.
            // Only the point list is replaced, so Name and the other settings stay as they were.
            if(clip.m_PointArray.Count > 2) {
                PointArray newArray = ClipDifference(clip);
                m_PointArray = newArray.m_PointArray;
            }
        }
        /// <summary>
        /// Removes what lies above the line within the enlarged box.
        /// </summary>
        public void ClipTop(Line line) {
            ClipWithLine(line, SimpleClipDir.Top);
        }
        /// <summary>
        /// Removes what lies below the line within the enlarged box.
        /// </summary>
        public void ClipBottom(Line line) {
            ClipWithLine(line, SimpleClipDir.Bottom);
        }
        /// <summary>
        /// Removes what lies right of the line within the enlarged box.
        /// </summary>
        public void ClipRight(Line line) {
            ClipWithLine(line, SimpleClipDir.Right);
        }
        /// <summary>
        /// Removes what lies left of the line within the enlarged box.
        /// </summary>
        public void ClipLeft(Line line) {
            ClipWithLine(line, SimpleClipDir.Left);
        }

        /// <summary>
        /// Copies every point, including any closing duplicate, into one Clipper path at
        /// CLIPPER_PRECISION scale. Convert.ToInt64 rounds to the nearest integer, and a halfway
        /// value goes to the even neighbour. A NaN or out-of-range coordinate makes it throw
        /// OverflowException.
        /// </summary>
        private Paths64 ToPaths64() {
            Paths64 polygons = new Paths64(1); // we only ever copy one polygon in
            int size = m_PointArray.Count;
            Path64 polygon = new Path64(size);
            for(int i = 0; i < size; i++) {
                Int64 x = Convert.ToInt64(m_PointArray[i].x * CLIPPER_PRECISION);
                Int64 y = Convert.ToInt64(m_PointArray[i].y * CLIPPER_PRECISION);
                polygon.Add(new Point64(x, y));
            }

            polygons.Add(polygon);
            return polygons;
        }

        private void FromPaths64(Paths64 paths) {
            // only the first resulting path is converted back
            m_PointArray.Clear(); // we copy from the first point list back to us

            // An empty result, such as a difference that removes the whole shape, leaves this
            // array with no points, and Close is not reached.
            if(paths.Count == 0) {
                return;
            }

            Path64 firstPath = paths[0];
            int pathSize = firstPath.Count;
            for (int i = 0; i < pathSize; i++) {
                Point point = new Point();
                // Dividing the long coordinate by the double constant keeps the fraction: 12346
                // becomes 1.2346.
                point.x = firstPath[i].X / CLIPPER_PRECISION;
                point.y = firstPath[i].Y / CLIPPER_PRECISION;
                m_PointArray.Add(point);
            }

            // The closing copy makes clip results end where they start, like the shapes built by
            // CreateMho.
            Close();
        }

        /// <summary>
        /// Neither input is changed, and the result is a new array. otherPointArray must be a
        /// PointArray, or the cast throws InvalidCastException.
        /// </summary>
        public PointArray ClipIntersection(object otherPointArray) {
            Paths64 sourcePolygons = ToPaths64();
            Paths64 clipPolygons = ((PointArray)otherPointArray).ToPaths64();
            // NonZero fill rule; the result carries this shape's name, direction and Dorlevia values.
            Paths64 resultPolygons = Clipper.Intersect(sourcePolygons, clipPolygons, FillRule.NonZero);
            PointArray destPolygon = new PointArray();
            destPolygon.CopyNoPoints(this);
            destPolygon.FromPaths64(resultPolygons);
            return destPolygon;
        }

        /// <summary>
        /// Union of the two shapes. Two shapes that do not touch produce two paths, and only the
        /// first of them reaches the result.
        /// </summary>
        public PointArray ClipUnion(object otherPointArray) {
            Paths64 sourcePolygons = ToPaths64();
            Paths64 clipPolygons = ((PointArray)otherPointArray).ToPaths64();
            Paths64 resultPolygons = Clipper.Union(sourcePolygons, clipPolygons, FillRule.NonZero);
            PointArray destPolygon = new PointArray();
            destPolygon.CopyNoPoints(this);
            destPolygon.FromPaths64(resultPolygons);
            return destPolygon;
        }

        /// <summary>
        /// This shape minus the other's area; ClipWithLine relies on it for the one-sided clips.
        /// </summary>
        public PointArray ClipDifference(object otherPointArray) {
            Paths64 sourcePolygons = ToPaths64();
            Paths64 clipPolygons = ((PointArray)otherPointArray).ToPaths64();
            Paths64 resultPolygons = Clipper.Difference(sourcePolygons, clipPolygons, FillRule.NonZero);
            PointArray destPolygon = new PointArray();
            destPolygon.CopyNoPoints(this);
            destPolygon.FromPaths64(resultPolygons);
            return destPolygon;
        }

        /// <summary>
        /// Area covered by exactly one of the two shapes, read back through FromPaths64 like the
        /// other boolean methods.
        /// </summary>
        public PointArray ClipXor(object otherPointArray) {
            Paths64 sourcePolygons = ToPaths64();
            Paths64 clipPolygons = ((PointArray)otherPointArray).ToPaths64();
            Paths64 resultPolygons = Clipper.Xor(sourcePolygons, clipPolygons, FillRule.NonZero);
            PointArray destPolygon = new PointArray();
            destPolygon.CopyNoPoints(this);
            destPolygon.FromPaths64(resultPolygons);
            return destPolygon;
        }

        /// <summary>
        /// Appends a copy of the first point. Calling it again appends another copy, and an empty
        /// array is left alone.
        /// </summary>
        public void Close() {
            if(m_PointArray.Count > 0) {
                Point point = new Point();
                point.x = m_PointArray[0].x;
                point.y = m_PointArray[0].y;
                m_PointArray.Add(point);
            }
        }

        /// <summary>
        /// Each coordinate is scaled by dMult before the comparisons, so a factor above 1 pushes
        /// every side away from the origin. Example: points (-2, 1) and (4, 3) with 1.1 give MinX
        /// -2.2, MaxX 4.4, MinY 1.1 and MaxY 3.3. The NaN start values let the first point set all
        /// four sides.
        /// </summary>
        public Bounds GetBoundsWithMult(double dMult) {
            Bounds ret = new Bounds();
            int i;
            for(i = 0; i < m_PointArray.Count; i++) {
                Point p = m_PointArray[i];
                if(double.IsNaN(ret.MaxX) || p.x * dMult > ret.MaxX) {
                    ret.MaxX = p.x * dMult;
                }
                if(double.IsNaN(ret.MaxY) || p.y * dMult > ret.MaxY) {
                    ret.MaxY = p.y * dMult;
                }
                if(double.IsNaN(ret.MinX) || p.x * dMult < ret.MinX) {
                    ret.MinX = p.x * dMult;
                }
                if(double.IsNaN(ret.MinY) || p.y * dMult < ret.MinY) {
                    ret.MinY = p.y * dMult;
                }
            }

            return ret;
        }

        public Bounds GetBounds() {
            return GetBoundsWithMult(1.0);
        }

        /// <summary>
        /// Stores the caller's Point object itself, so later changes to that object move this
        /// vertex; AddPointXY and AddPointPolar store new points.
        /// </summary>
        public void AddPoint(object point) {
            m_PointArray.Add((Point)point);
        }
        public void AddPointXY(double x, double y) {
            Point point = new Point();
            point.Set(x, y);
            m_PointArray.Add(point);
        }
        public void AddPointPolar(double mag, double phase) {
            Point point = new Point();
            point.SetPolar(mag, phase);
            m_PointArray.Add(point);
        }

        /// <summary>
        /// List.RemoveAt throws ArgumentOutOfRangeException for a bad index, unlike Get, which
        /// returns null.
        /// </summary>
        public void RemoveAt(int ndx) {
            m_PointArray.RemoveAt(ndx);
        }

        /// <summary>
        /// Returns the stored Point itself, so changing it changes the array.
        /// </summary>
        public Point Get(int ndx) {
            if(ndx < 0 || ndx >= m_PointArray.Count) {
                return null;
            } else {
                return m_PointArray[ndx];
            }
        }

        public int NumPoints {
            get {
                return this.m_PointArray.Count;
            }
        }

        /// <summary>
        /// Angles are in degrees. The points run counterclockwise, or clockwise when asked, from
        /// fromAngle to toAngle in 1-degree steps around the center.
        /// </summary>
        public void AddArcPointsFromCenterXY(double centerX, double centerY, double radius, double fromAngle, double toAngle, bool clockwise) {
            // A negative radius becomes 0, which puts every point on the center.
            radius = Math.Max(radius, 0);
            double interval = 1 * Math.PI / 180.0;

            // toAngle moves by whole turns until it lies strictly past fromAngle in the travel
            // direction, so equal start and end angles draw a full circle. Example:
            // counterclockwise from 350 to 10 raises toAngle to 370, a 20-degree arc.
            if(clockwise) {
                while(toAngle >= fromAngle) {
                    toAngle -= 360;
                }
                interval *= -1;
            } else {
                while(toAngle <= fromAngle) {
                    toAngle += 360;
                }
            }

            fromAngle = fromAngle * Math.PI / 180.0;
            toAngle = toAngle * Math.PI / 180.0;

            // The steps stop one interval short of the end, and the exact end point is added after
            // the loop. Example: counterclockwise from 0 to 90.5 adds points at 0, 1, … 89 degrees
            // and then 90.5, so the last gap can be almost two steps.
            for(double radians = fromAngle; clockwise ? radians >= toAngle - interval : radians <= toAngle - interval; radians += interval) {
                double pointX = centerX + (radius * Math.Cos(radians));
                double pointY = centerY + (radius * Math.Sin(radians));

                this.m_PointArray.Add(new Point { x = pointX, y = pointY });
            }

            // add last point on the circle
            double lastPointX = centerX + (radius * Math.Cos(toAngle));
            double lastPointY = centerY + (radius * Math.Sin(toAngle));

            this.m_PointArray.Add(new Point { x = lastPointX, y = lastPointY });
        }

        /// <summary>
        /// Draws the counterclockwise arc from (x1, y1) to (x2, y2) on the circle that also passes
        /// through a third point, which GeometryUtil.CreatePerpPoint makes from the first point and
        /// the midpoint at distance width.
        /// </summary>
        public void AddArcPointsFrom2XYPoints(double x1, double y1, double x2, double y2, double width) {
            Point pt1 = new Point();
            pt1.x = x1;
            pt1.y = y1;
            double perpX = (x1 + x2) / 2.0;
            double perpY = (y1 + y2) / 2.0;
            Point perpPoint = new Point { x = perpX, y = perpY }; // the perpPoint must go through pt1, or is the anchor for everything
            Point perp = GeometryUtil.CreatePerpPoint(pt1, perpPoint, width, true);
            double centerX = 0;
            double centerY = 0;
            double radius = 0;
            GeometryUtil.CircleFrom3Pts(x1, y1, x2, y2, perp.x, perp.y, ref centerX, ref centerY, ref radius);


            // Start and end angles are measured from the found center in degrees, the unit
            // AddArcPointsFromCenterXY expects. Atan2 gives values from -180 to 180, and the
            // wrapping there turns them into a forward sweep.
            double startAngle = Math.Atan2(y1 - centerY, x1 - centerX) * 180 / Math.PI;
            double endAngle = Math.Atan2(y2 - centerY, x2 - centerX) * 180 / Math.PI;
            this.AddArcPointsFromCenterXY(centerX, centerY, radius, startAngle, endAngle, false);

        }

        public void Copy(object srcPointArray) {
            Copy(srcPointArray as PointArray);
        }
        /// <summary>
        /// Copies the settings first and then the points, so afterwards this array matches the
        /// source without sharing any Point objects with it.
        /// </summary>
        public void Copy(PointArray srcPointArray) {
            CopyNoPoints(srcPointArray);
            CopyPoints(srcPointArray);
        }

        public void CopyNoPoints(object srcPointArray) {
            CopyNoPoints(srcPointArray as PointArray);
        }
        /// <summary>
        /// Copies the name, the direction and every Dorlevia value, and leaves the points as they
        /// are; the Clip methods use it to give their results this array's settings.
        /// </summary>
        public void CopyNoPoints(PointArray srcPointArray) {
            Name = srcPointArray.Name;
            _direction = srcPointArray._direction;
            this.DorleviaExpectedTripTimeMs = srcPointArray.DorleviaExpectedTripTimeMs;
            this.DorleviaCharReach = srcPointArray.DorleviaCharReach;
            this.DorleviaCharAngle = srcPointArray.DorleviaCharAngle;
            this.DorleviaQuickSetResistiveAngle = srcPointArray.DorleviaQuickSetResistiveAngle;
            this.DorleviaValidateZoneForAscending = srcPointArray.DorleviaValidateZoneForAscending;
        }

        public void CopyPoints(object srcPointArray) {
            CopyPoints(srcPointArray as PointArray);
        }
        /// <summary>
        /// The list is cleared before the null checks, so copying from null leaves this array
        /// empty. Each source point is rebuilt as a new Point with the same x and y, so editing one
        /// array never moves the other's points.
        /// </summary>
        public void CopyPoints(PointArray srcPointArray) {
            m_PointArray.Clear();
            if(srcPointArray == null) {
                return;
            }
            if(srcPointArray.m_PointArray == null) {
                return;
            }


            int size = srcPointArray.m_PointArray.Count;
            for(int i = 0; i < size; i++) {
                Point srcPoint = srcPointArray.m_PointArray[i];
                Point newPoint = new Point();
                newPoint.x = srcPoint.x;
                newPoint.y = srcPoint.y;

                m_PointArray.Add(newPoint);
            }
        }

        /// <summary>
        /// USE with DorleviaScriptApi not with C#
        /// </summary>
        public void DorleviaSetDirectionOff() { _direction = DIRECTIONAL_OPTIONS.OFF; }
        /// <summary>
        /// USE with DorleviaScriptApi not with C#
        /// </summary>
        public void DorleviaSetDirectionForward() { _direction = DIRECTIONAL_OPTIONS.FORWARD_DIRECTION; }
        /// <summary>
        /// USE with DorleviaScriptApi not with C#
        /// </summary>
        public void DorleviaSetDirectionReverse() { _direction = DIRECTIONAL_OPTIONS.REVERSE_DIRECTION; }
        /// <summary>
        /// USE with DorleviaScriptApi not with C#
        /// </summary>
        public void DorleviaSetDirectionNonDirectional() { _direction = DIRECTIONAL_OPTIONS.NON_DIRECTIONAL; }

        /// <summary>
        /// USE with DorleviaScriptApi not with C#
        /// </summary>
        /// <returns>can be the following constants(OFF, FORWARD_DIRECTION, ...)</returns>
        public int DorleviaGetDirection() { return (int)_direction; }

        /// <summary>
        /// These compare the stored direction, which is set by the DorleviaSetDirection methods or
        /// copied by CopyNoPoints; for any of the four defined values, exactly one of them is true.
        /// </summary>
        public bool IsOff() {
            return this._direction == PointArray.DIRECTIONAL_OPTIONS.OFF;
        }
        public bool IsForward() {
            return this._direction == PointArray.DIRECTIONAL_OPTIONS.FORWARD_DIRECTION;
        }
        public bool IsReverse() {
            return this._direction == PointArray.DIRECTIONAL_OPTIONS.REVERSE_DIRECTION;
        }
        public bool IsNonDirectional() {
            return this._direction == PointArray.DIRECTIONAL_OPTIONS.NON_DIRECTIONAL;
        }
    }
}
