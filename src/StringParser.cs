/*
 * Turns text such as "a=1;b=2" into a dictionary. It splits on any item separator, splits each
 * item on any equals separator and keeps the trimmed pairs.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace BPM
{
	/// <summary>
	/// StringParser 的摘要说明。
	/// </summary>
	public class StringParser
	{
		public static Dictionary<string, string> ParseMapString(string str, char[] spItem, char[] spEqu)
		{
			Dictionary<string, string> kvs = new Dictionary<string, string>();
			if( string.IsNullOrEmpty(str) )
			{
				return kvs;
			}

			string[]	items = str.Split(spItem);
			string[]    kv;
			string      key;
			string      val;
			foreach(string item in items)
			{
				kv  = item.Split(spEqu);
				// Only items with exactly two parts count, and empty keys or values are dropped.
				// With ';' and '=', "a=1;b=2=3;c=" yields only a→1, and a repeated key overwrites
				// the earlier value.
				if( kv.Length == 2 )
				{
					key = kv[0];
					val = kv[1];
					if( !string.IsNullOrEmpty(key) )
					{
						key = key.Trim();
					}
					if( !string.IsNullOrEmpty(val) )
					{
						val = val.Trim();
					}

					if( (!string.IsNullOrEmpty(key)) && (!string.IsNullOrEmpty(val)) )
					{
						kvs[key] = val;
					}
				}
			}

			return kvs;
		}	
	}
}
