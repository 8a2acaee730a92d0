using System;
using System.Globalization;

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

    /// <summary>
    /// 设计器中输入文本的分类与格式化。A text is a number, a variable written as
    /// &lt;%=expression%&gt;, or a literal string stored without quotes.
    /// </summary>
    public class CommonFunc
    {
        private const string VariableBegin = "<%=";
        private const string VariableEnd = "%>";

        public static VariableType GetVarTypeExt(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return VariableType.Unknow;
            }
            if (IsNumber(text))
            {
                return VariableType.Number;
            }
            if (text.Length >= VariableBegin.Length + VariableEnd.Length
                && text.StartsWith(VariableBegin) && text.EndsWith(VariableEnd))
            {
                return VariableType.Variable;
            }
            return VariableType.String;
        }

        /// <summary>
        /// For text that is already script: a string is written in double quotes, and anything
        /// that is neither a number nor quoted is an expression.
        /// </summary>
        public static VariableType GetVarType(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return VariableType.Unknow;
            }
            if (IsNumber(text))
            {
                return VariableType.Number;
            }
            if (text.Length >= 2 && text.StartsWith("\"") && text.EndsWith("\""))
            {
                return VariableType.String;
            }
            return VariableType.Variable;
        }

        /// <summary>
        /// With script true, a string becomes a C# literal and a variable gives its expression;
        /// with script false, the text is shown as written. An empty text gives "".
        /// </summary>
        public static string GetExpressFormat(string text, bool script)
        {
            VariableType kind = GetVarTypeExt(text);
            if (kind == VariableType.Unknow)
            {
                return string.Empty;
            }
            if (!script || kind == VariableType.Number)
            {
                return text;
            }
            if (kind == VariableType.Variable)
            {
                return text.Substring(VariableBegin.Length, text.Length - VariableBegin.Length - VariableEnd.Length).Trim();
            }
            return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        private static bool IsNumber(string text)
        {
            decimal number;
            return decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        }
    }
}
