/*
 * Small BPM data and helper types. Several value objects (share member, validity period, routing
 * item, connection data, serial number definition) each write their fields into one Package
 * segment and read them back from that segment. Because Read takes values by position, each
 * Write/Read pair must list the same fields in the same order. PropertyHelper builds two static
 * property lists on first use, and the member list is derived from the user list. Other helpers
 * build table identity names, check names, look up file-based resource strings and show formatted
 * message boxes.
 */
using System;
using System.Text;
using System.Resources;
using System.IO;
using System.Windows.Forms;
using System.Web;
using System.Reflection;
using BPM;

namespace BPM
{
    //===============================================
	public class _BPMShareMember : BPMObject
	{
		protected string _userAccount;
		protected string _memberFullName;

		/// <summary>
		/// Wraps both strings in one segment; Read below must take them in the same order, account
		/// first.
		/// </summary>
		public override void Write(Package pkg)
		{
            pkg.BeginSegment();
            pkg.Write(_userAccount);
            pkg.Write(_memberFullName);
            pkg.EndSegment();
        }
		public override void Read(Package pkg)
		{
            Segment seg = pkg.ReadSegment();
            seg.Read(ref _userAccount);
            seg.Read(ref _memberFullName);
        }

		public string UserAccount
		{
			get
			{
				return _userAccount;
			}
			set
			{
				_userAccount = value;
			}
		}
		public string MemberFullName
		{
			get
			{
				return _memberFullName;
			}
			set
			{
				_memberFullName = value;
			}
		}

	} //end class 

