/*
 * Copies one source tree twice, once with the default and once with the copy-all flag, and
 * compares the two results. The default copy must leave out the Update folder, Update.exe and
 * Update.pdb while still recursing into the other subfolders.
 */
using System.IO;
using Update.Entry.Base;
using Xunit;

namespace Client.Tests
{
    public class FileHelperTests
    {
        [Fact]
        public void CopyDirectorySkipsTheUpdaterUnlessCopyAll()
        {
            // A random folder under the temp path keeps runs apart; it is removed at the end only
            // if every assertion passes.
            var root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var src = Path.Combine(root, "src");
            Directory.CreateDirectory(Path.Combine(src, "Update"));
            Directory.CreateDirectory(Path.Combine(src, "sub"));
            foreach (var file in new[] { "a.txt", "Update.exe", "Update.pdb", "Update/u.txt", "sub/b.txt" })
                File.WriteAllText(Path.Combine(src, file), file);
            var some = Directory.CreateDirectory(Path.Combine(root, "some")).FullName;
            var all = Directory.CreateDirectory(Path.Combine(root, "all")).FullName;

            FileHelper.CopyDirectory(src, some);
            FileHelper.CopyDirectory(src, all, true);

            Assert.Equal("sub/b.txt", File.ReadAllText(Path.Combine(some, "sub", "b.txt")));
            Assert.True(File.Exists(Path.Combine(some, "a.txt")));
            Assert.False(Directory.Exists(Path.Combine(some, "Update")));
            Assert.False(File.Exists(Path.Combine(some, "Update.exe")) || File.Exists(Path.Combine(some, "Update.pdb")));
            foreach (var file in new[] { "a.txt", "Update.exe", "Update.pdb", "Update/u.txt", "sub/b.txt" })
                Assert.True(File.Exists(Path.Combine(all, file)), file);
            Directory.Delete(root, true);
        }
    }
}
