/*
 * Groups PathD paths in order and renders them one per line, passing the precision argument,
 * default 2, on to each path so every point is formatted with it.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Clipper2Lib
{
    [ClassInterface(ClassInterfaceType.None)]
    public class PathsD : List<PathD>
    {
        private PathsD()
        {
        }

        public PathsD(int capacity = 0) : base(capacity)
        {
        }

        public PathsD(IEnumerable<PathD> paths) : base(paths)
        {
        }

        public string ToString(int precision = 2)
        {
            string str = "";
            foreach (PathD p in this)
                str += p.ToString(precision) + "\n";
            return str;
        }
    }
}