	//====================================================
	public class PropertyHelper
	{
		/// <summary>
		/// Both caches stay null until their property getter is first called, then hold the same
		/// collection for the life of the process.
		/// </summary>
		protected static BPMPropertyCollection _userProperties = null;
		protected static BPMPropertyCollection _memberProperties = null;
		public static BPMPropertyCollection UserProperties
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			get
			{
				// Built lazily on first access and then shared by all callers. The getter is
				// synchronized, so no thread sees the list before it is filled.
				if (_userProperties == null)
				{
					// Only the last item needs the localized string, to name the extension
					// property.
					BPM.Resources.UIStrings uis = new BPM.Resources.UIStrings();

					_userProperties = new BPMPropertyCollection();
					// Each item pairs a property path expression relative to a user object with
					// its value type and a PropertyLevels value.
					_userProperties.Add(new PropertyItem(".Account", typeof(string), PropertyLevels.User));
					_userProperties.Add(new PropertyItem(".Birthday", typeof(DateTime), PropertyLevels.Sys));
					_userProperties.Add(new PropertyItem(".CostCenter", typeof(string), PropertyLevels.User));
					_userProperties.Add(new PropertyItem(".DateHired", typeof(DateTime), PropertyLevels.Sys));
					_userProperties.Add(new PropertyItem(".Description", typeof(string), PropertyLevels.Sys));
					_userProperties.Add(new PropertyItem(".DisplayName", typeof(string), PropertyLevels.User));
					_userProperties.Add(new PropertyItem(".EMail", typeof(string), PropertyLevels.User));
					_userProperties.Add(new PropertyItem(".HomePhone", typeof(string), PropertyLevels.Admin));
					_userProperties.Add(new PropertyItem(".HRID", typeof(string), PropertyLevels.User));
					_userProperties.Add(new PropertyItem(".Mobile", typeof(string), PropertyLevels.Admin));
					_userProperties.Add(new PropertyItem(".Office", typeof(string), PropertyLevels.Sys));
					_userProperties.Add(new PropertyItem(".OfficePhone", typeof(string), PropertyLevels.User));
					// This path ends in a method call, so its value is registered as a string
					// rather than the raw Sex value.
					_userProperties.Add(new PropertyItem(".Sex.ToString()", typeof(string), PropertyLevels.User));
					_userProperties.Add(new PropertyItem(".WWWHomePage", typeof(string), PropertyLevels.Admin));
					// Indexer-style path built from the localized UserExtProperty text; if that
					// text were Ext the path would be ["Ext"], typed as Object. This is the 15th
					// and last user item.
					_userProperties.Add(new PropertyItem("[\"" + uis["UserExtProperty"] + "\"]", typeof(Object), PropertyLevels.User));
				}
				return _userProperties;
			}
		}
		public static BPMPropertyCollection MemberProperties
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			get
			{
				// Both getters are synchronized statics and so share the lock on the
				// PropertyHelper type. Calling UserProperties from inside this getter re-enters
				// that lock and does not block.
				if (_memberProperties == null)
				{
                    BPM.Resources.UIStrings uis = new BPM.Resources.UIStrings();
					_memberProperties = new BPMPropertyCollection();
					foreach (BPM.PropertyItem item in PropertyHelper.UserProperties)
					{
						// Copies every user item under the .UserInfo prefix, keeping type and
						// level; for example ".EMail" becomes ".UserInfo.EMail".
						_memberProperties.Add(new PropertyItem(".UserInfo" + item.PropertyName, item.PropertyType, item.Level));
					}

					// Three member-only paths follow the 15 copied items, giving 18 entries in
					// all.
					_memberProperties.Add(new PropertyItem(".UserAccount", typeof(string), PropertyLevels.User));
					_memberProperties.Add(new PropertyItem(".LeaderTitle", typeof(string), PropertyLevels.User));
					_memberProperties.Add(new PropertyItem(".Department", typeof(string), PropertyLevels.User));
				}
				return _memberProperties;
			}
		}
	} //end class

	//========================================
	public class TableIdentityHelper
	{
		public const string DefaultDataSourceName = "Default";

		/// <summary>
		/// DataSourceName 为空或等于default时为默认数据源
		/// </summary>
		public static bool IsDefaultDataSource(string dataSourceName)
		{
			// Null and empty names both count as the default data source.
			if (string.IsNullOrEmpty(dataSourceName))
				return true;
			if (NameCompare.EquName(DefaultDataSourceName, dataSourceName))
				return true;
			return false;
		}
		/// <summary>
		/// 增加一个表名格式， 表名[DataSourceName]
		/// </summary>
		public static string GetTableIdentityName(string datasourceName, string tableName)
		{
			if (IsDefaultDataSource(datasourceName))
				return tableName;
			// Example: ("Sales", "Orders") gives "Orders[Sales]", while ("", "Orders") or a name
			// matching "Default" gives plain "Orders".
			return tableName + "[" + datasourceName + "]";
		}
	}

	//========================================
	public class ValidatePeriod : BPMObject
	{
		public ValidatePeriod() { }

		//----------
		private bool _alwaysValid = true;
		/// <summary>
		/// Defaults to true, so a new period accepts every date until this flag is cleared.
		/// </summary>
		public bool AlwaysValid
		{
			get { return _alwaysValid; }
			set { _alwaysValid = value; }
		}

		//----------
		private bool _useFrom = false;
		public bool UseFrom
		{
			get { return _useFrom; }
			set { _useFrom = value; }
		}
		/// <summary>
		/// Captured when the object is constructed, as today's date at midnight.
		/// </summary>
		private DateTime _fromDate = DateTime.Today;
		public DateTime FromDate
		{
			get { return _fromDate; }
			set { _fromDate = value; }
		}

		//-----------
		private bool _useTo = false;
		public bool UseTo
		{
			get { return _useTo; }
			set { _useTo = value; }
		}
		private DateTime _toDate = DateTime.Today;
		public DateTime ToDate
		{
			get { return _toDate; }
			set { _toDate = value; }
		}

		//---------------
		public bool IsActive(DateTime date)
		{
			// When set, the From and To bounds are ignored even if enabled.
			if (AlwaysValid)
				return true;

			// Both bounds are inclusive, and the comparison includes time of day. With ToDate at
			// midnight, a date later that same day fails the next check.
			if (UseFrom && date < FromDate)
				return false;
			if (UseTo && date > ToDate)
				return false;

			return true;
		}

		//-----------------------------
		public override void Write(Package pkg)
		{
            // Five values in a fixed order; Read must consume them identically or later fields
            // take the wrong data.
            pkg.BeginSegment();
            pkg.Write(_alwaysValid);
            pkg.Write(_useFrom);
            pkg.Write(_fromDate);
            pkg.Write(_useTo);
            pkg.Write(_toDate);
            pkg.EndSegment();
        }

		public override void Read(Package pkg)
		{
            Segment seg = pkg.ReadSegment();
            seg.Read(ref _alwaysValid);
            seg.Read(ref _useFrom);
            seg.Read(ref _fromDate);
            seg.Read(ref _useTo);
            seg.Read(ref _toDate);
        }
	}


	//============================
	/// <summary>
	/// 被发布方的路由规则表
	/// </summary>
	public class _BPMRoutingItem : BPMObject
	{
		/// <summary>
		/// All three IDs stay -1 until assigned.
		/// </summary>
		protected int _taskID = -1;
		protected int _fromStepID = -1;
		protected int _toStepID = -1;

		//-------
		public _BPMRoutingItem() { }

		//------
		public int TaskID
		{
			get
			{
				return _taskID;
			}
			set
			{
				_taskID = value;
			}
		}

		public int FromStepID
		{
			get
			{
				return _fromStepID;
			}
			set
			{
				_fromStepID = value;
			}
		}

		public int ToStepID
		{
			get
			{
				return _toStepID;
			}
			set
			{
				_toStepID = value;
			}
		}
		//----------------
		public override void Write(Package pkg)
		{
			// Field order task, from-step, to-step must match Read.
			pkg.BeginSegment();
			pkg.Write(_taskID);
			pkg.Write(_fromStepID);
			pkg.Write(_toStepID);
			pkg.EndSegment();
		}

		public override void Read(Package pkg)
		{
			Segment seg = pkg.ReadSegment();
			seg.Read(ref _taskID);
			seg.Read(ref _fromStepID);
			seg.Read(ref _toStepID);
		}

	} //end class
}

