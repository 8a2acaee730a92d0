/*
 * An exception whose text comes from a resource template chosen by its BPMExceptionType and filled
 * with string parameters. The constructors turn any arguments into strings through FormatMsg. Type
 * and parameters travel two ways: by .NET serialization through GetObjectData and the protected
 * constructor, or by Package segments through Write, Read and the Package constructor, and each
 * pair must agree on keys or order. Message builds the text, and LogType maps the type's numeric
 * value onto an event-log level. The static Report methods show any exception in a message box and
 * hand BPMException instances to ReportErr.
 */
using System;
using System.Text;
using BPM.Resources;
using System.Runtime.Serialization;
using System.CodeDom.Compiler;
using System.Windows.Forms;
using System.Security.Permissions;

namespace BPM
{
    /// <summary>
    /// 提示性异常
    /// </summary>
    [Serializable]
    public class BPMException
        : Exception, IPackableItem
    {
        #region Private Fields
        /// <summary>
        /// Error code whose numeric value picks both the resource template used by Message and the
        /// event-log level returned by LogType.
        /// </summary>
        private BPMExceptionType _expType;
        /// <summary>
        /// Template arguments already turned into strings; Message fills them into {0}, {1} and so
        /// on in array order.
        /// </summary>
        private string[] _params;
        #endregion

        #region 构造函数

        /// <summary>
        /// 创建工作流异常对象
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected BPMException(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
            if (info == null)
                throw new System.ArgumentNullException("info");

            // Keys read here must match those written in GetObjectData: the type as an int, then
            // ParamCount, then Param0 up to Param(n-1).
            _expType = (BPMExceptionType)info.GetInt32("BPMExceptionType");

            int cnt = info.GetInt32("ParamCount");

            _params = new string[cnt];
            for (int i = 0; i < cnt; i++)
            {
                _params[i] = info.GetString("Param" + i.ToString());
            }
        }

        /// <summary>
        /// 序列化
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base data goes first so the standard exception fields are kept, and the extra
            // entries follow; with two parameters the keys are Param0 and Param1.
            base.GetObjectData(info, context);
            info.AddValue("BPMExceptionType", (int)_expType);
            info.AddValue("ParamCount", _params.Length);
            for (int i = 0; i < _params.Length; i++)
            {
                info.AddValue("Param" + i.ToString(), _params[i]);
            }
        }

        /// <summary>
        /// 创建工作流异常对象
        /// </summary>
        /// <param name="type"></param>
        /// <param name="list"></param>
        public BPMException(BPMExceptionType type, params object[] list)
        {
            _expType = type;
            // One string per argument, in order; an empty argument list gives an empty array.
            _params = new string[list.Length];
            for (int i = 0; i < list.Length; i++)
            {
                _params[i] = FormatMsg(list[i]);
            }
        }

        /// <summary>
        /// 创建工作流异常对象
        /// </summary>
        /// <param name="message"></param>
        public BPMException(string message)
            :
            this(BPMExceptionType.UserException, message)
        {
        }

