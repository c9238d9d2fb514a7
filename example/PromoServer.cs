using System;
using System.IO;
using System.Net;
using System.Threading;

/// <summary>
/// Serves the cross-promotion files (stubs/promo/: the config and a blank picture) over HTTP on
/// this machine, in place of the studio's server; the main scene points CrossPromoManager here.
/// </summary>
public static class PromoServer
{
    public const int Port = 8765;
    public static string Folder = Path.Combine(AppContext.BaseDirectory, "promo");
    public static string ConfigUrl { get { return "http://127.0.0.1:" + Port + "/CROSS_PROMO.json"; } }
    static HttpListener listener;

    public static void Start()
    {
        if (listener != null) return;
        listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
        try { listener.Start(); }
        catch (HttpListenerException e)
        {
            Console.WriteLine("Promo server not started: " + e.Message);
            return;
        }
        new Thread(Serve) { IsBackground = true }.Start();
    }

    static void Serve()
    {
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            string file = Path.Combine(Folder, Path.GetFileName(context.Request.Url.AbsolutePath));
            if (File.Exists(file))
            {
                byte[] data = File.ReadAllBytes(file);
                context.Response.ContentLength64 = data.Length;
                context.Response.OutputStream.Write(data, 0, data.Length);
            }
            else context.Response.StatusCode = 404;
            context.Response.Close();
        }
    }
}
