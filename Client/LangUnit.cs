/*
 * Holds one language's set of interface strings as WPF dependency properties, so that bindings to
 * a LangUnit pick up text as it is set. Each string member is a wrapper whose getter and setter
 * forward to GetValue and SetValue on a matching static DependencyProperty field. Every field is
 * created through the private Register helper, which makes the value type string unless told
 * otherwise; ReplaceStrs is the one registered as a sequence of strings. The Uri passed to the
 * constructor is kept in Source, and IsZero is a plain flag; neither takes part in the dependency
 * property system. Until a value is set, each dependency property reads as null, the default for a
 * registration that supplies no metadata.
 */
using System;
using System.Collections.Generic;
using System.Windows;

public partial class LangUnit : DependencyObject {
    /// <summary>
    /// Source is an ordinary auto-property rather than a dependency property, so replacing it
    /// through the public setter raises no change notification and bindings to it will not refresh.
    /// </summary>
    public Uri Source { get; set; }

    /// <summary>
    /// The wrappers are grouped by prefix, and every one follows the same pattern, so a new string
    /// is added by copying a wrapper together with its field below. GetValue and SetValue check
    /// thread access on a DependencyObject, so these members must be used from the thread that
    /// created the instance.
    /// </summary>
    public string StringMsg_ExchangeSuccessed {
        // GetValue returns the stored value, or null if nothing was set; the cast cannot fail
        // because registration fixes the type to string and SetValue rejects other types.
        get { return (string)GetValue(StringMsg_ExchangeSuccessedProperty); }
        // WPF's XAML loader and bindings call SetValue on the field directly instead of going
        // through this setter, so any extra logic placed here would be skipped for those writes.
        set { SetValue(StringMsg_ExchangeSuccessedProperty, value); }
    }

    public string StringMsg_ExitTELBEZO {
        get { return (string)GetValue(StringMsg_ExitTELBEZOProperty); }
        set { SetValue(StringMsg_ExitTELBEZOProperty, value); }
    }

    public string StringMsg_ExportSuccessed {
        get { return (string)GetValue(StringMsg_ExportSuccessedProperty); }
        set { SetValue(StringMsg_ExportSuccessedProperty, value); }
    }

    public string StringMsg_HasExistsColorName {
        get { return (string)GetValue(StringMsg_HasExistsColorNameProperty); }
        set { SetValue(StringMsg_HasExistsColorNameProperty, value); }
    }

    public string StringMsg_InputPasswordForModify {
        get { return (string)GetValue(StringMsg_InputPasswordForModifyProperty); }
        set { SetValue(StringMsg_InputPasswordForModifyProperty, value); }
    }

    public string StringMsg_LoginedTips {
        get { return (string)GetValue(StringMsg_LoginedTipsProperty); }
        set { SetValue(StringMsg_LoginedTipsProperty, value); }
    }

    public string StringMsg_MainWindowIsOpen {
        get { return (string)GetValue(StringMsg_MainWindowIsOpenProperty); }
        set { SetValue(StringMsg_MainWindowIsOpenProperty, value); }
    }

    public string StringMsg_ModifyPasswordSuccessed {
        get { return (string)GetValue(StringMsg_ModifyPasswordSuccessedProperty); }
        set { SetValue(StringMsg_ModifyPasswordSuccessedProperty, value); }
    }

    public string StringMsg_ModifySuccessed {
        get { return (string)GetValue(StringMsg_ModifySuccessedProperty); }
        set { SetValue(StringMsg_ModifySuccessedProperty, value); }
    }

    public string StringMsg_NoMatch {
        get { return (string)GetValue(StringMsg_NoMatchProperty); }
        set { SetValue(StringMsg_NoMatchProperty, value); }
    }

    public string StringMsg_NotSupportFileType {
        get { return (string)GetValue(StringMsg_NotSupportFileTypeProperty); }
        set { SetValue(StringMsg_NotSupportFileTypeProperty, value); }
    }

    public string StringMsg_PleaseWait {
        get { return (string)GetValue(StringMsg_PleaseWaitProperty); }
        set { SetValue(StringMsg_PleaseWaitProperty, value); }
    }

    public string StringMsg_Quit {
        get { return (string)GetValue(StringMsg_QuitProperty); }
        set { SetValue(StringMsg_QuitProperty, value); }
    }

    public string StringMsg_ReplaceAllSuccessed {
        get { return (string)GetValue(StringMsg_ReplaceAllSuccessedProperty); }
        set { SetValue(StringMsg_ReplaceAllSuccessedProperty, value); }
    }

    public string StringMsg_ReplaceSuccessed {
        get { return (string)GetValue(StringMsg_ReplaceSuccessedProperty); }
        set { SetValue(StringMsg_ReplaceSuccessedProperty, value); }
    }

