namespace MobileFitting.Core.BusinessLayer.DataStructures.Shoebox
{
    /// <summary>
    /// Property names are camelCase, unlike the PascalCase data classes. A serializer that maps by
    /// member name will use them exactly as written, so renaming one changes the field name it
    /// reads and writes. tosAccepted is false until set.
    /// </summary>
    public class Participant
    {
        /// <summary>
        ///     Gets or sets the identifier.
        /// </summary>
        /// <value>
        ///     The identifier.
        /// </value>
        public string id { get; set; }

        /// <summary>
        ///     Gets or sets the first name.
        /// </summary>
        /// <value>
        ///     The first name.
        /// </value>
        public string firstName { get; set; }

        /// <summary>
        ///     Gets or sets the last name.
        /// </summary>
        /// <value>
        ///     The last name.
        /// </value>
        public string lastName { get; set; }

        /// <summary>
        ///     Gets or sets the phone number.
        /// </summary>
        /// <value>
        ///     The phone number.
        /// </value>
        public string phoneNumber { get; set; }

        /// <summary>
        ///     Gets or sets the email.
        /// </summary>
        /// <value>
        ///     The email.
        /// </value>
        public string email { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether [tos accepted].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [tos accepted]; otherwise, <c>false</c>.
        /// </value>
        public bool tosAccepted { get; set; }
    }
}
