using Microsoft.Maui.Controls;

namespace vPOSRetailMAUI2025.XamlView.MainViewSubContent;

/// <summary>
/// Left panel showing salesperson, open orders, best sellers and sales stats.
/// </summary>
public partial class LeftPanel : ContentView
{
    public LeftPanel()
    {
        // Builds the XAML-declared children; named elements stay null until this runs.
        InitializeComponent();
    }
}
