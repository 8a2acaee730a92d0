/*
 * Reads typed values in order from a slice of a byte array held by a Package, moving one cursor
 * through that slice. Numbers are assembled little-endian from raw bytes. Strings, byte blocks and
 * arrays carry an int length or count prefix, and most collections use -1 for null. Fonts, points,
 * code blocks, GUIDs and the enum readers are built from these primitives. Peek guards each
 * fixed-size read and moves the cursor to the end when bytes run short. Fields must be read in the
 * exact order and widths they were written, because only ReadObject's tag bytes mark what follows.
 */
using System;
using System.Text;

using System.Runtime.InteropServices;
using System.IO;
using System.Data;
using System.Drawing;
using System.Data.SqlClient;
using System.Collections.Specialized;
using System.Runtime.Serialization.Formatters.Binary;

using BPM.Collections;
using BPM.Data.Common;

namespace BPM
{
    /// <summary>
    /// This class is used to handle a package segment that is included in a package.
    /// </summary>
    public class Segment
    {
        /// <summary>
        /// The array passed in by the package, held as is rather than copied; the Stream reader
        /// hands out views over it.
        /// </summary>
        private byte[]      _buffer;
        /// <summary>
        /// Absolute index in _buffer where this segment's _length bytes begin.
        /// </summary>
        private int         _startIndex;
        private int         _length;
        /// <summary>
        /// Absolute index of the next byte, not an offset from _startIndex; the bytes left are
        /// _length - (_position - _startIndex).
        /// </summary>
        private int         _position;
        /// <summary>
        /// Used here only for its _encoding when decoding strings.
        /// </summary>
        private Package     _package;
        private int         _version;


        /// <summary>
        /// The cursor starts at offset. For offset 10 and count 20 the segment covers bytes 10
        /// through 29 and is at EOF once _position reaches 30.
        /// </summary>
        public Segment(Package package, byte[] buffer, int offset, int count, int version)
        {
            _package            = package;
            _buffer             = buffer;
            _position = _startIndex = offset;
            _length             = count;
            _version            = version;
        }

        /// <summary>
        /// Returned as given to the constructor; none of the reads in this class change their
        /// layout by it.
        /// </summary>
        public int Version
        {
            get
            {
                return _version;
            }
        }

        /// <summary>
        /// Tests whether at least the given number of bytes remain. With start 10, length 20 and
        /// position 26, 4 bytes are left, so Peek(8) fails and the cursor jumps to 30. IsEOF is
        /// then true and later fixed-size reads fail too, rather than reading a short tail. A
        /// request for zero or fewer bytes succeeds without moving.
        /// </summary>
        internal bool Peek(int bytes)
        {
            bool result = (_length - (_position - _startIndex)) >= bytes;
            if( !result )
            {
                _position = _startIndex + _length;
            }
            return result;
        }

        /// <summary>
        /// True once no bytes remain, including after a failed Peek, because that moves the cursor
        /// to the end.
        /// </summary>
        public bool IsEOF()
        {
            if( (_length - (_position - _startIndex)) <= 0 )
            {
                return true;
            }
            return false;
        }

        #region Data Rendering

