using System;
using System.IO; 
using System.Collections;
using System.ComponentModel.Design;
using Agilent.TMFramework.ComponentModel.Services.Data;


namespace Agilent.TMFramework.ComponentModel.Services.Utility
{
    /// <summary>
    /// This class provides an easy way to crawl an entire file system, looking for any file you 
    /// want.
    /// </summary>
    public class FileSystemCrawler
    {
        #region Crawl Api
        /// <summary>
        /// This routine actually crawls the file system.
        /// <seealso cref="FileSystemCrawler.CrawlerCallBack"/>
        /// </summary>
        /// <param name="directories"></param>
        /// <param name="extensions"></param>
        /// <param name="callback"></param>
        /// <PermissionSet>
        /// 	<IPermission class="System.Security.Permissions.FileIOPermission, mscorlib, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Write="$AppDir$" PathDiscovery="$AppDir$"/>
        /// 	<IPermission class="System.Security.Permissions.EnvironmentPermission, mscorlib, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Read="USERNAME"/>
        /// </PermissionSet>
        public void Crawl(string[] directories, string[] extensions, CrawlerCallBack callback)
        {
            if (directories == null)
                return;

            foreach (string path in directories)
            {
                // A false return from a directory stops the whole crawl. Missing or failing
                // directories return true, so the crawl moves on.
                if (ProcessDirectory(path, extensions, callback) == false)
                    break;
            }

            return;
        }
        #endregion

        #region Private/Internal Helper Methods
        /// <summary>
        /// This method process a "dirName", checking for it's existance, is exists calls the 
        /// other version of ProcessDirectory.
        /// </summary>
        /// <param name="dirName"></param>
        /// <param name="extensions"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        private bool ProcessDirectory(string dirName, string[] extensions, CrawlerCallBack callback)
        {
            if (Directory.Exists(dirName) == false)
                return true;
            
            try
            {
                DirectoryInfo dirInfo = new DirectoryInfo(dirName);
                bool result = ProcessDirectory(dirInfo, extensions, callback);
                return result;
            }
            catch (Exception) 
            {
                // Any error while reading the tree skips the rest of that directory tree but lets
                // the crawl go on to the next root.
                return true;
            }
        }

        /// <summary>
        /// The crawl routine that actually does the crawling.  Works recursively.
        /// </summary>
        /// <param name="dirInfo"></param>
        /// <param name="extensions"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        private bool ProcessDirectory(DirectoryInfo dirInfo, string[] extensions, CrawlerCallBack callback)
        {
            // A null extension list returns false, which stops the entire crawl, not just this
            // directory.
            if (dirInfo == null || extensions == null)
                return false;

            foreach (string extension in extensions)
            {
                // Each extension pattern is run separately, so a file matching two extensions is
                // reported twice.
                FileInfo[] fileInfos = dirInfo.GetFiles("*" + extension);
                // Files come newest first within each extension and directory, not across the
                // whole crawl.
                Array.Sort(fileInfos, new FileInfoWriteTimeComparer());
                if (fileInfos != null)
                {
                    foreach (FileInfo fileInfo in fileInfos)
                    {
                        if (callback(fileInfo) == false)
                        {
                            return false;
                        }
                    }
                }
            }

            // Subdirectories are visited only after all of this directory's files, depth first.
            foreach (DirectoryInfo subDirInfo in dirInfo.GetDirectories())
            {
                if (ProcessDirectory(subDirInfo, extensions, callback) == false)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region Callback Delegate
        /// <summary>
        /// This delegate is called for every file found during crawling.
        /// </summary>
        public delegate bool CrawlerCallBack(FileInfo file);

        private class FileInfoWriteTimeComparer : System.Collections.IComparer
        {
            /// <summary>
            /// Compares two FileInfo instances according to their time in descending order to 
            /// return the most recent one first in an array.
            /// </summary>
            public int Compare(object a, object b)
            {
                FileInfo A = a as FileInfo;
                FileInfo B = b as FileInfo;
                // The arguments are reversed to sort in descending order by last write time, so
                // the most recent file comes first.
                return B.LastWriteTime.CompareTo(A.LastWriteTime);
            }
        }
        #endregion
    }
    
}
