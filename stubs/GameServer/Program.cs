/*
 * Stand-in for the game server and the resource (file) server that the client talks to. Not part
 * of the game: a plain HTTP server on 127.0.0.1 for runs and tests on one machine.
 *
 *   POST http://127.0.0.1:PORT/game/<PAGE_NAME>   game pages (GameApi), body and reply in the
 *                                                 client's own packet framing, Base64 text
 *   GET  http://127.0.0.1:PORT/res/<path>         files under www/ (ResourceFiles)
 *
 * Start: dotnet run --project stubs/GameServer [-- --port N] [--settings FILE] [--www DIR]
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace GameServerStandIn;

public static class Program
{
    /// <summary>The running server's pages and users (for tests that run it in their own process).</summary>
    public static GameApi Api { get; private set; }

    public static void Main(string[] args)
    {
        ServerSettings settings = ServerSettings.Load(args);
        var api = Api = new GameApi(settings);
        var files = new ResourceFiles(settings.WwwRoot);

        var listener = new HttpListener();
        string root = string.Format("http://127.0.0.1:{0}/", settings.Port);
        listener.Prefixes.Add(root);
        listener.Start();
        Console.WriteLine("Game server stand-in: game pages at {0}{1}, resources at {0}{2} (files from {3})",
            root, settings.GamePath, settings.ResourcePath, settings.WwwRoot);

        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            Task.Run(() => Serve(context, settings, api, files));
        }
    }

    static void Serve(HttpListenerContext context, ServerSettings settings, GameApi api, ResourceFiles files)
    {
        HttpListenerResponse response = context.Response;
        try
        {
            string path = context.Request.Url.AbsolutePath.Trim('/');
            string gamePrefix = settings.GamePath.Trim('/') + "/";
            string resourcePrefix = settings.ResourcePath.Trim('/') + "/";

            if (path.StartsWith(gamePrefix, StringComparison.OrdinalIgnoreCase) && context.Request.HttpMethod == "POST")
            {
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                string answer = api.Answer(path.Substring(gamePrefix.Length), body);
                if (answer == null) Reply(response, 404, "text/plain", Encoding.UTF8.GetBytes("unknown page"));
                else Reply(response, 200, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(answer));
            }
            else if (path.StartsWith(resourcePrefix, StringComparison.OrdinalIgnoreCase) && context.Request.HttpMethod == "GET")
            {
                string relative = Uri.UnescapeDataString(path.Substring(resourcePrefix.Length));
                byte[] content = files.Get(relative, out string contentType);
                if (content == null) Reply(response, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
                else Reply(response, 200, contentType, content);
                Console.WriteLine("{0:HH:mm:ss} GET {1} -> {2}", DateTime.Now, relative, content == null ? 404 : 200);
            }
            else
            {
                Reply(response, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("{0:HH:mm:ss} {1}: {2}", DateTime.Now, context.Request.Url.AbsolutePath, e);
            try { Reply(response, 400, "text/plain", Encoding.UTF8.GetBytes(e.Message)); } catch { }
        }
    }

    static void Reply(HttpListenerResponse response, int status, string contentType, byte[] content)
    {
        response.StatusCode = status;
        response.ContentType = contentType;
        response.Headers["Cache-Control"] = "no-cache";
        response.ContentLength64 = content.Length;
        response.OutputStream.Write(content, 0, content.Length);
        response.Close();
    }
}
