/*
 * Loads the panel's XAML layout and, whenever the ShowCustomerView event handler fires, awaits
 * PopupService showing a new CustomerView.
 */
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using vPOSRetailMAUI2025.Services;

namespace vPOSRetailMAUI2025.XamlView.MainViewSubContent
{
    public partial class RightPanel : ContentView
    {
        public RightPanel()
        {
            InitializeComponent();
        }
        private async void ShowCustomerView(object sender, EventArgs e)
        {

            // A fresh CustomerView is built on each call, so no view instance carries over between
            // openings.
            await PopupService.ShowAsync(new CustomerView(), colorHex: "80000000", 15);
        }
    }
}