        /// <summary>
        /// Read the value.
        /// </summary>
        /// <param name="value">value to read</param>
        public virtual bool Read(ref bool value)
        {
            // Any nonzero byte reads as true, not only 1.
            if( !Peek(1) ) 
            {
                return false;
            }
            value = _buffer[_position++] == 0 ? false : true;
            return true;
        }
        /// <summary>
        /// Read the value.
        /// </summary>
        /// <param name="value">value to read</param>
        public virtual bool Read(ref byte value)
        {
            if( !Peek(1) ) 
            {
                return false;
            }
            value = _buffer[_position++];
            return true;
        }
        /// <summary>
        /// Read the value.
        /// </summary>
        /// <param name="value">value to read</param>
        public virtual unsafe bool Read(ref double value)
        {
            // Each 32-bit half is cast to uint before widening. Without that, a set top bit in a
            // half would sign-extend into the upper 32 bits of the ulong.
            if( !Peek(8) ) 
            {
                return false;
            }
            ulong n = (uint) (_buffer[_position + 0] | (_buffer[_position + 1] << 8) | (_buffer[_position + 2] << 16) | (_buffer[_position + 3] << 24));
            ulong n2 = (uint)(_buffer[_position + 4] | (_buffer[_position + 5] << 8) | (_buffer[_position + 6] << 16) | (_buffer[_position + 7] <<  24));
            ulong bits = (n2 << 32) | n;

            // Reinterprets the 64 bits as an IEEE 754 double without numeric conversion, which
            // needs the unsafe pointer cast. The bytes 00 00 00 00 00 00 F0 3F give 1.0.
            value = *(double*)(&bits);
            _position += 8;
            return true;
        }
        /// <summary>
        /// Read the value.
        /// </summary>
        /// <param name="value">value to read</param>
        public virtual unsafe bool Read(ref float value)
        {
            if( !Peek(4) ) 
            {
                return false;
            }
            uint n = (uint)(_buffer[_position + 0] | (_buffer[_position + 1] << 8) | (_buffer[_position + 2] << 16) | (_buffer[_position + 3] << 24));
            // Same bit reinterpretation for 32 bits: the bytes 00 00 80 3F give 1.0f.
            value = *(float*)(&n);
            _position += 4;
            return true;
        }
        /// <summary>
        /// Read the value.
        /// </summary>
        /// <param name="value">value to read</param>
        public virtual bool Read(ref short value)
        {
            if( !Peek(2) ) 
            {
                return false;
            }
            // Low byte first. FF 7F gives 32767, while 00 80 gives 0x8000, which the unchecked
            // cast to short turns into -32768.
            value = (short)(_buffer[_position + 0] | (_buffer[_position + 1] << 8));
            _position += 2;
            return true;
        }
        /// <summary>
        /// Read the value.
        /// </summary>
        /// <param name="value">value to read</param>
        public virtual bool Read(ref ushort value)
        {
            if( !Peek(2) )
            {
                return false;
            }
            // Same bytes as the short reader, but 00 80 stays 32768.
            value = (ushort)(_buffer[_position + 0] | (_buffer[_position + 1] << 8));
            _position += 2;
            return true;
        }
        /// <summary>
        /// Read the value.
        /// </summary>
        /// <param name="value">value to read</param>
        public virtual bool Read(ref int value)
        {
            if( !Peek(4) ) 
            {
                return false;
            }
            // Four bytes, least significant first; the last byte shifted by 24 lands in the sign
            // bit. FF FF FF FF gives -1 and 01 00 00 00 gives 1.
            value = (_buffer[_position + 0] | (_buffer[_position + 1] << 8) | (_buffer[_position + 2] << 0x10) | (_buffer[_position + 3] << 0x18));
            _position += 4;
            return true;
        }
        /// <summary>
        /// Read the value.
        /// </summary>
        /// <param name="value">value to read</param>
        public virtual bool Read(ref uint value)
        {
            if( !Peek(4) ) 
            {
                return false;
            }
            // Same assembly as the int reader; the cast keeps FF FF FF FF as 4294967295.
            value = (uint) (_buffer[_position + 0] | (_buffer[_position + 1] << 8) | (_buffer[_position + 2] << 0x10) | (_buffer[_position + 3] << 0x18));
            _position += 4;
            return true;
        }
        /// <summary>
        /// Read the value.
        /// </summary>
        /// <param name="value">value to read</param>
        public virtual bool Read(ref long value)
        {
            if( !Peek(8) )
            {
                return false;
            }
            // The low four bytes form n and the high four form n2. The uint casts keep each int
            // expression from sign-extending before the shift and OR.
            ulong n = (uint)(_buffer[_position + 0] | (_buffer[_position + 1] << 8) | (_buffer[_position + 2] << 16) | (_buffer[_position + 3] << 24));
            ulong n2 = (uint)(_buffer[_position + 4] | (_buffer[_position + 5] << 8) | (_buffer[_position + 6] << 16) | (_buffer[_position + 7] << 24));
            value = (long)((n2 << 32) | n);
            _position += 8;
            return true;
        }
        /// <summary>
        /// Read the value.
        /// </summary>
        /// <param name="value">value to read</param>
        public virtual bool Read(ref ulong value)
        {
            if( !Peek(8) ) 
            {
                return false;
            }
            // Identical assembly to the long reader, without the final signed cast.
            ulong n = (uint)(_buffer[_position + 0] | (_buffer[_position + 1] << 8) | (_buffer[_position + 2] << 16) | (_buffer[_position + 3] << 24));
            ulong n2 = (uint)(_buffer[_position + 4] | (_buffer[_position + 5] << 8) | (_buffer[_position + 6] << 16) | (_buffer[_position + 7] << 24));
            value = (n2 << 32) | n;
            _position += 8;
            return true;
        }
        /// <summary>
        /// Read the value.
        /// </summary>
        /// <param name="value">value to read</param>
        public virtual bool Read(ref decimal value)
        {
            if (!Peek(16))
            {
                return false;
            }

            // Wraps the 16 bytes in a read-only MemoryStream over the shared buffer and lets
            // BinaryReader.ReadDecimal decode them. The bytes must therefore be in the layout
            // BinaryWriter writes for a decimal.
            using (MemoryStream ms = new MemoryStream(_buffer, _position, 16, false))
            {
                BinaryReader br = new BinaryReader(ms);
                value = br.ReadDecimal();
                br.Close();
            }

            // The MemoryStream keeps its own position, so _position has to be advanced here by
            // hand.
            _position += 16;
            return true;
        }
        /// <summary>
        /// Read the value.
        /// </summary>
        /// <param name="value">value to read</param>
        public virtual bool Read(ref string value)
        {
            // Starts at -2 so that an unreadable length prefix leaves the int unassigned and the
            // value comes out null, the same as an explicit -1.
            int byteLength = -2;
            Read(ref byteLength);
            // -1 or an unreadable length gives null and 0 gives an empty string. Any other value
            // is a byte count, not a character count, decoded with the package's encoding.
            switch (byteLength)
            {
                case -2:
                    value = null;
                    break;

                case -1:
                    value = null;
                    break;

                case 0:
                    value = "";
                    break;

                default:
                    value = _package._encoding.GetString(_buffer, _position, byteLength);
                    _position += byteLength;
                    break;
            }
            // Always returns true; a missing string shows only as a null value, which the
            // CodeBlock, AspxBlock and Guid readers test.
            return true;               
        }
        /// <summary>
        /// Read the value.
        /// </summary>
        /// <param name="value">value to read</param>
        public virtual bool Read(ref DateTime value)
        {
            // An eight-byte tick count. If it cannot be read, the value becomes DateTime.MinValue
            // rather than keeping the caller's value.
            long ticks = DateTime.MinValue.Ticks;
            bool result = Read(ref ticks);
            value = new DateTime(ticks);
            return result;
        }
        /// <summary>
        /// Read the value.
        /// </summary>
        /// <param name="color">color to read</param>
        public virtual bool Read(ref Color color)
        {
            // A 32-bit ARGB value. 0xFF0000FF gives opaque blue, and the 0 left by a failed read
            // gives transparent black.
            int argb = 0;
            bool result = Read(ref argb);
            color = Color.FromArgb(argb);
            return result;
        }
        /// <summary>
        /// Read the value.
        /// </summary>
        /// <param name="font">font to read</param>
        public virtual bool Read(ref Font font)
        {
            // Reads family, size, style, unit, GDI character set and vertical flag, in that order.
            // Only the family read decides the result. The five later reads are unchecked and keep
            // these defaults if the segment ran out.
            string familyName = "Tahoma";
            float emSize = 8.25f;
            int style = (int)FontStyle.Regular;
            int unit = (int)GraphicsUnit.Point;
            byte gdiCharSet = 0;
            bool gdiVerticalFont = false;
            bool result = Read(ref familyName);
            Read(ref emSize);
            Read(ref style);
            Read(ref unit);
            Read(ref gdiCharSet);
            Read(ref gdiVerticalFont);
            font = new Font(familyName, emSize, (FontStyle)style, (GraphicsUnit)unit, gdiCharSet, gdiVerticalFont);
            return result;
        }
        /// <summary>
        /// Read the value.
        /// </summary>
        /// <param name="point">point to read</param>
        public virtual bool Read(ref Point point)
        {
            // X then Y as ints; only the X read decides the result.
            int x = 0, y = 0;
            bool result = Read(ref x);
            Read(ref y);
            point = new Point(x, y);
            return result;
        }
        /// <summary>
        /// Read the value.
        /// </summary>
        /// <param name="value">value to read</param>
        public virtual bool Read(ref CodeBlock codeBlock)
        {
            // Reuses a block passed in and overwrites its text and GUID. A null text instead gives
            // a fresh empty block and false.
            string text = string.Empty;
            bool result = Read(ref text);
            if (text == null)
            {
                codeBlock = new CodeBlock();
                return false;
            }
            if (codeBlock == null)
            {
                codeBlock = new CodeBlock();
            }
            // The stored form is the prefix, a 36-character hyphenated GUID, then the code. For a
            // prefix of length p, the GUID is characters p to p+35 and the code starts at p+36.
            // Prefixed text shorter than p+36 is kept whole, prefix included, with an empty GUID.
            if (text.StartsWith(Package.CodePrefix))
            {
                int guidStart = Package.CodePrefix.Length;
                int textStart = guidStart + 36;
                if (textStart > text.Length)
                {
                    codeBlock.CodeTextInner = text;
                    codeBlock.GUID = Guid.Empty;
                }
                else
                {
                    codeBlock.CodeTextInner = text.Substring(textStart);
                    // Text of exactly p+36 characters gives empty code with a parsed GUID. The
                    // Guid constructor throws FormatException if those 36 characters do not parse
                    // as a GUID.
                    codeBlock.GUID = new Guid(text.Substring(guidStart, 36));
                }
            }
            else
            {
                codeBlock.CodeTextInner = text;
                codeBlock.GUID = Guid.Empty;
            }
            return result;
        }
        /// <summary>
        /// Read the value.
        /// </summary>
        /// <param name="value">value to read</param>
        public virtual bool Read(ref AspxBlock aspxBlock)
        {
            // Same stored form as the CodeBlock reader but with Package.AspxPrefix; it returns
            // true whenever non-null text was read.
            string text = string.Empty;
            if (!Read(ref text)) 
            {
                return false;
            }
            if (text == null)
            {
                aspxBlock = new AspxBlock();
                return false;
            }
            if (aspxBlock == null)
            {
                aspxBlock = new AspxBlock();
            }
            if (text.StartsWith(Package.AspxPrefix))
            {
                int guidStart = Package.AspxPrefix.Length;
                int textStart = guidStart + 36;
                if (textStart > text.Length)
                {
                    aspxBlock.AspxTextInner = text;
                    aspxBlock.GUID = Guid.Empty;
                }
                else
                {
                    aspxBlock.AspxTextInner = text.Substring(textStart);
                    aspxBlock.GUID = new Guid(text.Substring(guidStart, 36));
                }
            }
            else
            {
                aspxBlock.AspxTextInner = text;
                aspxBlock.GUID = Guid.Empty;
            }
            return true;          
        }
        /// <summary>
        /// Read the value.
        /// </summary>
        /// <param name="value">value to read</param>
        public virtual bool Read(ref TimeSheetDay dayInfo)
        {
            // Creates the day when null, then reads the date as ticks and the 64-bit _data and
            // writes both back into the object. If the segment runs out, _data keeps its previous
            // value while the date becomes DateTime.MinValue.
            if (dayInfo == null)
            {
                dayInfo = new TimeSheetDay();
            }

            DateTime    date = dayInfo.Date;
            ulong       data = dayInfo._data;

            bool result = Read(ref date);
            Read(ref data);

            dayInfo.Date = date;
            dayInfo._data = data;

            return result;
        }
        /// <summary>
        /// Read the value.
        /// </summary>
        /// <param name="guid">guid to read</param>
        public virtual bool Read(ref Guid guid)
        {
            // The GUID travels as a length-prefixed string and is parsed; a null string gives
            // Guid.Empty.
            string str = Guid.Empty.ToString();
            bool result = Read(ref str);
            guid = str == null ? Guid.Empty : new Guid(str);
            return result;
        }
        /// <summary>
        /// Read the value.
        /// </summary>
        /// <param name="value">value to read</param>
        public virtual bool Read(out Stream stream)
        {
            // An int byte count, then that many bytes. The stream is a read-only view over the
            // shared buffer, not a copy. If fewer than count bytes remain, the result is an empty
            // stream and false, and the cursor moves to the end. If the count itself is unreadable
            // it stays 0, giving an empty stream and false.
            int count = 0;
            bool result = Read(ref count);
            if (!Peek(count))
            {
                stream = new MemoryStream();
                return false;
            }
            stream = new MemoryStream(_buffer, _position, count, false);
            _position += count;
            return result;
        }
        /// <summary>
        /// Read the value.
        /// </summary>
        /// <param name="value">value to read</param>
        public virtual bool Read(out DataTable table)
        {
            // Deserializes the bytes returned by the Stream reader. The finally block disposes the
            // stream even when Deserialize throws, as it does on the empty stream a short segment
            // yields.
            Stream stream = null;
            try
            {
                bool result = Read(out stream);
                BinaryFormatter bf = new BinaryFormatter();
                // The binder limits which types the formatter may create while rebuilding the
                // table.
                bf.Binder = new DataTableBinder();
                table = (DataTable)bf.Deserialize(stream);
                return result;
            }
            finally
            {
                if( stream != null )
                {
                    stream.Dispose();
                }
            }
        }
        /// <summary>
        /// Binds only the types that a DataTable's own serialization writes, so the bytes of a
        /// table can build no other object.
        /// </summary>
        private class DataTableBinder : System.Runtime.Serialization.SerializationBinder
        {
            /// <summary>
            /// Types are matched by full name and simple assembly name, so assembly version,
            /// culture and key token play no part in the match.
            /// </summary>
            private static readonly Type[] _types = { typeof(DataTable), typeof(SerializationFormat), typeof(MappingType),
                typeof(DataSetDateTime), typeof(PropertyCollection), typeof(Version), typeof(System.Collections.ArrayList),
                typeof(System.Collections.BitArray), typeof(System.Collections.Hashtable), typeof(Guid), typeof(DateTimeOffset) };

