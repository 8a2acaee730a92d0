/*
 * Defines serializable data objects for a process-management system: a task-list entry, a
 * recurrence schedule, a report chart series and a report column. It also defines enums for
 * command kinds, attachment permissions and filters, ACE role kinds and text encodings. Each
 * BPMObject subclass has a Write method that packs its fields into a Package segment in a fixed
 * order. Its Read method takes one Segment back and fills the same fields in the same order. That
 * order is the only thing tying the two sides together, so a field added, removed or moved in one
 * method must be changed identically in the other.
 */
using System;
using System.Data.SqlClient;

namespace BPM
{
	public enum BPMCommandType
	{
		Report,		// 报表
		Query,		// 查询
		Log,		// 日志
	}

	/// <summary>
	/// 任务清单中的项目定义。
	/// </summary>
	public class _BPMTaskListItem : BPMObject
	{
		/// <summary>
		/// Fields are protected so derived types can reach them directly. Write and Read walk these
		/// fields in a matching sequence.
		/// </summary>
		protected string			_processName;
		protected string			_ownerPosition;
		protected string			_ownerAccount;
		protected string			_ownerFullName;
		protected string			_agentAccount;
		protected string			_agentFullName;

		protected string			_description;

		protected string			_stepName;

		protected bool				_share;
		protected TaskState			_taskState;

		protected string			_serialNum;

		protected int				_timeoutNotifyCount;

		/// <summary>
		/// IDs start at -1 and dates at DateTime.MinValue, so an item that was never set or read
		/// still has recognisable "unset" values rather than 0 or today.
		/// </summary>
		protected int				_taskid = -1;
		protected int				_stepid = -1;
		protected DateTime			_createAt = System.DateTime.MinValue;
		protected DateTime			_receiveAt = System.DateTime.MinValue;
		protected DateTime			_timeoutFirstNotifyDate = System.DateTime.MinValue;
		protected DateTime			_timeoutDeadline = DateTime.MinValue;

		/// <summary>
		/// 创建一个新的实例。
		/// </summary>
		public _BPMTaskListItem()
		{
		}

		/// <summary>
		/// 活动任务的ID。
		/// </summary>
		public int TaskID
		{
			set
			{
				_taskid = value;
			}
			get
			{
				return _taskid;
			}
		}

		/// <summary>
		/// 活动任务所属的步骤ID。
		/// </summary>
		public int StepID
		{
			set
			{
				_stepid = value;
			}
			get
			{
				return _stepid;
			}
		}

		/// <summary>
		/// 步骤名称。
		/// </summary>
		public string StepName
		{
			set
			{
				_stepName = value;
			}
			get
			{
				return _stepName;
			}
		}

		/// <summary>
		/// 流程名称。
		/// </summary>
		public string ProcessName
		{
			set
			{
				_processName = value;
			}
			get
			{
				return _processName;
			}
		}

		/// <summary>
		/// 活动任务拥有者的职位。
		/// </summary>
		public string OwnerPosition
		{
			set
			{
				_ownerPosition = value;
			}
			get
			{
				return _ownerPosition;
			}
		}

		/// <summary>
		/// 活动任务拥有者的账号。
		/// </summary>
		public string OwnerAccount
		{
			set
			{
				_ownerAccount = value;
			}
			get
			{
				return _ownerAccount;
			}
		}

		/// <summary>
		/// 活动任务代理者的账号。
		/// </summary>
		public string AgentAccount
		{
			set
			{
				_agentAccount = value;
			}
			get
			{
				return _agentAccount;
			}
		}

		/// <summary>
		/// 活动任务拥有者的全名。
		/// </summary>
		public virtual string OwnerFullName
		{
			set
			{
				_ownerFullName = value;
			}
			get
			{
				return _ownerFullName;
			}
		}

		/// <summary>
		/// 活动任务拥有者的显示名。
		/// </summary>
		public string OwnerDisplayName
		{
			get
			{
				// Prefers the full name and falls back to the account when the full name is null
				// or empty. For example, a full name of "" with account "u01" yields "u01". If
				// both are missing, the result is whatever OwnerAccount holds, possibly null.
				if (!String.IsNullOrEmpty(OwnerFullName))
				{
					return OwnerFullName;
				}

				return OwnerAccount;
			}
		}

		/// <summary>
		/// 活动任务代理者的全名。
		/// </summary>
		public virtual string AgentFullName
		{
			set
			{
				_agentFullName = value;
			}
			get
			{
				return _agentFullName;
			}
		}

