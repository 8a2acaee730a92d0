/*
 * Records one step of a task: its IDs, process and node names, the owner, agent and handler
 * accounts with full names, receive and finish times, the chosen action, timing figures and
 * consign IDs. Unset integers hold -1 and unset times hold DateTime.MinValue. Finished and
 * IsConsignStep are derived from these sentinels, and IsHumanProcessed builds on Finished.
 * RecipientAccount and RecipientFullName prefer the agent over the owner. Write and Read carry the
 * same 31 values in one segment and in the same order.
 */
using System;
using System.Security.Cryptography;

namespace BPM
{
    public class _BPMProcStep : BPMObject
    {
        #region Construction
        public _BPMProcStep()
        {
        }
        #endregion

        #region Private Members
        /// <summary>
        /// -1 marks an ID not yet assigned; every other int field here uses the same sentinel
        /// except _timeoutNotifyCount, which starts at 0.
        /// </summary>
        protected int _stepID = -1;
        protected int _taskID = -1;
        protected string _processName;
        protected string _nodeName;
        protected string _ownerAccount;
        protected string _ownerPosition;
        protected string _ownerFullName;
        protected string _agentAccount;
        protected string _agentFullName;
        /// <summary>
        /// MinValue means no time has been recorded; for _finishAt it is what makes Finished false.
        /// </summary>
        protected DateTime _receiveAt = DateTime.MinValue;
        protected DateTime _finishAt = DateTime.MinValue;
        /// <summary>
        /// Backs SelAction; IsHumanProcessed treats an action that begins with "sys" as a system
        /// action.
        /// </summary>
        protected string _setAction;
        protected bool _share;
        protected string _memo;
        /// <summary>
        /// A step defaults to human and not automatic, and IsHumanProcessed checks these two flags
        /// first.
        /// </summary>
        protected bool _isHumanStep = true;
        protected string _handlerAccount;
        protected string _handlerFullName;
        protected string _subNodeName;
        protected bool _autoProcess = false;
        protected string _comments;
        /// <summary>
        /// -1 in the minute fields means no figure has been set, which keeps it apart from a real
        /// 0.
        /// </summary>
        protected int _usedMinutes = -1;
        protected int _usedMinutesWork = -1;
        protected int _recedeFromStep = -1;//退回人环节信息保存
        protected int _timeoutNotifyCount = 0;
        protected int _risedConsignID = -1;
        protected int _belongConsignID = -1;
        protected string _consignOwnerAccount;
        protected DateTime _timeoutFirstNotifyDate = DateTime.MinValue;//第一次超时通知时间
        protected DateTime _timeoutDeadline = DateTime.MinValue;//任务提交过期时间
        protected int _standardMinutesWork = -1;
        protected bool _batchApprove;
        protected IPackableCollection _shareMembers = null;
        #endregion

        #region Public Properties

        /// <summary>
        /// 步骤ID
        /// </summary>
        public int StepID
        {
            get
            {
                return _stepID;
            }
            set
            {
                _stepID = value;
            }
        }

        /// <summary>
        /// 任务ID
        /// </summary>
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

        /// <summary>
        /// 流程的名称
        /// </summary>
        public string ProcessName
        {
            get{ return _processName;}
            set { _processName = value; }
        }

        /// <summary>
        /// 环节名称
        /// </summary>
        public string NodeName
        {
            get { return _nodeName; }
            set { _nodeName = value; }
        }

        /// <summary>
        /// 负责这个步骤的岗位名称
        /// </summary>
        public string OwnerPosition
        {
            get { return _ownerPosition; }
            set { _ownerPosition = value; }
        }

        /// <summary>
        /// 任务的发送者
        /// </summary>
        public string OwnerAccount
        {
            get{ return _ownerAccount; }
            set{ _ownerAccount = value;}
        }

        /// <summary>
        /// 任务的代理者
        /// </summary>
        public string AgentAccount
        {
            get { return _agentAccount; }
            set { _agentAccount = value; }
        }

        /// <summary>
        /// 任务的接收者（有代理者时为代理者，无代理者时为发送者）
        /// </summary>
        public string RecipientAccount
        {
            get {
                // The agent is chosen whenever its account is non-empty. Owner "a" with agent "b"
                // gives "b"; with a null or empty agent account it gives "a".
                if (!String.IsNullOrEmpty(_agentAccount))
                {
                    return _agentAccount;
                }
                return _ownerAccount; 
            }
        }

        /// <summary>
        /// 任务的核定者
        /// </summary>
        public string HandlerAccount
        {
            get { return _handlerAccount; }
            set { _handlerAccount = value; }
        }

        /// <summary>
        /// 发送者全名
        /// </summary>
        public virtual string OwnerFullName
        {
            get { return _ownerFullName; }
            set { _ownerFullName = value; }
        }

