/*
 * Copies between entities from the service or storage and the objects the views bind to, building
 * a new object on every call; a null argument throws.
 */
using Client.Common.ViewModel;
using Client.EntityModels.Login;
using Client.EntityModels.Menu;

namespace Client.MapModels
{
    public static class MenuInfoMapper
    {
        public static MenuInfoVModel MapEntityToVModel(MenuInfo entity)
        {
            // Code becomes Tag and EnumValue becomes ID, and the action is wrapped in an
            // always-enabled RelayCommand.
            return new MenuInfoVModel { Name = entity.Content, ID = entity.EnumValue, Tag = entity.Code, ActionCommand = new RelayCommand(entity.Action) };
        }
    }

    public static class UserConfigurationMapper
    {
        public static UserConfiguration MapVmodelToEntity(UserConfigVModel vmodel)
        {
            return new UserConfiguration { DomainType = vmodel.DomainType };
        }

        public static UserConfigVModel MapEntityToVModel(UserConfiguration entity)
        {
            return new UserConfigVModel { DomainType = entity.DomainType };
        }
    }
}
