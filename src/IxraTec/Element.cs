/*
 * Represents a named element that owns an ordered list of FaultType objects, either created with a
 * zone count or added directly, and reports their names and the largest zone count among them.
 * Fault types are reached by zero-based index or by exact name.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Linq;

namespace IxraTec
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [ProgId("IxraTec.Element")]
    [Guid("D8605AC2-2D7E-4662-81A0-FEB2185D81E4")]
    public class Element
    {
        public Element(string name) { Name = name;  }

        public string Name { get; set; } = "";

        protected List<FaultType> m_FaultTypes { get; set; } = new List<FaultType>();

        public FaultType CreateFaultType(string name, int numZones)
        {
            var ft = new FaultType(name);
            ft.SetNumZones(numZones);
            AddFaultType(ft);
            return ft;
        }

        public string FaultTypeNames
        {
            get
            {
                // Names are joined with commas and no spaces; with no fault types the result is an
                // empty string.
                string names = "";
                string comma = "";
                foreach (FaultType ft in m_FaultTypes)
                {
                    names += comma;
                    names += ft.Name;
                    comma = ",";
                }
                return names;
            }
        }

        public void AddFaultType(FaultType faultType)
        {
            m_FaultTypes.Add(faultType);
        }

        public object GetFaultType(int ndx)
        {
            if (ndx < 0 || ndx >= m_FaultTypes.Count) return null;
            return m_FaultTypes[ndx];
        }

        public object GetFaultTypeByName(string name)
        {
            // The match is case-sensitive, and First throws if no fault type has that name, unlike
            // the null that GetFaultType returns for a bad index.
            return m_FaultTypes.First(ft => ft.Name == name);
        }

        public int NumFaultTypes
        {
            get
            {
                return m_FaultTypes.Count;
            }
        }

        public int DorleviaMaxNumZones
        {
            get
            {
                // Starting at 0 means an element without fault types reports 0 zones.
                int maxZones = 0;
                for (int i = 0; i < NumFaultTypes; i++)
                {
                    var ft = (FaultType)GetFaultType(i);
                    maxZones = Math.Max(maxZones, ft.NumZones());
                }
                return maxZones;
            }
        }
    }
}
