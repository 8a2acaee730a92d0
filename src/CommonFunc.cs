using System;
using System.Globalization;

namespace BPM
{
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
