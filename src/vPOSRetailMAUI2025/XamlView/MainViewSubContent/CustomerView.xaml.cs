/*
 * Popup content view that builds its XAML layout, and whose close handler awaits
 * PopupService.HideAsync.
 */
using vPOSRetailMAUI2025.Services;

namespace vPOSRetailMAUI2025.XamlView
{
    /// <summary>
    /// 會員查詢 Popup
    /// </summary>
    public partial class CustomerView : ContentView
    {
        public CustomerView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Async void fits the event-handler signature; any exception from HideAsync is not caught
        /// here.
        /// </summary>
        private async void OnCloseClicked(object? sender, EventArgs e)
        {
            await PopupService.HideAsync();
        }
    }
}
