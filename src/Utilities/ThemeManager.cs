/*
 * Applies a light or dark theme by saving the choice to preferences and copying the chosen theme's
 * resources into the app's resource dictionary. LoadTheme reads the saved choice back and applies
 * it again, and GetResourceValue reads single entries from the same dictionary.
 */
using System;
using QUAVILIO.Products.Mobile.Themes;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace QUAVILIO.Products.Mobile.Utilities
{
    public static class ThemeManager
    {
        public enum Themes { Light, Dark }
        public static void ChangeTheme(Themes theme)
        {
            try
            {
                // Saved before the resources are touched, so the choice persists even if copying
                // fails and the empty catch below hides the error.
                Xamarin.Essentials.Preferences.Set("SelectedTheme", (int)theme);
                var existingResources = Application.Current.Resources;
                var lightTheme = new QUAVILIO.Products.Mobile.Themes.LightTheme();
                var darkTheme = new QUAVILIO.Products.Mobile.Themes.DarkTheme();

                switch (theme)
                {
                    case Themes.Light:
                        foreach (var key in lightTheme.Keys)
                        {
                            // Overwrites matching keys only; keys absent from the new theme keep
                            // their old values, and elements bound with DynamicResource pick up
                            // the new values.
                            existingResources[key] = lightTheme[key];
                        }
                        break;

                    case Themes.Dark:

                        foreach (var key in darkTheme.Keys)
                        {
                            existingResources[key] = darkTheme[key];
                        }
                        break;

                    // Reached by numbers with no enum member, such as a stored 5 cast back by
                    // CurrentTheme, which fall back to the light theme.
                    default:
                        foreach (var key in lightTheme.Keys)
                        {
                            existingResources[key] = lightTheme[key];
                        }
                        break;
                }
            }
            catch (Exception)
            {

            }
        }

        public static void LoadTheme()
        {
            ChangeTheme(CurrentTheme());
        }

        public static Themes CurrentTheme()
        {
            // When nothing is stored the default is 0, which is Light.
            return (Themes)Preferences.Get("SelectedTheme", 0);
        }

        public static object GetResourceValue(string keyName)
        {
            // A missing key leaves value null.
            Application.Current.Resources.TryGetValue(keyName, out object value);
            return value;
        }
    }
}
