using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Client.Basic;
using Client.Common.Base;
using Client.EntityModels.Login;
using Client.MapModels;
using Client.Modules.LoginV2.ViewModels;
using Client.Service.LocalService;
using Client.Service.StaticService;
using Core.ClientService.Client;
using Xunit;

namespace Client.Tests
{
    public class LoginTests
    {
        static LoginTests()
        {
            // A static constructor runs once, so the handler for "UpdateUserConfigrations" is
            // registered once for every test in the class.
            MessageBase.Register("UpdateUserConfigrations", new LocalClientService().SetUserConfiguration);
        }

        private static async Task<LoginViewModel> Screen(string edition = "Standard")
        {
            Assert.True(await ClientManager.ConnectAsync("127.0.0.1", StandIn.Port));
            LanguageManager.Load("en-US");
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            STSHelper.DataBase = Path.Combine(folder, "live.dbl");
            CacheService.Current.DomainType = edition;
            CacheService.Current.SepicalLang = "en-US";
            CacheService.Current.IsInitConnected = true;
            CacheService.Current.ViewProcess = CurrentViewProcess.Login;
            return new LoginViewModel();
        }

        private static async Task Until(Func<bool> done)
        {
            // Polls up to 100 times at 50 ms, about five seconds, and then asserts, so a timeout
            // fails the test instead of hanging it.
            for (int i = 0; i < 100 && !done(); i++)
                await Task.Delay(50);
            Assert.True(done());
        }

        private static async Task<LoginViewModel> Loaded()
        {
            var vm = new LoginViewModel();
            vm.LoadedAction();
            // LoadedAction works in the background, so a restored user name is the sign that it
            // has finished.
            await Until(() => vm.UserInfo.UserName != null);
            return vm;
        }

        private static async Task SignIn(LoginViewModel vm, string name, string password, bool isAutoLogin = false)
        {
            // A successful sign-in moves ViewProcess to Main, so it is set back to Login before
            // each attempt.
            CacheService.Current.ViewProcess = CurrentViewProcess.Login;
            vm.UserInfo = new UserInfoVModel { UserName = name, Password = password };
            vm.IsAutoLogin = isAutoLogin;
            // Clearing NotifyName makes the wait below see this attempt's result, not the previous
            // one's.
            vm.NotifyName = null;
            vm.LoginCommand.Execute(null);
            await Until(() => vm.NotifyName != null || vm.IsLoginFailed);
        }

        private static void AddFile(string database, long key, string name)
        {
            // The database path is switched first, so the row goes into the named file.
            STSHelper.DataBase = database;
            STSHelper.AddRows("Table_OpenTranslatedFiles", new[] { new KeyValuePair<long, LocalEventModel>(key, new LocalEventModel { Info = name }) });
        }

        [Fact]
        public async Task LoadMergesAnOlderDatabaseButNeverTheLiveOneAndRestoresTheUser()
        {
            await Screen();
            var live = STSHelper.DataBase;
            var older = Path.Combine(Path.GetDirectoryName(live), "older.dbl");
            var newer = Path.Combine(Path.GetDirectoryName(live), "newer.dbl");
            AddFile(older, 1, "older.docx");
            AddFile(live, 2, "live.docx");
            // The credentials are stored in the live database, where the loaded screen is expected
            // to find them again.
            new LocalClientService().SetAdditional("UserName", "alice");
            new LocalClientService().SetAdditional("Password", "secret");
            // The older file is given the oldest time of the two, and it is the one expected to be
            // merged and deleted.
            File.SetLastWriteTime(older, DateTime.Now.AddDays(-2));
            File.SetLastWriteTime(live, DateTime.Now.AddDays(-1));

            var vm = await Loaded();
            // FindAllKeyValues with no filter returns a list that is already filled, so the names
            // are fixed here even though Select runs later.
            var merged = STSHelper.FindAllKeyValues<long, LocalEventModel>("Table_OpenTranslatedFiles", null).Select(r => r.Value.Info);
            AddFile(newer, 3, "newer.docx");
            STSHelper.DataBase = live;
            // The first load may have rewritten the live file, so its time is pushed back again to
            // keep newer.dbl the newer of the two. The test expects that newer file to be left
            // alone.
            File.SetLastWriteTime(live, DateTime.Now.AddDays(-1));
            await Loaded();
            var broken = Path.Combine(Path.GetDirectoryName(live), "broken.dbl");
            File.WriteAllText(broken, "{ not json");
            // A file that is not valid JSON and is older than the live file must not stop loading
            // or change DataBase.
            File.SetLastWriteTime(broken, DateTime.Now.AddDays(-3));
            await Loaded();

            Assert.Equal(live, STSHelper.DataBase);
            Assert.Equal("secret", vm.UserInfo.Password);
            Assert.Equal(new[] { "live.docx", "older.docx" }, merged.OrderBy(n => n));
            Assert.False(File.Exists(older));
            Assert.True(File.Exists(live) && File.Exists(newer));
        }

