/*
 * Holds an ordered list of Point64 vertices and renders it as text with a single space after each
 * point, so non-empty output ends with a trailing space.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Clipper2Lib
{
    [ClassInterface(ClassInterfaceType.None)]
    public class Path64 : List<Point64>
    {
        private Path64()
        {
        }

        public Path64(int capacity = 0) : base(capacity)
        {
        }

        public Path64(IEnumerable<Point64> path) : base(path)
        {
        }

        public override string ToString()
        {
            string str = "";
            foreach (Point64 p in this)
                str += p.ToString() + " ";
            return str;
        }
    }
}
