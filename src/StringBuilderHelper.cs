/*
 * Joins a dictionary into one string, writing key, spEqu, value for each pair with spItem between
 * pairs. Keys and values are trimmed, and a null dictionary gives an empty string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace BPM
{
    public class StringBuilderHelper
    {
        public static string GenString(Dictionary<string, string> kvs, string spItem, string spEqu)
        {
            if( kvs == null )
            {
                return string.Empty;
            }

            StringBuilder   sb = new StringBuilder();
            string key;
            string val;
            // Pairs appear in the dictionary's enumeration order; {a:" 1 ", b:"2"} with "&" and
            // "=" gives a=1&b=2.
            foreach(KeyValuePair<string, string> kv in kvs)
            {
                // The builder's length tells whether anything is written yet. If the first pair
                // adds no characters at all, the next pair gets no leading separator.
                if( sb.Length > 0 )
                {
                    sb.Append(spItem);
                }

                key = kv.Key;
                val = kv.Value;
                if( !string.IsNullOrEmpty(key) )
                {
                    key = key.Trim();
                }
                if( !string.IsNullOrEmpty(val) )
                {
                    val = val.Trim();
                }
                sb.Append(key);
                sb.Append(spEqu);
                sb.Append(val);
            }

            return sb.ToString();
        }
    }
}
