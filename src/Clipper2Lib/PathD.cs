/*
 * Holds an ordered list of PointD vertices; its ToString takes a precision value, default 2, hands
 * it to each point's ToString, and puts a space after every point.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Clipper2Lib
{
    [ClassInterface(ClassInterfaceType.None)]
    public class PathD : List<PointD>
    {
        private PathD()
        {
        }

        public PathD(int capacity = 0) : base(capacity)
        {
        }

        public PathD(IEnumerable<PointD> path) : base(path)
        {
        }

        public string ToString(int precision = 2)
        {
            string str = "";
            foreach (PointD p in this)
                str += p.ToString(precision) + " ";
            return str;
        }
    }
}
