using Foundation.Core.BusinessLayer.Configuration;

namespace Basic.Core.DataAccessLayer.DbAdmin
{
    /// <summary>
    /// Administrative control over the database connection and its encryption password, kept apart
    /// from the data repositories.
    /// </summary>
    public interface IDbAdmin
    {
        void DisconnectDb();
        void ReconnectDb();

        /// <summary>
        /// Change the password on an encrypted database.
        /// </summary>
        /// <param name="currentPassword"></param>
        /// <param name="newPassword"></param>
        /// <returns></returns>
        int RekeyDb(string currentPassword, string newPassword);

        /// <summary>
        /// Verifies the brand stored in the database against the brand that is expected.
        /// </summary>
        /// <param name="existingBrand"></param>
        /// <returns></returns>
        bool ValidateBrand(EnumBrand existingBrand);
    }
}
