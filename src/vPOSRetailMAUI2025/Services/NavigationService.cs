using vPOSRetailMAUI2025.XamlPage;

namespace vPOSRetailMAUI2025.Services;

/// <summary>
/// Puts a view into RootPage's content area.
/// </summary>
public static class NavigationService
{
    public static RootPage? Host { get; set; }

    public static void NavigateTo(View view)
    {
        Host?.SetView(view);
    }
}
