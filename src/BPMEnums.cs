/*
 * Declares the named value sets that the rest of the BPM program passes around. Most are plain
 * ordinal enums, where each member is numbered from zero in the order it is listed. PackageType is
 * different: a few low result codes come first, then a block of request codes, each pinned to an
 * explicit offset from Login. ServerType, ParameterCompareType and ParameterUIBindType give their
 * members power-of-two values, so those members can be combined with bitwise OR. There are no
 * methods or shared state; only the numeric values tie the types to the code that uses them.
 */
namespace BPM
{
	//package 类型
	public enum PackageType
	{
		/// <summary>
		/// Numbering starts at 1, so default(PackageType), which is 0, matches no named member.
		/// </summary>
		UnKnow=1,
		ACK=2,//返回处理成功确认

		Success=3,//boolean/

		/// <summary>
		/// True and Success share the value 3, as do False and Fail at 4. Enum.ToString or
		/// Enum.GetName on 3 may return either name, so compare values, not names.
		/// </summary>
		True=Success,

		Fail=4,

		False=Fail,

		Exception=5,//抛出异常。服务器返回ACK失败确认及异常信息

		ObjectDefine=6,//服务器返回数据对象定义

		BeginTransaction=7,//启动数据交换的服务端事务
		CommitTransaction=8,//提交数据交换的服务端事务
		RollbackTransactoin=9,//回滚数据交换的服务端事务

		/// <summary>
		/// Every request code below is Login plus an explicit offset, which keeps these codes clear
		/// of the result codes 1 to 9. For example, GetFormRootUrl is 4097 + 208 = 4305. The
		/// offsets run from 1 to 208 with no gaps. A new code needs the next free offset, 209.
		/// Reusing an offset would give two names one value, as with True and Success.
		/// </summary>
		Login=(1<<12)+1,//4097 === 1*2^12+1
		/// <summary>
		/// WebLogin is 4098, AnonymousLogin 4099, and so on.
		/// </summary>
		WebLogin=Login+1,

		AnonymousLogin=Login+2,//请求匿名登陆
		Authenticate=Login+3,//发送登陆信息 

		GetSysInfo=Login+4,//获取系统信息
		GetRootOUs=Login+5,//获取系统所有ou
		GetRootOUsExt=Login+6,//获取系统所有ou
		GetChildOUs=Login+7,//获取ou的child ous，不返回孙子ou
		CreateOrg=Login+8,//创建新的公司
		UpdateOrg=Login+9,//更新公司信息
		OpenOU=Login+10,//获取组织结构Unit内容
		AddChildOU=Login+11,//创建子OU
		UpdateOU=Login+12,//更改ou属性
		DeleteOU=Login+13,//删除ou
		RenameOU=Login+14,//修改ou名称
		GetUserExtColumns=Login+15,//获取用户扩展属性列备考
		GetOUMembers=Login+16,//获取ou的成员
		GetOURoles=Login+17,//获取ou的角色
		OpenRole=Login+18,//获取role角色对象的信息
		GetRoleMembers=Login+19,//获取role的成员
		OpenMember=Login+20,//获取member对象的信息
		GetFGOUs=Login+21,//获取 FunGroup下的直属OU
		GetFGYWs=Login+22,//获取FunGroup下的业务组OU
		GetSupervisor=Login+23,//获取上级名字
		GetDirectXS=Login+24,//获取下属
		OpenUser=Login+25,//获取用户信息
		GetUserCommonInfo=Login+26,//获取用户常用信息
		UpdateUser=Login+27,//更改用户详细信息
		ChangePassword=Login+28,//改变密码
		ResetPassword=Login+29,//重置密码
		SetOutOffOffice=Login+30,//设置外出和返回
		AddMember=Login+31,//添加成员
		AddRole=Login+32,//添加角色
		UpdateMember=Login+33,//更改成员属性 
		UpdateRole=Login+34,//更改角色属性
		DeleteRoleAndMembers=Login+35,//删除RSID对象
		MoveRoleAndMembers=Login+36,//移动RSID对象
		CopyRoleAndMembers=Login+37,//复制RSID对象
		MoveOU=Login+38,//移动OU
		CopyOU=Login+39,//复制OU
		GetUserTableListNoUsed=Login+40,//获取用所有户表定义列表

