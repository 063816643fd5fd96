/*
 * Holds a named fault type with two parallel lists of PointArray zones, one for the zone shapes
 * and one for their ohms-per-phase counterparts. SetNumZones keeps both lists the same length. The
 * index-based getters return null and the setters do nothing for indexes outside that length, so
 * SetNumZones must run before zones can be assigned.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace IxraTec
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [ProgId("IxraTec.FaultType")]
    [Guid("7B565DA4-0D90-4512-970C-E0878DEFA8ED")]
    public class FaultType
    {
        public string Name { get; set; } = "";

        /// <summary>
        /// Zone i sits at the same index in both lists; NumZones reports only this list's count.
        /// </summary>
        protected List<PointArray> m_Zones = new List<PointArray>();
        protected List<PointArray> m_ZonesOhmsPerPhase = new List<PointArray>();

        public FaultType(string name = "")
        {
            Name = name;
        }

        public bool CanToggleOhmsPerPhase { set; get; }

        public void SetNumZones(int size)
        {
            // grow the Arrays
            for (int i = m_Zones.Count; i < size; i++)
            {
                // New zones are named from their one-based position, so growing from 2 to 4 adds
                // Zone 3 and Zone 4.
                m_Zones.Add(new PointArray("Zone " + (i + 1).ToString()));
            }
            // truncate the Arrays
            for (int i = m_Zones.Count - 1; i >= size && i >= 0; i--)
            {
                // Removal runs from the end down to index size, so shrinking from 4 to 2 drops the
                // last two zones and keeps the first two with their contents; a size of 0 or less
                // empties the list.
                m_Zones.RemoveAt(i);
            }
            // grow the ohms per phase Arrays
            for (int i = m_ZonesOhmsPerPhase.Count; i < size; i++)
            {
                m_ZonesOhmsPerPhase.Add(new PointArray("Zone " + (i + 1).ToString()));
            }
            // truncate the ohms per phase Arrays
            for (int i = m_ZonesOhmsPerPhase.Count - 1; i >= size && i >= 0; i--)
            {
                m_ZonesOhmsPerPhase.RemoveAt(i);
            }
        }

        public string ZoneNames
        {
            get
            {
                string names = "";
                string comma = "";
                foreach (PointArray pa in m_Zones)
                {
                    names += comma;
                    names += pa.Name;
                    comma = ",";
                }
                return names;
            }
        }

        public PointArray GetZoneOhmsPerPhase(int ndx)
        {
            if (ndx >= 0 && ndx < m_ZonesOhmsPerPhase.Count)
            {
                return m_ZonesOhmsPerPhase[ndx];
            }
            return null;
        }

        public void SetZoneOhmsPerPhase(int ndx, object pa)
        {
            if (ndx >= 0 && ndx < m_ZonesOhmsPerPhase.Count)
            {
                // The cast throws if pa is not a PointArray; an empty name is replaced by the
                // one-based default, so index 0 becomes Zone 1.
                PointArray pa2 = (PointArray)pa;
                if (pa2.Name == "")
                {
                    pa2.Name = "Zone " + (ndx + 1).ToString();
                }
                m_ZonesOhmsPerPhase[ndx] = pa2;
            }
        }

        public PointArray GetZone(int ndx)
        {
            if (ndx >= 0 && ndx < m_Zones.Count)
            {
                return m_Zones[ndx];
            }
            return null;
        }

        public void SetZone(int ndx, object pa)
        {
            if (ndx >= 0 && ndx < m_Zones.Count)
            {
                PointArray pa2 = (PointArray)pa;
                if (pa2.Name == "")
                {
                    pa2.Name = "Zone " + (ndx + 1).ToString();
                }
                m_Zones[ndx] = pa2;
            }
        }

        public int NumZones()
        {
            return m_Zones.Count;
        }
    }
}
