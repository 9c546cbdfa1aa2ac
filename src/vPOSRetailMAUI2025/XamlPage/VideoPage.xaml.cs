/*
 * Plays a video with playback controls hidden when the page appears. A TextMessage resizes the
 * media element, and FullScreen applies the same size as the matching message.
 */
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.Controls;

namespace vPOSRetailMAUI2025.XamlPage;

public partial class VideoPage : ContentPage
{
    public VideoPage()
    {
        InitializeComponent();

        // Only the exact text "Hello MainWindow" selects 1024 by 1000; any other text, including
        // an empty one, falls back to 800 by 600.
        WeakReferenceMessenger.Default.Register<TextMessage>(this, (r, m) =>
        {
            // 處理接收到的訊息。
            if (m.Value == "Hello MainWindow")
            {
                this.mediaElement.WidthRequest = 1024;
                this.mediaElement.HeightRequest = 1000;
            }
            else
            {
                this.mediaElement.WidthRequest = 800;
                this.mediaElement.HeightRequest = 600;
            }
        });
    }

    private void ContentPage_Appearing(object sender, EventArgs e)
    {
        mediaElement.ShouldShowPlaybackControls = false;
        mediaElement.Play();
    }

    public void FullScreen()
    {
        this.mediaElement.WidthRequest = 1024;
        this.mediaElement.HeightRequest = 1000;
    }
}
