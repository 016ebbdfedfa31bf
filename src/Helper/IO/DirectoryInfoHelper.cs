using System;
using System.Collections.Generic;
using System.IO;

namespace Alrato.Telamon.Framework.General.Helper.IO
{
    /// <summary>
    /// Recursive copy, size and delete helpers built on DirectoryInfo and FileInfo.
    /// </summary>
    public static class DirectoryInfoHelper
    {
        ///<summary>
        ///Copies this <see cref="DirectoryInfo"/> to another <see cref="DirectoryInfo"/> object that points to the target directory.
        /// Also creates the target directory if it does not exist.
        ///</summary>
        ///<param name="sourcePath">From <see cref="DirectoryInfo"/> that points to the source directory.</param>
        ///<param name="targetPath">To <see cref="DirectoryInfo"/> that points to the target directory.</param>
        public static void CopyDirectory(string sourcePath, string targetPath)
        {
            DirectoryInfoHelper.CopyDirectory(sourcePath, targetPath, false);
        }

        ///<summary>
        ///Copies this <see cref="DirectoryInfo"/> to another <see cref="DirectoryInfo"/> object that points to the target directory.
        ///Also creates the target directory if it does not exist.
        ///</summary>
        ///<param name="sourcePath">From <see cref="DirectoryInfo"/> that points to the source directory.</param>
        ///<param name="targetPath">To <see cref="DirectoryInfo"/> that points to the target directory.</param>
        ///<param name="overwrite"></param>
        public static void CopyDirectory(string sourcePath, string targetPath, bool overwrite)
        {
            CopyDirectory(new DirectoryInfo(sourcePath), new DirectoryInfo(targetPath), overwrite);
        }

        ///<summary>
        ///Copies this <see cref="DirectoryInfo"/> to another <see cref="DirectoryInfo"/> object that points to the target directory.
        /// Also creates the target directory if it does not exist.
        ///</summary>
        ///<param name="source">From <see cref="DirectoryInfo"/> that points to the source directory.</param>
        ///<param name="target">To <see cref="DirectoryInfo"/> that points to the target directory.</param>
        public static void CopyDirectory(DirectoryInfo source, DirectoryInfo target)
        {
            DirectoryInfoHelper.CopyDirectory(source, target, false);
        }

        ///<summary>
        ///Copies this <see cref="DirectoryInfo"/> to another <see cref="DirectoryInfo"/> object that points to the target directory.
        ///Also creates the target directory if it does not exist.
        ///</summary>
        ///<param name="source">From <see cref="DirectoryInfo"/> that points to the source directory.</param>
        ///<param name="target">To <see cref="DirectoryInfo"/> that points to the target directory.</param>
        ///<param name="overwrite"></param>
        public static void CopyDirectory(DirectoryInfo source, DirectoryInfo target, bool overwrite)
        {
            // The target must exist before FileInfo.CopyTo can write into it; nested targets are
            // created the same way by the recursive call.
            if (!target.Exists)
                target.Create();

            var files = source.GetFiles();
            foreach (var file in files)
                file.CopyTo(Path.Combine(target.FullName, file.Name), overwrite);

            // Files of this level are copied before descending, so the copy proceeds depth-first.
            var subDirectories = source.GetDirectories();
            foreach (var directory in subDirectories)
                CopyDirectory(directory, new DirectoryInfo((Path.Combine(target.FullName, directory.Name))), overwrite);
        }

        ///<summary>
        ///Gets the size of the directory contents.
        ///</summary>
        ///<param name="source"></param>
        ///<param name="searchOption"></param>
        ///<returns></returns>
        public static long GetSize(DirectoryInfo source, SearchOption searchOption)
        {
            var result = 0L;
            // Only file lengths are summed; with TopDirectoryOnly the contents of subdirectories
            // count as zero.
            var files = source.GetFiles("*.*", searchOption);
            foreach (var file in files)
                result += file.Length;

            return result;
        }

        /// <summary>
        /// DELETES all the contents (files and directories) of the directory
        /// </summary>
        /// <param name="target"></param>
        public static void Empty(DirectoryInfo target)
        {
            // Subdirectories are deleted recursively first, then the files at the top level;
            // target itself is kept.
            var directories = target.GetDirectories("*.*");
            foreach (var directory in directories)
                directory.Delete(true);

            var files = target.GetFiles("*.*");
            foreach (var file in files)
                file.Delete();
        }

        /// <summary>
        /// Deletes all the contents (directories and files matching the given fileFilter)
        /// </summary>
        /// <param name="target"></param>
        public static void Empty(DirectoryInfo target, string fileFilter)
        {
            // Empty all subdirectories in this dir
            var directories = target.GetDirectories("*.*");
            // The same filter applies at every depth; directories are never deleted, even when
            // they end up empty.
            foreach (var directory in directories)
                DirectoryInfoHelper.Empty(directory, fileFilter);

            // Delete
            var files = target.GetFiles(fileFilter);
            foreach (var file in files)
                file.Delete();
        }
    }
}
