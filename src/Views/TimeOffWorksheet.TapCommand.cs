using QUAVILIO.Products.Mobile.Models;
using QUAVILIO.Products.Mobile.Services;
using QUAVILIO.Products.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Plugin.Calendar.Models;
using QUAVILIO.Products.Mobile.Views;
using System.Windows.Input;

namespace QUAVILIO.Products.Mobile.Views
{
    public partial class TimeOffWorksheet : ContentPage
    {
		/// <summary>
		/// Each read of this property builds a new Command, which passes its string
		/// CommandParameter to OnTap.
		/// </summary>
		public ICommand TapCommand => new Command<string>(OnTap);

		/// <summary>
		/// Opens the route given as the tapped item's parameter.
		/// </summary>
		void OnTap(string route) => Shell.Current.GoToAsync(route);
	}
}