		/// <summary>
		/// 活动任务代理者的显示名。
		/// </summary>
		public string AgentDisplayName
		{
			get
			{
				// Same fallback rule as OwnerDisplayName, applied to the agent: AgentFullName if
				// non-empty, otherwise AgentAccount.
				if (!String.IsNullOrEmpty(AgentFullName))
				{
					return AgentFullName;
				}

				return AgentAccount;
			}
		}

		/// <summary>
		/// 活动任务创建时间。
		/// </summary>
		public DateTime CreateAt
		{
			set
			{
				_createAt = value;
			}
			get
			{
				return _createAt;
			}
		}

		/// <summary>
		/// 活动任务的描述。
		/// </summary>
		public string Description
		{
			set
			{
				_description = value;
			}
			get
			{
				return _description;
			}
		}

		/// <summary>
		/// 活动任务的接收时间。
		/// </summary>
		public DateTime ReceiveAt
		{
			set
			{
				_receiveAt = value;
			}
			get
			{
				return _receiveAt;
			}
		}

		/// <summary>
		/// 是否为共享任务。
		/// </summary>
		public bool Share
		{
			set
			{
				_share = value;
			}
			get
			{
				return _share;
			}
		}

		/// <summary>
		/// 任务状态。
		/// </summary>
		public TaskState TaskState
		{
			set
			{
				_taskState = value;
			}
			get
			{
				return _taskState;
			}
		}

		/// <summary>
		/// 任务序号
		/// </summary>
		public string SerialNum
		{
			get{return _serialNum;}
			set{_serialNum = value;}
		}

		public DateTime TimeoutFirstNotifyDate
		{
			set
			{
				_timeoutFirstNotifyDate = value;
			}
			get
			{
				return _timeoutFirstNotifyDate;
			}
		}

		public DateTime TimeoutDeadline
		{
			set
			{
				_timeoutDeadline = value;
			}
			get
			{
				return _timeoutDeadline;
			}
		}

		public int TimeoutNotifyCount
		{
			set
			{
				_timeoutNotifyCount = value;
			}
			get
			{
				return _timeoutNotifyCount;
			}
		}
      /// <summary>
		/// 用所提供的打包器将本对象打包。
		/// </summary>
		/// <param name="pkg">用来打包本对象的打包器。</param>
		public override void Write(Package pkg)
		{
			// Everything is packed into one segment that Read later obtains with ReadSegment. The
			// sequence from _taskid to _timeoutNotifyCount is the wire layout.
			pkg.BeginSegment();

			pkg.Write(_taskid);
			pkg.Write(_stepid);
			pkg.Write(_processName);
			pkg.Write(_ownerPosition);
			pkg.Write(_ownerAccount);
			// Packs the virtual property rather than the field, so a subclass that overrides
			// OwnerFullName or AgentFullName sends its computed value. Read stores the incoming
			// value straight into the backing field.
			pkg.Write(OwnerFullName);
			pkg.Write(_agentAccount);
			pkg.Write(AgentFullName);
			pkg.Write(_createAt);
			pkg.Write(_description);

			pkg.Write(_stepName);

			pkg.Write(_receiveAt);

			pkg.Write(_share);
			// The state is written through WriteIEnum, and Read pairs it with seg.Read(ref
			// _taskState) at the same position.
			pkg.WriteIEnum(_taskState);

			pkg.Write(_serialNum);

			pkg.Write(_timeoutFirstNotifyDate);
			pkg.Write(_timeoutDeadline);
			pkg.Write(_timeoutNotifyCount);

			pkg.EndSegment();
		}

		/// <summary>
		/// 用所提供的打包器将本对象的信息解压缩。
		/// </summary>
		/// <param name="pkg">用来将本对象解压缩的打包器。</param>
		public override void Read(Package pkg)
		{
			// Reads values in exactly the order Write emitted them; the read side has no closing
			// call matching EndSegment.
			Segment seg = pkg.ReadSegment();

			seg.Read(ref _taskid);
			seg.Read(ref _stepid);
			seg.Read(ref _processName);
			seg.Read(ref _ownerPosition);
			seg.Read(ref _ownerAccount);
			seg.Read(ref _ownerFullName);
			seg.Read(ref _agentAccount);
			seg.Read(ref _agentFullName);
			seg.Read(ref _createAt);
			seg.Read(ref _description);
			seg.Read(ref _stepName);

			seg.Read(ref _receiveAt);

			seg.Read(ref _share);
			seg.Read(ref _taskState);

			seg.Read(ref _serialNum);

			seg.Read(ref _timeoutFirstNotifyDate);
			seg.Read(ref _timeoutDeadline);
			seg.Read(ref _timeoutNotifyCount);
		}
	}

