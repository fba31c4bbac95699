using System;
using System.Threading.Tasks;
using Plugin.AzurePushNotification;
using Rg.Plugins.Popup.Contracts;
using QUAVILIO.Products.Mobile.Models;
using QUAVILIO.Products.Mobile.Services;
using QUAVILIO.Products.Mobile.Utilities;
using QUAVILIO.Products.Mobile.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Constants = QUAVILIO.Products.Mobile.Constants;

namespace QUAVILIO.Products.Mobile
{
	/// <summary>
	/// Sends credentials to server and performs gets a response.
	/// </summary>
	public class Login
    {
		/// <summary>
		/// Gets the version from the RESTAPI.
		/// </summary>
		/// <returns>True if the Webservice was reachable and the returned version was successful.</returns>
		public async Task<bool> GetVersion()
        {
			// load Webservice configuration from preferences
			string parsedServiceAddress = Preferences.Get("ServiceAddress", string.Empty);
			// Site and ServiceAddress default to empty and Port to "0". Any of these defaults
			// makes the configuration check fail and the method return false.
			string parsedSite = Preferences.Get("Site", string.Empty);
			// int.Parse runs before the try, so a non-numeric Port throws to the caller instead of
			// being logged.
			int parsedPort = int.Parse(Preferences.Get("Port", "0"));

			// if the webservice was configure
			if (parsedServiceAddress != string.Empty
				&& parsedSite != string.Empty
				&& parsedPort != 0)
			{
				//Init a Webservice reference
				WebService myWebService = new WebService();
				// Every exception inside this block is logged and swallowed. The method then
				// returns false without setting LoginErrorMessage.
				try
				{
					// perform the GET Version call
					VersionRoot myVersion = await myWebService.GetVersion();

					// if no response from the webservice let the user know
					if (myVersion != null)
					{
						// A reply without Success stores nothing, and the previously stored
						// version values are kept.
						if (myVersion.Success)
						{
							// store the returned version data
							Preferences.Set("DatabaseVersion", myVersion.Data.DatabaseVersion);
							Preferences.Set("AssemblyVersion", myVersion.Data.AssemblyVersion);
							// Every version gate in DoLogin reads this stored value, so it must be
							// written before authentication runs.
							Preferences.Set("NumericBuildVersion", myVersion.Data.NumericBuildVersion);
							// The edition stored next is upper-cased to match the ProductEditions
							// constants. A build exactly at ProductionEditionMinimum takes the
							// Enterprise default, because the test is strictly greater.
							Preferences.Set("NumericDatabaseVersion", myVersion.Data.NumericDatabaseVersion);

							// added edition validation for version > ProductionEdtitionMinimum
							if (myVersion.Data.NumericBuildVersion > Constants.Versions.ProductionEditionMinimum)
							{
								// Recorded as a string
								// will query at each login and store the production edition in the configuration
								Preferences.Set("ProductionEdition", myVersion.Data.ProductEdition.ToUpper());
							}
							else
							{
								// default to EnterpriseEdition as this was the only edition supported before v404
								Preferences.Set("ProductionEdition", Constants.ProductEditions.EnterpriseEdition);
							}
							return true;
						}
						else
						{
							// we were not successful but volunteered and error message,
							// let's display that rather than the generic message
							// check for any already stored error messages before overwriting
							if (Preferences.Get("LoginErrorMessage", "") == "")
							{
								// An earlier message is kept. Only an empty LoginErrorMessage
								// takes the server's text.
								Preferences.Set("LoginErrorMessage", myVersion.Message);
							}
						}
					}
					else
					{
						// no response let's generate a generic error message
						string errorMessage = Resources.AppResources.AlertMessageVerifySettings;
						// Unlike the unsuccessful reply above, a null reply always overwrites any
						// earlier message.
						Preferences.Set("LoginErrorMessage", errorMessage);
					}
				}
				catch (Exception ex)
				{
					// as all webservice errors are handled by the WebService Class
					// we only need to look for device error but log on the webservice just in case
					AppCenterExceptionHandler responseExceptionHandler = new AppCenterExceptionHandler(ex);
					responseExceptionHandler.Save();
				}
			}
			// Reached also when the service is not configured. That path sets no error message.
			return false;
		}

