using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using SipPhone.Common.Logger;

namespace SipPhone.CommApp.WebApiClient
{
    /// <summary>
    /// One request to the web service. Every request is an HTTP POST to getUrl() with HTTP Basic credentials, the
    /// device id header, the user agent and the platform; the body is the JSON from getData(). ResCode is the HTTP
    /// status of the answer, or what processResult makes of a successful answer, or 0 when no answer came.
    /// </summary>
    public abstract class WebApiDataBase
    {
        public static string serwerAddr = "";
        public static string user = "";
        public static string password = "";
        public static string DEVICE_ID_HEADER = "";
        public static string headerUserAgent = "";
        public static string headerPlatform = "";

        /// <summary>The id of the device or account the request is sent for, in the device id header.</summary>
        public string Login;

        public int ResCode { get; protected set; }

        protected abstract string getUrl();

        /// <summary>The Base64 "user:password" pair of the Authorization header.</summary>
        protected abstract string getCreditentials();

        protected abstract string getData();

        /// <summary>Reads a successful answer; returns the code the request ends with.</summary>
        protected virtual int processResult(string json)
        {
            return ResCode;
        }

        protected abstract void callResultHandlers();

        /// <summary>The body every request sends: the login and the request's own data.</summary>
        protected string CreateGeneric(object data)
        {
            return JsonConvert.SerializeObject(new Dictionary<string, object> { { "l", Login }, { "d", data } });
        }

