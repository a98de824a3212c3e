/*
 * Backs the login window: it holds the bindable state for the hover menu, language flags, domain
 * list, batch progress and tray name, and drives the sign-in flow. The constructor registers
 * message handlers and builds the login and logout commands. LoadedAction merges any older .dbl
 * database, restores the last user from local storage and loads the domain list. CheckAutoLogin
 * either runs LoginCommand or fills the list of past user names. Login authenticates through
 * ClientManager, publishes the user into CacheService.Current, saves credentials and login
 * history, and then rebuilds the tray name.
 */
using Client.Basic;
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.EntityModels.Login;
using Client.MapModels;
using Client.Modules.Components;
using Client.Modules.LoginV2.Base;
using Client.Service.LocalService;
using Client.Service.StaticService;
using Core.ClientService.Client;
using Core.Model;
using Lib.Log;
using Prism.Interactivity.InteractionRequest;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Client.Modules.LoginV2.ViewModels
{
    public partial class LoginViewModel : Client.Common.ViewModel.ViewModelBase
    {
        private bool _IsAddFirstMemory;
        private bool _isToggleMenu;
        private bool _isCorner;
        private bool _IsShowGuide;
        private bool _IsMenuDragStart;
        private bool _IsMenuDragging;
        private bool _IsMenuDragged;
        private bool _IsOverOnMenu;
        /// <summary>
        /// Holds the manually set menu visibility; while IsEnableOverMenu is true the IsShowMenu
        /// getter overwrites it on every read.
        /// </summary>
        private bool _IsShowMenu;
        private bool _IsExpandLeft;
        private bool _IsExpandRight;
        private bool _showMenuOuter;
        private bool _ToPreLogin;
        private bool _IsStartLogoEnd;
        private bool _isHasFile;
        /// <summary>
        /// Cache only: each read of IsExpandLang recomputes it from IsExpandLeft and IsExpandRight.
        /// </summary>
        private bool _isExpandLang;
        private ObservableCollection<DemoModel> _FileDemoModels;
        private ObservableCollection<UIModel> _logoUIModels;
        private UIModel _RightGridModel;
        private UIModel _LeftGridModel;
        private UIModel _TopGridModel;
        private UIModel _UITransModel;
        private UIModel _LoginInputModel;
        private ICommand _endCommand;
        private string _CulName;
        private UIModel _SplitFileModel;
        private UIModel _MenuModel;
        private UIModel _StartLogoModel;
        private UIModel _NotifyModel;
        private Client.Common.Transition.RotateDirection _Direction;
        private bool _ShowFirstMemory;
        /// <summary>
        /// Cache only: each read of IsNotConnecting recomputes it from the two connecting flags.
        /// </summary>
        private bool _IsNotConnecting;
        private bool _IsUpdateConnecting;
        private bool _IsClientConnecting;
        private ICommand _LeftEndCommand;
        private bool _IsNormalAniStart;
        private bool _IsNormalStartShow;
        /// <summary>
        /// Starts as an empty object so bindings have a target before InitLocalData replaces it
        /// with the stored user.
        /// </summary>
        private UserInfoVModel userInfoVModel = new UserInfoVModel();
        private bool _ShowSplitTranslatedInfo;
        private string _SplitTranslatedFileName;
        private UserConfigVModel userConfig;
        private string _backImagePath;
        private string _LoginLogo;
        private string _MainLogo;
        private ICommand _RightEndCommand;
        private string _NotifyName;
        private ObservableCollection<MenuInfoVModel> _mainmenus;
        private ObservableCollection<MenuInfoVModel> _menus;
        private bool _OpenCapsLock;
        private bool _isSplit;
        private double _batchpercent;
        private int _batchindex;
        private ICommand _DeleteLocalRecordCommand;
        private LocalTransModel _CurrentBatchFile;
        private ObservableCollection<LocalTransModel> _CurrentBatchFiles;
        private ObservableCollection<MenuInfoVModel> _NotifyMenus;
        private CountryRegion _CountryRegion;
        private ObservableCollection<MenuInfoVModel> _domainModels;
        private MenuInfoVModel _domainCBModel;
        private ObservableCollection<FlagInfoVModel> _FlagLists;
        private FlagInfoVModel _leftFlag;
        private FlagInfoVModel _rightFlag;
        private bool isAutoLogin;
        private ObservableCollection<LocalEventModel> loginusers;
        private bool _isTranslating;
        private bool _isLoginFailed;

        /// <summary>
        /// Subscribes four handlers by message name, so other modules can push translate-menu,
        /// file-type, percent and file-name updates into this instance.
        /// </summary>
        public LoginViewModel()
        {
            MessageBase.Register("UpdateTranslateMenu", UpdateTranslateMenu);
            MessageBase.Register("SetTransFileType", SetTransFileType);
            MessageBase.Register("SetTranslatePercent", SetTranslatePercent);
            MessageBase.Register("SetTransFileName", SetTransFileName);
            // The lambda awaits Login, so a failure shows up through IsLoginFailed rather than
            // through the command.
            LoginCommand = new RelayCommand(async o => await Login());
            LogoutCommand = new RelayCommand(o => NormalRestart());
        }

        /// <summary>
        /// One instance per view model, used for the user configuration, the "loginuserlist"
        /// history and the stored UserName, Password and IsAutoLogin values.
        /// </summary>
        private LocalClientService LocalClientService { get; } = new LocalClientService();

        /// <summary>
        /// When true, hovering drives the menu: IsShowMenu follows IsOverOnMenu and IsMenuDragging.
        /// </summary>
        public bool IsEnableOverMenu { get; set; }

        /// <summary>
        /// The IsSplit setter reads this, and IsSplit accepts true only while it is set; clearing
        /// it later does not reset IsSplit.
        /// </summary>
        public bool IsTranslating
        {
            get { return _isTranslating; }
            set { SetProperty(ref _isTranslating, value, "IsTranslating"); }
        }

        /// <summary>
        /// Each Login call rewrites this flag; while it is true, CheckAutoLogin will not start an
        /// automatic login.
        /// </summary>
        public bool IsLoginFailed
        {
            get { return _isLoginFailed; }
            set { SetProperty(ref _isLoginFailed, value, "IsLoginFailed"); }
        }

        public RelayCommand LoginCommand { get; set; }

        public RelayCommand LogoutCommand { get; set; }

        /// <summary>
        /// 显示帮助文档
        /// </summary>
        public RelayCommand ShowDemoGuideCommand { get; set; }
        /// <summary>
        /// 记住我
        /// </summary>
        public RelayCommand RemenberCommand { get; set; }
        /// <summary>
        /// 下次自动登陆
        /// </summary>
        public RelayCommand RemenberAutoLoginCommand { get; set; }
        /// <summary>
        /// CheckRemenber
        /// </summary>
        public RelayCommand CheckRemenberCommand { get; set; }

        public RelayCommand ChangeOffLangCommand { get; set; }

        public ICommand EndCommand
        {
            get { return _endCommand; }
            set
            {
                _endCommand = value;
                RaisePropertyChanged("EndCommand");
            }
        }

        public ICommand LeftEndCommand
        {
            get { return _LeftEndCommand; }
            set
            {
                _LeftEndCommand = value;
                RaisePropertyChanged("LeftEndCommand");
            }
        }

        public ICommand RightEndCommand
        {
            get { return _RightEndCommand; }
            set
            {
                _RightEndCommand = value;
                RaisePropertyChanged("RightEndCommand");
            }
        }

        public ICommand DeleteLocalRecordCommand
        {
            get { return _DeleteLocalRecordCommand; }
            set
            {
                _DeleteLocalRecordCommand = value;
                RaisePropertyChanged("DeleteLocalRecordCommand");
            }
        }

        public RelayCommand DeleteLocalUserCommand { get; set; }

        public RelayCommand ChangeTranslateModeCommand { get; set; }

        public RelayCommand OpenSplitFileCommand { get; set; }

        public RelayCommand ToWebCommand { get; set; }

        public RelayCommand ChangeLeftLangCommand { get; set; }

        public RelayCommand ChangeRightLangCommand { get; set; }

        public RelayCommand ExChangeLangCommand { get; set; }

        public RelayCommand CheckCapsLockCommand { get; set; }

        /// <summary>
        /// Like most flags here, the setter raises PropertyChanged on every assignment, even when
        /// the value is unchanged.
        /// </summary>
        public bool IsAddFirstMemory
        {
            get
            {
                return _IsAddFirstMemory;
            }
            set
            {
                if (_IsAddFirstMemory != value)
                {
                    _IsAddFirstMemory = value;
                }
                RaisePropertyChanged("IsAddFirstMemory");
            }
        }

        public bool IsToggleMenu
        {
            get
            {
                return _isToggleMenu;
            }
            set
            {
                if (_isToggleMenu != value)
                {
                    _isToggleMenu = value;
                }
                RaisePropertyChanged("IsToggleMenu");
            }
        }

        /// <summary>
        /// Each assignment also broadcasts "UpdateIsCorner" with the new value, even when it equals
        /// the old one.
        /// </summary>
        public bool IsCorner
        {
            get
            {
                return _isCorner;
            }
            set
            {
                _isCorner = value;
                MessageBase.NotifyObject("UpdateIsCorner", value);
                RaisePropertyChanged("IsCorner");
            }
        }

        public bool IsShowGuide
        {
            get
            {
                return _IsShowGuide;
            }
            set
            {
                if (_IsShowGuide != value)
                {
                    _IsShowGuide = value;
                }
                RaisePropertyChanged("IsShowGuide");
            }
        }

        public bool IsMenuDragStart
        {
            get
            {
                return _IsMenuDragStart;
            }
            set
            {
                if (_IsMenuDragStart != value)
                {
                    _IsMenuDragStart = value;

                }
                RaisePropertyChanged("IsMenuDragStart");
            }
        }

        /// <summary>
        /// Notifies only on a real change and also raises IsShowMenu, because the hover-driven
        /// IsShowMenu depends on this flag.
        /// </summary>
        public bool IsMenuDragging
        {
            get
            {
                return _IsMenuDragging;
            }
            set
            {
                if (_IsMenuDragging != value)
                {
                    _IsMenuDragging = value;
                    RaisePropertyChanged("IsMenuDragging");
                    RaisePropertyChanged("IsShowMenu");
                }
            }
        }

        public bool IsMenuDragged
        {
            get
            {
                return _IsMenuDragged;
            }
            set
            {
                if (_IsMenuDragged != value)
                {
                    _IsMenuDragged = value;
                }
                RaisePropertyChanged("IsMenuDragged");
            }
        }

        /// <summary>
        /// Raises IsShowMenu along with itself, so hover-driven menu visibility is re-evaluated
        /// whenever the pointer enters or leaves.
        /// </summary>
        public bool IsOverOnMenu
        {
            get
            {
                return _IsOverOnMenu;
            }
            set
            {
                if (_IsOverOnMenu != value)
                {
                    _IsOverOnMenu = value;

                    // Leaving the menu ends any drag, so a later re-entry shows the menu instead
                    // of keeping it hidden as still dragging.
                    if (value == false)
                    {
                        IsMenuDragging = false;
                    }
                    System.Console.WriteLine("IsOverOnMenu->" + value.ToString());
                    RaisePropertyChanged("IsOverOnMenu");
                    RaisePropertyChanged("IsShowMenu");
                }

            }
        }

        /// <summary>
        /// With IsEnableOverMenu set, the getter computes visibility and has side effects;
        /// otherwise it returns the value stored by the setter.
        /// </summary>
        public bool IsShowMenu
        {
            get
            {
                if (IsEnableOverMenu)
                {
                    // Any hidden state collapses both language panels. For example, IsOverOnMenu
                    // true with IsMenuDragging true gives false, so IsExpandLeft and IsExpandRight
                    // are reset.
                    if (!(IsOverOnMenu && !IsMenuDragging))
                    {
                        IsExpandRight = false;
                        IsExpandLeft = false;
                    }
                    // Stores the computed result, so _IsShowMenu matches what was last returned
                    // when IsEnableOverMenu is later switched off.
                    return _IsShowMenu = (IsOverOnMenu && !IsMenuDragging);
                }
                else
                {
                    return _IsShowMenu;
                }
            }
            set
            {
                if (_IsShowMenu != value)
                {
                    _IsShowMenu = value;
                }
                RaisePropertyChanged("IsShowMenu");
            }
        }

        /// <summary>
        /// Also raises IsExpandLang, because that property is derived from this flag and
        /// IsExpandRight.
        /// </summary>
        public bool IsExpandLeft
        {
            get
            {
                return _IsExpandLeft;
            }
            set
            {
                if (_IsExpandLeft != value)
                {
                    _IsExpandLeft = value;
                }
                RaisePropertyChanged("IsExpandLeft");
                RaisePropertyChanged("IsExpandLang");
            }
        }

        public bool IsExpandRight
        {
            get
            {
                return _IsExpandRight;
            }
            set
            {
                if (_IsExpandRight != value)
                {
                    _IsExpandRight = value;
                }
                RaisePropertyChanged("IsExpandRight");
                RaisePropertyChanged("IsExpandLang");
            }
        }

        public bool ShowMenuOuter
        {
            get
            {
                return _showMenuOuter;
            }
            set
            {
                if (_showMenuOuter != value)
                {
                    _showMenuOuter = value;
                }
                RaisePropertyChanged("ShowMenuOuter");
            }
        }

        public bool ToPreLogin
        {
            get
            {
                return _ToPreLogin;
            }
            set
            {
                if (_ToPreLogin != value)
                {
                    _ToPreLogin = value;
                }
                RaisePropertyChanged("ToPreLogin");
            }
        }

        public bool IsStartLogoEnd
        {
            get
            {
                return _IsStartLogoEnd;
            }
            set
            {
                if (_IsStartLogoEnd != value)
                {
                    _IsStartLogoEnd = value;
                }
                RaisePropertyChanged("IsStartLogoEnd");
            }
        }

        public bool IsHasFile
        {
            get
            {
                return _isHasFile;
            }
            set
            {
                if (_isHasFile != value)
                {
                    _isHasFile = value;
                }
                RaisePropertyChanged("IsHasFile");
            }
        }

        /// <summary>
        /// The getter always returns IsExpandLeft || IsExpandRight. With left true and right false,
        /// setting this to false notifies, but the next read returns true again.
        /// </summary>
        public bool IsExpandLang
        {
            get { return _isExpandLang = IsExpandLeft || IsExpandRight; }
            set
            {
                if (_isExpandLang != value)
                {
                    _isExpandLang = value;
                    RaisePropertyChanged("IsExpandLang");
                }
            }
        }

        public ObservableCollection<DemoModel> FileDemoModels
        {
            get { return _FileDemoModels; }
            set
            {
                _FileDemoModels = value;
                RaisePropertyChanged("FileDemoModels");
            }
        }

        public ObservableCollection<UIModel> LogoUIModels
        {
            get { return _logoUIModels; }
            set
            {
                _logoUIModels = value;
                RaisePropertyChanged("LogoUIModels");
            }
        }

        public UIModel RightGridModel
        {
            get { return _RightGridModel; }
            set
            {
                _RightGridModel = value;
                RaisePropertyChanged("RightGridModel");
            }
        }

        public UIModel LeftGridModel
        {
            get { return _LeftGridModel; }
            set
            {
                _LeftGridModel = value;
                RaisePropertyChanged("LeftGridModel");
            }
        }

        public UIModel TopGridModel
        {
            get { return _TopGridModel; }
            set
            {
                _TopGridModel = value;
                RaisePropertyChanged("TopGridModel");
            }
        }

        public UIModel UITransModel
        {
            get { return _UITransModel; }
            set
            {
                _UITransModel = value;
                RaisePropertyChanged("UITransModel");
            }
        }

        public UIModel LoginInputModel
        {
            get { return _LoginInputModel; }
            set
            {
                _LoginInputModel = value;
                RaisePropertyChanged("LoginInputModel");
            }
        }


        public string CulName
        {
            get { return _CulName; }
            set
            {
                _CulName = value;
                RaisePropertyChanged("CulName");
            }
        }

        public UIModel SplitFileModel
        {
            get { return _SplitFileModel; }
            set
            {
                _SplitFileModel = value;
                RaisePropertyChanged("SplitFileModel");
            }
        }

        public UIModel MenuModel
        {
            get { return _MenuModel; }
            set
            {
                _MenuModel = value;
                RaisePropertyChanged("MenuModel");
            }
        }

        public UIModel StartLogoModel
        {
            get { return _StartLogoModel; }
            set
            {
                _StartLogoModel = value;
                RaisePropertyChanged("StartLogoModel");
            }
        }

        public UIModel NotifyModel
        {
            get { return _NotifyModel; }
            set
            {
                _NotifyModel = value;
                RaisePropertyChanged("NotifyModel");
            }
        }

        public Client.Common.Transition.RotateDirection Direction
        {
            get { return _Direction; }
            set
            {
                _Direction = value;
                RaisePropertyChanged("Direction");
            }
        }

        public bool ShowFirstMemory
        {
            get { return _ShowFirstMemory; }
            set { SetProperty(ref _ShowFirstMemory, value, "ShowFirstMemory"); }
        }


        /// <summary>
        /// Recomputed on each read as !IsUpdateConnecting || !IsClientConnecting. For example,
        /// update true with client false gives true, and only both true gives false; a value set
        /// directly lasts only until the next read.
        /// </summary>
        public bool IsNotConnecting
        {
            get { return _IsNotConnecting = !IsUpdateConnecting || !IsClientConnecting; }
            set
            {
                _IsNotConnecting = value;
                RaisePropertyChanged("IsNotConnecting");
            }
        }

        /// <summary>
        /// Raises IsNotConnecting too, because that getter derives from this flag.
        /// </summary>
        public bool IsUpdateConnecting
        {
            get { return _IsUpdateConnecting; }
            set
            {
                _IsUpdateConnecting = value;
                RaisePropertyChanged("IsUpdateConnecting");
                RaisePropertyChanged("IsNotConnecting");
            }
        }

        public bool IsClientConnecting
        {
            get { return _IsClientConnecting; }
            set
            {
                _IsClientConnecting = value;
                RaisePropertyChanged("IsClientConnecting");
                RaisePropertyChanged("IsNotConnecting");
            }
        }

        public bool IsNormalAniStart
        {
            get { return _IsNormalAniStart; }
            set
            {
                _IsNormalAniStart = value;
                RaisePropertyChanged("IsNormalAniStart");
            }
        }

        public bool IsNormalStartShow
        {
            get { return _IsNormalStartShow; }
            set
            {
                _IsNormalStartShow = value;
                RaisePropertyChanged("IsNormalStartShow");
            }
        }

        public UserInfoVModel UserInfo
        {
            get { return userInfoVModel; }
            set
            {
                userInfoVModel = value;
                RaisePropertyChanged("UserInfo");
            }
        }

        /// <summary>
        /// 登陆界面用@来表示分段翻译的内容
        /// </summary>
        public bool ShowSplitTranslatedInfo
        {
            get { return _ShowSplitTranslatedInfo; }
            set
            {
                _ShowSplitTranslatedInfo = value;
                RaisePropertyChanged("ShowSplitTranslatedInfo");
            }
        }

        public string SplitTranslatedFileName
        {
            get { return _SplitTranslatedFileName; }
            set
            {
                _SplitTranslatedFileName = value;
                RaisePropertyChanged("SplitTranslatedFileName");
            }
        }

        public UserConfigVModel UserConfig
        {
            get
            {
                return userConfig;
            }
            set
            {
                userConfig = value;
                RaisePropertyChanged("UserConfig");
            }
        }

        public string BackImagePath
        {
            get
            {
                return _backImagePath;
            }
            set
            {
                _backImagePath = value;
                RaisePropertyChanged("BackImagePath");
            }
        }

        public string LoginLogo
        {
            get { return _LoginLogo; }
            set
            {
                _LoginLogo = value;
                RaisePropertyChanged("LoginLogo");
            }
        }

        public string MainLogo
        {
            get { return _MainLogo; }
            set
            {
                _MainLogo = value;
                RaisePropertyChanged("MainLogo");
            }
        }

        public string NotifyName
        {
            get { return _NotifyName; }
            set
            {
                _NotifyName = value;
                RaisePropertyChanged("NotifyName");
            }
        }

        /// <summary>
        /// Each read builds a new collection from Menus, so adding to the result does not change
        /// Menus. Menus must be set, and every Tag must be non-null, before this is read.
        /// </summary>
        public ObservableCollection<MenuInfoVModel> MainMenus
        {
            get
            {
                // Drops the entries tagged "mymemory" and "historyfile"; every other tag passes,
                // compared by exact, case-sensitive string.
                return new ObservableCollection<MenuInfoVModel>(Menus.Where(T => T.Tag.ToString() != "mymemory" && T.Tag.ToString() != "historyfile").ToList());
            }
            set
            {
                _mainmenus = value;
                RaisePropertyChanged("MainMenus");
            }
        }

        public ObservableCollection<MenuInfoVModel> Menus
        {
            get { return _menus; }
            set
            {
                _menus = value;
                RaisePropertyChanged("Menus");
            }
        }

        public bool OpenCapsLock
        {
            get
            {
                return _OpenCapsLock;
            }
            set
            {
                _OpenCapsLock = value;
                RaisePropertyChanged("OpenCapsLock");
            }
        }

        /// <summary>
        /// Set as requested but kept false unless all three conditions hold, so bindings cannot
        /// switch split mode on outside a batch translation.
        /// </summary>
        public bool IsSplit
        {
            get
            {
                return _isSplit;
            }
            set
            {
                // Example: IsTranslating true, value true and IsBatchTranslate false stores false;
                // then only the notification is raised.
                if (IsTranslating && value == true && CacheService.Current.IsBatchTranslate)
                {
                    _isSplit = true;
                }
                else
                {
                    _isSplit = false;
                }
                RaisePropertyChanged("IsSplit");
            }
        }

        public double BatchPercent
        {
            get
            {
                return _batchpercent;
            }
            set
            {

                _batchpercent = value;
                RaisePropertyChanged("BatchPercent");
            }
        }

        public int BatchIndex
        {
            get
            {
                return _batchindex;
            }
            set
            {
                _batchindex = value;
                RaisePropertyChanged("BatchIndex");
            }
        }

        public LocalTransModel CurrentBatchFile
        {
            get
            {
                return _CurrentBatchFile;
            }
            set
            {
                _CurrentBatchFile = value;
                RaisePropertyChanged("CurrentBatchFile");
            }
        }

        public ObservableCollection<LocalTransModel> CurrentBatchFiles
        {
            get
            {
                return _CurrentBatchFiles;
            }
            set
            {
                _CurrentBatchFiles = value;
                RaisePropertyChanged("CurrentBatchFiles");
            }
        }

        /// <summary>
        /// 托盘右键菜单
        /// </summary>
        public ObservableCollection<MenuInfoVModel> NotifyMenus
        {
            get
            {
                return _NotifyMenus;
            }
            set
            {
                _NotifyMenus = value;
                RaisePropertyChanged("NotifyMenus");
            }
        }

        public bool IsFirstMemoryShow { get; set; }        

        public CountryRegion CountryRegion
        {
            get { return _CountryRegion; }
            set
            {
                _CountryRegion = value;
                RaisePropertyChanged("CountryRegion");
            }
        }

        public ObservableCollection<MenuInfoVModel> DomainModels
        {
            get { return _domainModels; }
            set
            {
                _domainModels = value;
                RaisePropertyChanged("DomainModels");
            }
        }

        public MenuInfoVModel DomainCBModel
        {
            get
            {
                return _domainCBModel;
            }
            set
            {
                _domainCBModel = value;
                RaisePropertyChanged("DomainCBModel");
            }
        }

        public ObservableCollection<FlagInfoVModel> FlagLists
        {
            get { return _FlagLists; }
            set
            {
                _FlagLists = value;
                RaisePropertyChanged("FlagLists");
            }
        }

        /// <summary>
        /// Online builds recompute the flag on each read as the first entry in FlagLists marked
        /// IsSourceLang, or null if none is marked. The off version returns whatever was last set.
        /// </summary>
        public FlagInfoVModel LeftFlag
        {
            get
            {
                if (CacheService.Current.IsOffVersion)
                {
                    return _leftFlag;
                }
                else
                {
                    // FlagLists must be assigned before this is read in the online case, or the
                    // LINQ call throws.
                    _leftFlag = FlagLists.FirstOrDefault(T => T.IsSourceLang);
                }
                return _leftFlag;
            }
            set
            {
                _leftFlag = value;
                RaisePropertyChanged("LeftFlag");
            }
        }

        /// <summary>
        /// Mirrors LeftFlag, but picks the first entry marked IsTargetLang.
        /// </summary>
        public FlagInfoVModel RightFlag
        {
            get
            {
                if (CacheService.Current.IsOffVersion)
                {
                    return _rightFlag;
                }
                else
                {
                    _rightFlag = FlagLists.FirstOrDefault(T => T.IsTargetLang);
                }
                return _rightFlag;
            }
            set
            {
                _rightFlag = value;
                RaisePropertyChanged("RightFlag");
            }
        }

        /// <summary>
        /// True when InitLocalData found a stored non-empty password; CheckAutoLogin needs it
        /// before it logs in automatically.
        /// </summary>
        private bool hasRemembered { get; set; }

        public bool IsAutoLogin
        {
            get
            {
                return isAutoLogin;
            }
            set
            {
                isAutoLogin = value;
                RaisePropertyChanged("IsAutoLogin");
            }
        }

        public ObservableCollection<LocalEventModel> InputLoginUsers
        {
            get
            {
                return loginusers;
            }
            set
            {
                loginusers = value;
                RaisePropertyChanged("InputLoginUsers");
            }
        }

        public InteractionRequest<ICallBackNotification> CallThemeColorSettingsRequest
        {
            get;
            set;
        }

        public InteractionRequest<ICallBackNotification> TestRequest
        {
            get;
            set;
        }

        public InteractionRequest<ICallBackNotification> CallFirstMemoryRequest { get; set; }

        public InteractionRequest<ICallBackNotification> CallSelectLangRequest
        {
            get;
            set;
        }

        public InteractionRequest<ICallBackNotification> CallSelectTransTypeRequest
        {
            get;
            set;
        }

        public InteractionRequest<ICallBackNotification> CallMemoryFileRequest
        {
            get;
            set;
        }

        public InteractionRequest<ICallBackNotification> CallSettingRequest
        {
            get;
            set;
        }

        public InteractionRequest<ICallBackNotification> CallModifyPasswordRequest
        {
            get;
            set;
        }

        public InteractionRequest<ICallBackNotification> CallChatAddressPasswordRequest
        {
            get;
            set;
        }

        public InteractionRequest<ICallBackNotification> CallMemoriesAndFilesRequest
        {
            get;
            set;
        }

        public InteractionRequest<ICallBackNotification> CallAboutTELBEZORequest
        {
            get;
            set;
        }

        /// <summary>
        /// Runs as async void, so callers cannot await it; exceptions from InitLocalData are not
        /// caught here, while domain loading catches and logs its own.
        /// </summary>
        public override async void LoadedAction()
        {
            base.LoadedAction();
            var localRet = await InitLocalData();
            // hasRemembered is set before the domains load, so a slow domain list doesn't hide the
            // remembered state from CheckAutoLogin.
            hasRemembered = localRet.Item2;
            await InitVersionDomains();
            // Copied from the cache only after the domain list has been attempted.
            IsShowGuide = CacheService.Current.IsShowGuide;
        }

        /// <summary>
        /// Wraps InitDomainModels so a failed request or an empty list is logged instead of
        /// escaping from LoadedAction.
        /// </summary>
        public async Task InitVersionDomains()
        {
            try
            {
                await InitDomainModels();
            }
            catch (Exception ex)
            {
                Log.Error("InitVersionDomains->" + ex.Message, ex);
            }
        }

        /// <summary>
        /// Fills DomainModels for the "Pro" domain type, with one menu entry per domain returned
        /// for the cached language, and selects the first entry.
        /// </summary>
        private async Task InitDomainModels()
        {
            // Any other domain type leaves DomainModels and DomainCBModel untouched, and Login
            // then skips the domain update.
            if (CacheService.Current.DomainType != "Pro")
            {
                return;
            }
            var ret = await ClientManager.GetDomainTypesListAsync(CacheService.Current.SepicalLang);
            if (ret != null && ret.Any())
            {
                DomainModels = new ObservableCollection<MenuInfoVModel>
                     (ret.Select(x => new MenuInfoVModel
                     {
                         Name = x.Content,
                         ID = x.EnumValue,
                         Tag = x.Code,
                         ActionCommand = new RelayCommand(ob =>
                         {
                             // Selecting the already-selected entry does nothing; otherwise the
                             // check mark moves from the old entry to the new one.
                             if (DomainCBModel != (ob as MenuInfoVModel))
                             {
                                 DomainCBModel = ob as MenuInfoVModel;
                                 // Single needs exactly one checked entry; the initial selection
                                 // below provides it, and each switch keeps the count at one.
                                 DomainModels.Single(X => X.IsChecked).IsChecked = false;
                                 DomainCBModel.IsChecked = true;
                             }
                         })
                     }));
                // Establishes the single checked entry that the click handler depends on.
                DomainModels.First().IsChecked = true;
                DomainCBModel = DomainModels.First();
            }
            else
            {
                // A null or empty response ends up here and is logged by InitVersionDomains.
                throw new Exception("No DomainType Items!");
            }
        }

        /// <summary>
        /// Loads the current user's configuration, sets its DomainType and broadcasts it as
        /// "UpdateUserConfigrations". CacheService.Current.User must already be set, which Login
        /// ensures before calling.
        /// </summary>
        private async Task UpdateDomainTypeLocal(string domaintypeversion, int id)
        {
            // The key comparison uses the lower-cased user name, so the stored key is expected in
            // lower case.
            UserConfiguration config = UserConfigurationMapper.MapVmodelToEntity(
                LocalClientService.GetUserConfiguration((a, b) =>
                a == CacheService.Current.User.UserName.ToLower()
                   ));
            config.DomainType = domaintypeversion;
            MessageBase.NotifyObject("UpdateUserConfigrations", config);
        }

        /// <summary>
        /// Decides, after login data is loaded, whether to sign in without user input or only to
        /// offer the list of past user names.
        /// </summary>
        public async void CheckAutoLogin()
        {
            // The stored auto-login choice is looked up for the user name restored by
            // InitLocalData.
            IsAutoLogin = LocalClientService.GetIsAutoLogin(UserInfo.UserName);
            // The one second wait gives LoadedAction time to set hasRemembered, since that method
            // runs async void and CheckAutoLogin does not await it.
            await Task.Delay(1000);
            // All four must hold: auto login stored, password remembered, no failed attempt yet,
            // and an initial connection made. Without a connection, nothing happens at all.
            if (IsAutoLogin && hasRemembered && !IsLoginFailed && CacheService.Current.IsInitConnected)
            {
                Log.Info("CheckAutoLogin!->LoginCommand!");
                LoginCommand.Execute(null);
            }
            else if (CacheService.Current.IsInitConnected)
            {
                // With a connection but no auto login, only the drop-down of earlier user names is
                // filled.
                Log.Info("CheckAutoLogin!->InitInputUsers!");
                InitInputUsers();
            }
        }

        /// <summary>
        /// Loads the "loginuserlist" entries sorted by Time in descending order, so the most recent
        /// login comes first.
        /// </summary>
        private void InitInputUsers()
        {
            var ret = LocalClientService.FindDatasDesc<long, LocalEventModel, string>("loginuserlist", null, T => T.Time);
            InputLoginUsers = new ObservableCollection<LocalEventModel>(ret.ToList());
        }

        /// <summary>
        /// Runs on the thread pool and writes one history entry per user name, reusing an existing
        /// key so a repeat login updates the time rather than adding a row.
        /// </summary>
        private Task SetLoginData(string username)
        {
            return Task.Run(() =>
            {
                LocalEventModel model = new LocalEventModel() { Info = username };
                var count = LocalClientService.DataCount<long, LocalEventModel>("loginuserlist", null);
                // The next key is count + 1 when key count exists, else 1. For example, keys 1 to
                // 3 give count 3, key 3 exists, so Index becomes 4.
                if (LocalClientService.FindData<long, LocalEventModel>("loginuserlist", (i, e) => i == count) == null)
                {
                    model.Index = 1;
                }
                else
                {
                    model.Index = count + 1;
                }
                // Names are compared case-insensitively, so "Bob" and "bob" share one entry; the
                // match's key replaces the computed one.
                var temp = LocalClientService.FindData<long, LocalEventModel>("loginuserlist", (i, e) => e.Info.ToLower() == model.Info.ToLower());
                var datetime = LocalClientService.GetNetDateTime();
                model.Time = datetime;
                if (temp != null)
                {
                    model.Index = temp.Index;
                }
                // Written under model.Index, so an existing user overwrites their old row, keeping
                // the new time.
                LocalClientService.AddData<long, LocalEventModel>("loginuserlist", model.Index, model);
            });
        }

        /// <summary>
        /// Builds the tray text as version name, then " : " and a login state: the not-logged-in
        /// string, "Null" when no user is cached, or the user name.
        /// </summary>
        private void InitNotifyName()
        {
            var name = GetDisplayVersionName(CacheService.Current.DomainType);
            if (CacheService.Current.IsCustom)
            {
                if (!string.IsNullOrEmpty(CacheService.Current.CustomNameShort))
                {
                    // For custom builds, the first ReplaceStrs placeholder takes the short custom
                    // name and the second takes the full name; each is replaced only when its
                    // custom value is non-empty.
                    name = name.Replace(LanguageManager.Lang.ReplaceStrs.First(), CacheService.Current.CustomNameShort);
                }
                if (!string.IsNullOrEmpty(CacheService.Current.CustomName))
                {
                    name = name.Replace(LanguageManager.Lang.ReplaceStrs.Skip(1).First(), CacheService.Current.CustomName);
                }
            }
            // Login sets ViewProcess to Main before calling here, so after a successful login the
            // user name is shown.
            if (CacheService.Current.ViewProcess != CurrentViewProcess.Main)
            {
                NotifyName = name + " : " + LanguageManager.Lang.StringLogin_Unlogin;
                return;
            }
            if (CacheService.Current.User == null)
            {
                NotifyName = name + " :  Null";
                return;
            }
            NotifyName = name + " : " + CacheService.Current.User.UserName;
        }

        /// <summary>
        /// Merges an old database, restores the last user into UserInfo and answers whether his
        /// password was remembered.
        /// </summary>
        public Task<Tuple<UserInfoVModel, bool>> InitLocalData()
        {
            // The body runs on a worker thread, so the UserInfo change notification is raised from
            // that thread.
            return Task.Run(() =>
            {
                CheckUpdateLocalDB();
                UserInfo = new UserInfoVModel
                {
                    UserName = LocalClientService.GetAdditional("UserName"),
                    Password = LocalClientService.GetAdditional("Password")
                };
                // The flag is true only for a non-empty stored password, so a stored name alone
                // does not count as remembered.
                return Tuple.Create(UserInfo, !string.IsNullOrEmpty(UserInfo.Password));
            });
        }

        /// <summary>
        /// Only the exact, case-sensitive string "Pro" selects the Pro label; any other value,
        /// including null, gives Standard.
        /// </summary>
        public string GetDisplayVersionName(string domainType)
        {
            return domainType == "Pro" ? LanguageManager.Lang.StringVersion_Pro : LanguageManager.Lang.StringVersion_Standard;
        }

        /// <summary>
        /// Signs in with the current UserInfo, then publishes the user, records history, stores
        /// credentials, applies the domain choice and refreshes the tray name, in that order.
        /// </summary>
        private async Task Login()
        {
            User user = null;
            try
            {
                // Only WebException is caught and logged here; any other exception thrown by
                // LoginAsync propagates to the command.
                user = await ClientManager.LoginAsync(UserInfo.UserName, UserInfo.Password);
            }
            catch (WebException ex)
            {
                Log.Error("LoginCommand->" + ex.Message, ex);
            }
            // A caught exception leaves user null, so network errors and rejected credentials both
            // count as a failed login.
            IsLoginFailed = user == null;
            if (IsLoginFailed)
            {
                return;
            }
            // The user and the Main process state go into the shared cache first, since
            // UpdateDomainTypeLocal and InitNotifyName read them.
            CacheService.Current.User = user;
            CacheService.Current.ViewProcess = CurrentViewProcess.Main;
            await SetLoginData(user.UserName);
            // UserName and Password are stored as they were typed, so the next start's
            // InitLocalData restores them and hasRemembered becomes true.
            LocalClientService.SetAdditional("UserName", UserInfo.UserName);
            LocalClientService.SetAdditional("Password", UserInfo.Password);
            LocalClientService.SetAdditional("IsAutoLogin", IsAutoLogin.ToString());
            // The domain choice is persisted only for Pro builds that have a selected domain.
            if (CacheService.Current.DomainType == "Pro" && DomainCBModel != null)
            {
                await UpdateDomainTypeLocal(DomainCBModel.Tag.ToString(), DomainCBModel.ID);
            }
            InitNotifyName();
        }

        /// <summary>
        /// Moves rows from Table_OpenTranslatedFiles in another .dbl file next to the live database
        /// into the live one, then deletes that file.
        /// </summary>
        private static void CheckUpdateLocalDB()
        {
            if (Directory.Exists(Path.GetDirectoryName(STSHelper.DataBase)))
            {
                var di = new DirectoryInfo(Path.GetDirectoryName(STSHelper.DataBase));

                if (di.GetFiles().Any(f => f.Extension.ToLower() == ".dbl"))
                {
                    // OrderBy on LastWriteTime followed by First picks the least recently written
                    // .dbl file.
                    var file = di.GetFiles().Where(f => f.Extension.ToLower() == ".dbl").ToList().OrderBy(t => t.LastWriteTime).First();
                    // When that file is the live database itself, nothing is merged or deleted.
                    if (STSHelper.DataBase != file.FullName)
                    {
                        var dbStr = STSHelper.DataBase;
                        STSHelper.DataBase = file.FullName;
                        try
                        {
                            // STSHelper works on the path held in DataBase, so these reads go to
                            // the other file until the path is switched back.
                            STSHelper.GetTableNames();
                            var trans = STSHelper.FindAllKeyValues<long, LocalEventModel>("Table_OpenTranslatedFiles", null).ToList();
                            // The live path is restored before AddRows so the rows land in the
                            // current database; the catch restores it when the read throws.
                            STSHelper.DataBase = dbStr;
                            STSHelper.AddRows("Table_OpenTranslatedFiles", trans);
                        }
                        catch (Exception ex)
                        {
                            STSHelper.DataBase = dbStr;
                            Log.Error(ex.Message, ex);
                        }
                        finally
                        {
                            // Runs whether or not the copy succeeded, so the other file is deleted
                            // either way; a failed delete is only logged.
                            try
                            {
                                file.Delete();
                            }
                            catch (Exception ex)
                            {
                                Log.Error(ex.Message, ex);
                            }
                        }
                    }
                }
            }
        }
    }
}