		/// <summary>
		/// Sends a POST Authenticate to the RESTAPI. Asynchronous Task
		/// </summary>
		/// <returns>A task with a boolean indicating success/failure.</returns>
		public async Task<bool> DoLogin()
        {
			

            // Runs only while logged out. A call while IsLoggedIn is true returns false with the
            // generic message.
            if (!Preferences.Get("IsLoggedIn", false))
            {
				// If IsLoggedIn is false we are going to run a GetVersion first
				// This will shortcircuit logins during upgrades

				if (await GetVersion())
				{
					// after confirming that GetVersion worked lets POST an Authenticate call

					//Do normal login stuff
					WebService myWebService = new WebService();
					// load Webservice configuration from preferences
					string parsedServiceAddress = Preferences.Get("ServiceAddress", string.Empty);
					string parsedSite = Preferences.Get("Site", string.Empty);
					// As in GetVersion, int.Parse here is outside the try and throws on a
					// non-numeric Port.
					int parsedPort = int.Parse(Preferences.Get("Port", "0"));

					string parsedUserName = Preferences.Get("UserName", string.Empty);
					// A missing password comes back null and becomes empty, which fails the check
					// below. GetAsync is outside the try, so its exceptions reach the caller.
					string parsedPassword = await SecureStorage.GetAsync("Password") ?? string.Empty;

					// if the webservice was configure
					if (parsedServiceAddress != string.Empty
						&& parsedSite != string.Empty
						&& parsedPort != 0
						&& parsedUserName != string.Empty
						&& parsedPassword != string.Empty)
					{
						try
						{
							// perform the POST Authenticate call
							AuthenticateRoot myAuthenticateRoot;
							// The comparison is strict: a build exactly at
							// WebServiceAuthTokenMinimum uses PostAuthenticate.
							if (Preferences.Get("NumericBuildVersion", 0) > Constants.Versions.WebServiceAuthTokenMinimum)
							{
								myAuthenticateRoot = await myWebService.PostAuthenticateEx();
							}
							else
							{
								myAuthenticateRoot = await myWebService.PostAuthenticate();
							}


							// Did we get a successful Authenticate?
							if (myAuthenticateRoot != null)
							{
								if (myAuthenticateRoot.Success)
								{
									// store the success values in the user preferences
									// if the webservice is version NumericBuildVersion > 403000000, store the AuthToken
									Preferences.Set("AuthToken", myAuthenticateRoot.Data.AuthToken);
									Preferences.Set("AgentId", myAuthenticateRoot.Data.AgentId);
									Preferences.Set("Role", myAuthenticateRoot.Data.UserRole);
									Preferences.Set("TimeZone", myAuthenticateRoot.Data.TimeZone);
									// IsLoggedIn becomes true before the RAP check. A RAP denial
									// below resets it to false, but the AuthToken, AgentId, Role
									// and TimeZone stored here remain.
									Preferences.Set("IsLoggedIn", true);
									Preferences.Set("LoginErrorMessage", string.Empty);


									// Check for Membership RAP and do not let them use the app if it is on
									if (Preferences.Get("NumericBuildVersion", 0) >= Constants.Versions.AgentRAPMinimum)
									{
										//Because the new RAP call demands it, get CurrentRAPId because we were successful
										if (myAuthenticateRoot.Data.CurrentRAPId > 0)
										{
											// The RAP check runs only for a positive CurrentRAPId.
											// A null reply or one without Success lets the login
											// stand; only a successful reply with Eligible false
											// blocks it.
											Models.Agent.RAP myAgentRAPRoot = await myWebService.GetAgentRAP(myAuthenticateRoot.Data.CurrentRAPId, Constants.AgentRAP.AlmanacRAPEligibilityTypes.GeneralEligibilityItems, Constants.AgentRAP.AlmanacRAPEligibilityItems.RestrictedMobileLogin, myAuthenticateRoot.Data.AgentId);

											if (myAgentRAPRoot != null)
											{
												//Success and not eligible
												if (myAgentRAPRoot.Success && !myAgentRAPRoot.Data.Eligible)
												{
													Preferences.Set("IsLoggedIn", false);
													string errorMessage = Resources.AppResources.AlertMessageAgentRAP;
													Preferences.Set("LoginErrorMessage", errorMessage);
													return false;
												}
											}

										}
										// Stored only on builds at or above AgentRAPMinimum. Older
										// builds keep whatever value was stored before.
										Preferences.Set("CurrentRAPId", myAuthenticateRoot.Data.CurrentRAPId);
										Preferences.Set("FirstDayOfScheduleWeek", myAuthenticateRoot.Data.FirstDayOfScheduleWeek);
									}
									// *** Azure Push Notification Begin ***
									// .10 added Push Notifications for Android and iOS
									switch (Device.RuntimePlatform)
									{
										// we only plan to support Android and iOS
										case Device.Android:
										case Device.iOS:
											// but only if the AssemblyVersion is > 404000000
											if (Preferences.Get("NumericBuildVersion", 0) > Constants.Versions.PushDeviceMinimum)
											{
												// Below, DeviceGuid is created once by the Get
												// default and persisted by the Set. The same id is
												// then reused as the registration tag and the id
												// posted to the server on every login. Guid.Parse
												// relies on it staying in Guid text form.
												CrossAzurePushNotification.Current.OnTokenRefresh += (s, p) =>
												{
												};

												// retrieve our unique DeviceGuid from storage
												string DeviceGuid = Preferences.Get("DeviceGuid", Guid.NewGuid().ToString());
												// store it back to storage in case this is a new DeviceGuid
												Preferences.Set("DeviceGuid", DeviceGuid);

												// Register for notifications
												await CrossAzurePushNotification.Current.RegisterAsync(new[] { DeviceGuid });

												// Now store device data in the RESTAPI
												await myWebService.PostAgentMobileDevice(
													Guid.Parse(DeviceGuid),
													DeviceInfo.Platform.ToString(),
													DeviceInfo.Model,
													DeviceInfo.Manufacturer,
													DeviceInfo.Name,
													DeviceInfo.Idiom.ToString(),
													true);

												//Register to listen for push notifications, once however often the agent signs in
												CrossAzurePushNotification.Current.OnNotificationReceived -= PushOnNotificationReceived;
												// Removing before adding keeps exactly one
												// subscription across repeated logins. Removing a
												// handler that was never added does nothing.
												CrossAzurePushNotification.Current.OnNotificationReceived += PushOnNotificationReceived;
											}
											break;
										default:
											// We shouldn't be here...its and unsupported mobile OS
											break;
									}
									//  *** Azure Push Notification End ***

									// let's check the server to see what capabilities the mobile app is allowed to show
									if (Preferences.Get("NumericBuildVersion", 0) >= Constants.Versions.MobileCapabilitiesMinimum)
									{
										// The result is ignored; login succeeds whether or not
										// capabilities were fetched.
										await GetCapabilities();
									}
									return true;
								}
								else
								{
									// set login error to what came back from the response message
									// usually something along the lines of invalid username/password
									Preferences.Set("IsLoggedIn", false);
									// The server's message replaces any earlier one, unlike the
									// unsuccessful-version path.
									Preferences.Set("LoginErrorMessage", myAuthenticateRoot.Message);
									return false;
								}
							}
							else
							{
								// no response, set a generic login error
								string errorMessage = Resources.AppResources.AlertMessageVerifySettings;
								Preferences.Set("LoginErrorMessage", errorMessage);
								return false;
							}
						}
						catch (Exception ex)
						{
							// as all webservice errors are handled by the WebService Class
							// we only need to look for device error but log on the webservice just in case
							AppCenterExceptionHandler tryCatchExceptionHandler = new AppCenterExceptionHandler(ex);
							tryCatchExceptionHandler.Save();
							// Any exception, including one raised after IsLoggedIn was set true
							// during push registration or capability loading, turns the login back
							// to false.
							Preferences.Set("IsLoggedIn", false);
							return false;
						}
					}
					else
					{
						// webservice not configured, let the user know
						string errorMessage = Resources.AppResources.AlertMessageVerifySettings;
						Preferences.Set("LoginErrorMessage", errorMessage);
						return false;
					}

				}
				else
				{
					//let the getVersion handle failures
					return false;
				}
			}
            else
            {
				// this shouldn't get hit because IsLoggedIn should be false
				// if we made it here its probably  bad....let's set an error message just in case
				string errorMessage = Resources.AppResources.AlertMessageVerifySettings;
				// Reached only if IsLoggedIn was already true.
				Preferences.Set("LoginErrorMessage", errorMessage);
				return false;
			}
        }

