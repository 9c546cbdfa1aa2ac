namespace vPOSRetailMAUI2025.WinUI;

/// <summary>
/// The Windows entry: the WinUI application that hosts the MAUI app.
/// </summary>
public partial class App : MauiWinUIApplication
{
	public App()
	{
		this.InitializeComponent();
	}

	protected override MauiApp CreateMauiApp() => MauiProgram.CreateMauiApp();
}
