/*
 * Checks, with no server, how the login screen's properties affect each other. The cases cover
 * menu visibility, connection state, split view in batch translation, the language flags, menu
 * filtering and the corner message. The flags it sets on CacheService.Current are set back before
 * the end, because later tests share that object.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Client.Common.Base;
using Client.MapModels;
using Client.Modules.LoginV2.ViewModels;
using Client.Service.StaticService;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Client.Tests
{
    public class LoginViewModelTests
    {
        [Fact]
        public void PropertyRulesOfTheScreen()
        {
            var vm = new LoginViewModel { IsEnableOverMenu = true, IsExpandLeft = true };
            // With the pointer not yet over the menu, the menu stays hidden even though it is
            // enabled.
            Assert.False(vm.IsShowMenu);
            Assert.False(vm.IsExpandLang);
            vm.IsOverOnMenu = true;
            vm.IsExpandRight = true;
            Assert.True(vm.IsShowMenu && vm.IsExpandLang);
            // Dragging the menu hides it and collapses the right panel.
            vm.IsMenuDragging = true;
            Assert.False(vm.IsShowMenu || vm.IsExpandRight);

            vm.IsUpdateConnecting = true;
            // Only a client connection in progress is expected to clear IsNotConnecting.
            Assert.True(vm.IsNotConnecting);
            vm.IsClientConnecting = true;
            Assert.False(vm.IsNotConnecting);

            CacheService.Current.IsBatchTranslate = true;
            vm.IsSplit = true;
            // During batch translation, split view cannot be turned on until IsTranslating is set.
            Assert.False(vm.IsSplit);
            vm.IsTranslating = true;
            vm.IsSplit = true;
            Assert.True(vm.IsSplit);
            CacheService.Current.IsBatchTranslate = false;

            var source = new FlagInfoVModel { IsSourceLang = true };
            var target = new FlagInfoVModel { IsTargetLang = true };
            vm.FlagLists = new ObservableCollection<FlagInfoVModel> { target, source };
            vm.LeftFlag = target;
            // Choosing the target-language flag for the left side makes the source flag show on
            // the left and the target on the right. In the offline version, checked next, the
            // choice is kept as set.
            Assert.Same(source, vm.LeftFlag);
            Assert.Same(target, vm.RightFlag);
            CacheService.Current.IsOffVersion = true;
            vm.LeftFlag = target;
            Assert.Same(target, vm.LeftFlag);
            CacheService.Current.IsOffVersion = false;

            vm.Menus = new ObservableCollection<MenuInfoVModel>(new[] { "mymemory", "settings", "historyfile" }.Select(t => new MenuInfoVModel { Tag = t }));
            // Of these three tags, only "settings" is shown among the main menus.
            Assert.Equal(new object[] { "settings" }, vm.MainMenus.Select(m => m.Tag));

            var corners = new List<object>();
            MessageBase.Register("UpdateIsCorner", corners.Add);
            vm.IsCorner = true;
            // Setting IsCorner sends its new value once as "UpdateIsCorner".
            Assert.Equal(new object[] { true }, corners);
        }
    }
}
