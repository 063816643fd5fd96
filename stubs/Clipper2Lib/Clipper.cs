// Stand-in for the parts of the Clipper2 polygon library that src/Clipper2Lib and PointArray call
// and that the project does not carry itself. It clips nothing on its own: Clipper converts the
// project's Paths64 to the Clipper2 NuGet package's types, hands each operation on to the
// package's Clipper of the same name, and converts the result back.
extern alias Clipper2Package;

using System.Globalization;
using Package = Clipper2Package::Clipper2Lib;

namespace Clipper2Lib
{
    public struct Point64
    {
        public long X;
        public long Y;

        public Point64(long x, long y)
        {
            X = x;
            Y = y;
        }

        public override string ToString()
        {
            return X + "," + Y;
        }
    }

    public struct PointD
    {
        public double x;
        public double y;

        public string ToString(int precision = 2)
        {
            string format = "F" + precision;
            return x.ToString(format, CultureInfo.InvariantCulture) + "," + y.ToString(format, CultureInfo.InvariantCulture);
        }
    }

    public enum FillRule { NonZero = Package.FillRule.NonZero }

    public static class Clipper
    {
        public static Paths64 Intersect(Paths64 subject, Paths64 clip, FillRule fillRule)
        {
            return FromPackage(Package.Clipper.Intersect(ToPackage(subject), ToPackage(clip), (Package.FillRule)fillRule));
        }

        public static Paths64 Union(Paths64 subject, Paths64 clip, FillRule fillRule)
        {
            return FromPackage(Package.Clipper.Union(ToPackage(subject), ToPackage(clip), (Package.FillRule)fillRule));
        }

        public static Paths64 Difference(Paths64 subject, Paths64 clip, FillRule fillRule)
        {
            return FromPackage(Package.Clipper.Difference(ToPackage(subject), ToPackage(clip), (Package.FillRule)fillRule));
        }

        public static Paths64 Xor(Paths64 subject, Paths64 clip, FillRule fillRule)
        {
            return FromPackage(Package.Clipper.Xor(ToPackage(subject), ToPackage(clip), (Package.FillRule)fillRule));
        }

        private static Package.Paths64 ToPackage(Paths64 paths)
        {
            Package.Paths64 result = new Package.Paths64(paths.Count);
            foreach (Path64 path in paths)
            {
                Package.Path64 packagePath = new Package.Path64(path.Count);
                foreach (Point64 point in path)
                    packagePath.Add(new Package.Point64(point.X, point.Y));
                result.Add(packagePath);
            }
            return result;
        }

        private static Paths64 FromPackage(Package.Paths64 paths)
        {
            Paths64 result = new Paths64(paths.Count);
            foreach (Package.Path64 packagePath in paths)
            {
                Path64 path = new Path64(packagePath.Count);
                foreach (Package.Point64 point in packagePath)
                    path.Add(new Point64(point.X, point.Y));
                result.Add(path);
            }
            return result;
        }
    }
}