    public string StringMsg_SaveColorNullName {
        get { return (string)GetValue(StringMsg_SaveColorNullNameProperty); }
        set { SetValue(StringMsg_SaveColorNullNameProperty, value); }
    }

    public string StringMsg_SaveFailed {
        get { return (string)GetValue(StringMsg_SaveFailedProperty); }
        set { SetValue(StringMsg_SaveFailedProperty, value); }
    }

    public string StringMsg_SelectDefaultDomainType {
        get { return (string)GetValue(StringMsg_SelectDefaultDomainTypeProperty); }
        set { SetValue(StringMsg_SelectDefaultDomainTypeProperty, value); }
    }

    public string StringMsg_SelectMemoryLib {
        get { return (string)GetValue(StringMsg_SelectMemoryLibProperty); }
        set { SetValue(StringMsg_SelectMemoryLibProperty, value); }
    }

    public string StringMsg_SelectNoItems {
        get { return (string)GetValue(StringMsg_SelectNoItemsProperty); }
        set { SetValue(StringMsg_SelectNoItemsProperty, value); }
    }

    public string StringMsg_Tip {
        get { return (string)GetValue(StringMsg_TipProperty); }
        set { SetValue(StringMsg_TipProperty, value); }
    }

    public string StringMsg_Translating {
        get { return (string)GetValue(StringMsg_TranslatingProperty); }
        set { SetValue(StringMsg_TranslatingProperty, value); }
    }

    public string StringMsg_Warnning {
        get { return (string)GetValue(StringMsg_WarnningProperty); }
        set { SetValue(StringMsg_WarnningProperty, value); }
    }

    /// <summary>
    /// Each wrapper must name its own field. If two wrappers pointed at the same
    /// DependencyProperty, they would read and write a single shared value.
    /// </summary>
    public string StringWindow_About {
        get { return (string)GetValue(StringWindow_AboutProperty); }
        set { SetValue(StringWindow_AboutProperty, value); }
    }

    public string StringWindow_AddMemoryLib {
        get { return (string)GetValue(StringWindow_AddMemoryLibProperty); }
        set { SetValue(StringWindow_AddMemoryLibProperty, value); }
    }

    public string StringWindow_AddSentencePair {
        get { return (string)GetValue(StringWindow_AddSentencePairProperty); }
        set { SetValue(StringWindow_AddSentencePairProperty, value); }
    }

    public string StringWindow_FindAndReplace {
        get { return (string)GetValue(StringWindow_FindAndReplaceProperty); }
        set { SetValue(StringWindow_FindAndReplaceProperty, value); }
    }

    public string StringWindow_FirstMemoryLib {
        get { return (string)GetValue(StringWindow_FirstMemoryLibProperty); }
        set { SetValue(StringWindow_FirstMemoryLibProperty, value); }
    }

    public string StringWindow_GetChatAddress {
        get { return (string)GetValue(StringWindow_GetChatAddressProperty); }
        set { SetValue(StringWindow_GetChatAddressProperty, value); }
    }

    public string StringWindow_ModifyPassword {
        get { return (string)GetValue(StringWindow_ModifyPasswordProperty); }
        set { SetValue(StringWindow_ModifyPasswordProperty, value); }
    }

    public string StringWindow_MyMemoriesAndFiles {
        get { return (string)GetValue(StringWindow_MyMemoriesAndFilesProperty); }
        set { SetValue(StringWindow_MyMemoriesAndFilesProperty, value); }
    }

    public string StringWindow_SelectFilePath {
        get { return (string)GetValue(StringWindow_SelectFilePathProperty); }
        set { SetValue(StringWindow_SelectFilePathProperty, value); }
    }

    public string StringWindow_SelectPdf {
        get { return (string)GetValue(StringWindow_SelectPdfProperty); }
        set { SetValue(StringWindow_SelectPdfProperty, value); }
    }

    public string StringWindow_SetLang {
        get { return (string)GetValue(StringWindow_SetLangProperty); }
        set { SetValue(StringWindow_SetLangProperty, value); }
    }

    public string StringWindow_Settings {
        get { return (string)GetValue(StringWindow_SettingsProperty); }
        set { SetValue(StringWindow_SettingsProperty, value); }
    }

    /// <summary>
    /// The label strings use the same string registration as the message and window strings, so
    /// they too are null until assigned.
    /// </summary>
    public string StringLabel_DownTitle {
        get { return (string)GetValue(StringLabel_DownTitleProperty); }
        set { SetValue(StringLabel_DownTitleProperty, value); }
    }

    public string StringLabel_CancelDownload {
        get { return (string)GetValue(StringLabel_CancelDownloadProperty); }
        set { SetValue(StringLabel_CancelDownloadProperty, value); }
    }