		GetGlobalTableListNoUsed=Login+41,//获取全局表列表

		LoadDefineOfUserTablesNoUsed=Login+42,//读取指定的一些用户表定义

		LoadDefineOfUserTableNoUsed=Login+43,//读取指定的单个用户表定义

		LoadUserTablesNoUsed=Login+44,//批量查询用户表数据

		LoadUserTableNoUsed=Login+45,//查询单个用户表数据

		GetRoleNames=Login+46,//取得角色名列表

		GetLeaderTitles=Login+47,//取得领导头衔列表

		GetDeptLevels=Login+48,//取得部门级别列表

		GetDeptNames=Login+49,//取得部门名列表

		GetFolders=Login+50,//获取一个或多个文件夹

		GetObjectList=Login+51,//获取对象列表

		GetObjectDefine=Login+52,//获取文件夹对象定义

		SaveObjectDefine=Login+53,//更新文件夹对象定义

		SaveObjectDefineFile=Login+54,//上传文件夹对象定义

		ProcessDefine=Login+55,//请求获取工作流文件夹对象定义

		GetProcessProperty=Login+56,//获取工作流程属性

		SetProcessProperty=Login+57,//设置工作流程属性

		GetProcessGlobalTableIdentitys=Login+58,//获取工作流程图全局表的标识

		GetPostInfo=Login+59,//获取提交所需的信息

		GetProcessInfo=Login+60,//获取工作流的信息

		GetDefaultReadForm=Login+61,//获取默认分享阅读所需的信息

		GetFormData=Login+62,//已返回ProcessInfo...包括UserInfo/NodeArray...

		GetFormDataPost=Login+63,//post页面返回时包含ProccessInfo/FormDataset

		GetFormDataRead=Login+64,//阅读页面返回时包含ProccessInfo/FormDataset

		Post=Login+65,

		BeginSimulate=Login+66,

		GetLoginUserPosition=Login+67,//GetUserPosition

		GetMyTaskList=Login+68,

		GetMyTaskListInPath=Login+69,

		GetMyTaskCountInPath=Login+70,

		GetShareTaskList=Login+71,

		GetShareTaskListInPath=Login+72,

		GetShareTaskCountInPath=Login+73,

		GetTaskInProcessSteps=Login+74,

		GetTaskSteps=Login+75,//查询非运行状态时任务各阶段状态

		GetTaskHumanNodes=Login+76,

		GetHistoryTasks=Login+77,//返回历史任务列表

		OpenTask=Login+78,//返回Post或者阅读页

		TaskOptPermCheck=Login+79,//未知

		TaskOptJump=Login+80,

		TaskOptApprove=Login+81,

		TaskOptReject=Login+82,

		TaskOptRecedeRestart=Login+83,

		TaskOptTransfer=Login+84,

		TaskOptAbort=Login+85,

		TaskOptDelete=Login+86,

		TaskOptPickBackRestart=Login+87,

		TaskOptContinue=Login+88,

		TaskOptAssignOwner=Login+89,

		TaskOptPublic=Login+90,

		PickupShareStep=Login+91,//取单分享阶段任务

		PutbackShareStep=Login+92,//放回单分享阶段任务

		PauseTasks=Login+93,

		StopTasks=Login+94,

		ContinueTasks=Login+95,

		RestartTasks=Login+96,//DoProcessInstanceAction

		RecedeToStep=Login+97,//DoProcessInstanceAction

		Test=Login+98,

		GetFileStoreServerDrivers=Login+99,

		GetFileStoreServerFolders=Login+100,

		GetTypeInfos=Login+101,

		GetMethodInfos=Login+102,

		CreateNewFolderByDefault=Login+103,

		RenameFolder=Login+104,

		RenameObject=Login+105,

