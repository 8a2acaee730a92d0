/*
 * Classifies file names as form pages or DLLs by their extension, and excludes a few reserved page
 * names from the forms.
 */
using System;

namespace BPM
{
    /// <summary>
    /// 文件名类型检查器
    /// </summary>
    public class FileTypeChecker
    {
        public static bool IsFormFile(string fileName)
        {
            // Extensions are matched case-sensitively, while the reserved names are compared to
            // the whole string ignoring case. So "POST.ASPX" fails the extension test, "Post.aspx"
            // is excluded, and "dir/post.aspx" still counts as a form.
            if (fileName.EndsWith(".aspx") || fileName.EndsWith(".htm") ||
                fileName.EndsWith(".html") || fileName.EndsWith(".asp"))
            {
                // 保留名排除
                if (string.Compare(fileName, "post.aspx", true) == 0 ||
                    string.Compare(fileName, "process.aspx", true) == 0 ||
                    string.Compare(fileName, "read.aspx", true) == 0 ||
                    string.Compare(fileName, "designerassist.aspx", true) == 0 ||
                    string.Compare(fileName, "formapplication.aspx", true) == 0)
                {
                    return false;
                }
                // 是表单
                return true;
            }
            // 非表单文件
            return false;
        }

        public static bool IsDllFile(string fileName)
        {
            if (fileName.EndsWith(".dll"))
            {
                return true;
            }
            return false;
        }
    }
}