    public string StringLabel_Tips {
        get { return (string)GetValue(StringLabel_TipsProperty); }
        set { SetValue(StringLabel_TipsProperty, value); }
    }

    public string StringLabel_Restarting {
        get { return (string)GetValue(StringLabel_RestartingProperty); }
        set { SetValue(StringLabel_RestartingProperty, value); }
    }

    /// <summary>
    /// These last string wrappers keep the identical shape; only ReplaceStrs below differs in type.
    /// </summary>
    public string StringLogin_Unlogin {
        get { return (string)GetValue(StringLogin_UnloginProperty); }
        set { SetValue(StringLogin_UnloginProperty, value); }
    }

    public string StringVersion_Pro {
        get { return (string)GetValue(StringVersion_ProProperty); }
        set { SetValue(StringVersion_ProProperty, value); }
    }

    public string StringVersion_Standard {
        get { return (string)GetValue(StringVersion_StandardProperty); }
        set { SetValue(StringVersion_StandardProperty, value); }
    }

    /// <summary>
    /// The short and the full name within the display names, which a custom edition's names
    /// replace in that order.
    /// </summary>
    public IEnumerable<string> ReplaceStrs {
        // The cast accepts null and any object that implements IEnumerable<string>, since that
        // interface is the registered type.
        get { return (IEnumerable<string>)GetValue(ReplaceStrsProperty); }
        // Any IEnumerable<string>, such as a string[] or a List<string>, passes the type check.
        // Changing the contents of a mutable collection after assigning it does not go through
        // SetValue and so raises no property change; only assigning a new sequence does.
        set { SetValue(ReplaceStrsProperty, value); }
    }

