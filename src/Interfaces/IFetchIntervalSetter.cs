namespace QUAVILIO.Products.Mobile.Interfaces
{
    /// <summary>
    /// Sets how often the platform fetches notifications in the background (iOS), in milliseconds.
    /// </summary>
    public interface IFetchIntervalSetter
    {
        void SetInterval(int milliseconds);
    }
}