namespace BPM
{
	//======================================
	public class NameChecker
	{
		public static NameCheckResult Check(string name)
		{
			// Only the first character is tested: "9abc" gives NotBeginWithLetter, while "a b!"
			// gives OK.
			if (string.IsNullOrEmpty(name)) return NameCheckResult.Empty;
			if (!Char.IsLetter(name, 0)) return NameCheckResult.NotBeginWithLetter;
			return NameCheckResult.OK;
		}
		public static bool IsValidObjectName(string name)
		{
			NameCheckResult result = NameChecker.Check(name);
			if (result == NameCheckResult.OK)
				return true;
			return false;
		}

		public static bool IsValidMailAddress(string mailaddr)
		{
			if (string.IsNullOrEmpty(mailaddr)) return false;
			return true;
		}
	}
}

namespace BPM.Resources
{
	#region BPMStrings
	/// <summary>
	///  An class access assembly string without using resx file
	///  especially for classlib, for assembly it does not contain a localizable satellite assembly
	/// </summary>
	public class BPMStrings
	{
		private ResourceManager _rm;
		public BPMStrings()
		{
			string dir = null;
			// HttpContext.Current is non-null only inside an ASP.NET request; the resources are
			// then found under the application's bin folder rather than beside the assembly file.
			HttpContext context = HttpContext.Current;
			if (context != null)
			{
				dir = Path.Combine(context.Request.PhysicalApplicationPath, "bin");
			}
			else
			{
				dir = Path.GetDirectoryName(this.GetType().Assembly.Location);
			}

			// Looks for .resources files with base name BPMStrings in the Resources subfolder; a
			// null ResourceSet type selects the default reader.
			_rm = ResourceManager.CreateFileBasedResourceManager("BPMStrings", Path.Combine(dir, "Resources"), null);
		}

