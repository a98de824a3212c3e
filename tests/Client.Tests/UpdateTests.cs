using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Lib.Update.Client;
using Update.Entry;
using Xunit;

namespace Client.Tests
{
    public class UpdateTests
    {
        private static string Init()
        {
            var temp = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            ClientManager.Init("127.0.0.1", StandIn.Port, temp, "Client");
            return temp;
        }

        [Fact]
        public async Task ANewerVersionOnTheServerNeedsAnUpdate()
        {
            Init();

            var older = await ClientManager.Proxy.CheckVersionAsync(new Version(1, 0, 0, 0), "Client");
            var same = await ClientManager.Proxy.CheckVersionAsync(new Version(1, 1, 0, 0), "Client");

            Assert.True(older.NeedUpdate);
            Assert.Equal(new Version(1, 1, 0, 0), older.NewVersion);
            Assert.False(same.NeedUpdate);
        }

        [Fact]
        public async Task DownloadFillsTheTempFolderWithTheServersFiles()
        {
            var temp = Init();
            var percents = new List<double>();
            var local = new List<double>();

            var folder = await ClientManager.DownloadAsync(percents.Add);
            // DownFiles walks the downloaded folder and must report the same steps as the
            // download. For two files these are round(1*100/2,2)=50 and then 100.
            var localFolder = await new DownloadingViewModel(new UpdateEntryParas()).DownFiles(local.Add, folder);

            Assert.Equal(temp, folder);
            Assert.Equal(File.ReadAllText(Path.Combine(StandIn.Data, "update", "Client", "files", "Update", "readme.txt")), File.ReadAllText(Path.Combine(temp, "Update", "readme.txt")));
            // One percent step for each file, so the server's Client folder is expected to hold
            // two files.
            Assert.Equal(new[] { 50.0, 100.0 }, percents);
            Assert.Equal(temp, localFolder);
            Assert.Equal(percents, local);
            // Removes the downloaded folder, but only when every assertion above has passed.
            Directory.Delete(temp, true);
        }
    }
}
