// Stand-in for the provider's web API server: an HttpListener on 127.0.0.1 that answers each request the program
// sends (see WebApiService.cs) from in-memory state seeded from accounts.json.
using System;
using System.IO;
using System.Net;
using System.Text;

namespace WebApiServer
{
    public static class Program
    {
        /// <summary>Arguments: the port (8642 when none is given) and the accounts file (accounts.json beside the program).</summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8642;
            string accountsFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "accounts.json");
            WebApiService service = WebApiService.Load(accountsFile);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            listener.Start();
            Console.WriteLine("WebApiServer listening on http://127.0.0.1:{0}/", port);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Answer(context, service);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("WebApiServer: " + ex);
                }
            }
        }

        private static void Answer(HttpListenerContext context, WebApiService service)
        {
            string user = null, password = null;
            string authorization = context.Request.Headers["Authorization"];
            if (authorization != null && authorization.StartsWith("Basic "))
            {
                string pair = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6)));
                int colon = pair.IndexOf(':');
                user = colon < 0 ? pair : pair.Substring(0, colon);
                password = colon < 0 ? "" : pair.Substring(colon + 1);
            }
            MemoryStream body = new MemoryStream();
            context.Request.InputStream.CopyTo(body);
            string fileName = context.Request.Headers["X-File-Name"];
            WebApiService.Reply reply = service.Handle(context.Request.Url.AbsolutePath.TrimStart('/'), user, password, body.ToArray(),
                fileName == null ? null : Uri.UnescapeDataString(fileName));
            Console.WriteLine("{0} {1} -> {2}", context.Request.Url.AbsolutePath, user, reply.Code);
            context.Response.StatusCode = reply.Code;
            context.Response.ContentType = reply.ContentType;
            context.Response.ContentLength64 = reply.Body.Length;
            context.Response.OutputStream.Write(reply.Body, 0, reply.Body.Length);
            context.Response.Close();
        }
    }
}
