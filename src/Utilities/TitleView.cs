/*
 * Builds a custom Shell title bar for a page: a horizontal row holding a logo image and a bold
 * label with the given title.
 */
using Xamarin.Forms;

namespace QUAVILIO.Products.Mobile.Utilities
{
    internal class TitleView
    {
        public void SetTitle(string title, ContentPage contentPage)
        {
            var titleView = new StackLayout()
            {
                HeightRequest = 40,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            // logo icons
            titleView.Children.Add(new Image()
            {
                Aspect = Aspect.AspectFit,
                HorizontalOptions = LayoutOptions.Center,
                Source = ImageSource.FromFile("communityiconwhite")
            });

            // page title
            var titleText = new Label()
            {
                HorizontalOptions = LayoutOptions.Center,
                Text = title,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                TextColor = (Xamarin.Forms.Color)ThemeManager.GetResourceValue("NavigationHeaderText"),
                VerticalTextAlignment = TextAlignment.Center
            };

            // The label's color is read once from the NavigationHeaderText resource when this
            // runs, so a later theme change does not recolor it; if that key is missing, unboxing
            // the null result throws.
            titleView.Children.Add(titleText);

            // Shell shows this view in place of the page's plain title text.
            Shell.SetTitleView(contentPage, titleView);
        }
    }
}