        protected static string basicCreditentials(string userName, string userPassword)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Format("{0}:{1}", userName, userPassword)));
        }

        /// <summary>Reads the deserialized answer into result; 200 when it parses, 0 when it does not.</summary>
        protected int parse<R>(string json, out R result)
        {
            try
            {
                result = JsonConvert.DeserializeObject<R>(json);
                return 200;
            }
            catch (Exception ex)
            {
                CommonLogger.Warn(GetType().Name + ", processResult: error: ", ex);
                result = default(R);
                return 0;
            }
        }

        protected virtual void writeRequest(HttpWebRequest request)
        {
            byte[] body = Encoding.UTF8.GetBytes(getData());
            request.ContentType = "application/json; charset=utf-8";
            request.ContentLength = body.Length;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
        }

        protected virtual int readResult(Stream answer)
        {
            using (StreamReader reader = new StreamReader(answer, Encoding.UTF8))
            {
                return processResult(reader.ReadToEnd());
            }
        }

        /// <summary>Reads an image answer into result; 200 when it is one, 0 when it is not.</summary>
        protected int readBitmap(Stream answer, out Bitmap result)
        {
            try
            {
                MemoryStream copy = new MemoryStream();
                answer.CopyTo(copy);
                result = new Bitmap(copy);
                return 200;
            }
            catch (Exception ex)
            {
                CommonLogger.Warn(GetType().Name + ", readResult: not an image: ", ex);
                result = null;
                return 0;
            }
        }

        /// <summary>Sends the request and hands the result on; runs on WebSynch's worker thread.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void process()
        {
            CommonLogger.Debug(GetType().Name + ", process(): called");
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(getUrl());
                request.Method = "POST";
                request.Headers[HttpRequestHeader.Authorization] = "Basic " + getCreditentials();
                request.UserAgent = headerUserAgent;
                request.Headers["X-Platform"] = headerPlatform;
                if (!string.IsNullOrEmpty(DEVICE_ID_HEADER))
                {
                    request.Headers[DEVICE_ID_HEADER] = Login ?? "";
                }
                writeRequest(request);
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    ResCode = (int)response.StatusCode;
                    ResCode = readResult(response.GetResponseStream());
                }
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse)
            {
                ResCode = (int)((HttpWebResponse)ex.Response).StatusCode;
                ex.Response.Close();
            }
            catch (Exception ex)
            {
                CommonLogger.Warn(GetType().Name + ", process(): no answer", ex);
                ResCode = 0;
            }
            CommonLogger.Debug(GetType().Name + ", process(): finished with " + ResCode);
            callResultHandlers();
        }

        /// <summary>The MD5 hash of the UTF-8 text, as a lower-case GUID-shaped string.</summary>
        public static string getMd5HashFormated(string input)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
                string hex = BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
                return string.Join("-", hex.Substring(0, 8), hex.Substring(8, 4), hex.Substring(12, 4), hex.Substring(16, 4), hex.Substring(20));
            }
        }
    }

    /// <summary>
    /// A request of type T whose result goes to the handlers given by setResultHandlers: first the request's own,
    /// then, unless SuspendCallingOuterDelegate is set, the caller's. Each runs on its control's thread when the
    /// control has a window handle, else on the worker thread.
    /// </summary>
    public abstract class WebApiDataBaseString<T> : WebApiDataBase where T : WebApiDataBaseString<T>
    {
        protected string userName;
        protected string password;
        private string path;
        private object data;
        private Action<T> resultDelegate;
        private Control resultControl;
        public Action<T> OuterDelegate;
        public Control OuterCaller;
        public bool SuspendCallingOuterDelegate;

        protected WebApiDataBaseString()
        {
        }

        /// <summary>A request to serwerAddr + path whose body carries data.</summary>
        protected WebApiDataBaseString(string login, string userName, string password, string path, object data)
        {
            this.Login = login;
            this.userName = userName;
            this.password = password;
            this.path = path;
            this.data = data;
        }

        public void setResultHandlers(Action<T> resultDelegate, Control resultControl)
        {
            setResultHandlers(resultDelegate, resultControl, null, null);
        }

        public void setResultHandlers(Action<T> resultDelegate, Control resultControl, Action<T> outerDelegate, Control outerControl)
        {
            this.resultDelegate = resultDelegate;
            this.resultControl = resultControl;
            this.OuterDelegate = outerDelegate;
            this.OuterCaller = outerControl;
        }

        protected override string getUrl()
        {
            return serwerAddr + path;
        }

        protected override string getData()
        {
            return CreateGeneric(data ?? new Dictionary<string, string>());
        }

        /// <summary>The request's own user and password; requests sent before sign-in use the program's.</summary>
        protected override string getCreditentials()
        {
            return basicCreditentials(userName, password);
        }

        protected override void callResultHandlers()
        {
            callHandler(resultDelegate, resultControl);
            if (!SuspendCallingOuterDelegate)
            {
                callHandler(OuterDelegate, OuterCaller);
            }
        }

        private void callHandler(Action<T> handler, Control control)
        {
            if (handler == null)
            {
                return;
            }
            try
            {
                if (control != null && control.IsHandleCreated)
                {
                    control.BeginInvoke(handler, this);
                }
                else
                {
                    handler((T)this);
                }
            }
            catch (Exception ex)
            {
                CommonLogger.Warn(GetType().Name + ", result handler error", ex);
            }
        }
    }

    /// <summary>A request whose body is the bytes of a file, named in the X-File-Name header.</summary>
    public abstract class WebApiDataBaseSendFile<T> : WebApiDataBaseString<T> where T : WebApiDataBaseSendFile<T>
    {
        private static readonly string[][] contentTypes =
        {
            new[] { ".jpg", ".jpeg", ".png", ".gif", ".bmp" },
            new[] { ".wav", ".mp3", ".ogg", ".amr" },
            new[] { ".mp4", ".avi", ".3gp", ".mov" },
        };

        protected WebApiDataBaseSendFile(string login, string userName, string password, string path) : base(login, userName, password, path, null)
        {
        }

        protected abstract string getFilePath();

        /// <summary>The kind of file by its extension: 0 picture, 1 sound, 2 film, 3 anything else.</summary>
        public static int GetContentTypeInt(string path)
        {
            string ext = (Path.GetExtension(path) ?? "").ToLowerInvariant();
            int kind = Array.FindIndex(contentTypes, exts => Array.IndexOf(exts, ext) >= 0);
            return kind < 0 ? 3 : kind;
        }

        protected override void writeRequest(HttpWebRequest request)
        {
            string path = getFilePath();
            request.ContentType = "application/octet-stream";
            request.Headers["X-File-Name"] = Uri.EscapeDataString(Path.GetFileName(path));
            using (FileStream file = File.OpenRead(path))
            {
                request.ContentLength = file.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    file.CopyTo(stream);
                }
            }
        }
    }
}
