using Microsoft.Maui.Controls.Shapes;

namespace vPOSRetailMAUI2025.Controls;

/// <summary>
/// The popup layer on RootPage: each shown view sits centred in a rounded border over a full-size shade.
/// With nothing shown it is hidden and lets touches through.
/// </summary>
public class PopupHost : Grid
{
    private readonly List<(Border border, Grid layer, TaskCompletionSource<object?> closed)> popups = new();

    public PopupHost()
    {
        IsVisible = false;
        InputTransparent = true;
    }

    /// <summary>Shows the view; the task completes with the result given to Hide when it closes.</summary>
    public Task<object?> ShowAsync(View view, string colorHex, double cornerRadius)
    {
        var shown = popups.Find(p => p.border.Content == view);
        if (shown.border != null)
            return shown.closed.Task;

        var border = new Border
        {
            StrokeThickness = 0,
            StrokeShape = new RoundRectangle { CornerRadius = cornerRadius },
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            Content = view
        };
        var layer = new Grid { new BoxView { Color = Color.FromArgb(colorHex) }, border };
        var closed = new TaskCompletionSource<object?>();

        popups.Add((border, layer, closed));
        Children.Add(layer);
        IsVisible = true;
        InputTransparent = false;
        return closed.Task;
    }

    /// <summary>Closes the view on top with its result.</summary>
    public void Hide(object? result)
    {
        if (popups.Count == 0)
            return;

        var (border, layer, closed) = popups[^1];
        popups.RemoveAt(popups.Count - 1);
        Children.Remove(layer);
        border.Content = null;
        IsVisible = popups.Count > 0;
        InputTransparent = !IsVisible;
        closed.TrySetResult(result);
    }
}
