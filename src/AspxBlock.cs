using System;

namespace BPM
{
    /// <summary>
    /// 模板文本块: text that may hold &lt;%=expression%&gt; parts, packed as a string like
    /// CodeBlock.
    /// </summary>
    public class AspxBlock : System.MarshalByRefObject
    {
        public AspxBlock()
        { }

        public AspxBlock(string aspxText)
        {
            _aspxText = aspxText;
        }

        internal string AspxTextInner
        {
            get { return _aspxText; }
            set { _aspxText = value; }
        }
        public string AspxText
        {
            get { return _aspxText; }
        }

        protected string _aspxText = string.Empty;

        public Guid GUID
        {
            set { _guid = value; }
            get { return _guid; }
        }
        protected Guid _guid = Guid.Empty;
    }

    /// <summary>
    /// 序列号定义: the table and column that hold the serial number and how it is made.
    /// </summary>
    public interface ISNContainer
    {
        string SNTableName { get; set; }
        string SNColumnName { get; set; }
        AspxBlock SNPrefix { get; set; }
        int SNColumns { get; set; }
        int SNFrom { get; set; }
        int SNIncrement { get; set; }
        string SNDesc { get; set; }
    }
}