	/// <summary>
	/// Holds recurrence settings for daily, weekly and monthly schedules side by side. Write and
	/// Read pack every group regardless of which FrequencyType is selected, so the settings of
	/// inactive modes survive a round trip.
	/// </summary>
	public class _Frequency: BPMObject
	{
		protected FrequencyType _frequencyType			= FrequencyType.Daily;
		protected DateTime _time						= new DateTime(2000,1,1,9,0,0);		//只用到时分
		/// <summary>
		/// Defaults to the date on which the instance is constructed, not a fixed date.
		/// </summary>
		protected DateTime _startdate					= System.DateTime.Today;
		//每天 Daily
		protected DailyFrequencyType _dailyFrequencyType	= DailyFrequencyType.EveryWorkDay;
		/// <summary>
		/// The daily interval, with a default of 1, is packed as a plain int whatever the daily
		/// frequency type is.
		/// </summary>
		protected int _dailyDays						= 1;
		protected string _dailyTimeSheetName			= string.Empty;
		//每周 Weekly
		protected int _weeklyWeeks						= 1;
		//0代表周日
		protected bool[] _weeklyWeekDays				= new bool[]{true,true,true,true,true,true,true};
		//每月 Monthly
		protected MonthlyFrequencyType _monthlyFrequencyType	= MonthlyFrequencyType.Week;
		protected int _monthlyDay						= 1;
		protected int _monthlyWeekNo					= 1;
		protected int _monthlyWeekDay					= 0;	//0代表周日
		//1月~12月
		protected bool[] _monthlymonths					= new bool[]{true,true,true,true,true,true,true,true,true,true,true,true};

		public FrequencyType FrequencyType
		{
			set{_frequencyType = value;}
			get{return _frequencyType;}
		}
		public DateTime Time
		{
			set{this._time = value;}
			get{return _time;}
		}
		public DateTime StartDate
		{
			set{_startdate = value;}
			get{return _startdate;}
		}
		public DailyFrequencyType DailyFrequencyType
		{
			set{_dailyFrequencyType = value;}
			get{return _dailyFrequencyType;}
		}
		public int DailyDays
		{
			set{_dailyDays = value;}
			get{return _dailyDays;}
		}
		public string DailyTimeSheetName
		{
			set{_dailyTimeSheetName = value;}
			get{return _dailyTimeSheetName;}
		}
		public int WeeklyWeeks
		{
			set{_weeklyWeeks = value;}
			get{return _weeklyWeeks;}
		}
		/// <summary>
		/// 获取每周指定的周 0代表周日 1~6
		/// </summary>
		public bool[] WeeklyWeekDays
		{
			// There is no setter; the getter returns the array itself, so callers change weekdays
			// by assigning elements. All seven entries default to true, and index 0 is Sunday.
			get{return _weeklyWeekDays;}
		}
		public MonthlyFrequencyType MonthlyFrequencyType
		{
			set{_monthlyFrequencyType = value;}
			get{return _monthlyFrequencyType;}
		}
		public int MonthlyDay
		{
			set{_monthlyDay = value;}
			get{return _monthlyDay;}
		}
		public int MonthlyWeekNo
		{
			set{_monthlyWeekNo = value;}
			get{return _monthlyWeekNo;}
		}
		public int MonthlyWeekDay
		{
			set{_monthlyWeekDay = value;}
			get{return _monthlyWeekDay;}
		}
		/// <summary>
		/// 获取每月指定的月，1~12月
		/// </summary>
		public bool[] MonthlyMonths
		{
			// Like WeeklyWeekDays, this returns the live array of twelve entries, all true by
			// default, which callers edit in place.
			get{return _monthlymonths;}
		}

