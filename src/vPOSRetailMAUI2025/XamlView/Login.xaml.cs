/*
 * Login form shown as a popup: Login closes the top popup with a LoginResult holding both entries'
 * text, and Cancel closes it with null, which is the result a ShowAsync<LoginResult> caller
 * receives.
 */
namespace vPOSRetailMAUI2025.XamlView;

public partial class Login : ContentView
{
    public class LoginResult
    {
        public string? Username { get; set; }

        public string? Passwords { get; set; }
    }

    public Login()
    {
        InitializeComponent();
    }

    private async void OnLoginClicked(object sender, EventArgs e)
    {
        await Services.PopupService.HideAsync(new LoginResult { Username = UsernameEntry.Text, Passwords = PasswordEntry.Text });
    }

    private async void OnCancelClicked(object sender, EventArgs e)
    {
        await Services.PopupService.HideAsync(null);
    }
}
