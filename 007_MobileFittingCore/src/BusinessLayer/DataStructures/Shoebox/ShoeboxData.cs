namespace MobileFitting.Core.BusinessLayer.DataStructures.Shoebox
{
    /// <summary>
    /// result is typed object, so it can hold any value, such as a ResultQuickTest, and readers
    /// must cast it. resultType is a free string, and createdAt is a string rather than a date, so
    /// nothing here checks its content or format.
    /// </summary>
    public class ShoeboxData
    {
        /// <summary>
        ///     Gets or sets the participant.
        /// </summary>
        /// <value>
        ///     The participant.
        /// </value>
        public Participant participant { get; set; }

        /// <summary>
        ///     Gets or sets the type of the result.
        /// </summary>
        /// <value>
        ///     The type of the result.
        /// </value>
        public string resultType { get; set; }

        /// <summary>
        ///     Gets or sets the result.
        /// </summary>
        /// <value>
        ///     The result.
        /// </value>
        public object result { get; set; }

        /// <summary>
        ///     Gets or sets the sender identifier.
        /// </summary>
        /// <value>
        ///     The sender identifier.
        /// </value>
        public string senderId { get; set; }

        /// <summary>
        ///     Gets or sets the created at.
        /// </summary>
        /// <value>
        ///     The created at.
        /// </value>
        public string createdAt { get; set; }

        /// <summary>
        ///     Gets or sets the created by.
        /// </summary>
        /// <value>
        ///     The created by.
        /// </value>
        public string createdBy { get; set; }
    }
}
