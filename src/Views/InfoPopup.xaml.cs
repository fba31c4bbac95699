using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QUAVILIO.Products.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class InfoPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Set these before pushing the popup; they are copied to the controls only in OnAppearing,
        /// so later changes appear only when it shows again.
        /// </summary>
        public string TitleText;
        public string MessageText;
        public string ButtonText;

        public InfoPopup()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            TitleLabel.Text = TitleText;
            MessageLabel.Text = MessageText;
            CommandButton.Text = ButtonText;     

        }

        private async void CommandButton_Clicked(object sender, System.EventArgs e)
        {
            // Pops the topmost popup, which is this one only if nothing was pushed above it.
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
        }

        /// <summary>
        /// Method called when a command button has been tapped
        /// </summary>
        /// <param name="sender">Close button</param>
        /// <param name="e">EventArgs</param>
        private void OnCloseButtonTapped(object sender, EventArgs e)
        {
            CloseAllPopup();
        }

        /// <summary>
        /// Gets called when the popup background has been tapped
        /// </summary>
        protected override bool OnBackgroundClicked()
        {
            CloseAllPopup();
            // False stops the plugin from closing this page again, since every popup was just
            // closed.
            return false;
        }

        /// <summary>
        /// Close all open popup pages
        /// </summary>
        private async void CloseAllPopup()
        {
            // Hide the dialog
            await PopupNavigation.Instance.PopAllAsync(true);
        }

    }
}