    /// <summary>
    /// Static readonly fields are initialized in textual order when the type is initialized, before
    /// any instance can exist, so every wrapper finds its field ready. Each registration takes its
    /// name from nameof on the wrapper, which keeps the registered name equal to the CLR property
    /// name that XAML and bindings look up. Registering the same name twice for LangUnit throws, so
    /// each new entry needs a distinct wrapper name.
    /// </summary>
    public static readonly DependencyProperty StringMsg_ExchangeSuccessedProperty = Register(nameof(StringMsg_ExchangeSuccessed));
    public static readonly DependencyProperty StringMsg_ExitTELBEZOProperty = Register(nameof(StringMsg_ExitTELBEZO));
    public static readonly DependencyProperty StringMsg_ExportSuccessedProperty = Register(nameof(StringMsg_ExportSuccessed));
    public static readonly DependencyProperty StringMsg_HasExistsColorNameProperty = Register(nameof(StringMsg_HasExistsColorName));
    public static readonly DependencyProperty StringMsg_InputPasswordForModifyProperty = Register(nameof(StringMsg_InputPasswordForModify));
    public static readonly DependencyProperty StringMsg_LoginedTipsProperty = Register(nameof(StringMsg_LoginedTips));
    public static readonly DependencyProperty StringMsg_MainWindowIsOpenProperty = Register(nameof(StringMsg_MainWindowIsOpen));
    public static readonly DependencyProperty StringMsg_ModifyPasswordSuccessedProperty = Register(nameof(StringMsg_ModifyPasswordSuccessed));
    public static readonly DependencyProperty StringMsg_ModifySuccessedProperty = Register(nameof(StringMsg_ModifySuccessed));
    public static readonly DependencyProperty StringMsg_NoMatchProperty = Register(nameof(StringMsg_NoMatch));
    public static readonly DependencyProperty StringMsg_NotSupportFileTypeProperty = Register(nameof(StringMsg_NotSupportFileType));
    public static readonly DependencyProperty StringMsg_PleaseWaitProperty = Register(nameof(StringMsg_PleaseWait));
    public static readonly DependencyProperty StringMsg_QuitProperty = Register(nameof(StringMsg_Quit));
    public static readonly DependencyProperty StringMsg_ReplaceAllSuccessedProperty = Register(nameof(StringMsg_ReplaceAllSuccessed));
    public static readonly DependencyProperty StringMsg_ReplaceSuccessedProperty = Register(nameof(StringMsg_ReplaceSuccessed));
    public static readonly DependencyProperty StringMsg_SaveColorNullNameProperty = Register(nameof(StringMsg_SaveColorNullName));
    public static readonly DependencyProperty StringMsg_SaveFailedProperty = Register(nameof(StringMsg_SaveFailed));
    public static readonly DependencyProperty StringMsg_SelectDefaultDomainTypeProperty = Register(nameof(StringMsg_SelectDefaultDomainType));
    public static readonly DependencyProperty StringMsg_SelectMemoryLibProperty = Register(nameof(StringMsg_SelectMemoryLib));
    public static readonly DependencyProperty StringMsg_SelectNoItemsProperty = Register(nameof(StringMsg_SelectNoItems));
    public static readonly DependencyProperty StringMsg_TipProperty = Register(nameof(StringMsg_Tip));
    public static readonly DependencyProperty StringMsg_TranslatingProperty = Register(nameof(StringMsg_Translating));
    /// <summary>
    /// The field names follow the WPF convention of the wrapper name plus "Property", which XAML
    /// tooling relies on to pair a wrapper with its identifier.
    /// </summary>
    public static readonly DependencyProperty StringMsg_WarnningProperty = Register(nameof(StringMsg_Warnning));
    public static readonly DependencyProperty StringWindow_AboutProperty = Register(nameof(StringWindow_About));
    public static readonly DependencyProperty StringWindow_AddMemoryLibProperty = Register(nameof(StringWindow_AddMemoryLib));
    public static readonly DependencyProperty StringWindow_AddSentencePairProperty = Register(nameof(StringWindow_AddSentencePair));
    public static readonly DependencyProperty StringWindow_FindAndReplaceProperty = Register(nameof(StringWindow_FindAndReplace));
    public static readonly DependencyProperty StringWindow_FirstMemoryLibProperty = Register(nameof(StringWindow_FirstMemoryLib));
    public static readonly DependencyProperty StringWindow_GetChatAddressProperty = Register(nameof(StringWindow_GetChatAddress));
    public static readonly DependencyProperty StringWindow_ModifyPasswordProperty = Register(nameof(StringWindow_ModifyPassword));
    public static readonly DependencyProperty StringWindow_MyMemoriesAndFilesProperty = Register(nameof(StringWindow_MyMemoriesAndFiles));
    public static readonly DependencyProperty StringWindow_SelectFilePathProperty = Register(nameof(StringWindow_SelectFilePath));
    public static readonly DependencyProperty StringWindow_SelectPdfProperty = Register(nameof(StringWindow_SelectPdf));
    public static readonly DependencyProperty StringWindow_SetLangProperty = Register(nameof(StringWindow_SetLang));
    public static readonly DependencyProperty StringWindow_SettingsProperty = Register(nameof(StringWindow_Settings));
    /// <summary>
    /// Registration order has no effect on lookup; each property is found by its identifier, not by
    /// its position in this list.
    /// </summary>
    public static readonly DependencyProperty StringLabel_DownTitleProperty = Register(nameof(StringLabel_DownTitle));
    public static readonly DependencyProperty StringLabel_CancelDownloadProperty = Register(nameof(StringLabel_CancelDownload));
    public static readonly DependencyProperty StringLabel_TipsProperty = Register(nameof(StringLabel_Tips));
    public static readonly DependencyProperty StringLabel_RestartingProperty = Register(nameof(StringLabel_Restarting));
    public static readonly DependencyProperty StringLogin_UnloginProperty = Register(nameof(StringLogin_Unlogin));
    public static readonly DependencyProperty StringVersion_ProProperty = Register(nameof(StringVersion_Pro));
    public static readonly DependencyProperty StringVersion_StandardProperty = Register(nameof(StringVersion_Standard));
    /// <summary>
    /// This is the only call that passes a type. Without it the property would be registered as
    /// string, and assigning a sequence through SetValue would throw an ArgumentException.
    /// </summary>
    public static readonly DependencyProperty ReplaceStrsProperty = Register(nameof(ReplaceStrs), typeof(IEnumerable<string>));

    /// <summary>
    /// The optional type lets the many string registrations omit it. For example,
    /// Register("StringMsg_Tip") yields a string property, while Register("ReplaceStrs",
    /// typeof(IEnumerable&lt;string&gt;)) yields a sequence property.
    /// </summary>
    private static DependencyProperty Register(string name, Type type = null) {
        // A null type falls back to typeof(string). The owner type ties each property to LangUnit,
        // so it can be set on any instance of it. No PropertyMetadata is passed, so values default
        // to null and no change callback or coercion runs.
        return DependencyProperty.Register(name, type ?? typeof(string), typeof(LangUnit));
    }

    /// <summary>
    /// This constructor requires a Uri; nothing here validates langUri, so a null is stored in
    /// Source unchanged. The dependency properties are not touched here and start out null.
    /// </summary>
    public LangUnit(Uri langUri) {
        // Source is assigned through its public setter, the same path later callers use to replace
        // it.
        Source = langUri;
    }

    /// <summary>
    /// IsZero is a plain auto-property that defaults to false. Like Source, it is outside the
    /// dependency property system, so bindings are not notified when it changes.
    /// </summary>
    public bool IsZero { get; set; }
}