		public string this[BPMExceptionType expType]
		{
			get
			{
				try
				{
					// A missing key, or a failure inside the resource manager, gives null here.
					return _rm.GetString(expType.ToString());
				}
				catch
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Unlike the exception-type indexer, a missing key gives an empty string here, and a
		/// lookup failure gives SystemStrings.MissUIResource instead of null.
		/// </summary>
		public string this[string stringName]
		{
			get
			{
				try
				{
					string str = _rm.GetString(stringName);
					if (str == null)
						return string.Empty;
					return str;
				}
				catch
				{
					return SystemStrings.MissUIResource;
				}
			}
		}
	}
	#endregion
}

namespace BPM
{
	/// <summary>
	/// 连接串解析后的数据，包括服务器、用户、密码和端口
	/// </summary>
	public class CnnData : BPMObject
	{
		private string _server;
		public string Server
		{
			set { _server = value; }
			get { return _server; }
		}

		private string _uid;
		public string UID
		{
			set { _uid = value; }
			get { return _uid; }
		}

		private string _password;
		public string Password
		{
			set { _password = value; }
			get { return _password; }
		}

		/// <summary>
		/// 1580 remains unless Parse finds a numeric Port segment.
		/// </summary>
		private int _port = 1580;
		public int Port
		{
			set { _port = value; }
			get { return _port; }
		}

		/// <summary>
		/// Used by Parse, so server, uid and password stay null unless their segment appears.
		/// </summary>
		private CnnData() { }
		public CnnData(string server, string uid, string password)
		{
			this.Server = server;
			this.UID = uid;
			this.Password = password;
		}

		/// <summary>
		/// 语法： segment1[;segment2];,
		/// segment1: Server=<ip[:port]>
		/// segment2: UID=<user name>
		/// segment3: Password=<pwd string>
		/// </summary>
		public static CnnData Parse(string connectionString)
		{
			if (string.IsNullOrEmpty(connectionString))
				throw new BPMException(BPMExceptionType.ConnectionStringEmpty);

			CnnData cnnData = new CnnData();

			// Example: "SERVER=db1; UID = sa ;Port=abc" yields server "db1", uid "sa", a null
			// password and port 1580. Names are trimmed and lowercased, values only trimmed, and
			// unknown names are ignored.
			string[] segments = connectionString.Split(new char[] { ';' });
			foreach (string segment in segments)
			{
				if (!string.IsNullOrEmpty(segment))
				{
					string[] nameValue = segment.Split(new char[] { '=' });
					// A value containing '=' splits into more than two parts, so a segment like
					// "Password=a=b" is skipped entirely.
					if (nameValue.Length != 2 || string.IsNullOrEmpty(nameValue[0]))
						continue;

					string name = nameValue[0].Trim().ToLower();
					string value = nameValue[1].Trim();
					// The server value is stored as written, so any ":port" suffix stays part of
					// it and does not set Port.
					if (name == "server")
					{
						cnnData._server = value;
					}
					else if (name == "uid" || name == "user id")
					{
						cnnData._uid = value;
					}
					else if (name == "password")
					{
						cnnData._password = value;
					}
					else if (name == "port")
					{
						int portTemp = 0;
						// A non-numeric or empty port value leaves the previous port in place; a
						// later valid Port segment overrides an earlier one.
						if (!string.IsNullOrEmpty(value) && int.TryParse(value, out portTemp))
							cnnData._port = portTemp;
					}
				}
			}//end for

			return cnnData;
		}

