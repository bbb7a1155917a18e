/*
 * A version number stored as a list of integer parts. It is built from numbers or from a dotted
 * string, and printed with "." or "-" between the parts. ProgramVersionComparer orders two
 * versions part by part, padding the shorter one with zeros, so 1.2 and 1.2.0 compare as equal.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace BaseLib
{
    /// <summary>
    /// Структура, представляющая версию программы
    /// </summary>
    public struct ProgramVersion
    {
        /// <summary>
        /// Все цифры составляющие версию
        /// </summary>
        public List<int> Numbers;

        /// <summary>
        /// Конструктор
        /// </summary>
        public ProgramVersion(params int[] numbers)
        {
            // Copies the parts into a new list. With no arguments, the list is empty and prints as
            // an empty string.
            Numbers = new List<int>();
            foreach (int number in numbers) Numbers.Add(number);
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        public ProgramVersion(string versionString)
        {
            Numbers = new List<int>();
            // Blank input becomes version 0.
            if (string.IsNullOrWhiteSpace(versionString))
            {
                Numbers.Add(0);
            }
            else
            {
                // Parts that don't parse are dropped. For example, "1.x.3" gives 1.3, and "abc"
                // leaves no parts, so it falls back to 0.
                string[] numbers = versionString.Split('.');

                if (numbers != null)
                {
                    int number;
                    foreach (string numberString in numbers)
                        if (Int32.TryParse(numberString, out number))
                            Numbers.Add(number);
                }

                if (Numbers.Count() == 0)
                {
                    Numbers.Add(0);
                }
            }
        }

        public override string ToString()
        {
            return ToStringUsingSeparator(false);
        }

        public string ToStringUsingSeparator(bool useTire)
        {
            // A default struct has a null list and prints as an empty string.
            if (Numbers == null || Numbers.Count == 0) return string.Empty;

            string verString = null;
            // For example, parts 1, 2 and 3 give "1.2.3", or "1-2-3" when useTire is true.
            foreach (int num in Numbers)
            {
                if (verString == null)
                    verString = num.ToString();
                else
                    verString = string.Format("{0}{1}{2}", verString, useTire ? "-" : ".", num.ToString());
            }

            return verString;
        }
    }

    public class ProgramVersionComparer : IComparer<ProgramVersion>
    {
        public int Compare(ProgramVersion ver1, ProgramVersion ver2)
        {
            List<int> verArray1 = new List<int>();
            List<int> verArray2 = new List<int>();

            // A default version has a null list and compares as an empty one.
            if (ver1.Numbers == null) ver1.Numbers = new List<int>();
            if (ver2.Numbers == null) ver2.Numbers = new List<int>();

            int i = 0;
            // Pads the shorter version with zeros to the longer length, so both lists have equal
            // length when compare indexes array2.
            while (ver1.Numbers.Count > i || ver2.Numbers.Count > i)
            {
                int v1 = ver1.Numbers.Count > i ? ver1.Numbers[i] : 0;
                int v2 = ver2.Numbers.Count > i ? ver2.Numbers[i] : 0;

                verArray1.Add(v1);
                verArray2.Add(v2);

                i++;
            }

            // The first differing part decides. For example, 1.10 against 1.9 compares 10 with 9
            // and returns 1; equal lists give 0.
            return compare(verArray1, verArray2);
        }

        private int compare(List<int> array1, List<int> array2)
        {
            int i = 0;
            foreach (int partVer in array1)
                if (partVer == array2[i])
                {
                    i++;
                    continue;
                }
                else
                    return partVer > array2[i] ? 1 : -1;

            return 0;
        }
    }
}
