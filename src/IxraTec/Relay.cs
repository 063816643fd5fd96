/*
 * Models a relay as an ordered list of Element objects, plus line impedance, line angle, primary
 * and secondary voltage and current, and two flags, all exposed to COM. Elements are added
 * directly or created by name, then fetched by zero-based index or by name. DorleviaMaxNumZones
 * walks every element's fault types to find the largest zone count.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Linq;

namespace IxraTec
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [ProgId("IxraTec.Relay")]
    [Guid("FF803862-F3DB-4163-9BA5-8F9B8C7E27DA")]
    public class Relay
    {
        public Relay() : base()
        { }

        public void AddElement(Element element)
        {
            m_Elements.Add(element);
        }

        public object GetElement(int ndx)
        {
            // Indexes outside 0 to NumElements-1 return null instead of throwing.
            if (ndx < 0 || ndx >= m_Elements.Count) return null;
            return m_Elements[ndx];
        }

        public object GetElementByName(string name)
        {
            Element rv = null;
            try
            {
                // The empty catch turns the exception First raises on no match into a null result;
                // names compare case-sensitively, and with duplicates the first match wins.
                rv = m_Elements.First(el => el.Name == name);
            }
            catch { }
            return rv;
        }

        public object CreateElement(string name)
        {
            // The new element is stored before it is returned, so later edits through the returned
            // reference show up in this relay.
            var newElement = new Element(name);
            m_Elements.Add(newElement);
            return newElement;
        }

        public string ElementNames
        {
            get
            {
                string names = "";
                string comma = "";
                foreach (Element element in m_Elements)
                {
                    names += comma;
                    names += element.Name;
                    comma = ",";
                }
                return names;
            }
        }

        public int NumElements
        {
            get
            {
                return m_Elements.Count;
            }
        }

        protected List<Element> m_Elements { get; set; } = new List<Element>();

        /// <summary>
        /// The voltage and current values default to 1.0, while impedance and angle start at 0 and
        /// the two flags at false.
        /// </summary>
        public double DorleviaLineImpedance { get; set; }
        public double DorleviaPrimaryVoltagekV { get; set; } = 1.0;
        public double DorleviaSecondaryVoltageV { get; set; } = 1.0;
        public double DorleviaPrimaryCurrentA { get; set; } = 1.0;
        public double DorleviaSecondaryCurrentA { get; set; } = 1.0;
        public double DorleviaLineAngle { get; set; }
        public bool DorleviaCharacteristicsInPrimary { get; set; }
        public bool DorleviaCTIsNL { get; set; }

        public int DorleviaMaxNumZones
        {
            get
            {
                // With no elements, or only elements without fault types, the result is 0.
                int maxZones = 0;
                for (int i = 0; i < m_Elements.Count; i++)
                {
                    var el = m_Elements[i];
                    maxZones = Math.Max(maxZones, el.DorleviaMaxNumZones);
                }
                return maxZones;
            }
        }
    }
}
