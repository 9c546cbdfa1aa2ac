/*
 * Popup content that shows a wait message with a one-second countdown and hides the popup when the
 * count reaches zero. It receives WaitMessage through the default WeakReferenceMessenger. A
 * non-empty message sets the text and starts the timer. A null or empty message stops the timer
 * and hides the popup at once. The message handler and the tick handler share _secondsRemaining.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using System;
using System.Linq.Expressions;

namespace vPOSRetailMAUI2025.XamlView;

public partial class vwWaitMessage : ContentView
{
    IDispatcherTimer _timer;
    /// <summary>
    /// Used when no message has supplied a positive WaitSecond.
    /// </summary>
    int _secondsRemaining = 5;
    public class WaitMessage : ValueChangedMessage<string>
    {
        public WaitMessage(string value,int WaitSecond) : base(value)
        {
            this.WaitSecond = WaitSecond;
        }
        public int WaitSecond { get; set; }
    }
    public vwWaitMessage()
    {
        InitializeComponent();
        _timer = Dispatcher.CreateTimer();
        _timer.Interval = TimeSpan.FromSeconds(1);
        _timer.Tick += OnTimerTick;
        // Registered in the constructor with this view as recipient, so each instance listens from
        // creation onward.
        WeakReferenceMessenger.Default.Register<WaitMessage>(this, (r,m) =>
        {
            // A WaitSecond of zero or less leaves the current countdown untouched.
            if (m.WaitSecond > 0)
            {
                _secondsRemaining = m.WaitSecond;
                
            }
            if (m.Value !=null && m.Value!="")
            {
                labWaitMessage.Text = m.Value;
                // A later message while counting only updates the text and count, without
                // restarting the timer.
                if (!_timer.IsRunning)
                {
                    _timer.Start();
                    
                }
            }
            else
            {
                _timer.Stop();
                Services.PopupService.HideAsync();
            }
        });
    }

    private void OnTimerTick(object sender, EventArgs e)
    {
        // The label first changes one second after the start. For example, with WaitSecond 3 it
        // shows 2, 1, 0, and the popup hides on the third tick.
        _secondsRemaining--;
        TimerLabel.Text = _secondsRemaining.ToString();

        if (_secondsRemaining <= 0)
        {
            _timer.Stop();
           
            Services.PopupService.HideAsync();
        }
    }
}
