/*
 * Drives a LoginForm on the test thread. It fills in the user and password, ticks remember and
 * clicks login. It then checks that the callback got those values and that the shared view state
 * moved to logging in. After an error code, it checks that the state moved to the failure view
 * with the error label shown.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using LoginData;
using SipPhone.VippieII.MainWindow;
using SipPhone.LanmeniaII.UI;
using Xunit;

namespace DorveNex.Tests
{
    public class LoginFormTests
    {
        [Fact]
        public void LoginFormHandsTheTypedUserAndPasswordOnAndShowsAFailure()
        {
            var conditions = new LoginViewState();
            using (var mainForm = new Form())
            using (var login = new LoginForm(mainForm, 400, 300))
            {
                // The form writes its current view into this object, and the asserts below read
                // its progress from there.
                login.setLoginConditions(conditions);
                Tuple<string, string, bool, bool> signIn = null;
                // The callback only records its arguments, so signIn stays null if the button
                // never reaches it.
                login.LoginCallback = (user, password, remember, auto) => signIn = Tuple.Create(user, password, remember, auto);
                login.Show();

                Find(login, "txtUser").Text = "alice";
                Find(login, "txtPassword").Text = "alice-pass";
                ((CheckBox)Find(login, "chkRemember")).Checked = true;
                ((Button)Find(login, "btnLogin")).PerformClick();

                Assert.Equal(Tuple.Create("alice", "alice-pass", true, false), signIn);
                Assert.Equal(ELoginViews.elvLoggingIn, conditions.View);

                login.StopLoginAnimation();
                login.ShowLoginError(401);
                Assert.Equal(ELoginViews.elvLoginFailed, conditions.View);
                Assert.True(Find(login, "lblError").Visible);
                Assert.Contains(SipPhone.VippieII.Properties.Resources.GetLoginFailedText(), Find(login, "lblError").Text);
            }
        }

        private static Control Find(Control parent, string name)
        {
            // Single throws when the name matches no control or more than one.
            return parent.Controls.Find(name, true).Single();
        }
    }
}
