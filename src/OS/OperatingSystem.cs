/*
 * Holds a list of name/value parameters describing an operating system. Name, Version, SP and the
 * serial number read fixed property names from that list. OS, Is64BitOperatingSystem and VersionOS
 * can only be set inside the assembly.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BaseLib.OS
{
    public class OperatingSystem
    {
        private const string OS_SERIAL_NUMBER = "SerialNumber";
        private const string OS_CAPTION = "Caption";
        private const string OS_VERSION = "Version";
        private const string OS_SP_VERSION = "CSDVersion";
        
        public List<Parameter> Properties { get; set; }
        public OSVersion OS { get; internal set; }
        public string Name { get { return GetPropertyValueString(OS_CAPTION);} }
        public string Version { get { return GetPropertyValueString(OS_VERSION); } }
        public string SP { get { return GetPropertyValueString(OS_SP_VERSION); } }
        public bool Is64BitOperatingSystem { get; internal set; }
        public Version VersionOS { get; internal set;}

        public OperatingSystem(List<Parameter> parameters)
        {
            Properties = parameters;
        }

        public object GetPropertyValue(string propertyName)
        {
            if (Properties == null)
                return null;

            // Names are compared case-sensitively. SingleOrDefault throws if two parameters share
            // a name, and a missing name gives null.
            var property = Properties.SingleOrDefault(i => i.Property.CompareTo(propertyName) == 0);
            return property != null ? property.Value : null;
        }

        public string GetPropertyValueString(string propertyName)
        {
            object value = GetPropertyValue(propertyName);
            // Gives null when the list is null, the name is missing or the value is null.
            return value != null ? value.ToString() : null;
        }

        public string GetSerialNumber()
        {
            return GetPropertyValueString(OS_SERIAL_NUMBER);
        }

        public override string ToString()
        {
            return String.Format("{0} ({1}) {2}", Name, Version, SP); 
        }
    }
}
