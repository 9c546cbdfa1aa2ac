// Stand-in for the vPOS management backend (管理後台): it links tills (設備管理 → 新增設備)
// and serves the items of items.json. It keeps its devices in memory.
using System.Collections.Concurrent;

var app = WebApplication.CreateBuilder(args).Build();
var devices = new ConcurrentDictionary<string, bool>();
var items = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "items.json"));

app.MapGet("/devices/{linkNumber}", (string linkNumber) =>
    devices.ContainsKey(linkNumber) ? Results.Ok() : Results.NotFound());

app.MapPost("/devices/{linkNumber}", (string linkNumber) =>
{
    devices[linkNumber] = true;
    return Results.Ok();
});

app.MapGet("/items", () => Results.Text(items, "application/json"));

app.Run();