		DeleteFolder=Login+106,

		DeleteObjects=Login+107,

		IsObjectExist=Login+108,

		//以下为内部方法，交换服务器客户端传输用
		ExtServerConnectTest=Login+109,

		IsAccountExist=Login+110,

		GetLoginSetting=Login+111,

		UploadFile=Login+112,

		GetTaskAttachmentPath=Login+113,

		GetTaskAttachmentList=Login+114,

		GetSnapshots=Login+115,

		GetSnapshotData=Login+116,

		GetSecurityGroups=Login+117,

		GetSecurityGroupUsers=Login+118,

		AddSecurityGroup=Login+119,

		UpdateSecurityGroup=Login+120,

		DeleteSecurityGroup=Login+121,

		RenameSecurityGroup=Login+122,

		GetACL=Login+123,

		SaveACL=Login+124,

		TryGetObjectNameFromSID=Login+125,

		GetSIDFromObjectName=Login+126,

		GetLoginUserToken=Login+127,

		NotifyGetProviders=Login+128,

		PermCanProcess=Login+129,

		GetProcessMessageGroup=Login+130,

		GetDefaultNotifyMessages=Login+131,

		SaveDefaultNotifyMessages=Login+132,

		NotifySettingGet=Login+133,

		NotifySettingSave=Login+134,

		GetUserViewList=Login+135,

		GetProcessEvents=Login+136,

		LoadUserTablePaged=Login+137,

		GetBack=Login+138,

		GetTaskComments=Login+139,

		GetUserPositions=Login+140,

		LoadSettingUserInfoSelfMant=Login+141,

		SaveSettingUserInfoSelfMant=Login+142,

		AttachControlFromStepID=Login+143,

		AttachControlFromProcessName=Login+144,

		OpenStep=Login+145,

		LoginManagerSignOut=Login+146,

		GetActiveUserCount=Login+147,

		GetActiveUsers=Login+148,

		AppLogLoad=Login+149,

		LoadDefineByQuery=Login+150,

		LoadDataPaged=Login+151,

		ReportsGetView=Login+152,

		ReportsGetFinanceMonth=Login+153,

		ReportsGetColumnInfos=Login+154,

		UpdateMemberSetSupervisors=Login+155,

		GetProcessNames=Login+156,

		GetRecedableToSteps=Login+157,

		RecedeBack=Login+158,

		DirectSend=Login+159,

		GetDraftData=Login+160,

		DeleteDraft=Login+161,

		GetDraftAttachmentList=Login+162,

		GetDraftAttachmentPath=Login+163,

		AddExistMember=Login+164,

		ReportsGetQueryParameters=Login+165,

		DataSourceGetProviders=Login+166,

		DataSourceGetTables=Login+167,

		DataSourceGetViews=Login+168,

		DataSourceGetDataSourceNames=Login+169,

		DataSourceLoadTableSchema=Login+170,

		DataSourceLoadTableData=Login+171,

		DataSourceLoadTableDataPaged=Login+172,

		DataSourceGetDataSourceNamesWithCapability=Login+173,

		DataSourceLoadDataSetSchema=Login+174,

		MoveUpMembers=Login+175,

		MoveDownMembers=Login+176,

		CheckPermision=Login+177,

		SetOutOffOfficeAgent=Login+178,

		SetOutOffOfficeNew=Login+179,

		AspxGetResponse=Login+180,

		CheckTaskPermision=Login+181,

		GetProcessRuntimeActivityStepNames=Login+182,

		GetOUExtColumns=Login+183,

		GetMemberParentOU=Login+184,

		FormServiceGetData=Login+185,

		GetStartNodeName=Login+186,

		FormServiceGetFormStateBasicInfo=Login+187,

		RefreshCatch=Login+188,

		GetDBProviderName=Login+189,

		GetParamPerfix=Login+190,

		ClickToProcess=Login+191,

		SaveTaskRules = Login+192,

		GetTaskRules = Login + 193,

		OpenTaskRule = Login + 194, 

