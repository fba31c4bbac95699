namespace QUAVILIO.Products.Mobile.Models
{
    /// <summary>
    /// The signed-in user's role as stored in the "Role" preference.
    /// </summary>
    public enum SecurityRoleEnum
    {
        User = 100
    }
}
