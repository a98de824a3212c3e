/*
 * Runs one update from the parameters given to the constructor. Update asks the server through
 * ClientManager whether a newer version exists. Only when one does, it shows the download window
 * on the UI thread, downloads the package, kills processes named "Update For " plus UpdateName,
 * and copies the package's Update folder into a temp folder. It then starts the updater executable
 * from that folder, with arguments chosen by update type. Results are reported through the
 * callbacks in UpdateEntryParas.
 */
using Lib.Log;
using Lib.Update;
using Lib.Update.Client;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Update.Entry.Base;

namespace Update.Entry
{
    public class UpdateEntry
    {               
        public UpdateParaModel UpdateParaModel { get; set; }
        public UpdateEntryParas UpdateEntryParas { get; set; } 
        /// <summary>
        /// When this is non-null, the version check is skipped, so NeedUpdate stays false and no
        /// download starts.
        /// </summary>
        public string testDownPath =null;
        public UpdateEntry(UpdateEntryParas _Par, string _testDownPath =null)
        {
            this.UpdateEntryParas = _Par;
            this.testDownPath = _testDownPath;
            // Language strings are set up first because the message boxes and the window title
            // read them.
            UpdateLanguageManager.Init(_Par);

            if(testDownPath!=null)
                if (!Directory.Exists(testDownPath))
                    Directory.CreateDirectory(testDownPath);

            this.UpdateParaModel = new UpdateParaModel()
            {
                Tag = _Par.Tag,
                Version = _Par.Version,
                Port = _Par.Port,
                Server = _Par.Server,
                TempFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), _Par.UpdateName + @"\Update"),
				UpdateName = _Par.UpdateName,
                UILang = _Par.UILang,
            };
            // Clears what is left under <LocalAppData>\<UpdateName>\Update from an earlier run. A
            // failed delete is logged and shown, but construction still finishes.
            if (Directory.Exists(this.UpdateParaModel.TempFolder))
            {
                 Log.Info( "Directory.Delete ->"+this.UpdateParaModel.TempFolder);
                 try
                 {
                     Directory.Delete(this.UpdateParaModel.TempFolder, true);
                 }
                 catch (Exception e)
                 {
                    Log.Error("Directory.Delete ->"+this.UpdateParaModel.TempFolder,e);
                    MessageBox.Show("Update Delete Error!");
                 }
                
            }
          
        }

        /// <summary>
        /// Sends any exception from the check or from opening the download window to ErrorAction.
        /// Failures inside the window's Loaded handler are reported there instead. Closing that
        /// window exits the process, so SuccessedAction is reached after an update check that
        /// needed no download.
        /// </summary>
        public async Task Update()
        {
            try
            {
                await HandleUpdate();
                this.UpdateEntryParas.SuccessedAction?.Invoke();
            }
            catch (Exception ex)
            {
                Log.Error("Update Server Error！->" +this.UpdateParaModel.Server,ex);
                this.UpdateEntryParas?.ErrorAction?.Invoke(ex);
            }
          
            
        }
		
        private async Task HandleUpdate()
        {            
            Log.Info(string.Format("CheckUpdate->{0},{1},{2},{3},{4}", this.UpdateParaModel.Server, this.UpdateParaModel.Port, this.UpdateParaModel.TempFolder, this.UpdateParaModel.Tag,testDownPath));
            // ClientManager must be initialised before Proxy or DownloadAsync is used. It gets the
            // temp folder cleared in the constructor.
            ClientManager.Init(this.UpdateParaModel.Server, this.UpdateParaModel.Port, this.UpdateParaModel.TempFolder, this.UpdateParaModel.Tag);
            bool NeedUpdate = false;
            if(testDownPath==null)                                    
                NeedUpdate = await CheckNeedUpdate(NeedUpdate);

            if (NeedUpdate)
            {
                UpdateAction();
            }
            else
            {
                Log.Info("Update -> Connected OK! Dont Need Update !");
            }
        }
         

        /// <summary>
        /// Calls BeginUpdateAction, then builds and shows the download window synchronously through
        /// the UI dispatcher. The download runs in the window's Loaded handler, so it starts only
        /// once the window appears.
        /// </summary>
        public virtual  void UpdateAction()
        {
            Log.Info("Update -> Connected OK! Need Update !");
            this.UpdateEntryParas?.BeginUpdateAction?.Invoke();
            DownloadingViewModel dataContext = null;
            DownLoading downLoading = null;
            // dataContext is captured by the closure and assigned inside the dispatcher call
            // before any download starts.
            Action<double> processAction = (percent) =>
            {
                Log.Info("Update DownloadAsync->" + percent);
                dataContext.DownLoadPercent = percent;
            };
     
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {                
                dataContext = new DownloadingViewModel(this.UpdateEntryParas);            
                 downLoading = new DownLoading()
                {       
                    DataContext= dataContext,
                    Title=UpdateLanguageManager.Lang.StringLabel_DownTitle+" - "+ this.UpdateEntryParas.Tag
                 };
                                
                downLoading.Loaded += new RoutedEventHandler(async (sender, e) =>
                {
                    try
                    {
                        string downPath;
                        if (testDownPath!=null)                  
                             downPath = await dataContext.DownFiles(processAction, testDownPath);                                      
                        else
                             downPath = await ClientManager.DownloadAsync(processAction);
                        var backUps = Process.GetProcessesByName("Update For " + this.UpdateEntryParas.UpdateName);
                        if (backUps.Any())
                        {
                            try
                            {
                                // A failed kill is only logged and the update goes on. One failure
                                // stops the kills for the processes after it in the list.
                                backUps.ToList().ForEach(p => p.Kill());
                            }
                            catch
                            {
                                Log.Info("kill failed!");
                            }
                        
                        }                   
                        // The updater is launched from a copy of downPath\Update in the temp
                        // folder, not from downPath itself.
                        await HandleUpdate(new HandlePaths
                        {
                            TargetPath = downPath,
                            UniquePath=this.UpdateEntryParas.Tag
                        });
                        ToUpdate(downPath);
                    }
                    catch (Exception ex)
                    {
                        Log.Error("Update Download Error！->" + this.UpdateParaModel.Server, ex);
                        this.UpdateEntryParas?.ErrorAction?.Invoke(ex);
                    }
                });
                downLoading.Topmost = false;
                // ShowDialog makes the Dispatcher.Invoke call block until the window closes.
                downLoading.ShowDialog();
            }));
       }

        /// <summary>
        /// The passed value is ignored, and the result comes only from the server. NewVersion
        /// replaces UpdateEntryParas.Version even when no update is needed, and ToUpdate later
        /// passes it on.
        /// </summary>
        private async Task<bool> CheckNeedUpdate(bool NeedUpdate)
        {
            var result = await ClientManager.Proxy.CheckVersionAsync(this.UpdateParaModel.Version, this.UpdateParaModel.Tag);
            NeedUpdate = result.NeedUpdate;
            this.UpdateEntryParas.Version = result.NewVersion;
            return NeedUpdate;
        }        

        public class HandlePaths
        {
            public string UniquePath { get; set; }
            public string TargetPath { get; set; }
        }
        /// <summary>
        /// On a worker thread, recreates &lt;temp&gt;\&lt;UniquePath&gt;\TmpUpdate as an empty
        /// folder and copies the package's Update subfolder into it with copyAll. Nothing is
        /// filtered out, and failures for single files are only logged. A failed delete or copy
        /// shows a message and exits with -1.
        /// </summary>
        public Task HandleUpdate(HandlePaths HandlePaths)
        {
            return Task.Run(() =>
            {
                var downPath = HandlePaths.TargetPath;
                var UniquePath = HandlePaths.UniquePath;
                var tmpUpdatePath = Path.Combine(Path.GetTempPath(), UniquePath + @"\TmpUpdate");
                if (Directory.Exists(tmpUpdatePath))
                {
                    try
                    {
                        Directory.Delete(tmpUpdatePath, true);
                    }
                    catch (Exception ex)
                    {
                        Log.Error("Directory.Delete ->" + tmpUpdatePath, ex);
                        System.Windows.MessageBox.Show("Update Delete Error!");
                        Environment.Exit(-1);
                    }
                }
                Directory.CreateDirectory(tmpUpdatePath);                
                try
                {
                    Entry.Base.FileHelper.CopyDirectory(downPath + @"\Update", tmpUpdatePath, true);
                }
                catch (Exception ex)
                {
                    Log.Error("FileHelper.CopyDirectory ->" + downPath + @"\Update," + tmpUpdatePath, ex);
                    System.Windows.MessageBox.Show("Update Delete Error!");
                    Environment.Exit(-1);
                }
            });
            
            
        }

        /// <summary>
        /// Starts &lt;temp&gt;\&lt;Tag&gt;\TmpUpdate\Update For &lt;current exe name&gt;.exe. The
        /// list positions are 0 current directory, 1 server, 2 and 3 tag, 4 empty, 5 version, 6
        /// download path, 7 current process id, and 8 tag. isForeignVersion appears only in the
        /// log.
        /// </summary>
        private void ToUpdate(string downPath)
        {
            Process process = new Process();
            string fileName = Process.GetCurrentProcess().MainModule.FileName;
            // This is an anonymous type, so ToString logs every field as a name = value pair.
            var updateArgs = new { currentDir = Environment.CurrentDirectory, ServerIP = this.UpdateEntryParas.Server,
                               DomainType= this.UpdateEntryParas.Tag, DomainPathUnique= this.UpdateEntryParas.Tag,TmpPath="",                       
                               Version= this.UpdateEntryParas.Version.ToString(),downPath, currentPId = Process.GetCurrentProcess().Id.ToString(),
                               Tag=this.UpdateEntryParas.Tag,UpdateName= Path.GetFileNameWithoutExtension(fileName),
                               isForeignVersion = UpdateLanguageManager.IsForeignVersion
            };

            Log.Info("ToUpdate Arguments->" + updateArgs.ToString());

            var ArgList = new List<string>()
            {
                updateArgs.currentDir,
                updateArgs.ServerIP,
                updateArgs.DomainType,
                updateArgs.DomainPathUnique,
                updateArgs.TmpPath,
                updateArgs.Version,
                updateArgs.downPath,
                updateArgs.currentPId,
                updateArgs.Tag,

            };
            string Arguments = string.Empty;
            string UpdateTmpPath = string.Empty;
            // Any type not listed leaves FileName empty, so Start throws and the catch below exits
            // with -1.
            switch (this.UpdateEntryParas.Type)
            {
                case UpdateType.TELBEZO:
                    {
                        // Each argument is put in double quotes so that a path containing spaces
                        // stays one argument. This case passes all nine.
                        Arguments = string.Join(" ", ArgList.Select(T => ("\"" + T + "\"")));
                        UpdateTmpPath = Path.Combine(Path.GetTempPath(), $@"{updateArgs.DomainPathUnique}\TmpUpdate\Update For " + updateArgs.UpdateName + ".exe");
                        break;
                    }
                case UpdateType.DrariniaConverter:
                    {
                         // Entries are picked by IndexOf, the first position of an equal string. A
                         // later entry with the same text as the current directory is therefore
                         // kept, and one whose text first appears at another position is dropped.
                         Arguments = string.Join(" ", ArgList.Where(t=>ArgList.IndexOf(t)==0||ArgList.IndexOf(t)==6 || ArgList.IndexOf(t) == 7).Select(T => ("\"" + T + "\"")));
                         UpdateTmpPath = Path.Combine(Path.GetTempPath(), $@"{updateArgs.DomainPathUnique}\TmpUpdate\Update For " + updateArgs.UpdateName + ".exe");
                         break;
                    }
                case UpdateType.SandGlass:
                    {
                        // Entries are picked by real position: current directory, download path,
                        // process id and tag.
                        Arguments = string.Join(" ", ArgList.Where((t, i) => i == 0 || i == 6 || i == 7 || i == 8).Select(T => ("\"" + T + "\"")));
                        UpdateTmpPath = Path.Combine(Path.GetTempPath(), $@"{updateArgs.DomainPathUnique}\TmpUpdate\Update For " + updateArgs.UpdateName + ".exe");
                        break;
                    }
                default: break;
            }            
            process.StartInfo.FileName = UpdateTmpPath;
            process.StartInfo.Arguments = Arguments;
            try
            {
                Log.Info("Update.Start!");
                process.Start();
                Log.Info("Update.Start End!");
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                MessageBox.Show("Can't find the update application.!");
                Environment.Exit(-1);


            }
        }
        /// <summary>
        /// Completes with true on a worker thread without contacting the server.
        /// </summary>
        private Task<bool> CheckVersionAsync()
        {
           return Task.Run(() =>
            {
                return true;
            });


        }
    }

    /// <summary>
    /// Three argument classes that have no members.
    /// </summary>
    public class TELBEZOUpdateArgs 
    {
       
    }
    public class DrariniaConverterUpdateArgs
    {
       
    }

    public class SandGlassUpdateArgs
    {
     
    }
}