            public override Type BindToType(string assemblyName, string typeName)
            {
                // Parsing the fully qualified assembly name keeps only its simple name for the
                // comparison below.
                string assembly = new System.Reflection.AssemblyName(assemblyName).Name;
                foreach (Type type in _types)
                {
                    if (type.FullName == typeName && type.Assembly.GetName().Name == assembly)
                        return type;
                }
                // A column's DataType is written as a Type, which this holder stands for.
                if (typeName == "System.UnitySerializationHolder" && assembly == typeof(object).Assembly.GetName().Name)
                    return null;
                // Any other type stops deserialization. Returning null for the holder above
                // instead leaves that one type to the formatter's own resolution.
                throw new System.Runtime.Serialization.SerializationException(typeName);
            }
        }
        /// <summary>
        /// Read the value.
        /// </summary>
        /// <param name="value">value to read</param>
        public virtual bool Read(out byte[] buffer)
        {
            // Same length-prefixed layout as the Stream reader, but the bytes are copied into a
            // new array, so the result does not share the package buffer.
            int count = 0;
            bool result = Read(ref count);
            if (!Peek(count))
            {
                buffer = new byte[0];
                return false;
            }
            buffer = new byte[count];
            Buffer.BlockCopy(_buffer, _position, buffer, 0, count);
            _position += count;
            return result;
        }
        /// <summary>
        /// Read the value.
        /// </summary>
        /// <param name="value">value to read</param>
        public virtual bool Read(out int[] values)
        {
            int length = 0;
            bool result = Read(ref length);
            // Checks all length * 4 bytes up front (3 ints need 12 bytes), so the element reads
            // below cannot run short one by one. When the check fails, the result is empty and the
            // cursor is at the end.
            if (!Peek(length << 2))
            {
                values = new int[0];
                return false;
            }
            values = new int[length];
            for (int i = 0; i < length; i++)
            {
                Read(ref values[i]);
            }
            return result;
        }
        /// <summary>
        /// Read the value.
        /// </summary>
        /// <param name="value">value to read</param>
        public virtual void Read(out string[] values)
        {
            // A count, then each element as a length-prefixed string. There is no up-front size
            // check and no -1 null marker here; elements past the end of the segment come out
            // null.
            int length = 0;
            Read(ref length);
            values = new string[length];
            for (int i = 0; i < length; i++)
            {
                Read(ref values[i]);
            }
        }
        /// <summary>
        /// Read the value.
        /// </summary>
        /// <param name="value">value to read</param>
        public virtual void Read(ref BPMIntCollection values)
        {
            // Appends to the caller's collection, which must not be null; existing items stay.
            // Elements past the end of the segment are added as 0.
            int length = 0;
            Read(ref length);
            for (int i = 0; i < length; i++)
            {
                int val = 0;
                Read(ref val);
                values.Add(val);
            }
        }
        /// <summary>
        /// Read the value.
        /// </summary>
        /// <param name="value">value to read</param>
        public virtual void Read(ref BPMPointCollection values)
        {
            // Each point is two consecutive ints, x then y, appended to the caller's collection,
            // which must not be null.
            int length = 0;

            Read(ref length);

            for (int i = 0; i < length; i++)
            {
                int x = 0;
                int y = 0;

                Read(ref x);
                Read(ref y);

                values.Add(new Point(x, y));
            }
        }
        /// <summary>
        /// Read the value.
        /// </summary>
        /// <param name="value">value to read</param>
        public virtual void Read(ref StringCollection values)
        {
            // A null collection is created first. A count of -1 replaces the collection with null,
            // even one passed in; otherwise the strings are appended after any existing items.
            if( values == null )
            {
                values = new StringCollection();
            }

            int length = 0;
            Read(ref length);
            if( length == -1 )
            {
                values = null;
                return;
            }
            for (int i = 0; i < length; i++)
            {
                string str = string.Empty;
                Read(ref str);
                values.Add(str);
            }
        }
        /// <summary>
        /// Read the value.
        /// </summary>
        /// <param name="value">value to read</param>
        public virtual void Read(ref BPMDateCollection values)
        {
            // Same count layout with -1 meaning null; each date is eight bytes of ticks.
            if( values == null )
            {
                values = new BPMDateCollection();
            }

            int length = 0;
            Read(ref length);
            if( length == -1 )
            {
                values = null;
                return;
            }

            for (int i = 0; i < length; i++)
            {
                DateTime val = DateTime.MinValue;
                Read(ref val);
                values.Add(val);
            }
        }
        /// <summary>
        /// Read the value.
        /// </summary>
        /// <param name="value">value to read</param>
        public virtual void Read(ref BPMObjectNameCollection values)
        {
            // Same layout as the StringCollection reader, appending into a
            // BPMObjectNameCollection.
            if( values == null )
            {
                values = new BPMObjectNameCollection();
            }

            int length = 0;
            Read(ref length);
            if( length == -1 )
            {
                values = null;
                return;
            }
            for (int i = 0; i < length; i++)
            {
                string str = string.Empty;
                Read(ref str);
                values.Add(str);
            }
        }
        /// <summary>
        /// Read the value.
        /// </summary>
        /// <param name="value">value to read</param>
        public virtual void Read(ref TypeCode value)
        {
            // One byte, cast without checking that it names a defined TypeCode.
            byte code = 0;
            Read(ref code);
            value = (TypeCode) code;
        }
        /// <summary>
        /// Read the value.
        /// </summary>
        /// <param name="value">value to read</param>
        public virtual void ReadObject(ref object value)
        {
            // A tag byte holding a TypeCode value comes first, then the payload in that type's own
            // layout; Empty and DBNull carry no payload. An unknown tag, or an unknown sub-tag
            // under Object, returns with value unchanged and its payload unread. The caller's next
            // read then starts where that payload begins.
            byte typeCode = 0;
            Read(ref typeCode);
            TypeCode code = (TypeCode) typeCode;
            switch (code)
            {
                case TypeCode.Empty:
                {
                    value = null;
                    return;
                }
                case TypeCode.DBNull:
                {
                    value = DBNull.Value;
                    return;
                }
                case TypeCode.Boolean:
                {
                    bool val = false;
                    Read(ref val);
                    value = val;
                    return;
                }
                case TypeCode.Byte:
                {
                    byte val = 0;
                    Read(ref val);
                    value = val;
                    return;
               }
                case TypeCode.Char:
                {
                    // A char is one UTF-16 code unit stored as two bytes.
                    ushort val = 0;
                    Read(ref val);
                    value = (char)val;
                    return;
                }
                case TypeCode.SByte:
                {
                    // An SByte travels as a raw byte; the unchecked cast maps 0xFF to -1.
                    byte val = 0;
                    Read(ref val);
                    value = (sbyte)val;
                    return;
                }
                case TypeCode.Int16:
                {
                    short val = 0;
                    Read(ref val);
                    value = val;
                    return;
                }
                case TypeCode.UInt16:
                {
                    ushort val = 0;
                    Read(ref val);
                    value = val;
                    return;
                }
                case TypeCode.Int32:
                {
                    int val = 0;
                    Read(ref val);
                    value = val;
                    return;
                }
                case TypeCode.UInt32:
                {
                    uint val = 0;
                    Read(ref val);
                    value = val;
                    return;
                }
                case TypeCode.Int64:
                {
                    long val = 0;
                    Read(ref val);
                    value = val;
                    return;
                }
                case TypeCode.UInt64:
                {
                    ulong val = 0;
                    Read(ref val);
                    value = val;
                    return;
                }
                case TypeCode.Decimal:
                {
                    decimal val = 0;
                    Read(ref val);
                    value = val;
                    return;
                }
                case TypeCode.Single:
                {
                    float val = 0;
                    Read(ref val);
                    value = val;
                    return;
                }
                case TypeCode.Double:
                {
                    double val = 0;
                    Read(ref val);
                    value = val;
                    return;
                }
                case TypeCode.DateTime:
                {
                    // The initial DateTime.Now is always replaced, because the DateTime reader
                    // assigns even when its read fails.
                    DateTime val = DateTime.Now;
                    Read(ref val);
                    value = val;
                    return;
                }
                case TypeCode.String:
                {
                    string val = null;
                    Read(ref val);
                    value = val;
                    return;
                }
                case TypeCode.Object:
                {
                    // Object values carry a second byte that picks the concrete type: 240 for a
                    // GUID string, 241 for a length-prefixed byte array, CodeBlock.TypeCode for a
                    // code block and 129 for an ASPX block.
                    byte type = 0;
                    Read(ref type);
                    if (type == 240)
                    {
                        Guid val = Guid.Empty;
                        Read(ref val);
                        value = val;
                        return;
                    }
                    else if (type == 241)
                    {
                        byte[] val;
                        Read(out val);
                        value = val;
                        return;
                    }
                    else if (type == CodeBlock.TypeCode)
                    {
                        CodeBlock block = new CodeBlock();
                        Read(ref block);
                        value = block;
                        return;
                    }
                    else if (type == 129)
                    {
                        AspxBlock aspxBlock = new AspxBlock();
                        Read(ref aspxBlock);
                        value = aspxBlock;
                    }
                    else
                    {
                        return;
                    }
                    return;
                }
                default:
                {
                    return;
                }
            }                       
        }

