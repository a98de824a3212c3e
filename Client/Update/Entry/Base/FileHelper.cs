/*
 * Copies a directory tree recursively into an existing destination folder and overwrites files of
 * the same name. With copyAll false, it leaves out every subfolder named "Update" at any depth and
 * the files Update.exe and Update.pdb, and a failed file copy throws. With copyAll true, it copies
 * everything, logs each failed file and goes on with the rest.
 */
using System;
using System.IO;
using Lib.Log;

namespace Update.Entry.Base
{
    public class FileHelper
    {
        //递归copy文件夹的方法实现
        public static void CopyDirectory(string srcPath, string destPath,bool copyAll = false)
        {

            // srcPath must exist. GetFileSystemInfos lists only the direct children, and the
            // recursion below handles the deeper levels.
            DirectoryInfo dir = new DirectoryInfo(srcPath);
            FileSystemInfo[] fileinfo = dir.GetFileSystemInfos();
            // 获取目录下（不包含子目录）的文件和子目录
            foreach (FileSystemInfo fsinfo in fileinfo)
            {
                if (fsinfo is DirectoryInfo)     // 判断是否为文件夹
                {
                    if (!copyAll)
                    {
                        // The comparison is exact and case-sensitive, so a folder named "update"
                        // in lower case is still copied.
                        if (fsinfo.Name != "Update")
                        {
                            // destPath itself is never created here, so the caller must create the
                            // top folder. Each subfolder is created before the recursive call so
                            // that File.Copy has a target.
                            if (!Directory.Exists(destPath + "\\" + fsinfo.Name))
                            {
                                // 目标目录下不存在此文件夹即创建子文件夹
                                Directory.CreateDirectory(destPath + "\\" + fsinfo.Name);
                            }
                            CopyDirectory(fsinfo.FullName, destPath + "\\" + fsinfo.Name, copyAll);
                        }
                    }
                    else
                    {
                        if (!Directory.Exists(destPath + "\\" + fsinfo.Name))
                        {
                            // 目标目录下不存在此文件夹即创建子文件夹
                            Directory.CreateDirectory(destPath + "\\" + fsinfo.Name);
                        }
                        CopyDirectory(fsinfo.FullName, destPath + "\\" + fsinfo.Name, copyAll);
                    }
                    // 递归调用复制子文件夹
                  
                }
                else
                {
                    if (!copyAll)
                    {
                        // Files are excluded only by exact name, at every level of the tree. An
                        // exception from File.Copy in this branch ends the whole copy.
                        if (fsinfo.Name != "Update.exe" && fsinfo.Name != "Update.pdb")
                            File.Copy(fsinfo.FullName, destPath + "\\" + fsinfo.Name, true);                         
                    }
                    else
                    {
                        // Only copyAll mode catches a failure for a single file. The log entry
                        // carries the exception message, and the loop goes on with the next entry.
                        try
                        {
                            File.Copy(fsinfo.FullName, destPath + "\\" + fsinfo.Name, true);
                        }
                        catch (Exception e)
                        {
                            Log.Error("Update",e.Message,e);
                        }
                    }
                        
                        //  不是文件夹即复制文件，true表示可以覆盖同名文件
                }
            }

        }

      
    }
}
