using CommunityToolkit.Maui;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Storage;
using vPOSRetailLibrary.CoreLibrary;

namespace vPOSRetailMAUI2025;

public static class MauiProgram
{
	public static MauiApp CreateMauiApp()
	{
		var builder = MauiApp.CreateBuilder();
		builder
			.UseMauiApp<App>()
			.UseMauiCommunityToolkit()
			.UseMauiCommunityToolkitMediaElement(isAndroidForegroundServiceEnabled: false, static options => { });

		builder.Services.AddSingleton(_ => new vPosRetailCore(Path.Combine(FileSystem.AppDataDirectory, "vPOSRetail.json")));

#if DEBUG
		builder.Logging.AddDebug();
#endif

		return builder.Build();
	}
}
