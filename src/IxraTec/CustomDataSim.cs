/*
 * Keeps a COM-visible store of named values. SetVar lowercases the tag and either overwrites the
 * first entry with that tag or appends a new one, and GetVar lowercases its argument the same way,
 * so lookups ignore case. Entries keep insertion order, which the index-based getters expose as
 * zero-based positions.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Linq;

namespace IxraTec
{
    public class CustomDataObj
    {
        public CustomDataObj(string tag, object value)
        {
            Tag = tag;
            Value = value;
        }

        public string Tag { get; set; }
        public Object Value;
    }

    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [ProgId("IxraTec.CustomDataSim")]
    [Guid("A115021E-2D89-4CFC-90F3-07D6AB9CEE9D")]
    public class CustomDataSim
    {
        /// <summary>
        /// Entries are kept in insertion order; tags added through SetVar are lowercase, which
        /// GetVar relies on when it compares with ==.
        /// </summary>
        protected List<CustomDataObj> m_Vars = new List<CustomDataObj>();
  
        public object GetVar(string tag)
        {
            string tagLower = tag.ToLower();

            CustomDataObj cObj = null;
            try
            {
                // First throws when nothing matches, and the empty catch turns that into a null
                // result, so a missing tag and a stored null value both return null.
                cObj = m_Vars.First(cd => cd.Tag == tagLower);
            }
            catch { }

            if (cObj != null)
            {
                return cObj.Value;
            }
            return null;
        }

        public void ClearAllVars()
        {
            m_Vars.Clear();
        }

        public object GetVarDefault(string tag, object defaultVal)
        {
            var value = GetVar(tag);
            // A stored null counts as missing, so it is replaced by defaultVal and that default is
            // saved for later calls.
            if (value == null)
            {
                value = defaultVal;
                SetVar(tag, value);
            }
            return value;
        }

        //  Value can be double, or string
        //  Note if name already exists, value will be overwritten (tags are not case sensitive)
        public void SetVar(string tag, object value)
        {
            string tagLower = tag.ToLower();
            try
            {
                // A matching entry is updated in place and keeps its position; if First finds none
                // it throws, and the catch appends a new entry instead.
                var cObj = m_Vars.First(cd => cd.Tag == tagLower);
                cObj.Value = value;
            }
            catch
            {
                var cObj = new CustomDataObj(tagLower, value);
                m_Vars.Add(cObj);
            }
        }

        public int NumVars
        {
            get
            {
                return m_Vars.Count;
            }
        }
        //  WARNING! Basic has 1 based Arrays, C# has 0 based

        public CustomDataObj GetVarObj(int ndx)
        {
            CustomDataObj cObj = null;
            // Out-of-range indexes, negatives included, give null rather than throwing, and
            // GetVarValue and GetVarName pass that null through.
            if (ndx >= 0 && ndx < m_Vars.Count)
            {
                cObj = m_Vars[ndx];
            }
            return cObj;
        }

        public object GetVarValue(int ndx)
        {
            var cObj = GetVarObj(ndx);
            if (cObj != null)
            {
                return cObj.Value;
            }
            return null;
        }

        public string GetVarName(int ndx)
        {
            var cObj = GetVarObj(ndx);
            if (cObj != null)
            {
                return cObj.Tag;
            }
            return null;
        }
    }
}
