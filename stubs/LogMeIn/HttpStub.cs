// Plain HTTP serving on 127.0.0.1 for the stand-ins of stubs/LogMeIn and stubs/NfseGateway (compiled in both):
// each request's path and body go to the stand-in, which gives the content type, status and body of the answer.
using System.Net;
using System.Text;

static class HttpStub
{
    public static void Serve(int port, Func<string, string, (string Type, int Status, string Body)> handle)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        Console.WriteLine($"listening on 127.0.0.1:{port}");
        while (true)
        {
            var ctx = listener.GetContext();
            var (type, status, body) = handle(ctx.Request.Url!.AbsolutePath, new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd());
            var bytes = Encoding.UTF8.GetBytes(body);
            ctx.Response.ContentType = type;
            ctx.Response.StatusCode = status;
            ctx.Response.OutputStream.Write(bytes);
            ctx.Response.Close();
        }
    }
}
