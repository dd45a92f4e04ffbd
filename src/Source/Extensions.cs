/*
 * Provides extension helpers for path strings, hex text and bit packing. The BitArray methods
 * build on each other: bits become bytes, then an Int32, then uppercase hex.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace InstallerWpfApp.Source
{
    public static class Extensions
    {
        public static string RemovePath(this string filePath)
        {
            if (String.IsNullOrEmpty(filePath)) return filePath;
            int pos1 = filePath.LastIndexOf('/');
            int pos2 = filePath.LastIndexOf('\\');
            // Takes the later of either separator, so "C:\a/b.txt" gives "b.txt".
            int pos = Math.Max(pos1, pos2);
            if (pos == -1) return filePath;
            return filePath.Substring(pos + 1);
        }

        public static string ConvertToValidPath(this string path)
        {
            // Returns null both for empty input and, below, when nothing is left after dropping
            // invalid path characters and trimming.
            if (String.IsNullOrEmpty(path)) return null;

            char[] invalid = Path.GetInvalidPathChars();
            HashSet<char> invalidSet = new HashSet<char>();
            for(int i = 0; i < invalid.Length; ++i)
                 invalidSet.Add(invalid[i]);
            
            char[] chars = path.ToCharArray();
            StringBuilder sb = new StringBuilder(path.Length);
            for (int i = 0; i < chars.Length; ++i)
            {
                if (!invalidSet.Contains(chars[i]))
                    sb.Append(chars[i]);
            }
            string result = sb.ToString().Trim();
            if (result == "") return null;
            return result;
        }

        public static string RemoveSpaces(this string str)
        {
            if (str == null) return null;
            return str.Replace(" ", "");
        }

        public static bool IsValidHex(this string hex)
        {
            // An empty string passes as valid, and null throws.
            foreach (char c in hex.ToUpper().ToCharArray())
            {
                if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'F'))
                    continue;
                return false;
            }
            return true;
        }

        public static bool IsBitSet(this int num, int pos)
        {
            return ((num & (1 << pos)) != 0);
        }


        public static byte[] ConvertToByteArray(this BitArray bitArray)
        {
            // Rounds up, so 20 bits give 3 bytes.
            byte[] bytes = new byte[(int)Math.Ceiling(bitArray.Count/8F)];
            bitArray.CopyTo(bytes, 0);
            return bytes;
        }

        /// <summary>
        /// Each byte is shifted to its place, so the result equals the bit pattern. With bits 0 to
        /// 3 set the result is 15.
        /// </summary>
        public static Int32 ConvertToInt32(this BitArray bitArray)
        {
            byte[] bytes = bitArray.ConvertToByteArray();
            Int32 sum = 0;
            int shift = 0;
            foreach (byte b in bytes)
            { 
                // Byte 0 lands in bits 0 to 7, byte 1 is shifted by 8, byte 2 by 16, and so on.
                sum += b << shift;
                shift += 8;
            }
            return sum;
        }

        public static string ConvertToHexadecimal(this BitArray bitArray)
        {
            // The "X" format gives uppercase hex with no leading zeros, so 11 becomes "B".
            return bitArray.ConvertToInt32().ToString("X");
        }
    }
}