        /// <summary>
        /// 代理者全名
        /// </summary>
        public virtual string AgentFullName
        {
            get { return _agentFullName; }
            set { _agentFullName = value; }
        }

        /// <summary>
        /// 接收者全名
        /// </summary>
        public string RecipientFullName
        {
            get
            {
                // The choice follows the agent account, as in RecipientAccount, so the name
                // matches the chosen recipient; an agent account with no agent full name gives
                // that null full name.
                if (!String.IsNullOrEmpty(_agentAccount))
                {
                    return _agentFullName;
                }
                return _ownerFullName;
            }
        }

        /// <summary>
        /// 审核者全名
        /// </summary>
        public virtual string HandlerFullName
        {
            get { return _handlerFullName; }
            set { _handlerFullName = value; }
        }

        /// <summary>
        /// 收到日期时间
        /// </summary>
        public DateTime ReceiveAt
        {
            get { return _receiveAt; }
            set { _receiveAt = value; }
        }

        /// <summary>
        /// 完成日期时间
        /// </summary>
        public DateTime FinishAt
        {
            get { return _finishAt; }
            set { _finishAt = value; }
        }

        /// <summary>
        /// 选择的动作
        /// </summary>
        public string SelAction
        {
            get { return _setAction; }
            set { _setAction = value; }
        }

        /// <summary>
        /// 是否跟踪任务
        /// </summary>
        public bool Share
        {
            get{ return _share;}
            set{ _share = value;}
        }

        /// <summary>
        /// 发送附言
        /// </summary>
        public string Memo
        {
            get { return _memo; }
            set { _memo = value; }
        }

        /// <summary>
        /// 是否是人工任务
        /// </summary>
        public bool IsHumanStep
        {
            get { return _isHumanStep; }
            set { _isHumanStep = value; }
        }

        /// <summary>
        /// 是否处理完成
        /// </summary>
        public bool Finished
        {
            // A step counts as finished once FinishAt holds any value other than
            // DateTime.MinValue.
            get { if (FinishAt == DateTime.MinValue) return false; return true; }
        }

        /// <summary>
        /// 子节点名称
        /// </summary>
        public string SubNodeName
        {
            get { return _subNodeName; }
            set { _subNodeName = value; }
        }

        /// <summary>
        /// 自动执行
        /// </summary>
        public bool AutoProcess
        {
            get { return _autoProcess; }
            set { _autoProcess = value; }
        }

        /// <summary>
        /// 是批量审批中的内容
        /// </summary>
        public bool BatchApprove
        {
            get { return _batchApprove; }
            set { _batchApprove = value; }
        }

        /// <summary>
        /// 处理意见
        /// </summary>
        public string Comments
        {
            get { return _comments; }
            set { _comments = value; }
        }

        /// <summary>
        /// 处理时间（总用时）分钟
        /// </summary>
        public int UsedMinutes
        {
            get { return _usedMinutes; }
            set { _usedMinutes = value; }
        }

        /// <summary>
        /// 工作时间部分用时分钟
        /// </summary>
        public int UsedMinutesWork
        {
            get { return _usedMinutesWork; }
            set { _usedMinutesWork = value; }
        }

        /// <summary>
        /// 回退其他环节
        /// </summary>
        public int RecedeFromStep
        {
            get { return _recedeFromStep; }
            set { _recedeFromStep = value; }
        }

        /// <summary>
        /// 超时次数
        /// </summary>
        public int TimeoutNotifyCount
        {
            get { return _timeoutNotifyCount; }
            set { _timeoutNotifyCount = value; }
        }

        /// <summary>
        /// 提起委派的委派编号
        /// </summary>
        public virtual int RisedConsignID
        {
            // Virtual, like BelongConsignID, so a subclass can supply its own value.
            get { return _risedConsignID; }
            set { _risedConsignID = value; }
        }

        /// <summary>
        /// 所属委派的委派编号
        /// </summary>
        public virtual int BelongConsignID
        {
            get { return _belongConsignID; }
            set { _belongConsignID = value; }
        }
        /// <summary>
        /// 是否是委派环节
        /// </summary>
        public virtual bool IsConsignStep
        {
            // Tests the field rather than the virtual BelongConsignID, so overriding that property
            // does not change this result unless IsConsignStep is also overridden.
            get { if (_belongConsignID != -1) return true; return false; }
        }

        /// <summary>
        /// 委派发起者
        /// </summary>
        public string ConsignOwnerAccount
        {
            get { return _consignOwnerAccount; }
            set { _consignOwnerAccount = value; }
        }

