/*
 * Builds an OperatingSystem description by reading every property of every Win32_OperatingSystem
 * object through WMI into a list of name/value parameters. It then adds the version and the 64-bit
 * flag from System.Environment. Finally it classifies the release from the version's major/minor
 * numbers plus text in the WMI name. A failed WMI query is logged and not rethrown, so the result
 * may be built from a partial or empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
// Link http://msdn.microsoft.com/ru-ru/library/ms724832(v=vs.85).aspx

namespace BaseLib.OS
{
    /// <summary>
    /// Класс для получения значения текущей ОС
    /// </summary>
    public static class CurrentOS
    {
        /// <summary>
        /// Получить значение текущей ОС
        /// </summary>
        /// <returns>Значение текущей ОС</returns>
        public static OperatingSystem GetCurrentOS()
        {
            List<Parameter> pList = new List<Parameter>();
         
            ManagementObjectSearcher mos = new ManagementObjectSearcher(@"root\CIMV2", "SELECT * FROM Win32_OperatingSystem");
            try
            {
                using (ManagementObjectCollection moc = mos.Get())
                    foreach (ManagementObject mo in moc)
                        foreach (PropertyData pd in mo.Properties)
                            pList.Add(new Parameter(pd.Name, pd.Value));
            }
            catch (Exception e)
            {
                // Logging goes through AppManager, which needs the running application to be an
                // AppBase.
                AppManager.WriteLog(e, "Getting OperatingSystem with WMI faild!");
            }
            finally
            {
                // Disposed in finally so the searcher is released whether the query succeeds or
                // throws.
                mos.Dispose();
            }

            OperatingSystem OS = new OperatingSystem(pList);

            #region Acquire information not from Win32_OperatingSystem

            OS.VersionOS = System.Environment.OSVersion.Version;
            OS.Is64BitOperatingSystem = System.Environment.Is64BitOperatingSystem;
            // Name comes from the WMI data; if that query failed and Name is null, the OS is
            // Other.
            OS.OS = getOS(OS.VersionOS, OS.Name ?? string.Empty);

            #endregion

            return OS;
        }

        #region Private methods

        /// <summary>
        /// Branches are tried in order and the first match wins: version 5.2 with a name containing
        /// XP returns WXP before the 2003 check is reached, and version 6.1 with "Microsoft Windows
        /// 7 Professional" returns W7.
        /// </summary>
        private static OSVersion getOS(Version versionOS, string nameOS)
        {
            if ((IsEqualMajorMinor(versionOS, new Version(5, 1)) || IsEqualMajorMinor(versionOS, new Version(5, 2))) && nameOS.Contains("XP"))
                return OSVersion.WXP;

            else if (IsEqualMajorMinor(versionOS, new Version(5, 2)) && nameOS.Contains("2003"))
                if (nameOS.Contains("R2"))
                    return OSVersion.WServer2003R2;
                else
                    return OSVersion.WServer2003;

            else if (IsEqualMajorMinor(versionOS, new Version(6, 0)))
            {
                if (nameOS.Contains("Vista"))
                    return OSVersion.WVista;
                else if (nameOS.Contains("2008"))
                    return OSVersion.WServer2008;
            }

            else if (IsEqualMajorMinor(versionOS, new Version(6, 1)))
            {
                if (nameOS.Contains("7"))
                    return OSVersion.W7;
                else if (nameOS.Contains("2008"))
                    return OSVersion.WServer2008R2;
            }

            else if (IsEqualMajorMinor(versionOS, new Version(6, 2)))
            {
                if (nameOS.Contains("8"))
                    return OSVersion.W8;
                else if (nameOS.Contains("2012"))
                    return OSVersion.WServer2012;
            }

            else if (IsEqualMajorMinor(versionOS, new Version(6, 3)))
            {
                if (nameOS.Contains("8"))
                    return OSVersion.W8_1;
                else if (nameOS.Contains("2012"))
                    return OSVersion.WServer2012R2;
            }

            // Reached for unlisted versions, and also for a listed version whose name has none of
            // the expected substrings, because the inner ifs have no else.
            return OSVersion.Other;
        }

        /// <summary>
        /// Only Major and Minor are compared, so 6.1.7601 matches 6.1 and build or revision never
        /// matter.
        /// </summary>
        private static bool IsEqualMajorMinor(Version version1, Version version2)
        {
            if (version1.Major == version2.Major && version1.Minor == version2.Minor)
                return true;
            else
                return false;
        }
        #endregion
    }
}
