// Stand-in for the game server at cardplay-server.example, reached through http_proxy: the video codes of
// videos.txt, their blank placeholder videos under Upload/Video, and the codes that each user saved.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Hosting;

public static class CardPlayServer
{
    public static WebApplication Start(string url)
    {
        string root = AppContext.BaseDirectory;
        var videos = File.ReadAllLines(Path.Combine(root, "videos.txt")).Select(l => l.Split(' ')).ToDictionary(p => p[0], p => p[1]);
        var saved = new ConcurrentDictionary<string, byte[]>();
        WebApplication app = WebApplication.Create();
        app.Urls.Add(url);
        app.UseStaticFiles(new StaticFileOptions { FileProvider = new PhysicalFileProvider(Path.Combine(root, "Upload")), RequestPath = "/Upload" });
        app.MapGet("/Communication/CardPlay/VideoHandler.ashx/video/show", (string password, string userId) =>
            videos.TryGetValue(password, out string videoPath)
                ? Results.Json(new { status = "true", message = saved.ContainsKey(password + "/" + userId) ? "y" : "n", data = new { videoPath } })
                : Results.Json(new { status = "false" }));
        app.MapPost("/Communication/CardPlay/VideoHandler.ashx/cvideo/increase", async (HttpRequest request) =>
        {
            IFormCollection form = await request.ReadFormAsync();
            using (MemoryStream image = new MemoryStream())
            {
                form.Files["image"].CopyTo(image);
                saved[form["bvideoId"] + "/" + form["userId"]] = image.ToArray();
            }
            return Results.Json(new { status = "true" });
        });
        app.Start();
        return app;
    }
}
