/*
 * Pairs a display name with a short name; both start as null.
 */
namespace QUAVILIO.Products.Mobile.Models
{
    public class Language
    {
        public string DisplayName { get; set; }
        public string ShortName { get; set; }
    }
}
