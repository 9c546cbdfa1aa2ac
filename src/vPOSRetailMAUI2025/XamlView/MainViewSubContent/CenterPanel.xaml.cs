/*
 * Search text typed into the entry is sent to core, and the results arrive later through the
 * messenger registration and fill a suggestion popup. Tapping a suggestion adds that product to
 * the current order, while the buttons change the quantity of the current order line or delete it.
 * Every core call is null-conditional, so nothing happens until the owner sets core.
 */
namespace vPOSRetailMAUI2025.XamlView.MainViewSubContent;
using System.Collections.ObjectModel;
using Microsoft.Maui.Controls;
using vPOSCoreDataAccess.ObjectLayer.Schema;
using vPOSRetailLibrary.CoreLibrary;

public partial class CenterPanel : Microsoft.Maui.Controls.ContentView
{
    internal vPosRetailCore core { get; set; }

    public CenterPanel()
    {
        InitializeComponent();
        EntQuery.TextChanged += (s, e) => QueryProducts();
        btnQtyReduce.Clicked += (l, e) => core?.CurrentOrderDetailQuantityChange(-1);
        btnQtyPlus.Clicked += (l, e) => core?.CurrentOrderDetailQuantityChange(+1);
        CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.Register<XamlPage.DisplayQueryItemsMessage>(this, (r, m) =>
        {
            DisplayQueryItems(m.Value);
        });
    }

    void QueryProducts()
    {
        var text = EntQuery.Text.Trim();
        SuggestionPopup.IsVisible = false;
        // Only four or more trimmed characters start a query, so "abc" just hides the popup.
        if (text is not null && text != "" && text.Length > 3)
        {
            core?.QueryItems(text);
        }
    }

    public void DisplayQueryItems(Collection<TcItems> items)
    {
        // A null or empty result keeps the popup hidden.
        SuggestionPopup.IsVisible = items != null && items.Count > 0;
        SuggestionList.ItemsSource = items;
    }

    void OnSuggestionTapped(object sender, EventArgs e)
    {
        // 取得被點擊的商品
        var product = ((Grid)sender).BindingContext as TcItems;

        if (product is not null)
        {
            // Clearing the text raises TextChanged, which hides the popup without querying.
            EntQuery.Text = "";
            EntQuery.Unfocus();
            core?.AddProductToCurrentOrder(product);
            SuggestionPopup.IsVisible = false;
        }
    }

    void OnOrderDetailDelete_Click(object sender, EventArgs e)
    {
        core?.CurrentOrderDetailDelete();
    }
}