		/// <summary>
		/// Shows a received push notification as a popup;
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		static void PushOnNotificationReceived(object source, AzurePushNotificationDataEventArgs e)
		{
            try
            {
				
  				string parsedTitle;
				string parsedBody;

				string targetAlertForTitle = "";
				string targetAlertForBody = "";
                // Android reads flat keys. iOS looks up the dotted names as literal keys in
                // e.Data.
                switch (Device.RuntimePlatform)
                {
                    case Device.Android:
                        targetAlertForTitle = "title";
                        targetAlertForBody = "body";
                        break;
                    case Device.iOS:
                        targetAlertForTitle = "aps.alert.title";
                        targetAlertForBody = "aps.alert.body";
                        break;
                    default:
                        targetAlertForTitle = Resources.AppResources.AlertTitleDefault;
                        targetAlertForBody = Resources.AppResources.AlertBodyDefault;
                        break;
                }

                // A missing key yields an empty title or body, and the popup is still shown.
                if (e.Data.TryGetValue(targetAlertForTitle, out var title))
                {
                    parsedTitle = title.ToString();
                }
                else
                {
                    parsedTitle = "";
                }
                if (e.Data.TryGetValue(targetAlertForBody, out var message))
                {
					parsedBody = message.ToString();
                }
                else
                {
					parsedBody = "";
				}

     
				// The popup is pushed on the main thread. Exceptions inside this lambda happen
				// after dispatch and are not caught by the surrounding catch.
				Device.BeginInvokeOnMainThread(async () =>
				 {
                     // Easy Popup version
                     InfoPopup infoPopup = new InfoPopup
                     {
                         TitleText = parsedTitle,
                         MessageText = parsedBody,
                         ButtonText = Resources.AppResources.AlertButtonOk
                     };

                     await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(infoPopup);


				 });
            }
            catch (Exception ex)
            {
				// Exceptions are only logged, so a bad payload never escapes the event handler.
				AppCenterExceptionHandler pushExceptionHandler = new AppCenterExceptionHandler(ex);
				pushExceptionHandler.Save();
            }
        }