		/// <summary>
		/// Arrays are packed element by element using their current Length, with no count written
		/// first. Read loops over the lengths of this instance's own arrays. Both ends therefore
		/// need arrays of 7 and 12 entries, or every later value is shifted.
		/// </summary>
		public override void Write(Package pkg)
		{
			pkg.BeginSegment();
			pkg.WriteIEnum(_frequencyType);
			pkg.Write(_time);
			pkg.Write(_startdate);

			pkg.WriteIEnum(_dailyFrequencyType);
			pkg.Write(_dailyDays);

			pkg.Write(_weeklyWeeks);
			int n = _weeklyWeekDays.Length;
			for (int i=0;i<n;i++)
			{
				pkg.Write(_weeklyWeekDays[i]);
			}

			pkg.WriteIEnum(_monthlyFrequencyType);
			pkg.Write(_monthlyDay);
			pkg.Write(_monthlyWeekNo);
			pkg.Write(_monthlyWeekDay);
			n = _monthlymonths.Length;
			for (int i=0;i<n;i++)
			{
				pkg.Write(_monthlymonths[i]);
			}
			pkg.Write(_dailyTimeSheetName);		//放在最后为了兼容2.1版本

			pkg.EndSegment();
		}

		public override void Read(Package pkg)
		{
			// Mirrors Write field for field. Array elements are read by ref straight into the
			// existing arrays, so no new arrays are allocated.
			Segment seg = pkg.ReadSegment();

			seg.Read(ref _frequencyType);
			seg.Read(ref _time);
			seg.Read(ref _startdate);
			seg.Read(ref _dailyFrequencyType);
			seg.Read(ref _dailyDays);
			seg.Read(ref _weeklyWeeks);
			int n = _weeklyWeekDays.Length;
			for (int i=0;i<n;i++)
			{
				seg.Read(ref _weeklyWeekDays[i]);
			}

			seg.Read(ref _monthlyFrequencyType);
			seg.Read(ref _monthlyDay);
			seg.Read(ref _monthlyWeekNo);
			seg.Read(ref _monthlyWeekDay);
			n = _monthlymonths.Length;
			for (int i=0;i<n;i++)
			{
				seg.Read(ref _monthlymonths[i]);
			}
			seg.Read(ref _dailyTimeSheetName);		//放在最后为了兼容2.1版本
		}

	}

	/// <summary>
	/// BPM附件设置是否有修改权限、设置范围类型
	/// </summary>
	public enum AttachPermisionType
	{
		/// <summary>
		/// Each right is a distinct bit, so rights combine with bitwise OR. FullControl is 1|2|4|8
		/// = 15. A single right is tested with a mask; for example, Read|Modify = 5, and 5 &amp;
		/// Delete == 0 means delete is not granted. None is 0.
		/// </summary>
		Read = 1,
		Add = 2,
		Modify = 4,
		Delete = 8,
		FullControl = Read|Add|Modify|Delete,
		None = 0
	}


	/// <summary>
	/// BPM附件支持的类型
	/// </summary>
	public enum AttachFileTypeControl
	{
		/// <summary>
		/// 限制所有类型
		/// </summary>
		All	= 0,
		/// <summary>
		/// 只允许指定的文件类型
		/// </summary>
		Include	= 1,
		/// <summary>
		/// 不允许指定的文件类型
		/// </summary>
		Exclude	= 2
	}

	/// <summary>
	/// BPM附件属性：明细类型 
	/// </summary>
	public enum AttachPromptType
	{
		/// <summary>
		/// 提示
		/// </summary>
		Prompt	= 0,
		/// <summary>
		/// 禁止提交
		/// </summary>
		DenySubmit	= 1
	}

	/// <summary>
	/// 报告中趋势图列表的绘制线。
	/// </summary>
	public class ReportSeries : BPMObject
	{
		/// <summary>
		/// Describes one plotted line: a display name, the report column supplying its values and
		/// the line color.
		/// </summary>
		private string _name;
		private string _dataColumnName;
		private System.Drawing.Color _color;
		
		public string Name
		{
			set { _name = value; }
			get { return _name; }
		}

		public string DataColumnName
		{
			set { _dataColumnName = value; }
			get { return _dataColumnName; }
		}

		public System.Drawing.Color Color
		{
			set { _color = value; }
			get { return _color; }
		}

		/// <summary>
		/// 用指定的打包器将本实例打包。
		/// </summary>
		/// <param name="pkg">用来将本实例打包的打包器。</param>
		public override void Write(Package pkg)
		{
			pkg.BeginSegment();

			pkg.Write(_name);
			pkg.Write(_dataColumnName);
			// The color is packed as a single value through Package's overload for
			// System.Drawing.Color, and Read restores it with the matching Segment overload.
			pkg.Write(_color);

			pkg.EndSegment();
		}

		/// <summary>
		/// 用指定的打包器将本实例解压缩。
		/// </summary>
		/// <param name="pkg">用来将本实例解压缩的打包器</param>
		public override void Read(Package pkg)
		{
			Segment seg = pkg.ReadSegment();

			seg.Read(ref _name);
			seg.Read(ref _dataColumnName);
			seg.Read(ref _color);
		}
	}

