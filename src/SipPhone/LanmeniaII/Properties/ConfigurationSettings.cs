namespace SipPhone.LanmeniaII.Properties
{
    [System.Runtime.CompilerServices.CompilerGenerated]
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class ConfigurationSettings : System.Configuration.ApplicationSettingsBase
    {
        private static ConfigurationSettings defaultInstance = ((ConfigurationSettings)(System.Configuration.ApplicationSettingsBase.Synchronized(new ConfigurationSettings())));

        public static ConfigurationSettings Default
        {
            get { return defaultInstance; }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("DorveNex")]
        public string APPLICATION_NAME_SHORT
        {
            get { return ((string)(this["APPLICATION_NAME_SHORT"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("DorveNex for Windows")]
        public string APPLICATION_NAME_LONG
        {
            get { return ((string)(this["APPLICATION_NAME_LONG"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("https://info.provider.example/mobile/eula.html")]
        public string LINK_EULA
        {
            get { return ((string)(this["LINK_EULA"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("https://vs.provider.example/faq.html")]
        public string LINK_HELP
        {
            get { return ((string)(this["LINK_HELP"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("http://203.0.113.10/vup/ResetPassword")]
        public string LINK_PASSWORD
        {
            get { return ((string)(this["LINK_PASSWORD"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string LINK_GP
        {
            get { return ((string)(this["LINK_GP"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string LINK_TWITTER
        {
            get { return ((string)(this["LINK_TWITTER"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string LINK_FB
        {
            get { return ((string)(this["LINK_FB"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("https://info.provider.example/mobile/faq.html")]
        public string LINK_FAQ
        {
            get { return ((string)(this["LINK_FAQ"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("https://provider.example")]
        public string LINK_DIALER
        {
            get { return ((string)(this["LINK_DIALER"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string LINK_COMPANY
        {
            get { return ((string)(this["LINK_COMPANY"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("https://info.provider.example/mobile/privacy_policy.html")]
        public string LINK_PRIVACY
        {
            get { return ((string)(this["LINK_PRIVACY"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("http://203.0.113.10/vup/topup")]
        public string LINK_TOPUP
        {
            get { return ((string)(this["LINK_TOPUP"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("http://203.0.113.10/vup/")]
        public string LINK_ACCOUNT
        {
            get { return ((string)(this["LINK_ACCOUNT"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("https://ersc.provider.example/")]
        public string WEBAPI_SERWER
        {
            get { return ((string)(this["WEBAPI_SERWER"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("pc")]
        public string WEBAPI_USER
        {
            get { return ((string)(this["WEBAPI_USER"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("YOUR_WEBAPI_PASSWORD")]
        public string WEBAPI_PASSWORD
        {
            get { return ((string)(this["WEBAPI_PASSWORD"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("X-LANMENIA-DEVICE-ID")]
        public string WEBAPI_DEVICE_ID_HEADER
        {
            get { return ((string)(this["WEBAPI_DEVICE_ID_HEADER"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("lanmenia")]
        public string WEBAPI_USER_AGENT
        {
            get { return ((string)(this["WEBAPI_USER_AGENT"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("win")]
        public string WEBAPI_PLATFORM
        {
            get { return ((string)(this["WEBAPI_PLATFORM"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("WhiteSmoke")]
        public System.Drawing.Color COLOR_SEPARATOR_ITEMS
        {
            get { return ((System.Drawing.Color)(this["COLOR_SEPARATOR_ITEMS"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("$")]
        public string CURRENCY_CHAR
        {
            get { return ((string)(this["CURRENCY_CHAR"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("int")]
        public string RATES_PREFIX
        {
            get { return ((string)(this["RATES_PREFIX"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("int")]
        public string INT_PREFIX
        {
            get { return ((string)(this["INT_PREFIX"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("239, 32, 109")]
        public System.Drawing.Color TEXT_FRAME_HIGHLIGHT
        {
            get { return ((System.Drawing.Color)(this["TEXT_FRAME_HIGHLIGHT"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("179, 179, 179")]
        public System.Drawing.Color TEXT_FRAME_DARK
        {
            get { return ((System.Drawing.Color)(this["TEXT_FRAME_DARK"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("1.0.5.2436")]
        public string DISPLAY_VERSION
        {
            get { return ((string)(this["DISPLAY_VERSION"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("Century Gothic, 9.75pt")]
        public System.Drawing.Font MAIN_LIST_NAME_FONT
        {
            get { return ((System.Drawing.Font)(this["MAIN_LIST_NAME_FONT"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("176, 112, 36")]
        public System.Drawing.Color MAIN_LIST_NAME_COLOR_NORMAL
        {
            get { return ((System.Drawing.Color)(this["MAIN_LIST_NAME_COLOR_NORMAL"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("176, 112, 36")]
        public System.Drawing.Color MAIN_LIST_NAME_COLOR_SELECTED
        {
            get { return ((System.Drawing.Color)(this["MAIN_LIST_NAME_COLOR_SELECTED"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("Segoe Print, 9pt")]
        public System.Drawing.Font MAIN_LIST_SUB_FONT
        {
            get { return ((System.Drawing.Font)(this["MAIN_LIST_SUB_FONT"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("153, 153, 153")]
        public System.Drawing.Color MAIN_LIST_SUB_COLOR
        {
            get { return ((System.Drawing.Color)(this["MAIN_LIST_SUB_COLOR"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("3, 3")]
        public System.Drawing.Point MAIN_LIST_AVATAR_LOC
        {
            get { return ((System.Drawing.Point)(this["MAIN_LIST_AVATAR_LOC"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("40, 40")]
        public System.Drawing.Size MAIN_LIST_AVATAR_SIZE
        {
            get { return ((System.Drawing.Size)(this["MAIN_LIST_AVATAR_SIZE"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("6")]
        public int MAIN_LIST_TEXT_LEFT
        {
            get { return ((int)(this["MAIN_LIST_TEXT_LEFT"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("26")]
        public int MAIN_LIST_SUB_TOP
        {
            get { return ((int)(this["MAIN_LIST_SUB_TOP"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("Century Gothic, 6.75pt")]
        public System.Drawing.Font MAIN_LIST_DATE_FONT
        {
            get { return ((System.Drawing.Font)(this["MAIN_LIST_DATE_FONT"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("153, 153, 153")]
        public System.Drawing.Color MAIN_LIST_DATE_COLOR
        {
            get { return ((System.Drawing.Color)(this["MAIN_LIST_DATE_COLOR"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("6")]
        public int MAIN_LIST_TEXT_RIGHT
        {
            get { return ((int)(this["MAIN_LIST_TEXT_RIGHT"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("6")]
        public int MAIN_LIST_STAR_LEFT
        {
            get { return ((int)(this["MAIN_LIST_STAR_LEFT"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("9")]
        public int MAIN_LIST_LINE_LEFT
        {
            get { return ((int)(this["MAIN_LIST_LINE_LEFT"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("1")]
        public int MAIN_LIST_NAME_TOP
        {
            get { return ((int)(this["MAIN_LIST_NAME_TOP"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("13, 13")]
        public System.Drawing.Size MAIN_LIST_STAR_SIZE
        {
            get { return ((System.Drawing.Size)(this["MAIN_LIST_STAR_SIZE"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("3")]
        public int MAIN_LIST_DATE_TOP
        {
            get { return ((int)(this["MAIN_LIST_DATE_TOP"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("134, 134, 134")]
        public System.Drawing.Color POPUP_MESSAGE_BACKGROUND
        {
            get { return ((System.Drawing.Color)(this["POPUP_MESSAGE_BACKGROUND"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("White")]
        public System.Drawing.Color POPUP_MESSAGE_NAME_COLOR
        {
            get { return ((System.Drawing.Color)(this["POPUP_MESSAGE_NAME_COLOR"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("White")]
        public System.Drawing.Color POPUP_MESSAGE_SUB_COLOR
        {
            get { return ((System.Drawing.Color)(this["POPUP_MESSAGE_SUB_COLOR"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("Century Gothic, 9.75pt, style=Bold")]
        public System.Drawing.Font POPUP_MESSAGE_NAME_FONT
        {
            get { return ((System.Drawing.Font)(this["POPUP_MESSAGE_NAME_FONT"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("Century Gothic, 9pt")]
        public System.Drawing.Font POPUP_MESSAGE_SUB_FONT
        {
            get { return ((System.Drawing.Font)(this["POPUP_MESSAGE_SUB_FONT"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("Century Gothic, 36pt")]
        public System.Drawing.Font ICON_BADGE_FONT
        {
            get { return ((System.Drawing.Font)(this["ICON_BADGE_FONT"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("Black")]
        public System.Drawing.Color ICON_BADGE_FONT_COLOR
        {
            get { return ((System.Drawing.Color)(this["ICON_BADGE_FONT_COLOR"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("251, 49, 106")]
        public System.Drawing.Color GLOBAL_COLOR_ERROR
        {
            get { return ((System.Drawing.Color)(this["GLOBAL_COLOR_ERROR"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("950msg")]
        public string VOICEMAIL_PREFIX
        {
            get { return ((string)(this["VOICEMAIL_PREFIX"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("179, 179, 179")]
        public System.Drawing.Color POPUP_BACK_COLOR
        {
            get { return ((System.Drawing.Color)(this["POPUP_BACK_COLOR"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("26")]
        public int EMOT_SIZE
        {
            get { return ((int)(this["EMOT_SIZE"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("176, 112, 36")]
        public System.Drawing.Color CHAT_NAME_OUT_COLOR
        {
            get { return ((System.Drawing.Color)(this["CHAT_NAME_OUT_COLOR"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("176, 112, 36")]
        public System.Drawing.Color CHAT_NAME_INC_COLOR
        {
            get { return ((System.Drawing.Color)(this["CHAT_NAME_INC_COLOR"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("WhiteSmoke")]
        public System.Drawing.Color CHAT_BACKGROUND_OUT
        {
            get { return ((System.Drawing.Color)(this["CHAT_BACKGROUND_OUT"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("White")]
        public System.Drawing.Color CHAT_BACKGROUND_INC
        {
            get { return ((System.Drawing.Color)(this["CHAT_BACKGROUND_INC"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("96, 96, 96")]
        public System.Drawing.Color CHAT_TEXT_COLOR
        {
            get { return ((System.Drawing.Color)(this["CHAT_TEXT_COLOR"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("153, 153, 153")]
        public System.Drawing.Color CHAT_DATE_COLOR
        {
            get { return ((System.Drawing.Color)(this["CHAT_DATE_COLOR"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("White")]
        public System.Drawing.Color CHAT_DATE_BACKGROUND
        {
            get { return ((System.Drawing.Color)(this["CHAT_DATE_BACKGROUND"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("White")]
        public System.Drawing.Color CHAT_MORE_COLOR
        {
            get { return ((System.Drawing.Color)(this["CHAT_MORE_COLOR"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("239, 32, 109")]
        public System.Drawing.Color CHAT_MORE_BACKGROUND
        {
            get { return ((System.Drawing.Color)(this["CHAT_MORE_BACKGROUND"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("153, 153, 153")]
        public System.Drawing.Color CHAT_TIME_COLOR
        {
            get { return ((System.Drawing.Color)(this["CHAT_TIME_COLOR"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("255, 62, 139")]
        public System.Drawing.Color CHAT_MORE_BACKGROUND_OVER
        {
            get { return ((System.Drawing.Color)(this["CHAT_MORE_BACKGROUND_OVER"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("Gainsboro")]
        public System.Drawing.Color CHAT_TEXT_BACKGROUND_OVER
        {
            get { return ((System.Drawing.Color)(this["CHAT_TEXT_BACKGROUND_OVER"])); }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("251, 49, 106")]
        public System.Drawing.Color DIALPAD_RATE_COLOR
        {
            get { return ((System.Drawing.Color)(this["DIALPAD_RATE_COLOR"])); }
        }
    }
}
