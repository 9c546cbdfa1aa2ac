/*
 * Shell whose layout is loaded from its markup by InitializeComponent.
 */
using vPOSRetailMAUI2025.XamlPage;

namespace vPOSRetailMAUI2025;

public partial class AppShell : Microsoft.Maui.Controls.Shell
{
	public AppShell()
	{
		InitializeComponent();
	}
}
