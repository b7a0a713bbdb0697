/*
 * Fills one customer row with the name, the date of birth and the delete label, and gives all
 * three texts the body font.
 */
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.ApplicationLayer.Utilities;

namespace Basic.Droid.UILayer
{
    public partial class CustomerListAdapter
    {
        /// <summary>
        /// Fills a customer row: "Last, First", the date of birth (none when not given) and the delete label.
        /// </summary>
        /// <param name="customerViewHolder">The row's views and its customer.</param>
        private void SetUpCustomer(CustomerViewHolder customerViewHolder)
        {
            var customer = customerViewHolder.Customer;
            string name = "";
            // Both names give "Smith, Anna". Only one name gives that name alone. Neither, whether
            // null or empty, leaves the empty name.
            if (!string.IsNullOrEmpty(customer.LastName) && !string.IsNullOrEmpty(customer.FirstName))
            {
                name = customer.LastName + ", " + customer.FirstName;
            }
            else if (!string.IsNullOrEmpty(customer.LastName))
            {
                name = customer.LastName;
            }
            else if (!string.IsNullOrEmpty(customer.FirstName))
            {
                name = customer.FirstName;
            }

            customerViewHolder.TxtName.Text = name;
            // The same "not given" rule as the edit form: a birth date on the day of
            // ApplicationUtils.Jan1st0001 shows as empty.
            customerViewHolder.TxtDob.Text = customer.DateOfBirth.Date == ApplicationUtils.Jan1st0001.Date
                ? string.Empty
                : customer.DateOfBirth.ToShortDateString();
            customerViewHolder.TxtDelete.Text = _context.Resources.GetString(Resource.String.delete_caps);

            // Each of the three texts is set to FontManager.Instance.Body on every fill.
            customerViewHolder.TxtName.Typeface = FontManager.Instance.Body;
            customerViewHolder.TxtDob.Typeface = FontManager.Instance.Body;
            customerViewHolder.TxtDelete.Typeface = FontManager.Instance.Body;
        }
    }
}