        /// <summary>
        /// 第一次通知时间(仅在任务实际发生了通知以后才取这个值)
        /// </summary>
        public DateTime TimeoutFirstNotifyDate
        {
            get { return _timeoutFirstNotifyDate; }
            set { _timeoutFirstNotifyDate = value; }
        }

        /// <summary>
        /// 每环节过期时间 (根据标准工作时间计算出来的过期起始时间点)
        /// </summary>
        public DateTime TimeoutDeadline
        {
            get { return _timeoutDeadline; }
            set { _timeoutDeadline = value; }
        }

        /// <summary>
        /// 标准工作时间部分用时分钟
        /// </summary>
        public int StandardMinutesWork
        {
            get { return _standardMinutesWork; }
            set { _standardMinutesWork = value; }
        }

        /// <summary>
        /// 是否是被人为处理过的
        /// </summary>
        public bool IsHumanProcessed
        {
            get
            {
                // All four checks must pass: the step is human, not automatic, finished, and has
                // no action starting with "sys". A finished human step with SelAction "sysReject"
                // gives false; with a null or empty action, or "Agree", it gives true.
                if (!IsHumanStep) return false;
                if (AutoProcess) return false;
                if (!Finished) return false;
                // Every SystemAction constant starts with "sys", so a step closed by any of them,
                // such as sysTransfer, does not count as human-processed.
                if (!string.IsNullOrEmpty(SelAction) && SelAction.StartsWith("sys")) return false;
                return true;
            }
        }
        #endregion

        #region IPackable 成员

        public override void Write(Package pkg)
        {
            // The field order here is the wire format: Read must mirror it exactly, and inserting
            // or moving one value shifts every later value.
            pkg.BeginSegment();
            pkg.Write(_stepID);
            pkg.Write(_taskID);
            pkg.Write(_processName);
            pkg.Write(_nodeName);
            pkg.Write(_ownerAccount);
            pkg.Write(_ownerPosition);
            // OwnerFullName, AgentFullName and HandlerFullName are written through their virtual
            // getters, as are RisedConsignID and BelongConsignID below, so a subclass override
            // changes what goes into the package.
            pkg.Write(OwnerFullName);
            pkg.Write(_agentAccount);
            pkg.Write(AgentFullName);
            pkg.Write(_receiveAt);
            pkg.Write(_finishAt);
            pkg.Write(_setAction);
            pkg.Write(_share);
            pkg.Write(_memo);
            pkg.Write(_isHumanStep);
            pkg.Write(_handlerAccount);
            pkg.Write(HandlerFullName);
            pkg.Write(_subNodeName);
            pkg.Write(_autoProcess);
            pkg.Write(_comments);
            pkg.Write(_usedMinutes);
            pkg.Write(_usedMinutesWork);
            pkg.Write(_recedeFromStep);
            pkg.Write(_timeoutNotifyCount);
            pkg.Write(RisedConsignID);
            pkg.Write(BelongConsignID);
            pkg.Write(_consignOwnerAccount);
            pkg.Write(_timeoutFirstNotifyDate);
            pkg.Write(_timeoutDeadline);
            pkg.Write(_standardMinutesWork);
            pkg.Write(_batchApprove);
            pkg.EndSegment();
        }
        public override void Read(Package pkg)
        {
            // Reads straight into the fields in the order Write used, bypassing the virtual
            // setters.
            Segment s = pkg.ReadSegment();
            s.Read(ref _stepID);
            s.Read(ref _taskID);
            s.Read(ref _processName);
            s.Read(ref _nodeName);
            s.Read(ref _ownerAccount);
            s.Read(ref _ownerPosition);
            // Full names and consign IDs land in the backing fields even where a subclass
            // overrides their properties.
            s.Read(ref _ownerFullName);
            s.Read(ref _agentAccount);
            s.Read(ref _agentFullName);
            s.Read(ref _receiveAt);
            s.Read(ref _finishAt);
            s.Read(ref _setAction);
            s.Read(ref _share);
            s.Read(ref _memo);
            s.Read(ref _isHumanStep);
            s.Read(ref _handlerAccount);
            s.Read(ref _handlerFullName);
            s.Read(ref _subNodeName);
            s.Read(ref _autoProcess);
            s.Read(ref _comments);
            s.Read(ref _usedMinutes);
            s.Read(ref _usedMinutesWork);
            s.Read(ref _recedeFromStep);
            s.Read(ref _timeoutNotifyCount);
            s.Read(ref _risedConsignID);
            s.Read(ref _belongConsignID);
            s.Read(ref _consignOwnerAccount);
            s.Read(ref _timeoutFirstNotifyDate);
            s.Read(ref _timeoutDeadline);
            s.Read(ref _standardMinutesWork);
            s.Read(ref _batchApprove);
        }
        #endregion
    };
}
