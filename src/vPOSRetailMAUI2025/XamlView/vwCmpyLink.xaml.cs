/*
 * Shows the device-linking instructions with the given link code and closes the popup when the
 * user reports the link is done.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;
using System;
using vPOSRetailMAUI2025.Services;

namespace vPOSRetailMAUI2025.XamlView;

public partial class vwCmpyLink : ContentView
{
    public vwCmpyLink(string LinkNumber)
    {
        InitializeComponent();
        labLinkNumber.Text = $"請至管理後台 設備管理 新增設備 並輸入 {LinkNumber} 聯結碼\n聯結請按 \"已聯結\"按鈕。感謝!";
    }

    private void Linked_Clicked(object sender, EventArgs e)
    {
        // The returned task is not awaited, so the handler returns before hiding finishes.
        PopupService.HideAsync();
    }
}
