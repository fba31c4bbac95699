// Stand-in for the ZXing.Net.Mobile and ZXing.Net.Mobile.Forms packages (not served here):
// the scanner page has no camera; the stand-in phone (stubs/Host, command `scan TEXT`) hands it
// the text a camera would have decoded.
using System.Collections.Generic;
using Xamarin.Forms;

namespace ZXing
{
    public enum BarcodeFormat { QR_CODE }

    public class Result
    {
        public Result(string text) => Text = text;
        public string Text { get; }
    }
}

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        public List<BarcodeFormat> PossibleFormats { get; set; } = new List<BarcodeFormat>();
    }
}

namespace ZXing.Net.Mobile.Forms
{
    public delegate void ScanResultDelegate(Result result);

    public class ZXingScannerPage : ContentPage
    {
        /// <summary>The options say what to decode; the stand-in camera hands over text as it is.</summary>
        public ZXingScannerPage(ZXing.Mobile.MobileBarcodeScanningOptions options = null)
        {
        }

        public bool IsScanning { get; set; }
        public event ScanResultDelegate OnScanResult;

        protected override void OnAppearing()
        {
            base.OnAppearing();
            IsScanning = true;
        }

        /// <summary>What the camera decoded; ignored once scanning was stopped.</summary>
        public void RaiseScanResult(Result result)
        {
            if (IsScanning) OnScanResult?.Invoke(result);
        }
    }
}
