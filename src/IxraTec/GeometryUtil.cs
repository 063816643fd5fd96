using System;

namespace IxraTec
{
    /// <summary>
    /// The angle helpers take degrees, and ToPolar returns degrees.
    /// </summary>
    public static class GeometryUtil
    {
        public static double dCos(double angle)
        {
            return Math.Cos(ToRad(angle));
        }

        public static double dTan(double angle)
        {
            return Math.Tan(ToRad(angle));
        }

        public static double dSin(double angle)
        {
            return Math.Sin(ToRad(angle));
        }

        public static void ToPolar(double x, double y, out double mag, out double phase)
        {
            mag = Math.Sqrt(x * x + y * y);
            // Atan2 gives a phase in (-180, 180]. For example, (0, 1) gives 90 and (-1, 0) gives
            // 180.
            phase = Math.Atan2(y, x) * 180 / Math.PI;
        }

        public static void ToXY(double mag, double phase, out double x, out double y)
        {
            double angle = phase * Math.PI / 180.0;
            x = mag * Math.Cos(angle);
            y = mag * Math.Sin(angle);
        }

        public static double ToRad(double degrees)
        {
            return Math.PI * degrees / 180.0;
        }

        /// <summary>
        /// Extends the line beyond point2: from (0,0) to (3,4) with distance 5 gives (6,8). A
        /// negative distance steps back toward point1. Coincident points give NaN.
        /// </summary>
        public static Point CreatePointOnLine(Point point1, Point point2, double distanceFromPoint2AwayFromPoint1)
        {
            double deltaY = point2.y - point1.y;
            double deltaX = point2.x - point1.x;

            double vectorLength = Math.Sqrt((deltaX * deltaX) + (deltaY * deltaY));

            // Unit vector: vectorLength = 1
            double unitVectorX = deltaX / vectorLength;
            double unitVectorY = deltaY / vectorLength;

            // Unit vector times desired length.  Not a unit vector any more!
            double vectorLengthX = unitVectorX * distanceFromPoint2AwayFromPoint1;
            double vectorLengthY = unitVectorY * distanceFromPoint2AwayFromPoint1;

            double retPointX = point2.x + vectorLengthX;    // Vectors add to give you the point that is the desired distance from point2
            double retPointY = point2.y + vectorLengthY;
            return new Point { x = retPointX, y = retPointY };
        }

        public static Point CreatePerpPoint(Point point1, Point point2, double distanceFromPoint2, bool pt1ToPt2Right)
        {
            double deltaY = point2.y - point1.y;
            double deltaX = point2.x - point1.x;

            double vectorLength = Math.Sqrt((deltaX * deltaX) + (deltaY * deltaY));

            // Unit vector: vectorLength = 1
            double unitVectorX = deltaX / vectorLength;
            double unitVectorY = deltaY / vectorLength;

            double unitLeftPerpX;   // unit vector perpendicular to pt1 to pt2
            double unitLeftPerpY;
            // True picks the clockwise perpendicular, which lies to the right when travelling from
            // point1 to point2. From (0,0) to (1,0) with distance 2, true gives (1,-2) and false
            // gives (1,2).
            if (pt1ToPt2Right)
            {
                unitLeftPerpX = unitVectorY;
                unitLeftPerpY = -unitVectorX;
            }
            else
            {
                unitLeftPerpX = -unitVectorY;
                unitLeftPerpY = unitVectorX;
            }
            // Unit vector times desired length.  Not a unit vector any more!
            double vectorLengthX = unitLeftPerpX * distanceFromPoint2;
            double vectorLengthY = unitLeftPerpY * distanceFromPoint2;

            double retPointX = point2.x + vectorLengthX;    // Vectors add to give you the point that is the desired distance from point2
            double retPointY = point2.y + vectorLengthY;
            return new Point { x = retPointX, y = retPointY };
        }

        /// <summary>
        /// One store shared by every caller in the process.
        /// </summary>
        public static CustomDataSim m_CustomData = new CustomDataSim();

        public static double IntersectionZeroEpsilon { get; set; } = 0.0001;
        public static double LineToLineSegmentMinMax { get; set; } = 10000.0;

        //  Start with a set of 3 points and returns values of the center of the circle and its radius
        public static void CircleFrom3Pts(double xCoord1, double yCoord1, double xCoord2, double yCoord2, double xCoord3, double yCoord3, ref double retCenterX, ref double retCenterY, ref double retRadius)
        {
            // Points (1,0), (0,1) and (-1,0) give center (0,0) and radius 1.
            double kX; double kY; double kR;

            double OffSet1 = xCoord2 * xCoord2 + yCoord2 * yCoord2;
            double A = (xCoord1 * xCoord1 + yCoord1 * yCoord1 - OffSet1) / 2;
            double B = (OffSet1 - xCoord3 * xCoord3 - yCoord3 * yCoord3) / 2;
            double m_11 = (xCoord1 - xCoord2) * (yCoord2 - yCoord3) - (xCoord2 - xCoord3) * (yCoord1 - yCoord2);
            // Collinear points make this determinant zero, so the center and radius come out
            // non-finite.
            m_11 = 1.0 / m_11;

            kX = (A * (yCoord2 - yCoord3) - B * (yCoord1 - yCoord2)) * m_11;
            kY = ((xCoord1 - xCoord2) * B - (xCoord2 - xCoord3) * A) * m_11;
            kR = Math.Sqrt((kX - xCoord1) * (kX - xCoord1) + (kY - yCoord1) * (kY - yCoord1));

            retCenterX = kX;
            retCenterY = kY;
            retRadius = kR;
        }

        public static double CleanUpAngle(double degrees)
        {
            // C# % keeps the sign of the dividend, so 360 is added before the second % to bring
            // results into [0, 360): 370 gives 10 and -90 gives 270.
            degrees = (degrees % 360 + 360) % 360;
            return degrees;
        }

    }
}
