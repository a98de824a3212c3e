using System;
using System.IO;
using System.Threading.Tasks;
using Update.Entry.Base;

namespace Update.Entry
{
    public class DownloadingViewModel : ModelBase
    {
        private double downLoadPercent;

        public DownloadingViewModel(UpdateEntryParas paras)
        {
        }

        public double DownLoadPercent
        {
            get { return downLoadPercent; }
            set
            {
                downLoadPercent = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Takes the files of a local folder in place of the server's, reporting the percent of them
        /// gone through, and returns that folder.
        /// </summary>
        public Task<string> DownFiles(Action<double> progress, string path)
        {
            return Task.Run(() =>
            {
                var files = Directory.GetFiles(path, "*", SearchOption.AllDirectories);
                for (int i = 0; i < files.Length; i++)
                    progress(Math.Round((i + 1) * 100.0 / files.Length, 2));
                if (files.Length == 0)
                    progress(100);
                return path;
            });
        }
    }
}
