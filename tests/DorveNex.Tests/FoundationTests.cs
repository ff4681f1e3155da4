/*
 * Tests for small helpers: ContactExtractor on a full SIP contact line and on a bare number,
 * StringCipher.EncryptPath, settings read through AppConfigDomain, and the PanelProgress
 * animation. The panel test reads private fields by reflection through Field, and it raises ticks
 * by calling the timer's protected OnTick, so the frames can be checked without waiting for real
 * timer intervals.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DorveNex_Application.Controls;
using SipPhone.Common.Contacts;
using SipPhone.LanmeniaII.Common;
using Xunit;

namespace DorveNex.Tests
{
    public class FoundationTests
    {
        [Fact]
        public void ContactExtractorReadsNameNumberAndDomainOfAFullLine()
        {
            // With the INT prefix before the digits, Ident is the digits alone, IsInt is true, and
            // Username is the same digits with a leading plus.
            var full = new ContactExtractor("\"48123456\" <sip:INT48123456@s1.sip-service.example;user=phone>");
            Assert.Equal("+48123456", full.Username);
            Assert.Equal("48123456", full.Ident);
            Assert.True(full.IsInt);
            // Only the start of Domain is checked, so nothing after the host name is fixed by this
            // test.
            Assert.StartsWith("s1.sip-service.example", full.Domain);

            // A bare number gives an Ident but no username and no domain.
            var bare = new ContactExtractor("600700800");
            Assert.Equal("600700800", bare.Ident);
            Assert.False(bare.IsInt);
            Assert.False(bare.HaveUsername);
            Assert.True(string.IsNullOrEmpty(bare.Domain));
        }

        [Fact]
        public void EncryptPathGivesAFileNameThatDependsOnTheKey()
        {
            string first = StringCipher.EncryptPath("user@example", "DorveNex");
            string second = StringCipher.EncryptPath("user@example", "other key");
            // The same input under two keys must give two different names.
            Assert.NotEqual(first, second);
            foreach (string name in new[] { first, second })
                Assert.True(name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0, name);
            // The result is the same each time for the same input and key.
            Assert.Equal(first, StringCipher.EncryptPath("user@example", "DorveNex"));
        }

        [Fact]
        public void SettingsReadThroughTheVippieNameComeFromAppConfig()
        {
            Assert.Equal("http://127.0.0.1:8642/", AppConfigDomain.Get(() => SipPhone.VippieII.Properties.ConfigurationSettings.Default.WEBAPI_SERWER));
            // Both names must give the very same settings object, not just equal values.
            Assert.Same(SipPhone.LanmeniaII.Properties.ConfigurationSettings.Default, SipPhone.VippieII.Properties.ConfigurationSettings.Default);
        }

        [Fact]
        public void PanelProgressStepsThroughItsFramesOnceStarted()
        {
            using (var panel = new PanelProgress())
            {
                // The panel's first control is the label whose image shows the current frame.
                var label = (LabelControl)panel.Controls[0];
                var frames = (List<Bitmap>)Field(panel, "frames");
                var timer = (Timer)Field(panel, "animationTimer");
                panel.StartAnimation();
                Assert.True(timer.Enabled);
                panel.StopAnimation();
                Assert.False(timer.Enabled);
                // Each tick shows the next frame, the first one frame 1; the ticks are raised here, as the timer does.
                MethodInfo tick = typeof(Timer).GetMethod("OnTick", BindingFlags.Instance | BindingFlags.NonPublic);
                tick.Invoke(timer, new object[] { EventArgs.Empty });
                Assert.Same(frames[1], label.Appearance.Image);
                tick.Invoke(timer, new object[] { EventArgs.Empty });
                Assert.Same(frames[2], label.Appearance.Image);
            }
        }

        /// <summary>
        /// GetField returns null for a missing name, and GetValue then throws
        /// NullReferenceException, so a renamed field fails the test at this point.
        /// </summary>
        private static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }
    }
}
