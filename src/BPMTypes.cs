using System;

namespace BPM
{
    /// <summary>
    /// 异常类型。InformationType, WarningType and ErrorType mark where each range starts, and
    /// BPMException.LogType reads the range of a type from them.
    /// </summary>
    public enum BPMExceptionType
    {
        InformationType = 0x1000,
        UserException,

        WarningType = 0x2000,

        ErrorType = 0x3000,
        ConnectionStringEmpty,
        SocketSendFail,
        SocketReceiveFail,
        PackageSaveError,
        PackageLoadError
    }

    public enum BPMLicenceType
    {
        Unknow
    }

    public enum FlowElementType
    {
    }

    public enum MessageCat
    {
    }

    public enum NodePermision : long
    {
    }

    public enum BPMPermision : long
    {
    }

    /// <summary>
    /// 类型与TypeCode编号的转换
    /// </summary>
    public class BPMConvert
    {
        public static int GetTypeCode(Type type)
        {
            return (int)Type.GetTypeCode(type);
        }

        /// <summary>
        /// The CLR type of a TypeCode number: null for Empty or an unknown number.
        /// </summary>
        public static Type GetType(int typeCode)
        {
            TypeCode code = (TypeCode)typeCode;
            if (code == TypeCode.Empty)
            {
                return null;
            }
            return Type.GetType("System." + code.ToString());
        }
    }
}
