/*
 * Builds an App Center error report. The constructor captures the exception together with seven
 * saved preference values as properties. Callers may then add more pairs, and Save sends the
 * report unless the exception is exactly a WebException.
 */
using System;
using System.Net;
using Microsoft.AppCenter.Crashes;
using System.Collections.Generic;
using Xamarin.Essentials;

namespace QUAVILIO.Products.Mobile.Utilities
{
    public class AppCenterExceptionHandler
    {
        private Exception QuavilioException;

        private Dictionary<string, string> KeyValuePairs = new Dictionary<string, string>();
        public AppCenterExceptionHandler(Exception exception)
        {
            AddKeyValuePair("Site", Xamarin.Essentials.Preferences.Get("Site", string.Empty));
            AddKeyValuePair("Port", Xamarin.Essentials.Preferences.Get("Port", string.Empty));
            AddKeyValuePair("ServiceAddress", Xamarin.Essentials.Preferences.Get("ServiceAddress", string.Empty));
            AddKeyValuePair("AssemblyVersion", Xamarin.Essentials.Preferences.Get("AssemblyVersion", string.Empty));
            AddKeyValuePair("DatabaseVersion", Xamarin.Essentials.Preferences.Get("DatabaseVersion", string.Empty));
            // AgentId is stored as an int, so it defaults to 0 and is turned into text, giving "0"
            // when unset.
            AddKeyValuePair("AgentId", Xamarin.Essentials.Preferences.Get("AgentId", 0).ToString());
            AddKeyValuePair("UserName", Xamarin.Essentials.Preferences.Get("UserName", string.Empty));

            QuavilioException = exception;
        }

        public void Save()
        {
            // Compares the exact runtime type, so subclasses of WebException are still reported.
            if(!QuavilioException.GetType().Equals(typeof(WebException)))
                Crashes.TrackError(QuavilioException, KeyValuePairs);
        }

        public void AddKeyValuePair(string key, string value)
        {
            // Dictionary.Add throws ArgumentException on a repeated key, so none of the seven keys
            // set in the constructor can be added again.
            KeyValuePairs.Add(key, value);
        }
    }
}
