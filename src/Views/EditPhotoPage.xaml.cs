/*
 * Shows the stored agent image and lets the user replace it with a camera shot or an album pick.
 * On construction the current image is fetched as Base64 and displayed. Each capture is resized,
 * rotated, copied into memory and previewed. Both capture handlers share isNewImage and
 * UploadedImage with the save handler, which uploads those bytes only after a successful capture.
 * It then closes the page if the server accepts them. Exceptions in fetching, capturing and
 * uploading are handed to the AppCenter exception handler instead of being shown.
 */
using System;
using System.IO;
using Plugin.Media;
using Plugin.Media.Abstractions;
using QUAVILIO.Products.Mobile.Models.Agent;
using QUAVILIO.Products.Mobile.Resources;
using QUAVILIO.Products.Mobile.Services;
using QUAVILIO.Products.Mobile.Utilities;
using Xamarin.Essentials;
using PermissionStatus = Xamarin.Essentials.PermissionStatus;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Rg.Plugins.Popup.Services;
using QUAVILIO.Products.Mobile.Models;
using Microsoft.AppCenter.Analytics;

namespace QUAVILIO.Products.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditPhotoPage : ContentPage
    {
        /// <summary>
        /// Set true only once a capture has copied its bytes into UploadedImage. A cancelled
        /// capture leaves it unchanged and an exception clears it, so Save refuses to upload while
        /// it is false.
        /// </summary>
        private bool isNewImage;
        /// <summary>
        /// Holds the bytes Save uploads. Each successful capture or pick overwrites it, and it
        /// stays null until one succeeds.
        /// </summary>
        private byte[] UploadedImage;

        public EditPhotoPage()
        {
            InitializeComponent();
            // GetImage is async void, so the constructor returns at once and the stored image
            // appears later, behind the activity indicator.
            GetImage();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            var titleView = new TitleView();
            titleView.SetTitle(AppResources.NavigationEditPhoto, this);

            // The camera availability check depends on the media plugin being initialised. Without
            // a camera the take-photo frame is hidden, leaving only the album option.
            CrossMedia.Current.Initialize();

            if (!CrossMedia.Current.IsCameraAvailable)
            {
                TakePhotoFrame.IsVisible = false;
            }

            Analytics.TrackEvent("EditPhoto Page Loaded");
        }

        async void GetImage()
        {
            ActivityIndicators.StartActivityIndicator(ActivityIndicator, ContentStack, ActivityStack);
            var myWebService = new WebService();

            try
            {
                // A result without Success leaves AgentImage showing whatever source the page
                // markup gave it.
                var myAgentImageRoot = await myWebService.GetAgentImage();

                if (myAgentImageRoot.Success)
                {
                    // The factory decodes the Base64 text again each time the image source asks
                    // for a stream, so every load gets a fresh MemoryStream.
                    AgentImage.Source = ImageSource.FromStream(() => new MemoryStream(Convert.FromBase64String(myAgentImageRoot.Data.ImageData)));
                }
            }
            catch (Exception ex)
            {
                var myAppCenterExceptionHandler = new AppCenterExceptionHandler(ex);
                myAppCenterExceptionHandler.Save();
            }

            // The catch swallows the error, so the indicator is stopped whether the request
            // succeeded or threw.
            ActivityIndicators.StopActivityIndicator(ActivityIndicator, ContentStack, ActivityStack);
        }

        async void TakePhoto_Clicked(object sender, EventArgs e)
        {
            try
            {
                await CrossMedia.Current.Initialize();

                // Permission is requested on every tap. Anything other than Granted shows a popup
                // and returns without touching the preview or isNewImage.
                var status = await Permissions.RequestAsync<Permissions.Camera>();

                if (status != PermissionStatus.Granted)
                {
                    var infoPopup = new InfoPopup()
                    {
                        TitleText = AppResources.AlertTitlePermissionDenied,
                        MessageText = AppResources.AlertMessagePermissionCameraDenied,
                        ButtonText = AppResources.AlertButtonOk
                    };

                    await PopupNavigation.Instance.PushAsync(infoPopup, true);
                    return;
                }

                // This uses the front camera, quality 92, no metadata and no cropping. The size
                // limit bounds the longer side, so a 3000x4000 shot comes back at roughly 94x125.
                var myTakenPicture = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
                {
                    CompressionQuality = 92,
                    DefaultCamera = CameraDevice.Front,
                    SaveMetaData = false,
                    AllowCropping = false,
                    PhotoSize = PhotoSize.MaxWidthHeight,
                    MaxWidthHeight = 125
                });

                // Null means the user closed the camera without a photo, so the previous preview,
                // bytes and flag all remain.
                if (myTakenPicture == null)
                {
                    return;
                }

                // The rotated stream is copied so the uploaded bytes keep the orientation the user
                // saw, and the preview shows those bytes: the media file behind the stream is
                // released once they are read, even when the copy fails.
                using (myTakenPicture)
                using (var rotatedStream = myTakenPicture.GetStreamWithImageRotatedForExternalStorage())
                using (var stream = new MemoryStream())
                {
                    rotatedStream.CopyTo(stream);
                    UploadedImage = stream.ToArray();
                }

                // The factory reads the field when the image asks for a stream, so a later capture
                // replaces what a reload would show.
                AgentImage.Source = ImageSource.FromStream(() => new MemoryStream(UploadedImage));

                isNewImage = true;
            }
            catch (Exception ex)
            {
                var myAppCenterExceptionHandler = new AppCenterExceptionHandler(ex);
                myAppCenterExceptionHandler.Save();

                // After any failure Save reports no changes, even if an earlier capture had
                // succeeded, although the preview may still show that earlier image.
                isNewImage = false;
            }
        }

        async void ChoosePhoto_Clicked(object sender, EventArgs e)
        {
            try
            {
                await CrossMedia.Current.Initialize();

                // The album path needs the Photos permission. It uses the same quality and
                // 125-pixel limit as the camera, so both paths upload images of comparable size.
                var status = await Permissions.RequestAsync<Permissions.Photos>();

                if (status != PermissionStatus.Granted)
                {
                    var infoPopup = new InfoPopup()
                    {
                        TitleText = AppResources.AlertTitlePermissionDenied,
                        MessageText = AppResources.AlertMessagePhotoAlbumPermissionDenied,
                        ButtonText = AppResources.AlertButtonOk
                    };

                    await PopupNavigation.Instance.PushAsync(infoPopup, true);
                    return;
                }

                var myChosenPicture = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions
                {
                    CompressionQuality = 92,
                    SaveMetaData = false,
                    PhotoSize = PhotoSize.MaxWidthHeight,
                    MaxWidthHeight = 125
                });

                if (myChosenPicture == null)
                {
                    return;
                }

                // As in the camera path, the rotated stream is read fully into memory before the
                // picked media file is disposed.
                using (myChosenPicture)
                using (var rotatedStream = myChosenPicture.GetStreamWithImageRotatedForExternalStorage())
                using (var stream = new MemoryStream())
                {
                    rotatedStream.CopyTo(stream);
                    UploadedImage = stream.ToArray();
                }

                AgentImage.Source = ImageSource.FromStream(() => new MemoryStream(UploadedImage));

                isNewImage = true;
            }
            catch (Exception ex)
            {
                var myAppCenterExceptionHandler = new AppCenterExceptionHandler(ex);
                myAppCenterExceptionHandler.Save();

                isNewImage = false;
            }
        }

        async void SaveButton_Clicked(object sender, EventArgs e)
        {
            // Without a successful capture since the last failure, Save only informs the user and
            // makes no network call.
            if (!isNewImage)
            {
                var infoPopup = new InfoPopup()
                {
                    TitleText = AppResources.AlertTitleInformation,
                    MessageText = AppResources.AlertMessageNoChangesMade,
                    ButtonText = AppResources.AlertButtonOk
                };

                await PopupNavigation.Instance.PushAsync(infoPopup, true);
                return;
            }

            ActivityIndicators.StartActivityIndicator(ActivityIndicator, ContentStack, ActivityStack);

            var myWebService = new WebService();

            try
            {
                // The bytes are always labelled image/jpeg, whichever capture path produced them.
                var myImageQueue = await myWebService.PostAgentImage(UploadedImage, "image/jpeg");

                if (myImageQueue.Success)
                {
                    var infoPopup = new InfoPopup()
                    {
                        TitleText = AppResources.AlertTitleInformation,
                        MessageText = AppResources.AlertMessagePhotoSubmitted,
                        ButtonText = AppResources.AlertButtonOk
                    };

                    await PopupNavigation.Instance.PushAsync(infoPopup, true);
                    // The page is left only after the success popup has been pushed. A failed
                    // result shows the server's Message and keeps the page open for another try.
                    await Shell.Current.Navigation.PopAsync();
                }
                else
                {
                    var myFailureInfoPopup = new InfoPopup()
                    {
                        TitleText = AppResources.AlertTitleInformation,
                        MessageText = myImageQueue.Message,
                        ButtonText = AppResources.AlertButtonOk
                    };

                    await PopupNavigation.Instance.PushAsync(myFailureInfoPopup, true);
                }
            }
            catch (Exception ex)
            {
                var myAppCenterExceptionHandler = new AppCenterExceptionHandler(ex);
                myAppCenterExceptionHandler.Save();
            }

            // This runs after success, a failed result or an exception, so the upload event is
            // also tracked for uploads that did not succeed.
            ActivityIndicators.StopActivityIndicator(ActivityIndicator, ContentStack, ActivityStack);
            Analytics.TrackEvent("Photo Uploaded");
        }

        void CancelButton_Clicked(object sender, EventArgs e)
        {
            // The pop is not awaited, and any captured but unsaved bytes are discarded with the
            // page.
            Shell.Current.Navigation.PopAsync();
        }
    }
}
