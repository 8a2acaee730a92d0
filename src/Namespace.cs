/*
 * Holds four name constants and two static string helpers for paths that share no state.
 * NamespaceFromFullPath returns the text before the first colon. SplitFullName cuts a name at its
 * last slash or backslash into a folder part and a leaf part.
 */
using System;

namespace BPM
{
    /// <summary>
    /// Summary description for workflowNamespace.
    /// </summary>
    public class Namespace
    {
        public const string	BPMOU					= "BPMOU";
        public const string	LDAP					= "LDAP";
        public const string	FormDataSet	    		= "FormDataSet";
		public const string ImportDataSet			= "ImportDataSet";
        /// <summary>
        /// Gets the namespace of a formal path.
        /// </summary>
        /// <remarks>
        /// A path that has namespace has auth support; otherwise, not support.
        /// </remarks>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string NamespaceFromFullPath(string path)
        {
            // Null, empty or colon-free paths give null. "LDAP:x:y" gives "LDAP" because the first
            // colon is used, and ":x" gives an empty string.
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            int index = path.IndexOf(':');
            if (index == -1)
            {
                return null;
            }

            return path.Substring(0, index);
        }

        /// <summary>
        /// fullName must not be null. Either separator counts, and whichever occurs later in the
        /// string wins.
        /// </summary>
        public static void SplitFullName(string fullName, ref string path, ref string name)
        {
            int backslash = fullName.LastIndexOf('\\');
            int slash = fullName.LastIndexOf('/');
            int sep;

            if (backslash == -1)
            {
                sep = slash;
            }
            else if (slash == -1)
            {
                sep = backslash;
            }
            else
            {
                // For a/b\c the backslash at index 3 is later than the slash at 1, so path is
                // "a/b" and name is "c".
                sep = (backslash >= slash) ? backslash : slash;
            }

            // With no separator, the whole input is the name and the path is empty.
            if (sep == -1)
            {
                path = string.Empty;
                name = fullName;
                return;
            }

            path = fullName.Substring(0, sep);
            // A trailing separator, as in "a/b/", leaves path "a/b" and an empty name.
            if (sep + 1 >= fullName.Length)
            {
                name = string.Empty;
                return;
            }

            name = fullName.Substring(sep + 1);
        }
    }
}
