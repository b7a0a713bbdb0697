namespace MobileFitting.Core.BusinessLayer.DBManager
{
    #region

    using System;

    #endregion

    /// <summary>
    ///     This class is used to create new guids
    /// </summary>
    public class GuidCreator
    {
        /// <summary>
        ///     Generate guid as string
        /// </summary>
        /// <returns></returns>
        public string GetGuid()
        {
            // Uses the default "D" format: 36 characters, 32 lowercase hex digits in
            // hyphen-separated groups.
            return Guid.NewGuid().ToString();
        }
    }
}
