using System;
using System.Windows;

namespace Client
{
    public class App : Application
    {
        [STAThread]
        public static void Main()
        {
            throw new NotImplementedException();
        }
    }
}
