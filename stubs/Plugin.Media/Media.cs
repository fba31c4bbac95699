// Stand-in for the Xam.Plugin.Media package (not served here): the phone's camera and photo
// gallery. Both hand back the image file given to the stand-in phone (stubs/Host, command
// `photo FILE`); with none given, the user cancelled and they return null.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media.Abstractions
{
    public enum CameraDevice { Rear, Front }

    public enum PhotoSize { Small, Medium, Large, Full, Custom, MaxWidthHeight }

    public class PickMediaOptions
    {
        public int CompressionQuality { get; set; } = 100;
        public bool SaveMetaData { get; set; } = true;
        public PhotoSize PhotoSize { get; set; } = PhotoSize.Full;
        public int? MaxWidthHeight { get; set; }
    }

    public class StoreCameraMediaOptions : PickMediaOptions
    {
        public CameraDevice DefaultCamera { get; set; }
        public bool? AllowCropping { get; set; }
    }

    public class MediaFile : IDisposable
    {
        public MediaFile(string path) => Path = path;
        public string Path { get; }
        bool _released;
        public Stream GetStream() => _released ? throw new ObjectDisposedException(nameof(MediaFile)) : File.OpenRead(Path);
        public Stream GetStreamWithImageRotatedForExternalStorage() => GetStream();
        /// <summary>Releases the file, as the plugin does: a later GetStream throws.</summary>
        public void Dispose() => _released = true;
    }

    public interface IMedia
    {
        Task<bool> Initialize();
        bool IsCameraAvailable { get; }
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);
        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null);
    }
}

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static StandInMedia Current { get; } = new StandInMedia();
    }

    public class StandInMedia : IMedia
    {
        /// <summary>The image file in front of the camera and chosen in the gallery.</summary>
        public string PhotoFile { get; set; }

        public Task<bool> Initialize() => Task.FromResult(true);
        public bool IsCameraAvailable => true;
        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options) => PickPhotoAsync(options);
        public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null) =>
            Task.FromResult(PhotoFile == null ? null : new MediaFile(PhotoFile));
    }
}
