/*
 * Yes/no confirmation content for a popup, with button captions defaulting to 是 and 否. Yes hides
 * the popup passing true, and No hides it passing false.
 */
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace vPOSRetailMAUI2025.XamlView;

public partial class vwConfirm : ContentView
{
    public vwConfirm(string title, string message,string YesText="是",string NoText= "否")
    {
        InitializeComponent();
        
        
        TitleLabel.Text = title;
        MessageLabel.Text = message;
        btnNo.Text = NoText;
        btnYes.Text = YesText;
    }

    private async void OnYesClicked(object sender, EventArgs e)
    {      
        // The true argument to HideAsync is what tells the popup's caller that Yes was chosen.
        await Services.PopupService.HideAsync(true);
    }

    private async void OnNoClicked(object sender, EventArgs e)
    {      
        await Services.PopupService.HideAsync(false);
    }
}
