// Stand-in for the program's update server, written for this project; it is not the real server.
// It answers http://localhost:8080/version with the version given on the command line, as plain
// text, and any other path with a short page naming that version.
// Start: dotnet run --project stubs/UpdateServer -- 1.1.0.0
using System;
using System.Net;
using System.Text;

if (args.Length != 1 || !Version.TryParse(args[0], out Version? version))
{
    Console.Error.WriteLine("Usage: UpdateServer <version>, for example 1.1.0.0");
    return 1;
}

HttpListener listener = new HttpListener();
listener.Prefixes.Add("http://localhost:8080/");
listener.Start();
Console.WriteLine($"Update server stand-in on http://localhost:8080/, version {version}");

while (true)
{
    HttpListenerContext context = listener.GetContext();
    bool isVersion = context.Request.Url?.AbsolutePath == "/version";
    string body = isVersion
        ? version.ToString()
        : $"<html><body><h1>Download version {version}</h1><p>Download page stand-in.</p></body></html>";
    byte[] bytes = Encoding.UTF8.GetBytes(body);
    context.Response.ContentType = isVersion ? "text/plain" : "text/html";
    context.Response.ContentLength64 = bytes.Length;
    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
    context.Response.Close();
}