		SaveTaskRule =  Login + 195,

		DeleteTaskRule = Login + 196,

		GetTaskTraceInfo = Login + 197,

		GetTaskTraceInfoByTaskID = Login + 198,

		TryOpenUser = Login + 199,

		TryOpenMember = Login + 200,

		GetAllChildObjectNames = Login + 201,

		TryGetOUFromCode = Login + 202, 

		ImportData = Login + 203,

		GetUserToken = Login + 204,

		ExecProcedure = Login + 205,

		GetSystemUserCount = Login + 206,

		GetSystemUsers = Login + 207,

		GetFormRootUrl = Login + 208

	}

	//流程及表单文件夹对象枚举类型
	public enum StoreZoneType
	{
		/// <summary>
		/// Members are numbered implicitly from 0, so System is also default(StoreZoneType).
		/// </summary>
		System,//系统数据字典

		Form,//表单

		Process,//工作流

		ExtServer,//外部服务器

		TimeSheet,

		Dll,

		FormTemplates,

		Reports,
		
		FormService,
		
		/// <summary>
		/// UnKnow gets the value 9 only because it comes last. Inserting a member anywhere above it
		/// shifts UnKnow and every member after the insertion point.
		/// </summary>
		UnKnow
	}

	//域对象类型
	public enum ServerAbility
	{
		/// <summary>
		/// None (0) is the default and has no bits set.
		/// </summary>
		None=0,

		FileStore=1,//文件存储服务器

		ProcessExchange=2,//流程存储及交换服务器

	}
	//目标服的类型，多选
	public enum ServerType
	{
		/// <summary>
		/// Each member below is a distinct bit: Local 1, SQLServer 2, BPMServer 4, FTPServer 8,
		/// DataSourceServer 16. A combination such as SQLServer|BPMServer is 6. Without
		/// FlagsAttribute, ToString on 6 prints "6", not member names.
		/// </summary>
		None=0,
		Local=1,
		SQLServer=1<<1,
		BPMServer=1<<2,
		FTPServer=1<<3,
		DataSourceServer=1<<4,

		/// <summary>
		/// 0xFFFF is 65535, which sets the low 16 bits, so All includes every defined server bit.
		/// For example, (All &amp; FTPServer) == FTPServer.
		/// </summary>
		All=0xFFFF
	}

	/// <summary>
	/// Implicit values run from 0 to 4, with Unknown last at 4.
	/// </summary>
	public enum RuleType
	{
		JoinPassRule,
		JoinRejectRule,
		ValidateRule,
		AutoApproveRule,
		Unknown
	}


	//参与者类型
	public enum ParticipantType
	{
		//直属经理类
		InitiatorDirectLeader,//发起人的直属经理
		StepRecipientDirectLeader,//岗任人的直属经理
		UserDirectLeader,//指定某人的直属经理
		SpecifiedUser,//指定某人
		//部门经理类
		InitiatorDeptLeader,//发起人的指定级别的部门经理
		StepRecipientDeptLeader,//岗任人的指定级别的部门经理
		UserDeptLeader,//指定某人的指定级别的部门经理
		/// <summary>
		/// The group headings above are comments only. Values run in order from
		/// InitiatorDirectLeader 0 to Custom 7 and Unknown 8, so reordering the lines renumbers
		/// them.
		/// </summary>
		Custom,//维护类型
		Unknown
	}

	//参与者定义策略类型
	public enum ParticipantPolicyType
	{
		FirstUser,//首次进入允许修改
		Share,//分享，不允许修改
		All,//所有权限
		SelectFromList,//指定时从指定列表中选人
		SelectFromOrg,//允许自由添加和修改

	}

