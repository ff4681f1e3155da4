using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DorveNex_Application.WebApi;
using SipPhone.CommApp.WebApiClient;
using SipPhone.Common.Chat;
using SipPhone.Common.Contacts;
using SipPhone.VippieII.WebApi;
using Xunit;
using CC = SipPhone.VippieII.Properties.ConfigurationSettings;

namespace DorveNex.Tests
{
    /// <summary>The web API client against the stand-in server, started on a free port for each test.</summary>
    public class WebApiTests : IDisposable
    {
        private readonly WebApiServerProcess server = new WebApiServerProcess();

        public WebApiTests()
        {
            // These are static fields, so every test instance overwrites them with its own
            // server's address.
            WebApiDataBase.serwerAddr = server.Url;
            WebApiDataBase.user = CC.Default.WEBAPI_USER;
            WebApiDataBase.password = CC.Default.WEBAPI_PASSWORD;
            WebApiDataBase.DEVICE_ID_HEADER = CC.Default.WEBAPI_DEVICE_ID_HEADER;
            WebApiDataBase.headerUserAgent = CC.Default.WEBAPI_USER_AGENT;
            WebApiDataBase.headerPlatform = CC.Default.WEBAPI_PLATFORM;
        }

        public void Dispose()
        {
            server.Dispose();
        }

        /// <summary>
        /// Returns the same request object once answered, so callers read ResCode and result data
        /// from it. The handler also fires for 401 and 403 answers, since tests read those codes
        /// through Send. A null control is passed as the second handler argument.
        /// </summary>
        internal static T Send<T>(T request) where T : WebApiDataBaseString<T>
        {
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                request.setResultHandlers(answer => done.Set(), null);
                new WebSynch().addRequest(request);
                Assert.True(done.Wait(TimeSpan.FromSeconds(30)), typeof(T).Name + " got no answer");
                return request;
            }
        }

        /// <summary>
        /// Fails the test unless the answer is 200. The returned l and p hold the SIP user and
        /// password, "100100" and "sip-alice" for alice.
        /// </summary>
        private static CTauthorize SignIn(string password)
        {
            WebAuthorize authorize = Send(new WebAuthorize("device", "alice", password));
            Assert.Equal(200, authorize.ResCode);
            return authorize.GetAuthorize();
        }

        [Fact]
        public void SignInGoesFromHelloThroughBalancingToAuthorize()
        {
            WebHello hello = Send(new WebHello("device"));
            Assert.Equal(200, hello.ResCode);
            // The version the server reports as mv passes the check, while 99.0 fails it.
            Assert.True(hello.verCheck(hello.getHdata().mv));
            Assert.False(hello.verCheck("99.0"));

            WebApiDataBalancing balancing = Send(new WebApiDataBalancing("device", "device", ""));
            Assert.Equal(200, balancing.ResCode);
            Assert.Contains(balancing.GetServers().servers, s => s.dns == "127.0.0.1" && s.prefix == "int");

            CTauthorize sip = SignIn("alice-pass");
            Assert.Equal("100100", sip.l);
            Assert.Equal("sip-alice", sip.p);

            WebAuthorize wrong = Send(new WebAuthorize("device", "alice", "not-the-password"));
            // A wrong password gives 401 and no authorize data.
            Assert.Equal(401, wrong.ResCode);
            Assert.Null(wrong.GetAuthorize());
        }

        [Fact]
        public void AnswerIsHandedToTheGivenControlsThread()
        {
            using (Form form = new Form())
            {
                // Reading Handle creates the window handle, which the client needs in order to
                // marshal the handler onto this form's thread.
                IntPtr handle = form.Handle;
                int handlerThread = -1;
                WebHello hello = new WebHello("device");
                hello.setResultHandlers(answer => handlerThread = Thread.CurrentThread.ManagedThreadId, form);
                new WebSynch().addRequest(hello);
                DateTime end = DateTime.Now.AddSeconds(30);
                // DoEvents pumps the message loop so a handler marshalled to this thread can run
                // while the test waits, for up to 30 seconds.
                while (handlerThread < 0 && DateTime.Now < end)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                Assert.Equal(Thread.CurrentThread.ManagedThreadId, handlerThread);
            }
        }

