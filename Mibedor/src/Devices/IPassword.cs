namespace Mibedor.Devices
{
    /// <summary>
    /// Device dependant but application may be unaware.
    /// </summary>
    /// <remarks>
    /// Handles either manual or automatic user access token retieval.
    /// </remarks>
    public interface IPassword
    {
        /// <summary>
        /// Is currently used by testpassword last call
        /// </summary>
        bool Used { get; set; }

        /// <summary>
        /// Return the user access token.
        /// </summary>
        /// <param name="text">The user entered token.</param>
        /// <returns></returns>
        UserAccess TestPassword(string text);
    } //interface IPassword

} //namespace Mibedor.Devices
