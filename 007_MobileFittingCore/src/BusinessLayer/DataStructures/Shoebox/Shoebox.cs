namespace MobileFitting.Core.BusinessLayer.DataStructures.Shoebox
{
    /// <summary>
    /// Unlike ShoeboxData, these names are PascalCase, so name-based serialization uses CustomerId,
    /// SenderId and CreatedBy as written.
    /// </summary>
    public class Shoebox
    {
        /// <summary>
        ///     Gets or sets the customer identifier.
        /// </summary>
        /// <value>
        ///     The customer identifier.
        /// </value>
        public string CustomerId { get; set; }

        /// <summary>
        ///     Gets or sets the sender identifier.
        /// </summary>
        /// <value>
        ///     The sender identifier.
        /// </value>
        public string SenderId { get; set; }

        /// <summary>
        ///     Gets or sets the created by.
        /// </summary>
        /// <value>
        ///     The created by.
        /// </value>
        public string CreatedBy { get; set; }
    }
}
