// Stands in for the company's billing back end and its sign-in service: every call the app makes
// (on whatever host it names) is answered here by its path, from the seed data held in memory.
// Start: dotnet run --project stubs/GalbeliaServer [-- --urls http://127.0.0.1:5080] [--seed FILE]
using GalbeliaServer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

var builder = WebApplication.CreateBuilder(args);
if (string.IsNullOrEmpty(builder.Configuration["urls"])) builder.WebHost.UseUrls("http://127.0.0.1:5080");
builder.Logging.SetMinimumLevel(LogLevel.Warning);
builder.Logging.AddFilter("Microsoft.Hosting.Lifetime", LogLevel.Information);
var app = builder.Build();

var seed = builder.Configuration["seed"] ?? Path.Combine(AppContext.BaseDirectory, "seed.json");
var api = new Api(new Store(seed), new Auth());

// One handler for every path: the path is matched without case and with runs of "/" taken as
// one (the app's sign-in URLs hold "//").
app.Run(async ctx =>
{
    var path = System.Text.RegularExpressions.Regex.Replace(ctx.Request.Path.Value ?? "", "/+", "/").TrimEnd('/').ToLowerInvariant();
    var form = ctx.Request.HasFormContentType ? await ctx.Request.ReadFormAsync() : null;
    var text = form == null ? await new StreamReader(ctx.Request.Body).ReadToEndAsync() : "";
    var auth = ctx.Request.Headers.Authorization.ToString();
    var token = auth.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? auth[7..].Trim() : null;
    var reply = api.Handle(path, ctx.Request, form, text, auth.Length > 0 ? token ?? "" : null);
    ctx.Response.StatusCode = reply.Status;
    if (reply.Json != null)
    {
        ctx.Response.ContentType = "application/json; charset=utf-8";
        await ctx.Response.WriteAsync(reply.Json);
    }
});
app.Run();

namespace GalbeliaServer
{
    public record Reply(int Status, string Json)
    {
        public static Reply P(object o) => new(200, JsonConvert.SerializeObject(o));
        public static Reply DStr(string s) => new(200, JsonConvert.SerializeObject(new JObject { ["d"] = s }));
        public static Reply DObj(string status, string msg, object data, int recNum = 0) =>
            new(200, JsonConvert.SerializeObject(new JObject { ["d"] = new JObject { ["Status"] = status, ["Msg"] = msg, ["Data"] = data == null ? null : JToken.FromObject(data), ["RecNum"] = recNum } }));
        public static Reply Code(int status, string msg = null) => new(status, msg == null ? null : JsonConvert.SerializeObject(msg));
    }
}
