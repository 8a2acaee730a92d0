/*
 * Builds, sends, receives, saves and loads a binary message. Each message is a 9-byte header
 * (2-byte prefix, 4-byte total length, 2-byte type, 1-byte flag) followed by a body of
 * length-prefixed segments holding little-endian values. One byte array and one cursor are shared
 * by every write and read method: writers advance the cursor, and EndSegment and EndPackage jump
 * back to fill in length placeholders. The writers never grow the array, so the params constructor
 * runs its write sequence twice: first against a PackageCalc that only counts bytes, then against
 * this instance sized to exactly that count. Send and InnerReceive move the bytes over a socket in
 * chunks of at most RecvPieceSize.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

namespace BPM
{
	/// <summary>[Developer-Utility]报文包]</summary>
	/// <example>
	/// using(Package p = new Package(PackageType.GetBizSourceExtendInfo))
	/// {
	///     p.Write("aaa");
	///     cn.Send(p);
	/// }
	/// using(Package r = Package.Receive(cn))
	/// {
	///     Console.WriteLine(r.Length);
	///     Console.WriteLine((PackageType)r.Type);
	///     using(Segment segment = r.ReadSegment())
	///     {
	///         string test = segment.ReadString();
	///         string bizObjectSchemaCode = segment.ReadString();
	///         int totalCount = segment.ReadInt32();
	///         Console.WriteLine(test + " " + bizObjectSchemaCode + " " + totalCount);
	///         Console.WriteLine(segment.EOF);
	///     }
	///     r.SeekBody();
	///     using(Segment segment = r.ReadSegment())
	///     {
	///         int schemaCount = segment.ReadInt32();
	///         Console.WriteLine("schemaCount: " + schemaCount);
	///         for(int i = 0; i < schemaCount; i++)
	///         {
	///             BizBusinessObjectSchemaInfo schemaInfo = new BizBusinessObjectSchemaInfo();
	///             r.Read(schemaInfo);
	///             Console.WriteLine(schemaInfo.ToString());
	///         }
	///         Console.WriteLine(segment.EOF);
	///     }
	///     r.SeekBody();
	///     using(Segment segment = r.ReadSegment())
	///     {
	///         int objectCount = segment.ReadInt32();
	///         Console.WriteLine("objectCount: " + objectCount);
	///         for(int i = 0; i < objectCount; i++)
	///         {
	///             BizBusinessObject businessObject = new BizBusinessObject();
	///             r.Read(businessObject);
	///             Console.WriteLine(businessObject.ToString());
	///         }
	///         Console.WriteLine(segment.EOF);
	///     }
	/// }
	/// </example>
	public class Package
	{
		/// <summary>分段分隔符</summary>
		public class SegmentSeprator { };
		/// <summary>[Field-Developer-Utility]分段分隔符]</summary>
		public static SegmentSeprator Seprator = new SegmentSeprator();

		/// <summary>[Field-Developer-Utility]编码器]</summary>
		internal Encoding _encoding = new UnicodeEncoding();

		/// <summary>
		/// Prepended, together with the GUID text, to a code block's text when its GUID is not
		/// empty, so the whole value goes out as one string.
		/// </summary>
		internal const string CodePrefix = "BpmSysCodeBlock:";
		/// <summary>
		/// Plays the same role for AspxBlock text in Write(AspxBlock).
		/// </summary>
		internal const string AspxPrefix = "BpmSysAspxBlock:";

		/// <summary>[Field-Developer-Utility]报文前2字节标识]</summary>
		private const UInt16 PackagePrefix = 13634;

		/// <summary>[Field-Developer-Utility]标识头部长度]</summary>
		public const UInt16 PackageHeadLength = 9;


		/// <summary>[Field-Developer-Utility]接收数据块大小]</summary>
		public const UInt16 RecvPieceSize = 2 * 1024;

		/// <summary>[Field-Developer-Utility]报文内存总长度]</summary>
		private byte[] _buffer;

		/// <summary>[Field-Developer-Utility]光标的位置]</summary>
		private int _position;

		/// <summary>[Field-Developer-Utility]内存容量]</summary>
		private int _capacity;

		/// <summary>[Field-Developer-Utility]段开始的位置]</summary>
		private int _curSegmentStartIndex = -1;

		/// <summary>[Field-Developer-Utility]包的标识]</summary>
		protected PackageFlag _flag = PackageFlag.InfoDefine;

		/// <summary>
		/// Sets only the flag and leaves the buffer unallocated with capacity 0. This suits
		/// PackageCalc, whose overrides add to a counter instead of touching the array.
		/// </summary>
		internal Package(PackageFlag flag, bool empty)
		{
			_flag = flag;
		}

		/// <summary>缺省构造器</summary>
		public Package(): this(RecvPieceSize)
		{
		}

		/// <summary>构造器</summary>
		/// <param name="capacity">初始内存容量</param>
		public Package(int capacity)
		{
			// Capacity only grows, so on a fresh instance this allocates exactly capacity bytes.
			// The default constructor passes RecvPieceSize, 2048.
			Capacity = capacity;
		}

		/// <summary>构造器</summary>
		/// <param name="capacity">初始内存容量</param>
		/// <param name="type">包的类型</param>
		public Package(int capacity, PackageType type): this(capacity)
		{
			// The header is written with its length field at 0, so a caller that adds a body must
			// finish with EndPackage to store the real length.
			WritePackageHead(type);
		}

		/// <summary>构建一个报文对象]</summary>
		/// <param name="type">【业务类型】</param>
		/// <param name="list">【输入的参数列表】</param>
		/// <remarks>
		///
		/// 用于自由通用包装数据包，用object接收，根据实际类型进行分别打包操作;
		/// 内部进行自动的类型判断，如果是基类型则进行打包处理；
		/// 
		/// 如果不是基类型，则判断是不是实现某个特定的接口，
		/// 如果实现，则调用该接口的打包方法来进行打包处理；
		/// 
		/// </remarks>
		public Package(PackageType type, params object[] list): this(PackageFlag.InfoDefine, type, list)
		{
		}

		/// <summary>构建一个报文对象===流程平台自定义</summary>
		/// <param name="flag">包的标识</param>
		/// <param name="type">【业务类型】</param>
		/// <param name="list">【输入的参数列表】</param>
		public Package(PackageFlag flag, PackageType type, params object[] list)
		{
			// Set before any header is written, because WritePackageHead copies _flag into byte 8.
			_flag = flag;

			// With no values the package is header only: capacity 9, and EndPackage stores 9 as
			// the length. PackageSuccess and PackageFail take this path.
			if(list == null || list.Length == 0)
			{
				Capacity = PackageHeadLength;
				WritePackageHead(type);
				EndPackage();
				return;
			}

			Package calc = null;
			// Pass 0 measures with a PackageCalc and pass 1 replays the same calls on this
			// instance, so both passes must take the same branches. Example for the values ("ab",
			// 5): 9 header + 6 segment header + 4+4 string + 4 int = 27 bytes.
			for(int i = 0; i < 2; i++)
			{
				if(i == 0)
				{
					calc = new PackageCalc(flag);
				}
				else
				{
					// Capacity is still 0 on this new instance, so this allocates exactly the
					// measured number of bytes.
					Capacity = calc.Length;
					WritePackageHead(type);
					// From here calc refers to this instance, so the loop body and the final
					// EndPackage write real bytes.
					calc = this;
				}
				// Tracks whether a segment is open. Consecutive plain values share one segment,
				// and the flag restarts as false in each pass.
				bool writing = false;
				foreach(object value in list) //传入类型
				{
					if(value is IPackableItem) //实现报文item接口的
					{
						// Only one segment start index is kept, and an item or collection may open
						// segments of its own. So the open segment is closed before the item
						// writes itself.
						if(writing)
						{
							calc.EndSegment();
							writing = false;
						}
						IPackableItem item = value as IPackableItem;
						item.Write(calc);
					}
					else if(value is IPackableCollection) //实现报文集合接口的
					{
						if(writing)
						{
							calc.EndSegment();
							writing = false;
						}
						// A collection writes its count in a segment of its own, followed by each
						// item.
						IPackableCollection collection = value as IPackableCollection;
						calc.Write(collection);
					}
					else if((value == null) || (value is string)) //字符串
					{
						// A null list entry lands in this branch and is written as a null string:
						// the marker -2 with no characters.
						string str = (string)value;
						if(!writing)
						{
							calc.BeginSegment();
							writing = true;
						}
						calc.Write(str);
					}
					else if(value is int) //32位int
					{
						int intValue = (int)value;
						if(!writing)
						{
							calc.BeginSegment();
							writing = true;
						}
						calc.Write(intValue);
					}
					else if(value is long) //64位int
					{
						long longValue = (long)value;
						if(!writing)
						{
							calc.BeginSegment();
							writing = true;
						}
						calc.Write(longValue);
					}
					else if(value is bool) //布尔，需要转换
					{
						bool booleanValue = (bool)value;
						if(!writing)
						{
							calc.BeginSegment();
							writing = true;
						}
						calc.Write(booleanValue);
					}
					else if(value is DateTime) //时间
					{
						// Stored as 64-bit Ticks, 8 bytes.
						DateTime timeValue = (DateTime)value;
						if(!writing)
						{
							calc.BeginSegment();
							writing = true;
						}
						calc.Write(timeValue);
					}
					else if(value is Stream)
					{
						// Written as a 4-byte length followed by the stream's contents.
						Stream streamValue = (Stream)value;
						if(!writing)
						{
							calc.BeginSegment();
							writing = true;
						}
						calc.Write(streamValue);
					}
					else if(value is DataTable)
					{
						// Serialized by BinaryFormatter and written as a stream. The measuring
						// pass performs the same serialization, so both passes count the same
						// size.
						DataTable tableValue = (DataTable)value;
						if(!writing)
						{
							calc.BeginSegment();
							writing = true;
						}
						calc.Write(tableValue);
					}
					else if(value is byte[])
					{
						byte[] bytes = (byte[])value;
						if(!writing)
						{
							calc.BeginSegment();
							writing = true;
						}
						calc.Write(bytes);
					}
					else if(value is int[])
					{
						int[] ints = (int[])value;
						if(!writing)
						{
							calc.BeginSegment();
							writing = true;
						}
						calc.Write(ints);
					}
					else if(value is string[])
					{
						string[] strings = (string[])value;
						if(!writing)
						{
							calc.BeginSegment();
							writing = true;
						}
						calc.Write(strings);
					}
					else if(value is StringCollection)
					{
						StringCollection stringCollectionValue = (StringCollection)value;
						if(!writing)
						{
							calc.BeginSegment();
							writing = true;
						}
						calc.Write(stringCollectionValue);
					}
					else if(value is BPMDateCollection)
					{
						BPMDateCollection dateCollectionValue = (BPMDateCollection)value;
						if(!writing)
						{
							calc.BeginSegment();
							writing = true;
						}
						calc.Write(dateCollectionValue);
					}
					else if(value is Enum)
					{
						// Enums are checked after int and long because a boxed enum does not match
						// "is int". An int or uint underlying type gives 4 bytes; any other
						// underlying type gives 8 bytes through WriteLEnum.
						Enum enumValue = (Enum)value;
						if(!writing)
						{
							calc.BeginSegment();
							writing = true;
						}
						Type underlyingType = Enum.GetUnderlyingType(value.GetType());
						if(underlyingType == typeof(int) || //with sign
							underlyingType == typeof(uint)) //without sign
						{
							calc.WriteIEnum(enumValue);
						}
						else
						{
							calc.WriteLEnum(enumValue);
						}
					}
					else if(value is Guid)
					{
						// Written as the Guid's string text, 36 characters in the default format,
						// so 4 + 72 bytes.
						Guid guidValue = (Guid)value;
						if(!writing)
						{
							calc.BeginSegment();
							writing = true;
						}
						calc.Write(guidValue);
					}
					else if(value is SegmentSeprator)
					{
						// Closes the open segment, if any, and always opens a new one. Two
						// adjacent separators therefore leave an empty 6-byte segment between
						// them.
						if(writing)
						{
							calc.EndSegment();
							calc.BeginSegment();
							writing = true;
						}
						else
						{
							calc.BeginSegment();
							writing = true;
						}
					}
				}
				// Closes the last open segment of each pass so that its length placeholder is
				// filled in.
				if(writing)
				{
					calc.EndSegment();
					writing = false;
				}
			}
			// After the second pass calc is this instance, so this stores the total byte count at
			// offset 2.
			calc.EndPackage();
		}
		
		/// <summary>自由通用方式构造器</summary>
		/// <param name="fileName">文件名</param>
		public Package(string fileName)
		{
			// Replaces the content with the file's bytes and leaves the cursor at the body.
			Load(fileName);
		}

		#region 扩展属性
		/// <summary>成功的报文</summary>
		public static Package PackageSuccess
		{
			get
			{
				// Each access builds a new header-only package of length 9.
				return new Package(PackageType.Success);
			}
		}

		/// <summary>失败的报文</summary>
		public static Package PackageFail
		{
			get
			{
				return new Package(PackageType.Fail);
			}
		}
		#endregion

		#region 属性
		/// <summary>[Property-Developer-Utility]报文字节流内容]</summary>
		public byte[] Buffer
		{
			get
			{
				// Returns the backing array, which may be longer than Length. GetBuffer copies
				// only the message bytes.
				return _buffer;
			}
		}

		/// <summary>[Property-Developer-Utility]内容位置]</summary>
		public int Position
		{
			get
			{
				return _position;
			}
			set
			{
				// Not checked against capacity; the readers and writers index the array directly.
				_position = value;
			}
		}
		/// <summary>[Property-Developer-Utility]报文类型]</summary>
		public PackageFlag Flag
		{
			get
			{
				return _flag;
			}
			set
			{
				_flag = value;
			}
		}

		/// <summary>报文的容量]</summary>
		public int Capacity
		{
			get
			{
				return _capacity;
			}
			set
			{
				// A smaller or equal value is ignored. Growing copies only the first _position
				// bytes, so bytes past the cursor are not carried into the new array.
				if(value <= _capacity)
				{
					return;
				}
				byte[] buffer = new byte[value];
				if(_position > 0)
				{
					System.Buffer.BlockCopy(_buffer, 0, buffer, 0, _position);
				}
				_buffer = buffer;
				_capacity = value;
			}
		}


		/// <summary>报文的长度]</summary>
		public virtual int Length
		{
			get
			{
				// Reads bytes 2–5 as a little-endian int: the total message length including the
				// 9-byte header, as stored by EndPackage or received from the peer.
				return _buffer[2] | _buffer[3] << 8 | _buffer[4] << 16 | _buffer[5] << 24;
			}
		}

		/// <summary>
		/// Byte 8 of the header. Send stamps _flag here before sending, and receive, load and the
		/// byte[] constructor copy it back into _flag.
		/// </summary>
		protected virtual PackageFlag PackageFlagInBuffer
		{
			get
			{
				return (PackageFlag) _buffer[8];
			}
			set
			{
				_buffer[8] = (byte) value;
			}
		}

		internal Int32 ReadInt()
		{
			// Checks against capacity, not Length. With fewer than four bytes left the cursor
			// stays put and 0 is returned, which ReadSegment turns into a zero-length segment.
			if(Peek(4))
			{
				_position += 4;
				return _buffer[_position - 4] | _buffer[_position - 3] << 8 | _buffer[_position - 2] << 16 | _buffer[_position - 1] << 24;
			}
			else
			{
				return 0;
			}
		}
		
		/// <summary>读取无符号短整型]</summary>
		public UInt16 ReadUInt16()
		{
			// No Peek check here: with fewer than two bytes left the array index throws.
			_position += 2;
			return (UInt16) (_buffer[_position - 2] | _buffer[_position - 1] << 8);
		}

		/// <summary>包的头部]</summary>
		public UInt16 Prefix
		{
			get
			{
				// Bytes 0–1, written from PackagePrefix by WritePackageHead.
				return (UInt16)(_buffer[0] | _buffer[1] << 8);
			}
		}

		/// <summary>报文的业务类型]</summary>
		public PackageType Type
		{
			get
			{
				// Bytes 6–7, little-endian, written from the type by WritePackageHead.
				return (PackageType)(_buffer[6] | _buffer[7] << 8);
			}
		}
		#endregion

		#region 操作内存与游标
		/// <summary>[Method-Developer-Utility]判断是否可以读]</summary>
		internal bool Peek(int bytes)
		{
			return _capacity - _position >= bytes;
		}

		/// <summary>[Method-Developer-Utility]定位到报文头]</summary>
		public void SeekHead()
		{
			_position = 0;
		}

		/// <summary>[Method-Developer-Utility]定位到报文体]</summary>
		public void SeekBody()
		{
			// The body, and so the first segment, starts right after the 9-byte header.
			_position = PackageHeadLength;
		}

		/// <summary>[Method-Developer-Utility]移动当前的指针位置]</summary>
		/// <param name="position">【位置】</param>
		public void Seek(int position)
		{
			_position = position;
		}

		#endregion

		#region 读写分隔块信息

		/// <summary>[Method-Developer-Utility]读取下一个数据块]</summary>
		public Segment ReadSegment()
		{
			// Segment layout: a 4-byte length counting the 6 header bytes plus the payload, then a
			// 2-byte head whose low 4 bits are attributes and whose upper bits are the version.
			int datalength = ReadInt();
			int head = ReadUInt16();
			int attrs = head & 15;
			int version = head >> 4;
			// An attribute value of 2 marks an empty segment. Reading continues with the bytes
			// right after its 6-byte header.
			if(attrs == 2) //空段
			{
				return ReadSegment();
			}

			// Example: a stored length of 18 gives a 12-byte payload starting at the cursor. A
			// negative result, such as from ReadInt returning 0 at the end of the capacity, is
			// clamped to 0.
			int length = datalength - 6;
			if(length < 0)
			{
				length = 0;
			}
			// The Segment gets the shared array plus the payload offset and length. The package
			// cursor then moves past the payload, so the next ReadSegment starts at the following
			// segment.
			Segment segment = new Segment(this, _buffer, _position, length, version);
			_position += length;
			return segment;
		}

		/// <summary>[Method-Developer-Utility]写入分隔块头]</summary>
		/// <param name="ver">【版本号】</param>
		public virtual void BeginSegment(ushort ver)
		{
			// Remembers where the length placeholder goes. Segments cannot nest: a second
			// BeginSegment before EndSegment replaces this index.
			_curSegmentStartIndex = _position;
			// -1 is a placeholder that EndSegment overwrites. Shifting the version left by 4
			// leaves the attribute bits at 0.
			Write(-1);
			Write((ushort)(ver << 4));
		}

		public virtual void BeginSegment()
		{
			BeginSegment(0);
		}

		/// <summary>[Method-Developer-Utility]写入分隔块尾]</summary>
		public virtual void EndSegment()
		{
			// Stores the distance from the segment start to the cursor in the placeholder, then
			// restores the cursor. Example: start 9 and cursor 27 store 18, which includes the 6
			// header bytes.
			int p = _position;
			_position = _curSegmentStartIndex;
			Write(p - _position);
			_position = p;
		}

		public virtual void EndPackage()
		{
			// Stores the cursor at offset 2 as the total length, so the cursor must sit at the end
			// of the written data when this is called.
			int p = _position;
			_position = 2;
			Write(p);
			_position = p;
		}
		#endregion

		#region 读写数据
		/// <summary>[Method-Developer-Utility]自动读取数据序列化]</summary>
		/// <param name="item">【数据可序列化对象】</param>
		public virtual void Read(IPackableItem item)
		{
			item.Read(this);
		}

		/// <summary>[Method-Developer-Utility]自动写入数据序列化]</summary>
		/// <param name="item">【数据可序列化对象】</param>
		public virtual void Write(IPackableItem item)
		{
			item.Write(this);
		}

		/// <summary>[Method-Developer-Utility]自动读取数据集合序列化]</summary>
		/// <param name="collection">【数据集合可序列化对象】</param>
		public virtual void Read(IPackableCollection collection)
		{
			// Mirrors Write(IPackableCollection): the count comes from its own segment, then each
			// new item reads itself starting at the package cursor.
			Segment segment = ReadSegment();
			int count = 0;

			segment.Read(ref count);
			for(int i = 0; i < count; i++)
			{
				IPackableItem item = collection.GetNewItem();
				Read(item);
				collection.InterAdd(item);
			}
		}

		/// <summary>[Method-Developer-Utility]自动写入数据集合序列化]</summary>
		/// <param name="collection">【数据集合可序列化对象】</param>
		public virtual void Write(IPackableCollection collection)
		{
			// The count goes in its own segment so a reader can fetch it with ReadSegment before
			// reading the items.
			BeginSegment();
			Write(collection.Count);
			EndSegment();
			foreach(IPackableItem item in collection)
			{
				Write(item);
			}
		}

		public virtual void Write(DataTable table)
		{
			using(MemoryStream memory = new MemoryStream())
			{
				// The bytes become a 4-byte length followed by the formatter's output for the
				// table.
				BinaryFormatter formatter = new BinaryFormatter();
				formatter.Serialize(memory, table);
				Write(memory);
			}
		}
		#endregion

		/// <summary>[Method-Developer-Utility]写入布尔类型]</summary>
		/// <param name="value">【写入的值】</param>
		public virtual void Write(bool value)
		{
			// Each writer stores at _buffer[_position] without growing the array, so the array
			// must already have room. The params constructor guarantees this by measuring first.
			_buffer[_position++] = value ? (byte)1 : (byte)0;
		}

		/// <summary>[Method-Developer-Utility]写入字节类型]</summary>
		/// <param name="value">【写入的值】</param>
		public virtual void Write(byte value)
		{
			_buffer[_position++] = value;
		}

		/// <summary>[Method-Developer-Utility]写入双精度浮点类型]</summary>
		/// <param name="value">【写入的值】</param>
		public virtual void Write(double value)
		{
			unsafe
			{
				// Reinterprets the IEEE 754 bits as a ulong and stores them low byte first, the
				// same order as the integer writers.
				ulong number = *(ulong*)&value;
				_buffer[_position++] = (byte)number;
				_buffer[_position++] = (byte)(number >> 8);
				_buffer[_position++] = (byte)(number >> 16);
				_buffer[_position++] = (byte)(number >> 24);
				_buffer[_position++] = (byte)(number >> 32);
				_buffer[_position++] = (byte)(number >> 40);
				_buffer[_position++] = (byte)(number >> 48);
				_buffer[_position++] = (byte)(number >> 56);
			}
		}

		/// <summary>[Method-Developer-Utility]写入单精度浮点类型]</summary>
		/// <param name="value">【写入的值】</param>
		public virtual void Write(float value)
		{
			unsafe
			{
				// Same scheme as double, using the 4-byte float bit pattern.
				uint number = *(uint*)&value;
				_buffer[_position++] = (byte)number;
				_buffer[_position++] = (byte)(number >> 8);
				_buffer[_position++] = (byte)(number >> 16);
				_buffer[_position++] = (byte)(number >> 24);
			}
		}

		/// <summary>[Method-Developer-Utility]写入签名短整型]</summary>
		/// <param name="value">【写入的值】</param>
		public virtual void Write(Int16 value)
		{
			_buffer[_position++] = (byte) value;
			_buffer[_position++] = (byte) (value >> 8);
		}

		/// <summary>[Method-Developer-Utility]写入无签名短整型]</summary>
		/// <param name="value">【写入的值】</param>
		public virtual void Write(UInt16 value)
		{
			_buffer[_position++] = (byte) value;
			_buffer[_position++] = (byte) (value >> 8);
		}

		/// <summary>[Method-Developer-Utility]写入32位整型]</summary>
		/// <param name="value">【写入的值】</param>
		public virtual void Write(int value)
		{
			// Little-endian, low byte first; ReadInt and Length read back in the same order.
			_buffer[_position++] = (byte) value;
			_buffer[_position++] = (byte) (value >> 8);
			_buffer[_position++] = (byte) (value >> 16);
			_buffer[_position++] = (byte) (value >> 24);
		}

		/// <summary>[Method-Developer-Utility]写入32位无签名整型]</summary>
		/// <param name="value">【写入的值】</param>
		public virtual void Write(UInt32 value)
		{
			_buffer[_position++] = (byte) value;
			_buffer[_position++] = (byte) (value >> 8);
			_buffer[_position++] = (byte) (value >> 16);
			_buffer[_position++] = (byte) (value >> 24);
		}

		/// <summary>[Method-Developer-Utility]写入64位整型]</summary>
		/// <param name="value">【写入的值】</param>
		public virtual void Write(Int64 value)
		{
			_buffer[_position++] = (byte) value;
			_buffer[_position++] = (byte) (value >> 8);
			_buffer[_position++] = (byte) (value >> 16);
			_buffer[_position++] = (byte) (value >> 24);
			_buffer[_position++] = (byte) (value >> 32);
			_buffer[_position++] = (byte) (value >> 40);
			_buffer[_position++] = (byte) (value >> 48);
			_buffer[_position++] = (byte) (value >> 56);
		}

		/// <summary>[Method-Developer-Utility]写入128位类型]</summary>
		/// <param name="value">【写入的值】</param>
		public virtual void Write(decimal value)
		{
			// Opens a 16-byte window on the array at the cursor. BinaryWriter writes the decimal's
			// 16 bytes into it, and the cursor is advanced by hand afterwards.
			using(MemoryStream memory = new MemoryStream(_buffer, _position, 16))
			{
				BinaryWriter binaryWriter = new BinaryWriter(memory);
				binaryWriter.Write(value);
				binaryWriter.Close();
			}
			_position += 16;
		}

		/// <summary>[Method-Developer-Utility]写入日期时间对象]</summary>
		/// <param name="value">【写入的值】</param>
		public virtual void Write(DateTime value)
		{
			// Only the 64-bit Ticks are stored; the DateTimeKind is not written.
			Write(value.Ticks);
		}

		/// <summary>[Method-Developer-Utility]写入BPM整型集合]</summary>
		/// <param name="values">【写入的值】</param>
		public virtual void Write(Collections.BPMIntCollection values)
		{
			// Count first, then each value: 4 + 4n bytes.
			Write(values.Count);
			foreach(int value in values)
			{
				Write(value);
			}
		}

		/// <summary>[Method-Developer-Utility]写入BPM坐标点集合]</summary>
		/// <param name="values">【写入的值】</param>
		public virtual void Write(Collections.BPMPointCollection values)
		{
			// Count first, then X and Y for each point: 4 + 8n bytes.
			Write(values.Count);
			foreach(Point value in values)
			{
				Write(value.X);
				Write(value.Y);
			}
		}

		/// <summary>[Method-Developer-Utility]写入类型编码]</summary>
		/// <param name="typeCode">【写入的类型编码】</param>
		public virtual void Write(TypeCode typeCode)
		{
			Write((byte)typeCode);
		}

		/// <summary>[Method-Developer-Utility]写入对象，先写类型编码再写内容]</summary>
		/// <param name="value">【写入的值】</param>
		public virtual void WriteObject(object value)
		{
			// Writes one type-code byte, then the value. Null writes TypeCode.Empty and DBNull
			// writes TypeCode.DBNull, both with no payload.
			if(value == null)
			{
				Write((byte)TypeCode.Empty);
				return;
			}
			if(Convert.IsDBNull(value))
			{
				Write((byte)TypeCode.DBNull);
				return;
			}

			TypeCode typeCode = System.Type.GetTypeCode(value.GetType());
			Write((byte)typeCode);
			switch(typeCode)
			{
				case TypeCode.Boolean:
					Write((bool)value);
					break;
				case TypeCode.Byte:
					Write((byte)value);
					break;
				case TypeCode.Char:
					// A char goes out as its 16-bit code; an sbyte keeps its bit pattern in one
					// byte.
					Write((UInt16)(char)value);
					break;
				case TypeCode.SByte:
					Write((byte)(sbyte)value);
					break;
				case TypeCode.Int16:
					Write((Int16)value);
					break;
				case TypeCode.UInt16:
					Write((UInt16)value);
					break;
				case TypeCode.Int32:
					Write((int)value);
					break;
				case TypeCode.UInt32:
					Write((UInt32)value);
					break;
				case TypeCode.Int64:
					Write((Int64)value);
					break;
				case TypeCode.UInt64:
					Write((UInt64)value);
					break;
				case TypeCode.Decimal:
					Write((decimal)value);
					break;
				case TypeCode.Single:
					Write((float)value);
					break;
				case TypeCode.Double:
					Write((double)value);
					break;
				case TypeCode.DateTime:
					Write((DateTime)value);
					break;
				case TypeCode.String:
					Write(value as string);
					break;
				case TypeCode.Object:
					// Under TypeCode.Object only four kinds get a marker byte and a payload: Guid
					// 240, byte[] 241, CodeBlock with CodeBlock.TypeCode, AspxBlock 129. Any other
					// object leaves only the Object type-code byte.
					if(value is Guid) //GUID需要特别列出
					{
						Write((byte)240);
						Write((Guid)value);
					}
					else if(value is byte[])
					{
						Write((byte)241);
						Write((byte[])value);
					}
					else if(value is CodeBlock)
					{
						Write(CodeBlock.TypeCode);
						Write(value as CodeBlock);
					}
					else if(value is AspxBlock)
					{
						Write((byte)129);
						Write(value as AspxBlock);
					}
					break;
			}
		}
		/// <summary>[Method-Developer-Utility]写入64位无签名整形]</summary>
		/// <param name="value">【写入的值】</param>
		public virtual void Write(UInt64 value)
		{
			_buffer[_position++] = (byte) value;
			_buffer[_position++] = (byte) (value >> 8);
			_buffer[_position++] = (byte) (value >> 16);
			_buffer[_position++] = (byte) (value >> 24);
			_buffer[_position++] = (byte) (value >> 32);
			_buffer[_position++] = (byte) (value >> 40);
			_buffer[_position++] = (byte) (value >> 48);
			_buffer[_position++] = (byte) (value >> 56);
		}

		/// <summary>[Method-Developer-Utility]写入字符串]</summary>
		/// <param name="value">【写入的值】</param>
		public virtual void Write(string value)
		{
			if(value != null)
			{
				int itemLength = value.Length;
				// UnicodeEncoding uses two bytes per char, so "ab" writes the length 4 and then 4
				// bytes: 8 in all.
				int byteLength = itemLength << 1;
				Write(byteLength);
				// Encodes straight into the array at the cursor, with no byte order mark.
				_encoding.GetBytes(value, 0, itemLength, _buffer, _position);
				_position += byteLength;
			}
			else
			{
				// -2 marks null, which keeps it distinct from 0 for an empty string.
				Write(-2);
			}
		}

		/// <summary>[Method-Developer-Utility]写入颜色]</summary>
		/// <param name="color">【颜色】</param>
		public virtual void Write(Color color)
		{
			// The colour is packed into one 32-bit ARGB int.
			int argb = color.ToArgb();
			Write(argb);
		}

		/// <summary>[Method-Developer-Utility]写入字体]</summary>
		/// <param name="font">【字体】</param>
		public virtual void Write(Font font)
		{
			// Writes six fields in this order: family name, size as float, style, unit, GDI
			// charset byte and vertical flag byte.
			Write(font.FontFamily.Name);
			Write(font.Size);
			Write((int)font.Style);
			Write((int)font.Unit);
			Write(font.GdiCharSet);
			Write(font.GdiVerticalFont);
		}

		/// <summary>[Method-Developer-Utility]写入点坐标]</summary>
		/// <param name="point">【点坐标】</param>
		public virtual void Write(Point point)
		{
			Write(point.X);
			Write(point.Y);
		}
		/// <summary>[Method-Developer-Utility]写入编码块]</summary>
		/// <param name="codeBlock">【写入的值】</param>
		public virtual void Write(CodeBlock codeBlock)
		{
			if(codeBlock == null)
			{
				Write((string)null);
				return;
			}
			// An empty GUID writes the bare code text. Otherwise the prefix, the GUID's
			// 36-character text and the code text form one string.
			if (codeBlock.GUID == Guid.Empty)
				Write(codeBlock.CodeText);
			else
				Write(CodePrefix + codeBlock.GUID.ToString() + codeBlock.CodeText);
		}

		/// <summary>[Method-Developer-Utility]写入样式块]</summary>
		/// <param name="aspxBlock">【写入的值】</param>
		public virtual void Write(AspxBlock aspxBlock)
		{
			if(aspxBlock == null)
			{
				Write((string)null);
				return;
			}
			if (aspxBlock.GUID == Guid.Empty)
				Write(aspxBlock.AspxText);
			else
				Write(AspxPrefix + aspxBlock.GUID.ToString() + aspxBlock.AspxText);
		}

		/// <summary>[Method-Developer-Utility]写入日期信息]</summary>
		/// <param name="dayInfo">【写入的值】</param>
		public virtual void Write(TimeSheetDay dayInfo)
		{
			if(dayInfo == null)
			{
				// A null day is replaced by a default TimeSheetDay, so the layout is the same
				// either way.
				dayInfo = new TimeSheetDay();
			}
			Write(dayInfo.Date);
			Write(dayInfo._data);
		}
		/// <summary>[Method-Developer-Utility]写入GUID]</summary>
		/// <param name="guid">【写入值】</param>
		public virtual void Write(Guid guid)
		{
			// Written as the Guid's text, 36 characters in the default format.
			Write(guid.ToString());
		}

		/// <summary>[Method-Developer-Utility]写入文件]</summary>
		/// <param name="stream">【写入的输入文件流】</param>
		public virtual void Write(Stream stream)
		{
			// Writes the stream length as an int, rewinds when the stream can seek, and copies
			// with one Read call into the array at the cursor. The cursor then advances by the
			// full length.
			int length = (int) stream.Length;
			Write(length);
			if(stream.CanSeek)
			{
				stream.Seek(0, SeekOrigin.Begin);
			}
			stream.Read(_buffer, _position, length);
			_position += length;
		}

		/// <summary>[Method-Developer-Utility]写入字节流]</summary>
		/// <param name="buffer">【写入的字节】</param>
		public virtual void Write(byte[] buffer)
		{
			int length = buffer.Length;
			Write(length);
			// Copies the raw bytes after a 4-byte length prefix.
			System.Buffer.BlockCopy(buffer, 0, _buffer, _position, length);
			_position += length;
		}

		/// <summary>[Method-Developer-Utility]写入整型数组]</summary>
		/// <param name="values">【写入的值】</param>
		public virtual void Write(int[] values)
		{
			int length = values.Length;
			Write(length);
			foreach(int value in values)
			{
				Write(value);
			}
		}

		/// <summary>[Method-Developer-Utility]写入字符集]</summary>
		/// <param name="values">【写入的值】</param>
		public virtual void Write(string[] values)
		{
			int length = values.Length;
			Write(length);
			foreach(string value in values)
			{
				Write(value);
			}
		}

		/// <summary>[Method-Developer-Utility]int型枚举]</summary>
		/// <param name="enumValue">【枚举】</param>
		public virtual void WriteIEnum(Enum enumValue)
		{
			// Converts the enum to int through Convert.ChangeType and writes 4 bytes.
			int value = (int)Convert.ChangeType(enumValue, typeof(int));
			Write(value);
		}

		/// <summary>[Method-Developer-Utility]long型枚举]</summary>
		/// <param name="enumValue">【枚举】</param>
		public virtual void WriteLEnum(Enum enumValue)
		{
			// Converts the enum to long and writes 8 bytes; used for enums whose underlying type
			// is neither int nor uint.
			long value = (long)Convert.ChangeType(enumValue, typeof(long));
			Write(value);
		}

		/// <summary>[Method-Developer-Utility]写入一个字符串集合]</summary>
		/// <param name="values">【字符串集合】</param>
		public virtual void Write(StringCollection values)
		{
			if(values != null)
			{
				Write(values.Count);
				foreach(string value in values)
				{
					Write(value);
				}
			}
			else
			{
				// -1 marks a null collection, which keeps it distinct from 0 for an empty one.
				Write(-1);
			}
		}

		/// <summary>[Method-Developer-Utility]写入一个时间集合]</summary>
		/// <param name="values">【时间集合】</param>
		public virtual void Write(BPMDateCollection values)
		{
			if(values != null)
			{
				Write(values.Count);
				foreach(DateTime value in values)
				{
					Write(value);
				}
			}
			else
			{
				// Null is written as -1 here as well.
				Write(-1);
			}
		}
		#region 基本功能
		/// <summary>[Method-Developer-Utility]发送报文, 设置报文头部的类型]</summary>
		/// <param name="cn">【连接】</param>
		public virtual void Send(_BPMConnection cn)
		{
			// Stamps the current flag into byte 8 so that a change made through Flag after
			// building is what gets sent.
			PackageFlagInBuffer = _flag;   //设置报文
			int length = Length;
			SeekHead();
			try
			{
				while(_position < length)
				{
					// Each chunk is at most 2048 bytes or whatever remains, and the cursor
					// advances by the count Socket.Send reports.
					int size = ((RecvPieceSize < length - _position) ? RecvPieceSize : length - _position);
					size = cn.Socket.Send(_buffer, _position, size, SocketFlags.None);
					_position += size;
				}
			}
			catch(Exception ex)
			{
				// Any socket failure is rethrown as BPMException carrying the server and port.
				throw new BPMException(BPMExceptionType.SocketSendFail, cn.Server, cn.Port, ex.Message);
			}
		}

		/// <summary>[Method-Developer-Utility]接收报文内容]</summary>
		/// <param name="cn">【连接】</param>
		public virtual void InnerReceive(_BPMConnection cn)
		{
			// Fills the array from offset 0.
			SeekHead();
			int startTime = Environment.TickCount;
			while(true)
			{
				// The total length is known only after the 9 header bytes arrive; until then reads
				// fill the initial buffer.
				if(_position >= PackageHeadLength)
				{
					int length = Length;
					if(_position >= length)
					{
						break;
					}
					// Growing copies everything received so far, because all of it lies before the
					// cursor.
					if(length > _capacity)
					{
						Capacity = length;
					}
				}
				// Each read asks for at most 2048 bytes and never more than the room left in the
				// array.
				int size = ((RecvPieceSize <= _capacity - _position) ? RecvPieceSize : _capacity - _position);
				int receiveRet = 0;
				try
				{
					receiveRet = cn.Socket.Receive(_buffer, _position, size, SocketFlags.None);
				}
				catch(Exception ex)
				{
					// The message includes the milliseconds elapsed since receiving began.
					string exceptionDetail = string.Format("{0}({1}ms)", ex.Message, Environment.TickCount - startTime);
					throw new BPMException(BPMExceptionType.SocketReceiveFail, cn.Server, cn.Port, exceptionDetail);
				}
				_position += receiveRet;
				// A return of zero means the peer closed the connection; without this check the
				// loop would never end.
				if(receiveRet == 0)
				{
					throw new BPMException(BPMExceptionType.SocketReceiveFail, cn.Server, cn.Port, "");
				}
			}
			// Copies the flag from byte 8 and places the cursor at the body, ready for
			// ReadSegment.
			_flag = PackageFlagInBuffer; //标识读入
			SeekBody();
		}

		/// <summary>[Method-Developer-Utility]接收]</summary>
		/// <param name="cn">【连接】</param>
		public static Package Receive(_BPMConnection cn)
		{
			Package package = new Package();
			package.InnerReceive(cn);
			// A reply of type Exception is turned into a thrown BPMException built from that
			// package.
			if(package.Type == PackageType.Exception)
			{
				throw new BPMException(package);
			}
			return package;
		}
		#endregion

		#region 操作内存与游标
		/// <summary>[Method-Developer-Utility]写入报文头]</summary>
		/// <param name="type">【写入的类型】</param>
		public void WritePackageHead(PackageType type)
		{
			// Writes exactly 9 bytes from offset 0 (2 + 4 + 2 + 1), leaving the cursor at the
			// body. The length field stays 0 until EndPackage.
			SeekHead();
			Write(PackagePrefix); //报文前2字节固定为报文前缀
			Write(0); //报文长度
			Write((ushort)type);
			Write((byte)_flag);
		}
		#endregion

		#region 读写文件操作

		/// <summary>[Method-Developer-Utility]保存至文件]</summary>
		/// <param name="fileName">【写入的文件名】</param>
		/// <param name="overwrite">【是否覆盖已存在的文件】</param>
		public void Save(string fileName, bool overwrite)
		{
			FileStream file = null;
			BinaryWriter binaryWriter = null;
			try
			{
				// FileMode.Create replaces an existing file. CreateNew throws if the file exists,
				// and that error is rethrown as PackageSaveError.
				if(overwrite)
				{
					file = new FileStream(fileName, FileMode.Create);
				}
				else
				{
					file = new FileStream(fileName, FileMode.CreateNew);
				}
				binaryWriter = new BinaryWriter(file);
				// Writes only the first Length bytes, not the whole capacity.
				binaryWriter.Write(_buffer, 0, Length);
			}
			catch(Exception ex)
			{
				throw new BPMException(BPMExceptionType.PackageSaveError, fileName, ex.Message);
			}
			finally
			{
				// Closes the writer and then the file in finally, whether or not the write
				// succeeded.
				if(binaryWriter != null)
				{
					binaryWriter.Close();
				}

				if(file != null)
				{
					file.Close();
				}
			}
		}
		
		/// <summary>[Method-Developer-Utility]从文件中读取]</summary>
		/// <param name="fileName">【读取的文件名】</param>
		public void Load(string fileName)
		{
			FileStream file = null;
			BinaryReader binaryReader = null;
			try
			{
				file = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				binaryReader = new BinaryReader(file);
				int length = (int)file.Length;
				// On a new instance this sizes the array to the file. If the current capacity is
				// already larger, the array is kept.
				Capacity = length;
				binaryReader.Read(_buffer, 0, length);
				_flag = PackageFlagInBuffer;	//标识读入
				SeekBody();
			}
			catch(Exception ex)
			{
				throw new BPMException(BPMExceptionType.PackageLoadError, fileName, ex.Message);
			}
			finally
			{
				if(binaryReader != null)
				{
					binaryReader.Close();
				}
				if(file != null)
				{
					file.Close();
				}
			}
		}
		#endregion

		/// <summary>获取报文的内容]</summary>
		public byte[] GetBuffer()
		{
			// Copies exactly Length bytes, the size stored in the header.
			int iLen  = Length;
			byte[] bRetValue = new byte[iLen];
			for(int i = 0;i < iLen; i++)
			{
				bRetValue[i] = _buffer[i];
			}
			return bRetValue;
		}

		/// <summary>根据字节流构建报文</summary>
		/// <param name="buffer">字节流</param>
		public Package(byte[] buffer)
		{
			int iLen  = buffer.Length;
			// Sizes the array to the input, copies it, then takes the flag from byte 8 and moves
			// the cursor to the body.
			Capacity = iLen;
			for(int i = 0;i < iLen; i++)
			{
				_buffer[i] = buffer[i];
			}
			
			_flag = PackageFlagInBuffer;	//标识读入
			SeekBody();
		}
	}
}
