namespace BPM
{
    /// <summary>
    /// Names of system actions. Every value starts with "sys", and IsHumanProcessed relies on that
    /// prefix to tell system actions from user choices.
    /// </summary>
    public class SystemAction
    {
        /// <summary>
        /// 系统动作：重走
        /// </summary>
        public const string Restart = "sysRestart";
        /// <summary>
        /// 系统动作：转办
        /// </summary>
        public const string Transfer = "sysTransfer";
        /// <summary>
        /// 系统动作：跳转
        /// </summary>
        public const string Jump = "sysJump";
        /// <summary>
        /// 系统动作：作废并重走
        /// </summary>
        public const string PickBackRestart = "sysPickBackRestart";
        /// <summary>
        /// 系统动作：驳回
        /// </summary>
        public const string Reject = "sysReject";
        /// <summary>
        /// 系统动作：废弃
        /// </summary>
        public const string Abort = "sysAbort";
        /// <summary>
        /// 系统动作：删除
        /// </summary>
        public const string Delete = "sysDelete";
        /// <summary>
        /// 系统动作：继续
        /// </summary>
        public const string Continue = "sysContinue";
        /// <summary>
        /// 系统动作：回退并重走
        /// </summary>
        public const string RecedeRestart = "sysRecedeRestart";
        /// <summary>
        /// 系统动作：回退并办理
        /// </summary>
        public const string RecedeBack = "sysRecedeBack";
        /// <summary>
        /// 系统动作：分配拥有者
        /// </summary>
        public const string AssignOwner = "sysAssignOwner";
        /// <summary>
        /// 系统动作：超时跳转到超时环节
        /// </summary>
        public const string TimeoutJump = "sysTimeoutJump";

        /// <summary>
        /// Follows the same "sys" prefix as the other actions, so a step finished with it does not
        /// count as human processed.
        /// </summary>
        public const string DirectSend = "sysDirectSend";
    }
}
