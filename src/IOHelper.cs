/*
 * Builds the output folder tree and reads CSV fields by column name. The folder methods create
 * each missing level and return the deepest path. Header_CSV maps the normalised column names of a
 * header line to their positions. The Value_* readers then look up a name in that map and convert
 * the matching field of a split row.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace NetworkBuilder
{
    public class IOHelper
    {

        #region files and directories
        /// <summary>
        /// Returns OutputFolder/type/subtype, with an empty type replaced by "all".
        /// Directory.CreateDirectory also creates any missing parent folders, such as OutputFolder
        /// itself.
        /// </summary>
        public static string GenerateNetworkFolder(string pathogenType,
            string pathogenSubType)
        {
            if (pathogenType == "")
                pathogenType = "all";
            string typeFolder = string.Format("{0}/{1}", Globals.OutputFolder, pathogenType);
            if (Directory.Exists(typeFolder) == false)
                Directory.CreateDirectory(typeFolder);
            string subTypeFolder = string.Format("{0}/{1}", typeFolder, pathogenSubType);
            if (Directory.Exists(subTypeFolder) == false)
                Directory.CreateDirectory(subTypeFolder);

            return subTypeFolder;
        }

        /// <summary>
        /// Same layout as GenerateNetworkFolder, but under the permutations tree and with one more
        /// level named after the sample number.
        /// </summary>
        public static string GenerateEnumeratorFolder(string pathogenType,
            string pathogenSubType, int sample)
        {
            string mainFolder = "../../output/permutations/networks";
            if (pathogenType == "")
                pathogenType = "all";
            string typeFolder = string.Format("{0}/{1}", mainFolder, pathogenType);
            if (Directory.Exists(typeFolder) == false)
                Directory.CreateDirectory(typeFolder);
            string subTypeFolder = string.Format("{0}/{1}", typeFolder, pathogenSubType);
            if (Directory.Exists(subTypeFolder) == false)
                Directory.CreateDirectory(subTypeFolder);
            subTypeFolder = string.Format("{0}/{1}", subTypeFolder, sample);
            if (Directory.Exists(subTypeFolder) == false)
                Directory.CreateDirectory(subTypeFolder);
            return subTypeFolder;
        }

        /// <summary>
        /// Returns permutations/basics/subtype, with an empty subtype replaced by "all".
        /// </summary>
        public static string GenerateBasicsFolder(string pathogenSubType)
        {
            string mainFolder = "../../output/permutations/basics";
            if (pathogenSubType == "")
                pathogenSubType = "all";
            string subTypeFolder = string.Format("{0}/{1}", mainFolder, pathogenSubType);
            if (Directory.Exists(subTypeFolder) == false)
                Directory.CreateDirectory(subTypeFolder);
            return subTypeFolder;
        }
        #endregion

        /// <summary>
        /// Lowercases the header and removes spaces and quotes around each name. Empty names are
        /// skipped but still take up an index, so "\"Id\",,Name" gives {id:0, name:2}.
        /// Dictionary.Add throws if two columns normalise to the same name.
        /// </summary>
        public static IDictionary<string, int> Header_CSV(string header)
        {
            IDictionary<string, int> Dic = new Dictionary<string, int>();
            string[] items = header.ToLower().Split(new char[] { ','});
            for (int i = 0; i < items.Length; ++i)
            {
                if ((items[i].Trim().Trim(new char[] { '"' }).Trim()) != "")
                {
                     Dic.Add(items[i].Trim().Trim(new char[] { '"' }).Trim(), i);
                }
            }
            return Dic;
        }

        /// <summary>
        /// Looks up the key case-insensitively, because Header_CSV stored lowercase names. Returns
        /// -1 when the column is absent.
        /// </summary>
        public static int Index(IDictionary<string, int> header, string key)
        {
            if (!header.ContainsKey(key.ToLower()))
                return -1;
            return header[key.ToLower()];
        }

        /// <summary>
        /// Returns "" for a column missing from the header. A row with fewer fields than the header
        /// throws IndexOutOfRangeException instead.
        /// </summary>
        public static string Value_string(IDictionary<string, int> header, string key, string[] items)
        {
            int ind = Index(header, key);
            if (ind < 0) return "";
            return items[ind].Trim().Trim(new char[] { '"' }).Trim();
        }

        /// <summary>
        /// Returns -1 for a missing column; a field that does not parse makes Convert throw.
        /// </summary>
        public static int Value_int(IDictionary<string, int> header, string key, string[] items)
        {
            int ind = Index(header, key);
            if (ind < 0) return -1;
            return Convert.ToInt32(items[ind].Trim().Trim(new char[] { '"' }).Trim());
        }

        public static long Value_long(IDictionary<string, int> header, string key, string[] items)
        {
            int ind = Index(header, key);
            if (ind < 0) return -1;
            return Convert.ToInt64(items[ind].Trim().Trim(new char[] { '"' }).Trim());
        }

        public static double Value_double(IDictionary<string, int> header, string key, string[] items)
        {
            int ind = Index(header, key);
            if (ind < 0) return -1;
            return Convert.ToDouble(items[ind].Trim().Trim(new char[] { '"' }).Trim());
        }
    }
}
