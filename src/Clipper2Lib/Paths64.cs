/*
 * Groups Path64 paths in order and renders them one path per line, with a newline after each
 * path's text, so an empty collection yields an empty string.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Clipper2Lib
{
    [ClassInterface(ClassInterfaceType.None)]
    public class Paths64 : List<Path64>
    {
        private Paths64()
        {
        }

        public Paths64(int capacity = 0) : base(capacity)
        {
        }

        public Paths64(IEnumerable<Path64> paths) : base(paths)
        {
        }

        public override string ToString()
        {
            string str = "";
            foreach (Path64 p in this)
                str += p.ToString() + "\n";
            return str;
        }
    }
}