		/// <summary>
		/// Attempts to retrieve mobile capabilities from server;
		/// </summary>
		/// <returns>True if the Mobile Capabilities webservice was reachable and the returned data was successful.</returns>
		public async Task<bool> GetCapabilities()
		{
			// load Webservice configuration from preferences
			string parsedServiceAddress = Preferences.Get("ServiceAddress", string.Empty);
			string parsedSite = Preferences.Get("Site", string.Empty);
			// int.Parse here is outside the try and throws on a non-numeric Port.
			int parsedPort = int.Parse(Preferences.Get("Port", "0"));

			// if the webservice was configure
			if (parsedServiceAddress != string.Empty
				&& parsedSite != string.Empty
				&& parsedPort != 0)
			{
				//Init a Webservice reference
				WebService myWebService = new WebService();
				try
				{
					// perform the GET MobileCapabilities call
					MobileCapabilitiesRoot myMobileCapabilityRoot = await myWebService.GetMobileCapabilities();

					if (myMobileCapabilityRoot != null)
					{
						// Only a successful reply stores server values. Every other outcome that
						// returns a reply stores all-true defaults.
						if(myMobileCapabilityRoot.Success)
						{
							// store the returned capability data
							Preferences.Set("EnableMemos", myMobileCapabilityRoot.Data.EnableMemos);
							Preferences.Set("EnableNotifications", myMobileCapabilityRoot.Data.EnableNotifications);
							Preferences.Set("EnableInfo", myMobileCapabilityRoot.Data.EnableInfo);
							Preferences.Set("EnablePTORequests", myMobileCapabilityRoot.Data.EnablePTORequests);
							Preferences.Set("EnableLateCheckin", myMobileCapabilityRoot.Data.EnableLateCheckin);
							Preferences.Set("EnableSickCheckin", myMobileCapabilityRoot.Data.EnableSickCheckin);
							Preferences.Set("EnableScheduleView", myMobileCapabilityRoot.Data.EnableScheduleView);
							//added 5.00
							Preferences.Set("EnablePhotoUpload", myMobileCapabilityRoot.Data.EnablePhotoUpload);
							
							// Only this path returns true; the default paths below still return
							// false.
							return true;
						}
						else
						{
							// of success false let's store the default true values
							// This should happen because older APIs will return success false
							Preferences.Set("EnableMemos", true);
							// Every capability defaults to enabled, so the app shows all features
							// when the server gives no answer.
							Preferences.Set("EnableNotifications", true);
							Preferences.Set("EnableInfo", true);
							Preferences.Set("EnablePTORequests", true);
							Preferences.Set("EnableLateCheckin", true);
							Preferences.Set("EnableSickCheckin", true);
							Preferences.Set("EnableScheduleView", true);
							//added 5.00
							Preferences.Set("EnablePhotoUpload", true);
						}
					}
					else
					{
						// if no response from the webservice let's store the default true values
						// This shouldn't be possible, but for safety
						Preferences.Set("EnableMemos", true);
						// A null reply stores the same all-true defaults.
						Preferences.Set("EnableNotifications", true);
						Preferences.Set("EnableInfo", true);
						Preferences.Set("EnablePTORequests", true);
						Preferences.Set("EnableLateCheckin", true);
						Preferences.Set("EnableSickCheckin", true);
						Preferences.Set("EnableScheduleView", true);
						//added 5.00
						Preferences.Set("EnablePhotoUpload", true);
					}
				}
				catch (Exception ex)
				{
					// as all webservice errors are handled by the WebService Class
					// we only need to look for device error but log on the webservice just in case
					AppCenterExceptionHandler responseExceptionHandler = new AppCenterExceptionHandler(ex);
					// On an exception no capability is written, and the previously stored values
					// stay in effect.
					responseExceptionHandler.Save();
				}
			}
			return false;
		}
	}
}