        [Fact]
        public async Task CheckAutoLoginSignsInWhenChosenElseListsTheUsersNewestFirst()
        {
            var vm = await Screen();
            // Two sign-ins, alice first, give the user list an order to check: bob must come
            // first.
            await SignIn(vm, "alice", "secret");
            await SignIn(vm, "bob", "hunter2");
            CacheService.Current.ViewProcess = CurrentViewProcess.Login;
            var listing = await Loaded();
            // Auto-login was not chosen, so the screen is expected to list the users and greet
            // nobody.
            listing.CheckAutoLogin();
            await Until(() => listing.InputLoginUsers != null);
            await SignIn(vm, "alice", "secret", true);
            CacheService.Current.ViewProcess = CurrentViewProcess.Login;
            var auto = await Loaded();
            auto.CheckAutoLogin();
            await Until(() => auto.NotifyName != null);
            CacheService.Current.DomainType = "Pro";
            // A listener that accepts connections but never answers; the client is pointed at it
            // without waiting for the connection.
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            _ = ClientManager.ConnectAsync("127.0.0.1", ((IPEndPoint)silent.LocalEndpoint).Port);
            var slowDomains = await Loaded();
            slowDomains.CheckAutoLogin();
            // The listener is held open for 1.5 seconds, then stopped, and the screen must end in
            // IsLoginFailed without listing users.
            await Task.Delay(1500);
            silent.Stop();
            await Until(() => slowDomains.IsLoginFailed);

            Assert.Null(slowDomains.InputLoginUsers);
            Assert.Equal(new[] { "bob", "alice" }, listing.InputLoginUsers.Select(u => u.Info));
            Assert.Null(listing.NotifyName);
            Assert.Equal("Client : alice", auto.NotifyName);
        }

        [Fact]
        public async Task LoginCommandRecordsTheUserOnceWithHisDomain()
        {
            var vm = await Screen("Pro");
            // The Pro edition needs its domains loaded before one can be chosen; index 1 becomes
            // the checked domain.
            await vm.InitVersionDomains();
            vm.DomainModels[1].ActionCommand.Execute(vm.DomainModels[1]);

            await SignIn(vm, "alice", "secret");
            // Signing in twice as the same user must still leave a single row in loginuserlist.
            await SignIn(vm, "alice", "secret");

            Assert.False(vm.IsLoginFailed);
            Assert.Equal(CurrentViewProcess.Main, CacheService.Current.ViewProcess);
            Assert.Equal(1, new LocalClientService().DataCount<long, LocalEventModel>("loginuserlist", null));
            // The stored domain type is the chosen domain in lower case.
            Assert.Equal("medicine", new LocalClientService().GetUserConfiguration((name, c) => name == "alice").DomainType);
            Assert.Equal("Client Pro : alice", vm.NotifyName);
        }

        [Fact]
        public async Task LoginCommandWithAWrongPasswordFails()
        {
            var vm = await Screen();

            await SignIn(vm, "alice", "wrong");

            Assert.True(vm.IsLoginFailed);
            Assert.Equal(CurrentViewProcess.Login, CacheService.Current.ViewProcess);
        }

        [Fact]
        public async Task TranslationMessagesReachTheScreen()
        {
            var vm = await Screen();
            var cancels = new List<object>();
            // Collects every value sent as "CancelTranslate", so the cancel menu's command can be
            // checked.
            MessageBase.Register("CancelTranslate", cancels.Add);
            vm.Menus = new ObservableCollection<MenuInfoVModel>();
            // Turning translation off before any cancel menu exists is expected to change nothing.
            MessageBase.Notify("UpdateTranslateMenu", "false");
            vm.Menus.Add(new MenuInfoVModel { Tag = "settings" });

            MessageBase.Notify("UpdateTranslateMenu", "true");
            // A second "true" must not add a second cancel menu; the one cancel menu goes ahead of
            // the existing menus.
            MessageBase.Notify("UpdateTranslateMenu", "true");
            var translating = vm.Menus.Select(m => m.Tag).ToList();
            // The cancel menu's command sends an empty string as "CancelTranslate".
            vm.Menus[0].ActionCommand.Execute(null);
            MessageBase.Notify("UpdateTranslateMenu", "false");
            // The percent arrives as a number and is shown as the string "42".
            MessageBase.NotifyObject("SetTranslatePercent", 42);
            MessageBase.NotifyObject("SetTransFileName", "a.docx");

            Assert.Equal(new object[] { "canceltranslate", "settings" }, translating);
            Assert.Equal(new object[] { "" }, cancels);
            Assert.Equal(new object[] { "settings" }, vm.Menus.Select(m => m.Tag));
            Assert.False(CacheService.Current.IsTranslating);
            Assert.Equal("42", vm.TranslatePercent);
            Assert.Equal("a.docx", CacheService.Current.TransFileName);
        }
    }
}