	//参与者资质基础类型
	public enum ParticipantSpecifiedType
	{
		/// <summary>
		/// Values run in order from Initiator 0 to UsersInRepeatTable 19, and Unknown is 20.
		/// </summary>
		Initiator,//发起人。本步骤兴办者或首任办理者
		StepRecipient,//步骤接受者,在步骤开始时产生
		Leader,//某个领导
		Role,//某个角色
		Member,//某个隶属关系
		User,//某个帐户
		OUNameAndLeaderTitle,//指定的某OU上的具体职务
		OUNameAndRoleName,//指定的某OU上的具体角色
		OUNameAllMember,//指定的某OU上的全部人员
		OULevelAndLeaderTitle,//指定的某级别OU上的具体职务
		OULevelAndRoleName,//指定的某级别OU上的具体角色
		OULevelAllMember,//指定的某级别OU上的全部人员
		LeaderTitle,//全机构具体职务
		RoleName,//全机构具体角色
		SpecDeptAllLeader,//指定的某OU下的全部职务
		SpecDeptAllRole,//指定的某OU下的全部角色
		SpecDeptAllMember,//指定的某OU下的全部人员
		AllCompanyMember,//全部员工
		MembersInRepeatTable,//具体的某些重复表中的成员所隶属的帐户
		UsersInRepeatTable,//具体的某些重复表中的用户
		Unknown,
        }

	//参与者的领导类型
	public enum ParticipantLeaderType
	{
		/// <summary>
		/// Supervisor is 0 and the default; Unknown ends the list at 4.
		/// </summary>
		Supervisor,//指定某人来处理（直属经理）		
		Leader,//指定级别的部门领导
		Role,//指定的部门职务
		SupervisorByLevel,//按某某所在部门的逐级领导
		Unknown,
		}

	//vertex发送者类型
	public	enum ParticipantSponsorType
	{
		/// <summary>
		/// DeptLeader 0 through AllMember 5, then Unknown 6.
		/// </summary>
		DeptLeader,
		DeptRole,
		DeptAllMember,
		Leader,
		Role,
		AllMember,
		Unknown
	}

	//参与者自然人属性枚举
	public enum UserProperty
	{
		/// <summary>
		/// Ordinal positions run from DisplayName 0 to WWWHomePage 12.
		/// </summary>
		DisplayName,
		Description,
		Sex,
		Birthday,
		HRID,//工号
		DateHierd,//入职日期

		Office,//办公室
		CostCenter,//财务核算编码
		OfficePhone,//办公室电话号码
		HomePhone,
		Mobile,//手机号
		EMail,//邮箱地址
		WWWHomePage
		}

	//变量类型
	public enum VariableType 
	{
		/// <summary>
		/// String is 0, so an unset VariableType reads as String, not Unknow (3).
		/// </summary>
		String,
		Number,
		Variable,
		Unknow
	}



	//条件类型
	public enum TransConditionType
	{
		/// <summary>
		/// Here True is 0, the default value. This is not the same number as PackageType.True,
		/// which is 3.
		/// </summary>
		True,
		False,
		NoUse
	}

	// 流程网关阶段类型枚举
	/// <summary>
	/// 流程网关阶段类型枚举
	/// </summary>
	public enum SystemLinkType
	{
		/// <summary>
		/// Reject is 0 and Save is 4.
		/// </summary>
		Reject,//岗位意见为不同意
		RecedeRestart,//打回重办
		RecedeBack,//退回
		DirectSend,//直接发送
		Save,//保存草稿
		}

	//时间限制的流程的时限计算方式
	public enum TimeoutCalendarType
	{
		/// <summary>
		/// StepOwner 0, TaskOwner 1, Specific 2.
		/// </summary>
		StepOwner, TaskOwner, Specific
	}
	
	public enum TimeoutItemType
	{
		/// <summary>
		/// StepTimeoutNotify is 0 and the default.
		/// </summary>
		StepTimeoutNotify,//超时通知
		StepTimeoutProcess,//超时处理
		UnKnow
	}

	//时限超时时间到后自动流程运算方式
	public enum TimeoutActivityType
	{
		/// <summary>
		/// AutoProcess is 0 and Goto is 1.
		/// </summary>
		AutoProcess,//自动处理: 自动跳过|自动补仓|自动终止|自动打回
		Goto,//跳往
	}

