using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Client.Modules.LoginV2.ViewModels;
using Client.Service.StaticService;
using Core.ClientService.Client;
using Xunit;

namespace Client.Tests
{
    public class DomainTests
    {
        private static async Task<LoginViewModel> LoadDomains(string edition, string language)
        {
            Assert.True(await ClientManager.ConnectAsync("127.0.0.1", StandIn.Port));
            CacheService.Current.DomainType = edition;
            CacheService.Current.SepicalLang = language;
            var vm = new LoginViewModel();
            await vm.InitVersionDomains();
            return vm;
        }

        [Fact]
        public async Task TheProEditionLoadsTheDomainsWithTheFirstChecked()
        {
            // An empty list for the "none" language gives the Pro edition no domains, which the
            // log check at the end expects.
            File.WriteAllText(Path.Combine(StandIn.Data, "domains", "none.json"), "[]");

            var pro = await LoadDomains("Pro", "en-US");
            var other = await LoadDomains("Standard", "en-US");
            // Only the log line that this call writes is checked; its screen is not kept.
            await LoadDomains("Pro", "none");

            Assert.Equal(new[] { "General", "Medicine", "Law" }, pro.DomainModels.Select(d => d.Name));
            Assert.Equal(new[] { true, false, false }, pro.DomainModels.Select(d => d.IsChecked));
            Assert.Same(pro.DomainModels[0], pro.DomainCBModel);
            // The Standard edition leaves the list null rather than empty.
            Assert.Null(other.DomainModels);
            Assert.Contains("InitVersionDomains->No DomainType Items!", File.ReadAllText(Lib.Log.Log.FilePath));
        }

        [Fact]
        public async Task ADomainsCommandMovesTheOneCheckToIt()
        {
            var vm = await LoadDomains("Pro", "en-US");

            // The command is given its own domain, as the screen would pass it.
            vm.DomainModels[2].ActionCommand.Execute(vm.DomainModels[2]);

            // Exactly one domain stays checked, and it is the one just chosen.
            Assert.Equal(new[] { false, false, true }, vm.DomainModels.Select(d => d.IsChecked));
            Assert.Same(vm.DomainModels[2], vm.DomainCBModel);
        }
    }
}
