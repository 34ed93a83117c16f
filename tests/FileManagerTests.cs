/*
 * Checks FileManager's path helpers on Windows-style strings, and its file and folder operations.
 * The file and folder operations run inside a temporary folder named welvilia- plus a GUID, one
 * per test instance. Dispose runs after each test and removes that folder and everything under it
 * if it still exists.
 */
using System;
using System.IO;
using Xunit;

namespace WELVILIA.Tests
{
    public class FileManagerTests : IDisposable
    {
        private readonly FileManager m_objFile = new FileManager();
        private readonly string m_strRoot = Path.Combine(Path.GetTempPath(), "welvilia-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(m_strRoot))
            {
                Directory.Delete(m_strRoot, true);
            }
        }

        [Fact]
        public void WindowsPathsAreTakenApartAndJoined()
        {
            const string strPath = "C:\\a\\b\\file.txt";
            Assert.Equal("C:\\a\\b", m_objFile.Combine("C:", "a", "b"));
            Assert.Equal("C:\\a", m_objFile.Combine("C:", "a"));
            Assert.Equal(strPath, m_objFile.Combine("C:", "a", "b", "file.txt"));
            Assert.Equal("C:\\a\\b", m_objFile.GetDirectoryNameFromFullFileName(strPath));
            Assert.Equal("txt", m_objFile.GetExtentionNameFromFullFileName(strPath));
            Assert.Equal("file", m_objFile.GetFileNameFromFullFileName(strPath));
            Assert.Equal("file.txt", m_objFile.GetFullNamesFromFullFileName(strPath));
            // The suffix goes before the last extension only: my.photo.jpg becomes my.photo_s.jpg.
            // A name without a dot, such as README, just gets the suffix appended.
            Assert.Equal("file_s.txt", m_objFile.GetConcatenateFileName(strPath, "_s"));
            Assert.Equal("my.photo_s.jpg", m_objFile.GetConcatenateFileName("C:\\a\\my.photo.jpg", "_s"));
            Assert.Equal("README_s", m_objFile.GetConcatenateFileName("C:\\a\\README", "_s"));
            Assert.Equal("my.photo", m_objFile.GetFileNameFromFullFileName("C:\\a\\my.photo.jpg"));
            // A name without a dot gives a null extension, not an empty string.
            Assert.Null(m_objFile.GetExtentionNameFromFullFileName("C:\\a\\README"));
        }

        [Fact]
        public void FilesAreCopiedMovedAndDeleted()
        {
            m_objFile.CreateFolder(m_strRoot);
            Assert.Empty(m_objFile.GetFilesInFolder(m_strRoot));
            string strA = m_objFile.GetFullFileName(m_strRoot, "a.txt");
            File.WriteAllText(strA, "화물");
            // The creation time is only required to be within five minutes of now, not equal to
            // it.
            Assert.True(Math.Abs((m_objFile.GetCreationTime(strA) - DateTime.Now).TotalMinutes) < 5);

            string strB = Path.Combine(m_strRoot, "b.txt");
            Assert.True(m_objFile.CopyFile(strA, strB));
            Assert.Equal("화물", File.ReadAllText(strB));
            // Copying a missing file must return false instead of throwing, and must create no
            // destination file.
            Assert.False(m_objFile.CopyFile(Path.Combine(m_strRoot, "none.txt"), Path.Combine(m_strRoot, "c.txt")));
            Assert.False(File.Exists(Path.Combine(m_strRoot, "c.txt")));

            string strC = Path.Combine(m_strRoot, "c.txt");
            m_objFile.MoveFile(strB, strC);
            Assert.False(File.Exists(strB));
            string[] arrFiles = m_objFile.GetFilesInFolder(m_strRoot);
            Array.Sort(arrFiles);
            // GetFilesInFolder returns full paths. Sorting makes the comparison independent of the
            // order in which files are listed.
            Assert.Equal(new[] { strA, strC }, arrFiles);

            m_objFile.DeleteFile(strC);
            // strB was already moved to strC, so DeleteFiles must pass over a missing path without
            // throwing.
            m_objFile.DeleteFiles(new[] { strA, strB });
            Assert.Empty(m_objFile.GetFilesInFolder(m_strRoot));
            // A missing folder gives null, while an existing empty folder gives an empty array.
            Assert.Null(m_objFile.GetFilesInFolder(Path.Combine(m_strRoot, "none")));
        }

        [Fact]
        public void FolderWithReadOnlyFileIsDeleted()
        {
            string strSub = Path.Combine(m_strRoot, "sub");
            m_objFile.CreateFolder(strSub);
            string strFile = Path.Combine(strSub, "ro.txt");
            File.WriteAllText(strFile, "x");
            // A read-only file makes a plain recursive delete fail on Windows. DeleteFolder is
            // expected to remove the whole tree anyway, nested folder and file included.
            File.SetAttributes(strFile, FileAttributes.ReadOnly);

            m_objFile.DeleteFolder(m_strRoot);

            Assert.False(Directory.Exists(m_strRoot));
        }
    }
}