        /// <summary>
        /// Each enum reader loads the enum's current value, reads a four-byte int over it and casts
        /// back. If the segment has run out, the value stays unchanged. An int with no matching
        /// member is kept as is, since the cast does not check.
        /// </summary>
        public virtual void Read(ref ServerAbility enumValue)
        {
            int value = (int) enumValue;
            Read(ref value);
            enumValue = (ServerAbility) value;
        }
        public virtual void Read(ref ServerType enumValue)
        {
            int value = (int)enumValue;
            Read(ref value);
            enumValue = (ServerType)value;
        }
		public virtual void Read(ref AttachPermisionType enumValue)
		{
			int value = (int)enumValue;
			Read(ref value);
			enumValue = (AttachPermisionType)value;
		}
		public virtual void Read(ref AttachPromptType enumValue)
		{
			int value = (int)enumValue;
			Read(ref value);
			enumValue = (AttachPromptType)value;
		}
		public virtual void Read(ref PathSplitType enumValue)
		{
			int value = (int)enumValue;
			Read(ref value);
			enumValue = (PathSplitType)value;
		}
		public virtual void Read(ref TransConditionType enumValue)
		{
			int value = (int)enumValue;
			Read(ref value);
			enumValue = (TransConditionType)value;
		}
		public virtual void Read(ref FileTriggerType enumValue)
		{
			int value = (int)enumValue;
			Read(ref value);
			enumValue = (FileTriggerType)value;
		}
		public virtual void Read(ref DBADUpdateType enumValue)
		{
			int value = (int)enumValue;
			Read(ref value);
			enumValue = (DBADUpdateType)value;
		}
		public virtual void Read(ref NotifyType enumValue)
		{
			int value = (int)enumValue;
			Read(ref value);
			enumValue = (NotifyType)value;
		}
		public virtual void Read(ref ParticipantPolicyType enumValue)
		{
			int value = (int)enumValue;
			Read(ref value);
			enumValue = (ParticipantPolicyType)value;
		}
		public virtual void Read(ref JoinType enumValue)
		{
			int value = (int)enumValue;
			Read(ref value);
			enumValue = (JoinType)value;
		}
		public virtual void Read(ref FlowElementType enumValue)
		{
			int value = (int)enumValue;
			Read(ref value);
			enumValue = (FlowElementType)value;
		}
		public virtual void Read(ref ParticipantType enumValue)
		{
			int value = (int)enumValue;
			Read(ref value);
			enumValue = (ParticipantType)value;
		}
		public virtual void Read(ref StoreZoneType enumValue)
		{
			int value = (int)enumValue;
			Read(ref value);
			enumValue = (StoreZoneType)value;
		}
		/// <summary>
		/// Same four-byte int layout as the other enum readers; the width must match what the
		/// writer used.
		/// </summary>
		public virtual void Read(ref BPMEncodeType enumValue)
		{
			int value = (int)enumValue;
			Read(ref value);
			enumValue = (BPMEncodeType)value;
		}
		public virtual void Read(ref FrequencyType enumValue)
		{
			int value = (int)enumValue;
			Read(ref value);
			enumValue = (FrequencyType)value;
		}
		public virtual void Read(ref DailyFrequencyType enumValue)
		{
			int value = (int)enumValue;
			Read(ref value);
			enumValue = (DailyFrequencyType)value;
		}
		public virtual void Read(ref MonthlyFrequencyType enumValue)
		{
			int value = (int)enumValue;
			Read(ref value);
			enumValue = (MonthlyFrequencyType)value;
		}
        public virtual void Read(ref OutServerElementType enumValue)
        {
            int value = (int)enumValue;
            Read(ref value);
            enumValue = (OutServerElementType)value;
        }
		public virtual void Read(ref Sex enumValue)
		{
			int value = (int)enumValue;
			Read(ref value);
			enumValue = (Sex)value;
		}
		public virtual void Read(ref LineType enumValue)
		{
			int value = (int)enumValue;
			Read(ref value);
			enumValue = (LineType)value;
		}
        public virtual void Read(ref TaskState enumValue)
        {
            int value = (int) enumValue;
            Read(ref value);
            enumValue = (TaskState) value;
        }
        public virtual void Read(ref RuleType enumValue)
        {
            int value = (int)enumValue;
            Read(ref value);
            enumValue = (RuleType)value;
        }
        public virtual void Read(ref NodePermision enumValue)
        {
            // Permission flags take eight bytes as a long, unlike the four-byte int enums, so the
            // writer must use the same width.
            long value = (long)enumValue;
            Read(ref value);
            enumValue = (NodePermision)value;
        }
        public virtual void Read(ref ACERoleType enumValue)
        {
            int value = (int)enumValue;
            Read(ref value);
            enumValue = (ACERoleType)value;
        }
        public virtual void Read(ref BPMPermision enumValue)
        {
            // Eight bytes, like NodePermision.
            long value = (long)enumValue;
            Read(ref value);
            enumValue = (BPMPermision)value;
        }
        public virtual void Read(ref SecurityResType enumValue)
        {
            int value = (int)enumValue;
            Read(ref value);
            enumValue = (SecurityResType)value;
        }
        public virtual void Read(ref NotifyContentType enumValue)
        {
            int value = (int)enumValue;
            Read(ref value);
            enumValue = (NotifyContentType)value;
        }
        public virtual void Read(ref MessageCat enumValue)
        {
            int value = (int)enumValue;
            Read(ref value);
            enumValue = (MessageCat)value;
        }
        public virtual void Read(ref EventType enumValue)
        {
            int value = (int)enumValue;
            Read(ref value);
            enumValue = (EventType)value;
        }
        public virtual void Read(ref ProcessEndType enumValue)
        {
            int value = (int)enumValue;
            Read(ref value);
            enumValue = (ProcessEndType)value;
        }
        public virtual void Read(ref AttachFileTypeControl enumValue)
        {
            int value = (int)enumValue;
            Read(ref value);
            enumValue = (AttachFileTypeControl)value;
        }
        public virtual void Read(ref DeadlineType enumValue)
        {
            int value = (int)enumValue;
            Read(ref value);
            enumValue = (DeadlineType)value;
        }
        public virtual void Read(ref TimeoutActivityType enumValue)
        {
            int value = (int)enumValue;
            Read(ref value);
            enumValue = (TimeoutActivityType)value;
        }
        public virtual void Read(ref TimeoutCalendarType enumValue)
        {
            int value = (int)enumValue;
            Read(ref value);
            enumValue = (TimeoutCalendarType)value;
        }
        public virtual void Read(ref ReportViewType enumValue)
        {
            int value = (int)enumValue;
            Read(ref value);
            enumValue = (ReportViewType)value;
        }
        public virtual void Read(ref BPMCommandType enumValue)
        {
            int value = (int)enumValue;
            Read(ref value);
            enumValue = (BPMCommandType)value;
        }
        public virtual void Read(ref SystemLinkType enumValue)
        {
            int value = (int)enumValue;
            Read(ref value);
            enumValue = (SystemLinkType)value;
        }
        public virtual void Read(ref ParameterUIBindType enumValue)
        {
            int value = (int)enumValue;
            Read(ref value);
            enumValue = (ParameterUIBindType)value;
        }
        public virtual void Read(ref ParameterCompareType enumValue)
        {
            int value = (int)enumValue;
            Read(ref value);
            enumValue = (ParameterCompareType)value;
        }
        public virtual void Read(ref DataSourceCapability enumValue)
        {
            int value = (int)enumValue;
            Read(ref value);
            enumValue = (DataSourceCapability)value;
        }
        public virtual void Read(ref FormDataRelationshipType enumValue)
        {
            int value = (int)enumValue;
            Read(ref value);
            enumValue = (FormDataRelationshipType)value;
        }
        public virtual void Read(ref OutOfOfficeState enumValue)
        {
            int value = (int)enumValue;
            Read(ref value);
            enumValue = (OutOfOfficeState)value;
        }
        public virtual void Read(ref TaskRuleProcessDefineType enumValue)
        {
            int value = (int)enumValue;
            Read(ref value);
            enumValue = (TaskRuleProcessDefineType)value;
        }
        public virtual void Read(ref ReportLinkType enumValue)
        {
            int value = (int)enumValue;
            Read(ref value);
            enumValue = (ReportLinkType)value;
        }
        public virtual void Read(ref BPMLicenceType enumValue)
        {
            int value = (int)enumValue;
            Read(ref value);
            enumValue = (BPMLicenceType)value;
        }
        public virtual void Read(ref PostResultType enumValue)
        {
            // Same four-byte layout; an unreadable value leaves the caller's enum as it was.
            int value = (int)enumValue;
            Read(ref value);
            enumValue = (PostResultType)value;
        }
        #endregion

    }
}
