using System;
using System.Runtime.InteropServices;

namespace IxraTec;

/// <summary>
///     Point class supporting XY and phasor variants with math functions that process both.
/// </summary>
[Guid("6DE00BE3-E481-4BB6-9EC4-2F8A90F6BB0A")]
[ClassInterface(ClassInterfaceType.AutoDual)]
[ProgId("IxraTec.Point")]
[ComVisible(true)]
public class Point
{
    /// <summary>
    ///     The x coordinate for XY variant
    /// </summary>
    public double x = 0;

    /// <summary>
    ///     The y coordinate for XY variant
    /// </summary>
    public double y = 0;

    /// <summary>
    ///     Computed Phasor magnitude of current coordinates (complexity O(1))
    /// </summary>
    public double Mag {
        get {
            // ToPolar computes both magnitude and phase on every read, so reading Mag and then
            // Phase converts twice.
            GeometryUtil.ToPolar( x, y, out var mag, out var phase );
            return mag;
        }
    }

    /// <summary>
    ///     Computed Phasor phase of current coordinates (complexity O(1))
    /// </summary>
    public double Phase {
        get {
            GeometryUtil.ToPolar( x, y, out var mag, out var phase );
            return phase;
        }
    }

    /// <summary>
    ///     Copy all coordinates from existing point to current point (complexity O(1))
    /// </summary>
    /// <param name="srcPoint">Existing point to copy from.</param>
    public void Copy(object srcPoint) => Copy((Point)srcPoint);

    /// <summary>
    ///     Copy all coordinates from existing point to current point (complexity O(1))
    /// </summary>
    /// <param name="srcPoint">Existing point to copy from.</param>
    public void Copy(Point srcPoint) {
        // The fields are copied by value, so later changes to srcPoint do not affect this point. A
        // null srcPoint throws NullReferenceException.
        this.x = srcPoint.x;
        this.y = srcPoint.y;
    }

    /// <summary>
    ///     Add two points together
    /// </summary>
    /// <param name="otherPoint">Existing point to add to current point.</param>
    public void Add(object otherPoint) => Add((Point)otherPoint);

    /// <summary>
    ///     Add two points together
    /// </summary>
    /// <param name="otherPoint">Existing point to add to current point.</param>
    public void Add(Point otherPoint) => Set(x + otherPoint.x, y + otherPoint.y);

    /// <summary>
    ///     Set the x and y of this Point
    /// </summary>
    /// <param name="inX">New x value.</param>
    /// <param name="inY">New y value.</param>
    public void Set(double inX, double inY) {
        this.x = inX;
        this.y = inY;
    }

    /// <summary>
    ///     Set this point based on its polar magnitude and phase angle.
    /// </summary>
    /// <param name="inMag">New magnitude</param>
    /// <param name="inPhase">New angle</param>
    public void SetPolar(double inMag, double inPhase) {
        // ToXY writes the fields directly through out parameters, so x and y are both replaced.
        GeometryUtil.ToXY( inMag, inPhase, out x, out y );
    }

    /// <summary>
    ///     Create a new point from x and y.
    /// </summary>
    /// <param name="inX">X coordinate.</param>
    /// <param name="inY">Y coordinate.</param>
    /// <returns>Newly created X and Y point.</returns>
    public static Point CreateXY(double inX, double inY) {
        var newPoint = new Point();
        newPoint.Set( inX, inY );
        return newPoint;
    }

    /// <summary>
    ///     Create a new point from polar magnitude and phase angle.
    /// </summary>
    /// <param name="inMag">Magnitude.</param>
    /// <param name="inPhase">Phase angle.</param>
    /// <returns>Newly created polar point.</returns>
    public static Point CreatePolar(double inMag, double inPhase) {
        var newPoint = new Point();
        // A new point starts at 0,0 and is then fully overwritten by SetPolar.
        newPoint.SetPolar( inMag, inPhase );
        return newPoint;
    }

    /// <summary>
    ///     Get the negative point for given point.
    /// </summary>
    /// <param name="point">Input point to reverse.</param>
    /// <returns>Output point with reverse direction to input point.</returns>
    public static Point operator -(Point point) {
        var newPoint = new Point();
        // Negation keeps the phase and gives ToXY a negated magnitude instead of negating x and y,
        // so the result depends on how ToXY handles a magnitude below zero.
        newPoint.SetPolar( -point.Mag, point.Phase );
        return newPoint;
    }

    /// <summary>
    ///     Combine two points by adding.
    /// </summary>
    /// <param name="point1">First operand point.</param>
    /// <param name="point2">Second operand point.</param>
    public static Point operator +(Point point1, Point point2) {
        var newPoint = new Point();
        // Addition works directly on x and y with no polar round trip, unlike the other operators.
        newPoint.Set( point1.x + point2.x, point1.y + point2.y );
        return newPoint;
    }