		public override void Write(Package pkg)
		{
			pkg.BeginSegment();
			// The password is serialized along with the other fields, in the same order that Read
			// uses.
			pkg.Write(_server);
			pkg.Write(_uid);
			pkg.Write(_password);
			pkg.Write(_port);
			pkg.EndSegment();
		}
		public override void Read(Package pkg)
		{
			Segment seg = pkg.ReadSegment();
			seg.Read(ref _server);
			seg.Read(ref _uid);
			seg.Read(ref _password);
			seg.Read(ref _port);
		}
	} //end class

}//end namespace

namespace BPM {
    public class BPMMessageBox
    {
        public static DialogResult Show(string textResourceName, string captionResourceName, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, params string[] list)
        {
            BPM.Resources.UIStrings uis = new BPM.Resources.UIStrings();

            string textTemplate = uis[textResourceName];
            string captionTemplate = uis[captionResourceName];

            string text = textTemplate;
            string caption = captionTemplate;
            // If formatting throws, for example because a template has more placeholders than list
            // supplies, the unformatted template is shown. The text may already be formatted when
            // only the caption fails.
            try
            {
                text = string.Format(textTemplate, list);
                caption = string.Format(captionTemplate, list);
            }
            catch { }

            return MessageBox.Show(text, caption, buttons, icon, defaultButton);
        }
        public static DialogResult Show(string textResourceName, string captionResourceName, MessageBoxButtons buttons, MessageBoxIcon icon, params string[] list)
        {
            // Same as the full overload, with the first button as the default.
            return Show(textResourceName, captionResourceName, buttons, icon, MessageBoxDefaultButton.Button1, list);
        }
    }
}//end class


namespace BPM
{

	/// <summary>
	/// SN(序列号)保存在数据表的一列中， 该定义主要用于SNServer来生成SN， 指定SN所存储在的表名，列名， 以及SN的生成规则
	/// </summary>
	public class SNDefine : BPMObject, ISNContainer
	{
		private string _sntableName = "";
		public string SNTableName
		{
			set { _sntableName = value; }
			get { return _sntableName; }
		}

		private string _sncolumnName = "";
		public string SNColumnName
		{
			set { _sncolumnName = value; }
			get { return _sncolumnName; }
		}

		/// <summary>
		/// The default prefix is an AspxBlock whose text is REQ followed by an embedded
		/// DateTime.Today.ToString("yyyyMM") expression.
		/// </summary>
		private AspxBlock _snPrefix = new AspxBlock("REQ<%=DateTime.Today.ToString(\"yyyyMM\")%>");
		public AspxBlock SNPrefix
		{
			set { _snPrefix = value; }
			get { return _snPrefix; }
		}

		/// <summary>
		/// Defaults of 4 columns, start 1 and increment 1 match the default SNDesc text below,
		/// which shows a four-digit number beginning 0001.
		/// </summary>
		private int _snColumns = 4;
		public int SNColumns
		{
			set { _snColumns = value; }
			get { return _snColumns; }
		}

		private int _snFrom = 1;
		public int SNFrom
		{
			set { _snFrom = value; }
			get { return _snFrom; }
		}

		private int _snIncrement = 1;
		public int SNIncrement
		{
			set { _snIncrement = value; }
			get { return _snIncrement; }
		}

		private string _sndesc = "REQyyyyMM{0001}";
		public string SNDesc
		{
			set { _sndesc = value; }
			get { return _sndesc; }
		}

		#region Serialization
		public override void Write(Package pkg)
		{
			// Seven values, the prefix block among them; Read must take them back in exactly this
			// order.
			pkg.BeginSegment();
			pkg.Write(_sntableName);
			pkg.Write(_sncolumnName);
			pkg.Write(_snPrefix);
			pkg.Write(_snColumns);
			pkg.Write(_snFrom);
			pkg.Write(_snIncrement);
			pkg.Write(_sndesc);
			pkg.EndSegment();
		}

		public override void Read(Package pkg)
		{
			Segment seg = pkg.ReadSegment();
			seg.Read(ref _sntableName);
			seg.Read(ref _sncolumnName);
			seg.Read(ref _snPrefix);
			seg.Read(ref _snColumns);
			seg.Read(ref _snFrom);
			seg.Read(ref _snIncrement);
			seg.Read(ref _sndesc);
		}
		#endregion Serialization

	}//end class
}
