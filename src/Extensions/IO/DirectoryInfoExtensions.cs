/*
 * Extension-method front end for DirectoryInfoHelper: each method passes its arguments unchanged
 * to the helper method of the same purpose, so copying, sizing and emptying can be called directly
 * on a DirectoryInfo.
 */
using System.IO;

namespace Alrato.Telamon.Framework.General.Extensions.IO
{
    public static class DirectoryInfoExtensions
    {
        public static void Copy(this DirectoryInfo source, DirectoryInfo target)
        {
            Alrato.Telamon.Framework.General.Helper.IO.DirectoryInfoHelper.CopyDirectory(source, target);
        }

        public static void Copy(this DirectoryInfo source, DirectoryInfo target, bool overwrite)
        {
            Alrato.Telamon.Framework.General.Helper.IO.DirectoryInfoHelper.CopyDirectory(source, target, overwrite);
        }

        public static long GetSize(this DirectoryInfo source, SearchOption searchOption)
        {
            return Alrato.Telamon.Framework.General.Helper.IO.DirectoryInfoHelper.GetSize(source, searchOption);
        }

        public static void Empty(this DirectoryInfo target)
        {
            Alrato.Telamon.Framework.General.Helper.IO.DirectoryInfoHelper.Empty(target);
        }

        /// <summary>
        /// Unlike the one-argument Empty, this keeps every subdirectory and deletes only the files
        /// matching fileFilter, at every depth below target.
        /// </summary>
        public static void Empty(this DirectoryInfo target, string fileFilter)
        {
            Alrato.Telamon.Framework.General.Helper.IO.DirectoryInfoHelper.Empty(target, fileFilter);
        }
    }
}
