/*
 * Measures how many bytes a write sequence needs without writing anything. Each overridden writer
 * adds the byte count the matching Package writer would produce to a running total that starts at
 * the 9-byte header. The Package params constructor runs its values through an instance first,
 * reads Length, and sizes the real array from it. Overloads not overridden here, such as string[],
 * Guid or DataTable, reach these counters through the base class's calls to the virtual overloads.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace BPM
{
	/// <summary>报文打包计算对象</summary>
	public class PackageCalc: Package
	{
		/// <summary>[Field-Developer-Utility]包长度]</summary>
		protected int _length;


		/// <summary>
		/// The base constructor used here allocates no buffer. Counting starts at the header
		/// length.
		/// </summary>
		public PackageCalc(PackageFlag flag): base(flag, true)
		{
			_length = PackageHeadLength;
		}
		public PackageCalc(): this(PackageFlag.InfoDefine)
		{
			_length = PackageHeadLength;
		}

		#region 属性

		/// <summary>报文的长度]</summary>
		public override int Length
		{
			get
			{
				// Returns the running count rather than reading bytes 2–5 of a buffer.
				return _length;
			}
		}
		#endregion

		#region 读写分隔块信息

		///<summary>开始记录打包段</summary>
		///<param name="ver">版本号</param>
		public override void BeginSegment(ushort ver)
		{
			// A 4-byte length plus a 2-byte head: 6 bytes, the same as Package.BeginSegment
			// writes.
			_length += 1 + 2 + 1 + 2;
		}

		///<summary>结束记录打包段</summary>
		public override void EndSegment()
		{
		}

		#endregion

		#region 读写数据
		/// <summary>[Method-Developer-Utility]自动写入数据序列化]</summary>
		/// <param name="item">【数据可序列化对象】</param>
		public override void Write( IPackableItem item ) 
		{
			item.Write(this);
		}

		/// <summary>[Method-Developer-Utility]自动写入数据集合序列化]</summary>
		/// <param name="collection">【数据集合可序列化对象】</param>
		public override void Write( IPackableCollection collection ) 
		{
			// Counts 6 + 4 for the count segment, then whatever each item's own Write adds.
			BeginSegment();
			Write(collection.Count);
			EndSegment();
			foreach (IPackableItem item in collection)
			{
				Write(item);
			}
		}

		/// <summary>[Method-Developer-Utility]结束报文]</summary>
		public override void EndPackage()
		{}
		#endregion

		/// <summary>[Method-Developer-Utility]写入布尔类型]</summary>
		/// <param name="value">【写入的值】</param>
		public override void Write(bool value)
		{
			_length += 1; //1个字节
		}
		
		/// <summary>[Method-Developer-Utility]写入字节类型]</summary>
		/// <param name="value">【写入的值】</param>
		public override void Write(byte value)
		{
			_length += 1; //1个字节
		}
		
		/// <summary>[Method-Developer-Utility]写入双精度浮点类型]</summary>
		/// <param name="value">【写入的值】</param>
		public override void Write(double value)
		{
			_length += 8; //8个字节
		}

		/// <summary>[Method-Developer-Utility]写入单精度的浮点类型]</summary>
		/// <param name="value">【写入的值】</param>
		public override void Write(float value)
		{
			_length += 4; //4个字节
		}

		/// <summary>[Method-Developer-Utility]写入签名短整型]</summary>
		/// <param name="value">【写入的值】</param>		
		public override void Write(Int16 value)
		{
			_length += 2; //2个字节
		}

		/// <summary>[Method-Developer-Utility]写入无签名短整型]</summary>
		/// <param name="value">【写入的值】</param>				   
		public override void Write(UInt16 value)
		{
			_length += 2; //2个字节
		}

		/// <summary>[Method-Developer-Utility]写入32位整型类型]</summary>
		/// <param name="value">【写入的值】</param>
		public override void Write(int value)
		{
			_length += 4; //4个字节
		}

		/// <summary>[Method-Developer-Utility]写入32位无签名整型类型]</summary>
		/// <param name="value">【写入的值】</param>
		public override void Write(uint value)
		{
			_length += 4; //4个字节
		}

		/// <summary>[Method-Developer-Utility]写入64位整型类型]</summary>
		/// <param name="value">【写入的值】</param>
		public override void Write(Int64 value)
		{
			_length += 8; //8个字节
		}

		/// <summary>[Method-Developer-Utility]写入ulong类型]</summary>
		/// <param name="value">【写入的值】</param>
		public override void Write(UInt64 value)
		{
			_length += 8; //8个字节
		}

		/// <summary>[Method-Developer-Utility]写入decimal类型]</summary>
		/// <param name="value">【写入的值】</param>
		public override void Write(decimal value)
		{
			_length += 16; //16
		}

		/// <summary>[Method-Developer-Utility]写入字符串]</summary>
		/// <param name="value">【写入的值】</param>
		public override void Write(string value)
		{
			// Counts the 4-byte length prefix for null as well, matching the -2 marker the real
			// writer emits.
			Write(1);
			if(value != null)
			{
				// UnicodeEncoding counts two bytes per char, the same as Package.Write(string)
				// copies.
				_length += _encoding.GetByteCount(value);
			}
		}

		/// <summary>[Method-Developer-Utility]写入文件]</summary>
		/// <param name="stream">【写入的输入文件流】</param>
		public override void Write(Stream stream)
		{
			// A 4-byte length plus the content; a 100-byte stream counts 104.
			_length += 4 + (int)stream.Length;
		}

		/// <summary>[Method-Developer-Utility]写入字节]</summary>
		/// <param name="buffer">【写入的字节】</param>
		public override void Write(byte[] buffer)
		{
			// A 4-byte length plus the raw bytes.
			_length += 4 + buffer.Length;
		}

		/// <summary>[Method-Developer-Utility]写入整型数组]</summary>
		/// <param name="values">【写入的值】</param>
		public override void Write(int[] values)
		{
			// A 4-byte count plus 4 bytes per element; three ints count 16.
			_length += 4 + (values.Length << 2);
		}

		/// <summary>[Method-Developer-Utility]int型枚举]</summary>
		/// <param name="enumValue">【枚举】</param>
		public override void WriteIEnum(Enum enumValue)
		{
			// The same 4 bytes WriteIEnum writes for an int or uint enum.
			_length += 4;
		}

		/// <summary>[Method-Developer-Utility]long型枚举]</summary>
		/// <param name="enumValue">【枚举】</param>
		public override void WriteLEnum(Enum enumValue)
		{
			// The same 8 bytes WriteLEnum writes.
			_length += 8;
		}
	}
}
