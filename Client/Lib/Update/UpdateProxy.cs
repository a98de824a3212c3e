using System;
using System.Threading.Tasks;

namespace Lib.Update
{
    public class UpdateProxy
    {
        public Task<CheckVersionResult> CheckVersionAsync(Version version, string tag)
        {
            throw new NotImplementedException();
        }
    }

    public class CheckVersionResult
    {
        public bool NeedUpdate { get; set; }
        public Version NewVersion { get; set; }
    }
}