	/// <summary>
	/// 报告中的列定义。
	/// </summary>
	public class ReportColumnInfo : BPMObject
	{
		private string _columnName;
		private System.Type _dataType;
		private string _displayName;
		private ReportLinkType _linkType;
		private string _linkTo;
		private MapItemCollection _parameterMaps;

		/// <summary>
		/// 报告中列的名称。
		/// </summary>
		public string ColumnName
		{
			set { _columnName = value; }
			get { return _columnName; }
		}

		public System.Type DataType
		{
			set { _dataType = value; }
			get { return _dataType; }
		}

		/// <summary>
		/// 报告中列的显示名用来显示在相应的列上。
		/// </summary>
		public string DisplayName
		{
			set { _displayName = value; }
			get { return _displayName; }
		}

		/// <summary>
		/// 报告中的列链到的类型。
		/// </summary>
		public ReportLinkType LinkType
		{
			set { _linkType = value; }
			get { return _linkType; }
		}

		/// <summary>
		/// 报告中列链接到的内容。
		/// </summary>
		public string LinkTo
		{
			set { _linkTo = value; }
			get { return _linkTo; }
		}

		/// <summary>
		/// 执行链接时，用来构造参数的映射集合
		/// </summary>
		public MapItemCollection ParameterMaps
		{
			// Lazily creates an empty collection, so this getter never returns null. Write and
			// Read both go through the getter, so a column with no maps still packs an empty
			// collection, and Read always has an instance to fill.
			get
			{ 
				if (_parameterMaps == null)
					_parameterMaps = new MapItemCollection();

				return _parameterMaps;
			}

			set{_parameterMaps = value;}
		}

		/// <summary>
		/// 用指定的打包器将本实例打包。
		/// </summary>
		/// <param name="pkg">用来将本实例打包的打包器。</param>
		public override void Write(Package pkg)
		{
			pkg.BeginSegment(1);

			pkg.Write(_columnName);
			// The System.Type is not packed directly: it is reduced to a type code here, and Read
			// turns it back with BPMConvert.GetType. Only types those two conversions map both
			// ways survive a round trip.
			pkg.Write(BPM.BPMConvert.GetTypeCode(_dataType));
			pkg.Write(_displayName);
			pkg.WriteIEnum(_linkType);
			pkg.Write(_linkTo);

			// The parameter maps are written after EndSegment, outside this column's segment. Read
			// likewise reads them from pkg after taking its segment, so the two steps must stay in
			// this order on both sides.
			pkg.EndSegment();

			pkg.Write(this.ParameterMaps);
		}

		/// <summary>
		/// 用指定的打包器将本实例解压缩。
		/// </summary>
		/// <param name="pkg">用来将本实例解压缩的打包器</param>
		public override void Read(Package pkg)
		{
			Segment seg = pkg.ReadSegment();

			seg.Read(ref _columnName);

			// The variable is given the String code first because passing it by ref requires a
			// definitely assigned variable.
			int typecode = (int)TypeCode.String;
			seg.Read(ref typecode);

			_dataType = BPM.BPMConvert.GetType(typecode);

			seg.Read(ref _displayName);
			seg.Read(ref _linkType);
			seg.Read(ref _linkTo);
			
			// Fills the collection returned by the getter rather than replacing it, so an existing
			// ParameterMaps instance receives the packed maps.
			pkg.Read(this.ParameterMaps);
		}
	}

	/// <summary>
	/// BPMObject 服务器端的ACE角色类型
	/// </summary>

	public enum ACERoleType
	{
		/// <summary>
		/// 角色类型为个人
		/// </summary>
		UserSID	= 0,
		/// <summary>
		/// 角色类型为组
		/// </summary>
		GroupSID	= 1,
		/// <summary>
		/// 角色类型为OU
		/// </summary>
		OUSID	= 2,
		/// <summary>
		/// 角色类型为自定义代码
		/// </summary>
		CustomCode	= 3
	}

	/// <summary>
	/// 编码定义。
	/// </summary>
	public enum BPMEncodeType
	{
		/// <summary>
		/// The values are the standard numeric code page identifiers for these encodings; for
		/// example, 65001 is UTF-8 and 1200 is UTF-16 little-endian.
		/// </summary>
		GB2312	= 936,
		BIG5	= 950,
		JIS		= 932,
		UTF8	= 65001,
		Unicode	= 1200
	}
}  
