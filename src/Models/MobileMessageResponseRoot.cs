/*
 * Adds nothing to JsonModelRoot, so only the envelope fields are read.
 */
using Newtonsoft.Json;

namespace QUAVILIO.Products.Mobile.Models
{
    public class MobileMessageResponseRoot : JsonModelRoot
    {

    }
}
