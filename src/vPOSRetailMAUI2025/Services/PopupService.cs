using vPOSRetailMAUI2025.Controls;

namespace vPOSRetailMAUI2025.Services;

/// <summary>
/// Shows views as popups on RootPage's PopupHost; HideAsync closes the top one with its result.
/// </summary>
public static class PopupService
{
    public static PopupHost? Host { get; set; }

    public static Task ShowAsync(View view, string colorHex, double cornerRadius)
    {
        return Host!.ShowAsync(view, colorHex, cornerRadius);
    }

    public static async Task<T?> ShowAsync<T>(View view, string colorHex, double cornerRadius)
    {
        return (T?)await Host!.ShowAsync(view, colorHex, cornerRadius);
    }

    public static Task HideAsync(object? result = null)
    {
        Host?.Hide(result);
        return Task.CompletedTask;
    }
}