	public enum PostResultType
	{
		/// <summary>
		/// Implicit values run from 0 to 6, ending with RecedeRestarted.
		/// </summary>
		HasSentToOtherUsers,//部分
		InWaitingOtherUsers,//等待
		TaskInWaiting,//任务进行中
		TaskFinishedApproved,//终止
		TaskFinishedRejected,
		Saved,//存为草稿
		RecedeRestarted,
	}
	//通用任务状态枚举类型
	public enum TaskState
	{
		/// <summary>
		/// Running is 0, so default(TaskState) is Running.
		/// </summary>
		Running,
		Pause,
		Stopped,
		Aborted,
		Approved,//岗结案
		Rejected,//岗退没
		Deleted,
		Unknow
	}

	//审核进程实例结束类型
	public enum ProcessEndType
	{
		//step finished types, do not change the order!!!
		Approve,//任务结束核准
		/// <summary>
		/// Approve is 0 and Reject is 1, so default(ProcessEndType) is Approve.
		/// </summary>
		Reject,//任务结束否决
		}

	//性别
	public enum Sex
	{
		/// <summary>
		/// Male is 0 and the default; Unknown is 2.
		/// </summary>
		Male,//男
		Female,//女
		Unknown//未知
		}

	//安全资源类型
	public enum SecurityResType
	{
		/// <summary>
		/// After RSID and OU, members go in folder/item pairs: ProcessFolder 2 and Process 3, up to
		/// FormApplicationFolder 8 and FormApplication 9.
		/// </summary>
		RSID,
		OU,
		ProcessFolder,
		Process,
		FormFolder,
		Form,
		ReportFolder,
		Report,
		FormApplicationFolder,
		FormApplication
	}

	public enum PathSplitType
	{
		/// <summary>
		/// All is 0 and the default.
		/// </summary>
		All,
		SelectOne,
		SelectMulti,
	}
	
	public enum ReportViewType
	{
		/// <summary>
		/// GridView 0, ColumnView 1.
		/// </summary>
		GridView,
		ColumnView
	}

	public enum ReportLinkType
	{
		/// <summary>
		/// None is 0 and the default.
		/// </summary>
		None,
		Report,
		FormApplication
	}

}

namespace BPM.Data.Common
{
	public enum DataSourceCapability
	{
		/// <summary>
		/// Get 0, WriteBasic 1, FormSotre 2.
		/// </summary>
		Get,
		WriteBasic,
		FormSotre
	}

	public enum ParameterCompareType
	{
		/// <summary>
		/// Each member is a separate bit, so they combine. For example,
		/// FullCompare|NecessaryCondition is 5, and (5 &amp; LikeCompare) is 0.
		/// </summary>
		FullCompare=0x1,
		LikeCompare=0x2,
		NecessaryCondition=0x4,
		OptionCondition=0x8,
	}

	public enum ParameterUIBindType
	{
		/// <summary>
		/// Empty is 0, so it cannot be found with a bit test; check it with equality.
		/// </summary>
		Empty = 0,
		QuickSearch = 1,
		AdvancedSearch = 2,
		/// <summary>
		/// Both is 3, which equals QuickSearch|AdvancedSearch. A value of Both therefore passes a
		/// bit test for either of them.
		/// </summary>
		Both = 3,
		/// <summary>
		/// StartDate 4 and EndDate 8 take their own bits and do not overlap the search bits.
		/// </summary>
		StartDate = 4,
		EndDate = 8,
		/// <summary>
		/// 0xF000 is 61440, which fills bits 12 to 15. It stays apart from the low bits 0 to 3 used
		/// above.
		/// </summary>
		InternalParameter = 0xF000
	}
}

namespace BPM
{

	/// <summary>
	/// Exclude (3) shares bits with All (1) and Include (2), so only an equality test tells the
	/// three apart. Empty is 0 and the default.
	/// </summary>
	public enum TaskRuleProcessDefineType
	{
		Empty=0,
		All=0x0001,
		Include=0x0002,
		Exclude=0x0003,
	}
}