        /// <summary>
        /// 格式化消息字符串
        /// </summary>
        /// <param name="orgObject"></param>
        protected string FormatMsg(object orgObject)
        {
            // Picks a text form by runtime type: exceptions give their Message, compiler results
            // give one line per error, null stays null, strings pass through unchanged and
            // anything else uses ToString.
            if (orgObject is Exception)
            {
                Exception e = orgObject as Exception;
                return e.Message;
            }
            else if (orgObject is CompilerResults)
            {
                CompilerResults results = orgObject as CompilerResults;

                // Each error adds one line: its error number, the quoted source line, then the
                // error text.
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                foreach (CompilerError error in results.Errors)
                {
                    // The source is the file that the first error's FileName names; reading up to
                    // error.Line leaves the line that error points to.
                    string sLine = string.Empty;
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(results.Errors[0].FileName))
                        for (int i = 0; i < error.Line; i++)
                            sLine = sr.ReadLine();
                    // A line starting with "return (" loses those 8 characters and its last 2;
                    // "return (a + b);" has 15 characters, so Substring(8, 5) gives "a + b".
                    if (sLine.StartsWith("return ("))
                        sLine = sLine.Substring(8, sLine.Length - 10);
                    sb.Append(error.ErrorNumber);
                    sb.Append(" \"");
                    sb.Append(sLine);
                    sb.Append("\" ");
                    sb.Append(error.ErrorText);
                    sb.AppendLine();
                }
                return sb.ToString();
            }
            else if (orgObject is System.Data.SqlClient.SqlException)
            {
                System.Data.SqlClient.SqlException e = orgObject as System.Data.SqlClient.SqlException;
                return e.Message;
            }
            else if (orgObject == null)
            {
                // A null argument stays null, and string.Format later renders it as an empty
                // string.
                return null;
            }
            else if (orgObject is string)
            {
                return orgObject as string;
            }
            else
            {
                return orgObject.ToString();
            }
        }
        /// <summary>
        /// 构造包
        /// </summary>
        /// <param name="pkg"></param>
        public BPMException(Package pkg)
        {
            // SeekBody is called before Read takes the exception's segment; both fields are set
            // only by Read.
            pkg.SeekBody();
            Read(pkg);
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// 异常的类型标志（错误码）
        /// </summary>
        public BPMExceptionType ExpetionType
        {
            get { return _expType; }
        }

        /// <summary>
        /// 获得记录日志需要的日志类型
        /// </summary>
        public System.Diagnostics.EventLogEntryType LogType
        {
            get
            {
                int bpmExceptionType = (int)_expType;

                // Types from ErrorType up map to Error and those from WarningType below
                // ErrorType map to Warning; all others map to Information.
                if (bpmExceptionType >= (int)BPMExceptionType.ErrorType)
                {
                    return System.Diagnostics.EventLogEntryType.Error;
                }
                else if (bpmExceptionType >= (int)BPMExceptionType.WarningType)
                {
                    return System.Diagnostics.EventLogEntryType.Warning;
                }
                else
                {
                    return System.Diagnostics.EventLogEntryType.Information;
                }
            }
        }
        #endregion

        #region IPackable 成员
        /// <summary>
        /// 写包
        /// </summary>
        /// <param name="pkg"></param>
        public virtual void Write(Package pkg)
        {
            // One segment holds the type as an int, the parameter count, then each parameter; Read
            // expects exactly this order.
            pkg.BeginSegment();
            pkg.Write((int)_expType);
            pkg.Write(_params.Length);
            for (int i = 0; i < _params.Length; i++)
            {
                pkg.Write(_params[i]);
            }
            pkg.EndSegment();
        }

        /// <summary>
        /// 读包
        /// </summary>
        /// <param name="pkg"></param>
        public virtual void Read(Package pkg)
        {
            // Type defaults to UserException and count to 0 before the reads, and _expType is
            // assigned only after every parameter has been read.
            Segment s = pkg.ReadSegment();
            int type = (int)BPMExceptionType.UserException;
            int count = 0;

            s.Read(ref type);
            s.Read(ref count);
            // A count of 0 gives an empty array, so TryGetParam and serialization never see null.
            _params = new string[count];
            for (int i = 0; i < count; i++)
            {
                s.Read(ref _params[i]);
            }
            _expType = (BPMExceptionType)type;
        }
        #endregion

        /// <summary>
        /// 得到包中某项参数内容
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public string TryGetParam(int index)
        {
            // Out-of-range indexes return an empty string instead of throwing; with two
            // parameters, index 2 or -1 gives "".
            if (index < 0 || index >= _params.Length)
                return string.Empty;
            return _params[index];
        }

        /// <summary>
        /// 得到错误描述
        /// </summary>
        public override string Message
        {
            get
            {
                string strMsg;

                BPMStrings moStrings;
                // A new BPMStrings table is created on every read of Message; its indexer gives
                // the template for the type, or null when there is none.
                moStrings = new BPMStrings();

                strMsg = moStrings[this._expType];
                if (strMsg == null)
                {
                    // With no template, the text names the type and gives its value in lowercase
                    // hex, so a value of 26 appears as 1a.
                    strMsg = string.Format(SystemStrings.MissBPMResource, _expType.ToString(), ((int)_expType).ToString("x"));
                }
                else
                {
                    try
                    {
                        if (_params != null)
                            strMsg = string.Format(strMsg, _params);
                    }
                    catch
                    {
                        // Any format failure produces a mismatch message that includes the type,
                        // its hex value and the raw template.
                        strMsg = string.Format(SystemStrings.ErrorBPMResourceIncorrectParamCount, _expType.ToString(), ((int)_expType).ToString("x"), strMsg);
                    }
                }
                return strMsg;
            }
        }
        #region 报告异常
        /// <summary>
        /// 显示错误通知
        /// </summary>
        /// <param name="strTitleResourceName"></param>
        /// <param name="list"></param>
        protected void ReportErr(string strTitleResourceName, params object[] list)
        {
            // The caption is looked up in UIStrings by resource name and then formatted with list.
            // A format failure is ignored and leaves the unformatted caption, and a null or empty
            // name leaves the caption null.
            UIStrings oResource = new UIStrings();
            string strCaption = null;
            if (!string.IsNullOrEmpty(strTitleResourceName))
            {
                strCaption = oResource[strTitleResourceName];
                try
                {
                    strCaption = string.Format(strCaption, list);
                }
                catch
                {
                }
            }
            // Shown with a warning icon and this exception's Message, whatever the caption turned
            // out to be.
            MessageBox.Show(null, Message, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// 显示错误通知
        /// </summary>
        protected void ReportErr()
        {
            // Passes null as the resource name with an empty list, so the box has no caption.
            ReportErr(null);
        }

        /// <summary>
        /// 发出异常通知
        /// </summary>
        /// <param name="e"></param>
        public static void Report(Exception e, string strTitleResourceName, params object[] list)
        {
            // Builds the caption the same way ReportErr does, then passes it to Report(e,
            // strCaption).
            UIStrings oResource = new UIStrings();
            string strCaption = null;
            if (!string.IsNullOrEmpty(strTitleResourceName))
            {
                strCaption = oResource[strTitleResourceName];
                try
                {
                    strCaption = string.Format(strCaption, list);
                }
                catch
                {
                }
            }
            Report(e, strCaption);
        }

        /// <summary>
        /// 发出异常通知
        /// </summary>
        /// <param name="e"></param>
        public static void Report(Exception e, string strTitle)
        {
            // A BPMException is shown by its own ReportErr, with no caption and a warning icon, so
            // strTitle applies only to other exceptions, which get an information icon.
            if (e is BPMException)
            {
                (e as BPMException).ReportErr();
            }
            else
            {
                MessageBox.Show(null, e.Message, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// 发出异常通知
        /// </summary>
        /// <param name="e"></param>
        public static void Report(Exception e)
        {
            // With a null title, the box for any exception other than BPMException has no caption.
            Report(e, null);
        }
        #endregion
    };
}
