/*
 * Provides file-system helpers for a Windows Forms program: joining and splitting backslash paths,
 * copying, moving and deleting files and folders, and listing a folder. The path helpers only
 * split or join strings on '\\' and never touch the disk. The copy and move methods check the disk
 * first and show a Yes/No dialog before replacing an existing target. The delete methods skip
 * targets that do not exist, and IO errors during file deletion are written to the console instead
 * of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace WELVILIA
{
    class FileManager
    {
        public FileManager()
        {
            
        }

        /// <summary>
        /// Joins the parts with one backslash and does no trimming, so "C:\dir\" and "a.txt" give
        /// "C:\dir\\a.txt". GetFullFileName uses Path.Combine instead.
        /// </summary>
        public string Combine(string s1, string s2)
        {
            return s1 + "\\" + s2;
        }

        public string Combine(string s1, string s2, string s3)
        {
            return s1 + "\\" + s2 + "\\" + s3;
        }

        public string Combine(string s1, string s2, string s3, string s4)
        {
            return s1 + "\\" + s2 + "\\" + s3 + "\\" + s4;
        }

        /// <summary>
        /// File 복사하기
        /// </summary>
        /// <param name="FromFileName">원본 파일명</param>
        /// <param name="ToFileName">새로 저장할 파일명</param>
        /// <returns></returns>
        public Boolean CopyFile(string FromFileName, string ToFileName)
        {
            // Returns false when the source is missing or the user declines to overwrite, and true
            // only after a copy has run.
            if (File.Exists(FromFileName))
            {
                if (File.Exists(ToFileName))
                {

                    if (MessageBox.Show(ToFileName + " 파일이 존재합니다. 덮어쓰시겠습니까?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        // The existing target is deleted first because two-argument File.Copy
                        // throws when the destination already exists.
                        File.Delete(ToFileName);
                        File.Copy(FromFileName, ToFileName);
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    File.Copy(FromFileName, ToFileName);                    
                    return true;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 폴더 생성하기
        /// </summary>
        /// <param name="TargetPath">폴더경로및이름</param>
        public void CreateFolder(string TargetPath)
        {
            // Directory.CreateDirectory also creates any missing parent folders along the path.
            if(!Directory.Exists(TargetPath))
            {
                Directory.CreateDirectory(TargetPath);
            }
        }

        /// <summary>
        /// 특정 파일 삭제
        /// </summary>
        /// <param name="FileName">FileName</param>
        public void DeleteFile(string FileName)
        {
            if (File.Exists(FileName))
            {
                try
                {
                    // Only IOException, such as a file in use, is caught and logged; other
                    // exceptions like UnauthorizedAccessException still reach the caller.
                    File.Delete(FileName);
                }
                catch (IOException e)
                {
                    Console.WriteLine(e.Message);
                    return;
                }
            }
        }

        /// <summary>
        /// 특정 파일들을 삭제
        /// </summary>
        /// <param name="FileNames">FileNames 배열</param>
        public void DeleteFiles(string[] FileNames)
        {
            // FileNames must not be null; an empty array does nothing.
            if (FileNames.Length > 0)
            {
                foreach (string filename in FileNames)
                {
                    if (File.Exists(filename))
                    {
                        try
                        {
                            File.Delete(filename);
                        }
                        catch (IOException e)
                        {
                            Console.WriteLine(e.Message);
                            // The first IOException ends the loop, so any files after it in the
                            // array are left in place.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 특정 폴더 지우기(하부 내용 포함)
        /// </summary>
        /// <param name="TargetPath"></param>
        public void DeleteFolder(string TargetPath)
        {
            DirectoryInfo di = new DirectoryInfo(TargetPath);

            if (di.Exists)
            {
                // Gathers the folder itself plus every subfolder at any depth, so read-only files
                // anywhere in the tree are found.
                DirectoryInfo[] diArr = new[] { di }.Concat(di.GetDirectories("*", SearchOption.AllDirectories)).ToArray();

                foreach (DirectoryInfo dri in diArr)
                {
                    FileInfo[] fiArr = dri.GetFiles();

                    foreach (FileInfo fri in fiArr)
                    {
                        // A read-only file would make the recursive delete fail, so its attributes
                        // are reset to Normal first; this also clears other flags such as Hidden.
                        if ((fri.Attributes & FileAttributes.ReadOnly) > 0)
                            fri.Attributes = FileAttributes.Normal;
                    }
                }

                di.Delete(true);
            }
        }

        /// <summary>
        /// 전체 파일경로를 입력했을 때 확장자앞에 디폴트 이름을 붙인 파일경로를 반환
        /// </summary>
        /// <param name="FullFileName">전체 파일경로</param>
        /// <param name="ConcatenateString">디폴트 이름</param>
        /// <returns></returns>
        public string GetConcatenateFileName(string FullFileName, string ConcatenateString)
        {
            string[] arrTemp = FullFileName.Split('\\');

            if (arrTemp.Length > 0)
            {
                string fileName = arrTemp[arrTemp.Length -1];
                // Returns only the file name, not the full path. The text goes in before the last
                // dot, so "C:\a\photo.tar.gz" with "_1" gives "photo.tar_1.gz". A name without a
                // dot gets the text appended at the end.
                return fileName.Contains(".") ? fileName.Insert(fileName.LastIndexOf('.'), ConcatenateString) : fileName + ConcatenateString;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 파일 생성 시간 가져오기
        /// </summary>
        /// <param name="strFilePath">파일경로</param>
        /// <returns></returns>
        public DateTime GetCreationTime(string strFilePath)
        {
            return File.GetCreationTime(strFilePath);
        }

        /// <summary>
        /// 전체경로에서 디렉토리 이름만 가져오기
        /// </summary>
        /// <param name="FullFileName">전체경로</param>
        /// <returns></returns>
        public string GetDirectoryNameFromFullFileName(string FullFileName)
        {
            string[] arrTemp = FullFileName.Split('\\');

            if (arrTemp.Length > 0)
            {
                StringBuilder sb = new StringBuilder();

                // Appends every segment except the last, with a separator only between them.
                // "C:\a\b.txt" gives "C:\a", and a bare "b.txt" gives an empty string.
                for (int i = 0; i < arrTemp.Length - 1; i++)
                {
                    sb.Append(arrTemp[i]);

                    if (i < arrTemp.Length - 2)
                    {
                        sb.Append("\\");
                    }
                }

                return sb.ToString();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 전체경로에서 파일 확장자 가져오기
        /// </summary>
        /// <param name="FullFileName">전체경태</param>
        /// <returns></returns>
        public string GetExtentionNameFromFullFileName(string FullFileName)
        {
            string[] arrTemp = FullFileName.Split('\\');

            if (arrTemp.Length > 0)
            {
                string temp = arrTemp[arrTemp.Length - 1];
                string[] arrTemp2 = temp.Split('.');

                if (arrTemp2.Length > 1)
                {
                    // The extension comes back without its dot: "x.tar.gz" gives "gz". A name with
                    // no dot gives null, and one ending in a dot gives an empty string.
                    return arrTemp2[arrTemp2.Length - 1];
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 전체경로에서 파일 이름(확장자 미포함) 가져오기
        /// </summary>
        /// <param name="FullFileName">전체경로</param>
        /// <returns></returns>
        public string GetFileNameFromFullFileName(string FullFileName)
        {
            string[] arrTemp = FullFileName.Split('\\');

            if (arrTemp.Length > 0)
            {
                string temp = arrTemp[arrTemp.Length - 1];
                string[] arrTemp2 = temp.Split('.');

                if (arrTemp2.Length > 0)
                {
                    // Cuts at the last dot, so "x.tar.gz" gives "x.tar" and ".hidden" gives an
                    // empty string. A name without a dot is returned whole.
                    return temp.Contains(".") ? temp.Substring(0, temp.LastIndexOf('.')) : temp;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 디렉토리내 파일리스트 가져오기
        /// </summary>
        /// <param name="TargetPath">디렉토리경로</param>
        /// <returns></returns>
        public string[] GetFilesInFolder(string TargetPath)
        {
            DirectoryInfo di = new DirectoryInfo(TargetPath);
            string fileString = string.Empty;

            if (di.Exists)
            {
                // Lists only the files directly inside the folder, not files in its subfolders.
                FileInfo[] fiArr = di.GetFiles();

                foreach (FileInfo fri in fiArr)
                {
                    // Full paths are joined with '|', which Windows does not allow in file names,
                    // so splitting on it later gives back the same list.
                    fileString += fri.FullName + "|";
                }

                // An empty folder gives an empty array, while a missing folder gives null.
                if (fileString.Length == 0)
                {
                    return new string[0];
                }

                // Remove drops the trailing '|' so the split does not produce a final empty entry.
                return fileString.Remove(fileString.Length - 1).Split('|');
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 전체 파일경로(비디오 제목과 분류로 찾기위한)
        /// </summary>
        /// <param name="DirectoryName">video 분류</param>
        /// <param name="FileName">video 제목</param>
        /// <returns></returns>
        public string GetFullFileName(string DirectoryName, string FileName)
        {
            // Path.Combine adds a separator only when one is needed, and if FileName is itself a
            // rooted path it returns FileName alone.
            return Path.Combine(DirectoryName, FileName);
        }

        /// <summary>
        /// 하나 이상의 \\ 문자가 포함된 전체경로 문자열에서 파일명을 반환
        /// </summary>
        /// <param name="FullFileName">전체경로 문자열</param>
        /// <returns></returns>
        public string GetFullNamesFromFullFileName(string FullFileName)
        {
            string[] arrTemp = FullFileName.Split('\\');

            if (arrTemp.Length > 0)
            {
                // Returns the text after the last backslash, which is the whole string when there
                // is no backslash.
                return arrTemp[arrTemp.Length -1];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 파일 이동
        /// </summary>
        /// <param name="FromFileName">원본 파일명</param>
        /// <param name="ToFileName">이동 파일명</param>
        /// <returns></returns>
        public void MoveFile(string FromFileName, string ToFileName)
        {
            // A missing source or a declined overwrite leaves both files as they were, and the
            // caller gets no result because the method returns nothing.
            if (File.Exists(FromFileName))
            {
                if (File.Exists(ToFileName))
                {

                    if (MessageBox.Show(ToFileName + " 파일이 존재합니다. 덮어쓰시겠습니까?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        // Two-argument File.Move throws when the destination exists, so the
                        // existing file is deleted first.
                        File.Delete(ToFileName);
                        File.Move(FromFileName, ToFileName);
                    }
                }
                else
                {
                    File.Move(FromFileName, ToFileName);
                }
            }
        }
    }
}