    /// <summary>
    ///     Combine two points by subtracting.
    /// </summary>
    /// <param name="point1">First operand point.</param>
    /// <param name="point2">Second operand point.</param>
    public static Point operator -(Point point1, Point point2) {
        var halfCirclePoint = new Point();
        // Subtraction is built as point1 plus point2 multiplied by a unit-magnitude point of phase
        // 180, the half circle the variable name marks, rather than by subtracting x and y
        // directly.
        halfCirclePoint.SetPolar( 1, 180 );
        return point1 + halfCirclePoint * point2;
    }

    /// <summary>
    ///     Combine two points by multiplying.
    /// </summary>
    /// <param name="point1">First operand point.</param>
    /// <param name="point2">Second operand point.</param>
    public static Point operator *(Point point1, Point point2) {
        var newPoint = new Point();
        // Magnitudes multiply and phases add, like complex multiplication. For example, magnitude
        // 2 at phase 30 times magnitude 3 at phase 60 gives magnitude 6 at phase 90, in whatever
        // phase units ToPolar returns.
        newPoint.SetPolar( point1.Mag * point2.Mag, point1.Phase + point2.Phase );
        return newPoint;
    }

    /// <summary>
    ///     Combine two points by dividing.
    /// </summary>
    /// <param name="point1">First operand point.</param>
    /// <param name="point2">Second operand point.</param>
    public static Point operator /(Point point1, Point point2) {
        var newPoint = new Point();
        // Magnitudes divide and phases subtract. A zero-magnitude divisor raises no exception:
        // double division gives infinity, or NaN when both magnitudes are zero.
        newPoint.SetPolar( point1.Mag / point2.Mag, point1.Phase - point2.Phase );
        return newPoint;
    }

    /// <summary>
    ///     Multiply a point by scalar to alter its magnitude
    /// </summary>
    public static Point operator *(Point point, double polarMag) {
        var newPoint = new Point();
        // A negative scalar yields a negative magnitude for ToXY, the same path that negation
        // takes.
        newPoint.SetPolar( point.Mag * polarMag, point.Phase );
        return newPoint;
    }

    /// <summary>
    ///     Divide a point by scalar to alter its magnitude
    /// </summary>
    public static Point operator /(Point point, double polarMag) {
        var newPoint = new Point();
        // Only the magnitude is scaled. A zero divisor gives infinity, or NaN for a zero-magnitude
        // point, with no exception.
        newPoint.SetPolar( point.Mag / polarMag, point.Phase );
        return newPoint;
    }

    /// <summary>
    ///     Use type-safe function instead of obtain negative point.
    /// </summary>
    /// <returns>Negative point result</returns>
    public Point GetNegate() => -this;

    /// <summary>
    ///     Combine two points by adding.
    /// </summary>
    /// <param name="otherPoint">Point to add to current point.</param>
    public Point GetAdd(object otherPoint) => this + (Point)otherPoint;

    /// <summary>
    ///     Combine two points by adding.
    /// </summary>
    /// <param name="otherPoint">Point to add to current point.</param>
    public Point GetAdd(Point otherPoint) => this + otherPoint;

    /// <summary>
    ///     Combine two points by subtracting.
    /// </summary>
    /// <param name="otherPoint">Point to subtract from current point.</param>
    public Point GetSubtract(object otherPoint) => this - (Point)otherPoint;

    /// <summary>
    ///     Combine two points by subtracting.
    /// </summary>
    /// <param name="otherPoint">Point to subtract from current point.</param>
    public Point GetSubtract(Point otherPoint) => this - otherPoint;

    /// <summary>
    ///     Combine two points by multiplying.
    /// </summary>
    /// <param name="otherPoint">Point to multiply into from current point.</param>
    public Point GetMultiply(object otherPoint) => this * (Point)otherPoint;

    /// <summary>
    ///     Combine two points by multiplying.
    /// </summary>
    /// <param name="otherPoint">Point to multiply into from current point.</param>
    public Point GetMultiply(Point otherPoint) => this * otherPoint;

    /// <summary>
    ///     Combine two points by dividing.
    /// </summary>
    /// <param name="otherPoint">Point to divide from current point.</param>
    public Point GetDivide(object otherPoint) => this / (Point)otherPoint;

    /// <summary>
    ///     Combine two points by dividing.
    /// </summary>
    /// <param name="otherPoint">Point to divide from current point.</param>
    public Point GetDivide(Point otherPoint) => this / otherPoint;
}
