/*
 * Contract for turning an encrypted value back into text, given an encrypted key.
 */
namespace MobileFitting.Core.BusinessLayer.Shoebox
{
    public interface IAesDecryption
    {
        string DecryptData(string encryptedValue, string encryptedKey);
    }
}
