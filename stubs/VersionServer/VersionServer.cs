// Stand-in for the game's version server: a small HTTP server on 127.0.0.1 that serves the files of
// a folder (the URL settings, the version listing, resource and program packages). Its data folder
// (VersionServer/data beside the program) holds a current version; a run can serve a copy with a
// newer listing to see the update paths.
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace VersionServer
{
    public sealed class Server : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        public readonly string Folder;

        /// <summary>The shipped data folder, beside the program.</summary>
        public static string DataFolder { get { return Path.Combine(AppContext.BaseDirectory, "VersionServer", "data"); } }

        public Server(string folder, int port)
        {
            Folder = folder;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Task.Run(Serve);
        }

        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                string file = Path.Combine(Folder, context.Request.Url.AbsolutePath.TrimStart('/'));
                try
                {
                    if (File.Exists(file))
                    {
                        byte[] data = File.ReadAllBytes(file);
                        context.Response.ContentLength64 = data.Length;
                        context.Response.OutputStream.Write(data, 0, data.Length);
                    }
                    else context.Response.StatusCode = 404;
                    context.Response.Close();
                }
                catch (Exception) { }
            }
        }

        public void Dispose()
        {
            listener.Stop();
            listener.Close();
        }
    }
}
