/*
 * Copies the edited customer into the form's fields and switch. Null text becomes an empty string,
 * and a birth date on the day of ApplicationUtils.Jan1st0001 counts as not given. The comments
 * section is expanded after every field is filled.
 */
using System;
using System.Globalization;
using Android.Views;
using Basic.Droid.ApplicationLayer.Utilities;

namespace Basic.Droid.UILayer
{
    public partial class CustomerInfoContent
    {
        /// <summary>
        /// Fills the form with the customer being edited.
        /// </summary>
        private void PrefilCustomerDetails()
        {
            _edTxtLastName.Text = _customer.LastName ?? string.Empty;
            _edTxtFirstName.Text = _customer.FirstName ?? string.Empty;
            // Only the date parts are compared, so any time of day on that day still leaves the
            // field blank.
            if (_customer.DateOfBirth.Date == ApplicationUtils.Jan1st0001.Date)
            {
                _edTxtDob.Text = string.Empty;
            }
            else
            {
                // If culture-dependent formatting throws, the date falls back to
                // DefaultDateTimePatternShort in the invariant culture.
                try
                {
                    _edTxtDob.Text = _customer.DateOfBirth.ToShortDateString();
                }
                catch (Exception)
                {
                    _edTxtDob.Text = _customer.DateOfBirth.ToString(DefaultDateTimePatternShort, CultureInfo.InvariantCulture);
                }
            }
            _edTxtEmail.Text = _customer.EmailId ?? string.Empty;
            _edTxtMobile.Text = _customer.MobileNumber ?? string.Empty;
            _edTxtComment.Text = _customer.Notes ?? string.Empty;
            _switchExisitingAudiogram.Checked = _customer.IsAudiogramExists;
            ExpandCommentsSection();
        }
    }
}
