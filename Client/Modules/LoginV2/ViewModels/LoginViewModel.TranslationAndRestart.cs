/*
 * Keeps the login view model's translation state (running flag, file type, progress text and file
 * name) and, for some of it, the shared cache in step, and builds or performs an application
 * restart. Each handler takes an untyped argument and converts it before storing it.
 * UpdateTranslateMenu adds or removes a cancel entry at the head of Menus as translation starts or
 * stops. GetRestartWatcher prepares a separate watcher process, and NormalRestart relaunches this
 * application directly.
 */
using Client.Basic;
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.Controls.Themes;
using Client.EntityModels.Enums;
using Client.EntityModels.Login;
using Client.EntityModels.Menu;
using Client.MapModels;
using Client.Modules.LoginV2.Views;
using Client.Service;
using StaticService = Client.Service.StaticService;
using Core.ClientService.Client;
using Core.Model;
using Lib.Log;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media.Animation;

namespace Client.Modules.LoginV2.ViewModels
{
    public partial class LoginViewModel : ViewModelBase
    {
        private TransFileType _transFileType;
        private string _translatePercent;
        private string _transFileName;

        public TransFileType TransFileType
        {
            get { return _transFileType; }
            set { SetProperty(ref _transFileType, value, "TransFileType"); }
        }

        public string TranslatePercent
        {
            get { return _translatePercent; }
            set { SetProperty(ref _translatePercent, value, "TranslatePercent"); }
        }

        public string TransFileName
        {
            get { return _transFileName; }
            set { SetProperty(ref _transFileName, value, "TransFileName"); }
        }

        private void UpdateTranslateMenu(object Arg)
        {
            // The flag is written to the cache and the view model together. Arg's text must read
            // "True" or "False" in any case, or Convert.ToBoolean throws; a null Arg throws before
            // anything is set.
            StaticService.CacheService.Current.IsTranslating = IsTranslating = Convert.ToBoolean(Arg.ToString());
            if (Menus == null)
                return;

            if (IsTranslating)
            {
                // The Any check keeps repeated "true" calls from stacking duplicate cancel
                // entries.
                if (!Menus.Any(X => X.Tag.ToString() == "canceltranslate"))
                {
                    Menus.Insert(0, MenuInfoMapper.MapEntityToVModel(LocalClientService.GetCancelTranslateMenu(x =>
                    { MessageBase.Notify("CancelTranslate", ""); })));
                }
            }
            else
            {
                // Only index 0 is checked, which matches where the entry is inserted; an item
                // placed ahead of it later would leave it in the list.
                if (Menus.FirstOrDefault()?.Tag.ToString() == "canceltranslate")
                {
                    Menus.First().ActionCommand = null;
                    Menus.RemoveAt(0);
                }
            }
        }

        private void SetTransFileType(object Arg)
        {
            TransFileType = (TransFileType)Arg;
            // Any type arriving marks a file as present. The cast throws unless Arg is a boxed
            // TransFileType.
            IsHasFile = true;
        }

        private void SetTranslatePercent(object Arg)
        {
            TranslatePercent = Arg.ToString();
        }

        private void SetTransFileName(object Arg)
        {
            // A null argument clears both the view model and cache copies; otherwise the string
            // form is stored in both.
            if (Arg == null)
            {
                StaticService.CacheService.Current.TransFileName = TransFileName = null;
                return;
            }
            TransFileName = Arg.ToString();
            StaticService.CacheService.Current.TransFileName = TransFileName;
        }
        static System.Diagnostics.Process GetRestartWatcher(string restartwatcherPath)
        {
            var process = new System.Diagnostics.Process();
            var startInfo = new System.Diagnostics.ProcessStartInfo();
            startInfo.FileName = restartwatcherPath;
            // This expects the first merged resource dictionary to hold a PaletteManager under
            // "paletteManager". The three colours are then read from its palette by property name
            // through reflection.
            var maintheme = System.Windows.Application.Current.Resources.MergedDictionaries[0]["paletteManager"] as PaletteManager;

            var maincolor = typeof(Pallette).GetProperties().FirstOrDefault(T => T.Name == "ESWindowHeaderBack").GetValue(maintheme.Pallette).ToString();
            var ESWindowNormalBack = typeof(Pallette).GetProperties().FirstOrDefault(T => T.Name == "ESWindowNormalBack").GetValue(maintheme.Pallette).ToString();
            var ESMainColor = typeof(Pallette).GetProperties().FirstOrDefault(T => T.Name == "ESMainColor").GetValue(maintheme.Pallette).ToString();

            // The list order is the positional contract with the watcher: process id, restarting
            // label, header colour, normal background, main colour, executable path.
            var list = new List<string> { System.Diagnostics.Process.GetCurrentProcess().Id.ToString(), LanguageManager.Lang.StringLabel_Restarting, maincolor, ESWindowNormalBack, ESMainColor, Path.Combine(Environment.CurrentDirectory, StaticService.CacheService.Current.ProjectName + ".exe") };
            // Each value is wrapped in double quotes so that values containing spaces, such as the
            // label or the path, arrive as single arguments. For example, process id 1234 becomes
            // "1234".
            startInfo.Arguments = string.Join(" ", list.Select(T => "\"" + T + "\""));
            process.StartInfo = startInfo;
            // The process is returned without being started, so the caller decides when it runs.
            return process;
        }

        static void NormalRestart()
        {
            // Auto-login is stored as "false" before relaunching, so the new instance starts with
            // that setting off.
            new LocalClientService().SetAdditional("IsAutoLogin", "false");
            System.Windows.Forms.Application.Restart();
            Lib.Log.Log.Info("LogoutCommand!->Exit!", null);
            // Application.Restart has already launched a new instance, and this line ends the
            // current process with exit code -1.
            System.Environment.Exit(-1);
        }
    }
}
