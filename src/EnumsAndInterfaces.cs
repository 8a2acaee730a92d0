/*
 * Declares the delegates, enumerations and interfaces that the rest of the BPM namespace uses for
 * list-change callbacks, workflow settings, designer hot points and package serialization. The
 * enums without explicit values are numbered from zero in declaration order. The packable
 * interfaces pair a collection with items that read and write themselves through a Package.
 */
namespace BPM
{
    using System.Collections;

    /// <summary>
    /// Handler for a change at one position, receiving the collection, the index and the value
    /// involved.
    /// </summary>
    public delegate void BPMListChangeEventHandler(object collection, int index, object value);

    public delegate void BPMListEventHandler(object collection);

    public enum BPMObjectState
    {
        Added,
        Deleted,
        Detached,
        Modified,
        Unchanged
    }

    public enum CandidatePolicy
    {
        Share,
        Candidate,
        Deny
    }

    public enum ColumnExpressField
    {
        DefaultValue,
        SaveValue,
        FilterValue
    }

    public enum ConsignReturnType
    {
        Forward,
        Return
    }

    public enum ConsignRoutingType
    {
        Parallel,
        Serial
    }

    public enum CreateRecordType
    {
        RecordNotExist,
        FirstTimeEnterStep,
        EveryEnterStep
    }

    public enum DBADUpdateType
    {
        Update,
        Insert,
        Delete
    }

    public enum DailyFrequencyType
    {
        EveryDay,
        EveryWorkDay,
        Days
    }

    public enum DeadlineType
    {
        AfterEnterStep,
        AfterTaskCreate,
        Absolute,
        None,
        FirstTimeEnterStep
    }

    /// <summary>
    /// Values run from 0 in declaration order, so FormDataPrepared is 0 and TaskRejected is 18;
    /// inserting or reordering members shifts every later number.
    /// </summary>
    public enum EventType
    {
        FormDataPrepared,
        TaskDeleted,
        OnDataValidate,
        SameRecipientAutoApproved,
        TimeOutAutoProcessed,
        HumanProcess,
        BatchApprove,
        NoRecipientSikp,
        SameRecipientAutoApprove,
        TimeOutAutoProcess,
        BatchApproved,
        Save,
        BeforePostMergeIn,
        OnTimeoutNotify,
        OnTimeoutDeadline,
        OnFiltering,
        TaskAborted,
        TaskApproved,
        TaskRejected
    }

    public enum FileTriggerType
    {
        ImportData,
        AsAttach
    }

    public enum FormDataRelationshipType
    {
        PrimaryKey,
        TaskID,
        FormApplication
    }

    /// <summary>
    /// Unknown is 4, not 0, so an unset FrequencyType defaults to Daily.
    /// </summary>
    public enum FrequencyType
    {
        Daily,
        Weekly,
        Monthly,
        Once,
        Unknown
    }

    public enum GetRootOUsType
    {
        All,
        SameProvider,
        SameOU,
        ImportUserFrom,
        MoveOUTo,
        MoveRoleMemberTo
    }

    public enum GroupMemberType
    {
        User,
        Group
    }

    /// <summary>
    /// Each single point is its own bit, and the composites are ORs of them: ActivityLinkAble 0x55
    /// is the four edge midpoints (1|4|0x10|0x40), ActivitySizeAble 0xaa is the four corners, and
    /// LineEndPoint 0x300 is LineFromPoint|LineToPoint.
    /// </summary>
    public enum HotPointType : long
    {
        None = 0L,
        ActivityRightMiddle = 1L,
        ActivityRightTop = 2L,
        ActivityMiddleTop = 4L,
        ActivityLeftTop = 8L,
        ActivityLeftMiddle = 0x10L,
        ActivityLeftBottom = 0x20L,
        ActivityMiddleBottom = 0x40L,
        ActivityRightBottom = 0x80L,
        ActivityLinkAble = 0x55L,
        ActivitySizeAble = 0xaaL,
        ActivityAll = 0xffL,
        LineFromPoint = 0x100L,
        LineToPoint = 0x200L,
        LineCornerPoint = 0x400L,
        LineMiddlePoint = 0x800L,
        LineEndPoint = 0x300L,
        LineAll = 0xf00L
    }

    public interface IBPMServer
    {
        CnnData CnnData { get; }
    }

    /// <summary>
    /// New items come from GetNewItem and are stored through InterAdd, while Count and the
    /// enumerator expose the items already held.
    /// </summary>
    public interface IPackableCollection
    {
        System.Collections.IEnumerator GetEnumerator();
        void InterAdd(IPackableItem value);
        IPackableItem GetNewItem();
        int Count { get; }
    }

    /// <summary>
    /// Read and Write both go through a Package, so a value written by Write can be restored by
    /// Read only if both handle the same fields in the same order.
    /// </summary>
    public interface IPackableItem
    {
        void Read(Package pkg);
        void Write(Package pkg);
    }

    public enum JoinType
    {
        Normal,
        Vote
    }

    public enum LineType
    {
        Line,
        ZigZag
    }

    public enum MonthlyFrequencyType
    {
        Day,
        Week
    }

    public enum NameCheckResult
    {
        Empty,
        NotBeginWithLetter,
        OK
    }

    public enum NotifyContentType
    {
        TitleAndMessage,
        MessageOnly
    }

    public enum NotifyType
    {
        None,
        Mail,
        SMS
    }

    public enum OutOfOfficeState
    {
        InOffice,
        Out,
        Period
    }

    public enum OutServerElementType
    {
        ServerName,
        SameAsStep,
        TriggerTask
    }

    /// <summary>
    /// Backed by a byte, so each flag value (0 to 2) fits in one byte.
    /// </summary>
    public enum PackageFlag : byte
    {
        InfoList,
        InfoDefine,
        InfoCompiled
    }
}
