/*
 * Starts the WPF program. OnStartup reads its settings from the application config, loads the
 * language strings, fills the database path and cache values, connects to the translation service
 * and runs the update step, in that order. The login window opens only after that step completes.
 * A missing or malformed port, version or update type setting throws before the window appears.
 */
using System;
using System.Configuration;
using System.IO;
using System.Windows;
using Client.Basic;
using Client.Common.Base;
using Client.Service.LocalService;
using Client.Service.StaticService;
using Core.ClientService.Client;
using Update.Entry;

namespace Client
{
    public class App : Application
    {
        [STAThread]
        public static void Main()
        {
            new App().Run();
        }

        protected override async void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            var settings = ConfigurationManager.AppSettings;
            LanguageManager.Load(settings["UILang"]);
            // A relative DataBase setting is resolved against the program folder and an absolute
            // one is kept, so later code such as CheckUpdateLocalDB always sees a full path.
            STSHelper.DataBase = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, settings["DataBase"]));
            CacheService.Current.DomainType = settings["DomainType"];
            CacheService.Current.SepicalLang = settings["UILang"];
            MessageBase.Register("UpdateUserConfigrations", new LocalClientService().SetUserConfiguration);
            // A failed connection is kept as a false flag rather than stopping startup;
            // CheckAutoLogin tries automatic login only when it is true.
            CacheService.Current.IsInitConnected = await ClientManager.ConnectAsync(settings["ServiceHost"], int.Parse(settings["ServicePort"]));
            await new UpdateEntry(new UpdateEntryParas
            {
                Server = settings["UpdateServer"],
                Port = int.Parse(settings["UpdatePort"]),
                Tag = settings["UpdateTag"],
                Version = new Version(settings["Version"]),
                UpdateName = settings["UpdateName"],
                Type = (UpdateType)Enum.Parse(typeof(UpdateType), settings["UpdateType"]),
                UILang = settings["UILang"]
            }).Update();
            new LoginWindow().Show();
        }
    }
}