        [Fact]
        public void AddedContactIsListedAndGoneAfterDelete()
        {
            CTauthorize sip = SignIn("alice-pass");
            CTcontactAdd contact = new CTcontactAdd { firstName = "Dora", lastName = "Grey" };
            contact.items.Add(new CTitemShort { label = "Mobile", type = 1, value = "48500100200" });
            WebApiDataContactAdd add = Send(new WebApiDataContactAdd(sip.l, sip.l, sip.p, contact));
            Assert.Equal(200, add.ResCode);
            CTcontact added = add.getAddedContact();

            // The body {"id":0} is sent to request the contact list. The new contact must appear
            // exactly once, with its one item intact.
            WebGetGroupContact list = Send(new WebGetGroupContact(sip.l, sip.l, sip.p, "{\"id\":0}"));
            Assert.Equal(200, list.ResCode);
            CTcontact listed = Assert.Single(list.getContacts(), c => c.id == added.id);
            Assert.Equal("Dora", listed.firstName);
            Assert.Equal("48500100200", Assert.Single(listed.items).value);

            Contact local = new Contact(added.id.ToString());
            WebApiDataContactDelete delete = Send(new WebApiDataContactDelete(sip.l, sip.l, sip.p, new CTcontactDelete { id = added.id }, local));
            Assert.Equal(200, delete.ResCode);
            // The delete request hands back the very Contact instance it was given.
            Assert.Same(local, delete.getLocalContact());
            Assert.DoesNotContain(Send(new WebGetGroupContact(sip.l, sip.l, sip.p, "{\"id\":0}")).getContacts(), c => c.id == added.id);
        }

        [Fact]
        public void UploadedFileDownloadsByteForByte()
        {
            CTauthorize sip = SignIn("alice-pass");
            // The fixed seed 5 makes the 100,000 bytes identical on every run. The file is written
            // into the server's folder, so it is removed along with that folder.
            byte[] content = new byte[100000];
            new Random(5).NextBytes(content);
            ChatMessage message = new ChatMessage { PathFull = Path.Combine(server.Folder, "note.bin") };
            File.WriteAllBytes(message.PathFull, content);
            WebApiDataUpload upload = Send(new WebApiDataUpload(sip.l, sip.l, sip.p, message, "", sip.l));
            Assert.Equal(200, upload.ResCode);

            // The upload's ResLine is passed as the reference to the stored file; the downloaded
            // copy is deleted separately because it is saved elsewhere.
            WebApiDataDownload download = Send(new WebApiDataDownload(sip.l, sip.l, sip.p, message, upload.ResLine, "", false, 0, 0));
            Assert.Equal(200, download.ResCode);
            Assert.Equal(content, File.ReadAllBytes(download.DownloadedFileFullPath()));
            File.Delete(download.DownloadedFileFullPath());
        }

        [Fact]
        public void ChangedPasswordIsTheOneTheNextSignInNeeds()
        {
            CTauthorize sip = SignIn("alice-pass");
            // A wrong old password gives 403 and the correct one gives 200. After that the old
            // password gets 401 and only the new one signs in, still as SIP user 100100.
            Assert.Equal(403, Send(new WebApiDataPassword(sip.l, sip.l, sip.p, "not-the-password", "new-pass")).ResCode);
            Assert.Equal(200, Send(new WebApiDataPassword(sip.l, sip.l, sip.p, "alice-pass", "new-pass")).ResCode);

            Assert.Equal(401, Send(new WebAuthorize("device", "alice", "alice-pass")).ResCode);
            Assert.Equal("100100", SignIn("new-pass").l);
        }
    }
}
