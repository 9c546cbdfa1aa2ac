/*
 * Keeps the injected core, forces the light theme, writes unhandled exceptions to a file and opens
 * one window on a root page sharing that core.
 */
using Microsoft.Maui.ApplicationModel;
using vPOSRetailLibrary.CoreLibrary;
using vPOSRetailMAUI2025.XamlPage;

namespace vPOSRetailMAUI2025;

public partial class App : Microsoft.Maui.Controls.Application
{
	vPosRetailCore core = null;
    public App(vPosRetailCore core)
	{
		InitializeComponent();

		UserAppTheme = AppTheme.Light;

		this.core = core;
		System.AppDomain.CurrentDomain.UnhandledException += (s, e) =>
		{
			// A relative path, so the file lands in the process's current working directory.
			File.WriteAllText("error.txt", e.ExceptionObject.ToString());
		};

		TaskScheduler.UnobservedTaskException += (s, e) =>
		{
		};
	}

	protected override Microsoft.Maui.Controls.Window CreateWindow(Microsoft.Maui.IActivationState activationState)
	{
		return new Microsoft.Maui.Controls.Window(new RootPage(core));
	}
}
