/*
 * Produces the fixed HTML that wraps the chat view. GetHeader returns a stylesheet whose colors
 * come from the current configuration settings, a script that reports clicks back to the hosting
 * application, and the opening of a full-width table. GetFooter closes that table and the
 * document. Callers put table rows between the two, and rows using the tbl_* class names take the
 * matching colors. The colors are read on each GetHeader call, so a page built after a settings
 * change shows the new colors and a page already rendered keeps the old ones.
 */
namespace SipPhone.LanmeniaII.Chat.Html
{
    using System.Linq.Expressions;
    using System.Windows.Forms;
    using System.Drawing;
    using Newtonsoft.Json;
    using System.Runtime.CompilerServices;
    using log4net;
    using SipPhone.LanmeniaII;
    using SipPhone.LanmeniaII.Chat;

    internal class ChatHtmlBuilder
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ChatHtmlBuilder()
        {
        }

        /// <summary>
        /// Formats only the red, green and blue channels as a CSS rgb() value and drops alpha; for
        /// example R=255, G=128, B=0 gives "rgb(255,128,0)".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string ColorToRgb(Color color)
        {
            return "rgb(" + color.R + "," + color.G + "," + color.B + ")";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetHeader()
        {
            // The script catches both context-menu and click events and stops the browser's
            // default action. It then passes the stored message and link values to
            // window.external.rightClicked or leftClicked, so the host must expose both methods.
            // Page content must call save_current and save_link to set those values first,
            // otherwise they are still undefined. addEventListener is used where the browser has
            // it, and attachEvent otherwise. The header leaves the table open, so only table rows
            // should be emitted before GetFooter.
            return "<!DOCTYPE HTML PUBLIC \" -//W3C//DTD HTML 4.01 Transitional//EN\" \"http://www.w3.org/TR/html4/loose.dtd\"> <html><head><style type=\"text/css\">html, body {margin:0;padding:0;border:0;outline:0;font-size:100%;vertical-align: baseline;background:transparent;}table {table-layout: fixed; border:0px;border-collapse:collapse;background: red; font-family:'century gothic'; font-size:12px}td {word-wrap: break-word;}tr.tbl_cont_inc { background-color:" + ColorToRgb(Properties.ConfigurationSettings.Default.CHAT_BACKGROUND_INC) + "; color:" + ColorToRgb(Properties.ConfigurationSettings.Default.CHAT_NAME_INC_COLOR) + "; font-size:12px; padding:2px; padding-left:10px;}tr.tbl_cont_out { background-color:" + ColorToRgb(Properties.ConfigurationSettings.Default.CHAT_BACKGROUND_OUT) + "; color:" + ColorToRgb(Properties.ConfigurationSettings.Default.CHAT_NAME_OUT_COLOR) + "; font-size:12px; padding:2px; padding-left:10px;}tr.tbl_more {text-align:right; background-color:" + ColorToRgb(Properties.ConfigurationSettings.Default.CHAT_MORE_BACKGROUND) + "; color:" + ColorToRgb(Properties.ConfigurationSettings.Default.CHAT_MORE_COLOR) + ";}tr.tbl_date {text-align:center; background-color:" + ColorToRgb(Properties.ConfigurationSettings.Default.CHAT_DATE_BACKGROUND) + "; color:" + ColorToRgb(Properties.ConfigurationSettings.Default.CHAT_DATE_COLOR) + ";}table.tbl_mess_inc, tr.tbl_mess_inc {background-color:" + ColorToRgb(Properties.ConfigurationSettings.Default.CHAT_BACKGROUND_INC) + "; color:" + ColorToRgb(Properties.ConfigurationSettings.Default.CHAT_TEXT_COLOR) + ";}td.tbl_mess_inc {padding:2px; padding-left:10px;}table.tbl_mess_out, tr.tbl_mess_out {background-color:" + ColorToRgb(Properties.ConfigurationSettings.Default.CHAT_BACKGROUND_OUT) + "; color:" + ColorToRgb(Properties.ConfigurationSettings.Default.CHAT_TEXT_COLOR) + ";}td.tbl_mess_out {padding:2px; padding-left:10px;}td.tbl_mess_time {font-size:8px; vertical-align:top; text-align:right; padding:4px; padding-right:10px; color:" + ColorToRgb(Properties.ConfigurationSettings.Default.CHAT_TIME_COLOR) + ";}table.tbl_mess_inc:hover, table.tbl_mess_out:hover{background: " + ColorToRgb(Properties.ConfigurationSettings.Default.CHAT_TEXT_BACKGROUND_OVER) + ";}tr.tbl_more:hover{ cursor:hand; background: " + ColorToRgb(Properties.ConfigurationSettings.Default.CHAT_MORE_BACKGROUND_OVER) + ";}.hype {text-decoration:underline; color:rgb(0,0,220);}</style><script type=\"text/javascript\">if (document.addEventListener) { document.addEventListener('contextmenu', function(e) {window.external.rightClicked(current_mess, current_tag);e.preventDefault();}, false); document.addEventListener('click', function(e) {window.external.leftClicked(current_mess, current_tag);e.preventDefault();}, false);}else {document.attachEvent('oncontextmenu', function() {window.external.rightClicked(current_mess, current_tag);window.event.returnValue = false;});document.attachEvent('onclick', function() {window.external.leftClicked(current_mess, current_tag);window.event.returnValue = false;});}var current_tag;var current_mess;function save_current(mess){current_mess = mess;}function save_link(tekst){current_tag = tekst;}</script><html><body><table width=\"100%\"><col>";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetFooter()
        {
            // Closes the table, body and html elements left open at the end of GetHeader, so the
            // two calls go together as a pair.
            return "</table></body></html>";
        }
    }
}
