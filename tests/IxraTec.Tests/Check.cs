/*
 * Shared assertions. XY checks that a point is not null and then compares its coordinates. Bounds
 * compares a zone's bounding box. Both round to the given number of decimal places, 3 by default.
 */
using Xunit;

namespace IxraTec.Tests
{
    internal static class Check
    {
        public static void XY(double x, double y, Point point, int precision = 3)
        {
            Assert.NotNull(point);
            Assert.Equal(x, point.x, precision);
            Assert.Equal(y, point.y, precision);
        }

        public static void Bounds(double minX, double minY, double maxX, double maxY, PointArray zone, int precision = 3)
        {
            Bounds bounds = zone.GetBounds();
            Assert.Equal(minX, bounds.MinX, precision);
            Assert.Equal(minY, bounds.MinY, precision);
            Assert.Equal(maxX, bounds.MaxX, precision);
            Assert.Equal(maxY, bounds.MaxY, precision);
        }
    }
}
