using System;
using System.Linq;
using Android.App;
using Android.Support.V4.App;
using Android.Views;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Droid.UILayer;
using Basic.Tests.App.Home;
using R = Basic.Droid.Resource.Id;

namespace Basic.Tests.App.Fitting
{
    /// <summary>
    /// The customer home behind setup (HomeApp) with one customer "Miller, Anna" added through the "New" form; the
    /// fitting it opens (BaseFittingActivity) is driven through its views.
    /// </summary>
    public sealed class FittingApp : IDisposable
    {
        private readonly HomeApp _app = new HomeApp();

        /// <summary>Adds the customer; without an existing audiogram the fitting offers the pure-tone test.</summary>
        public FittingApp(bool audiogramExists = true)
        {
            _app.Tap(R.radioNew);
            _app.Type(R.edTxtLastName, "Miller");
            _app.Type(R.edTxtFirstName, "Anna");
            if (!audiogramExists)
            {
                _app.Tap(R.swt);
            }
            _app.Tap(R.btnSave);
        }

        public void Dispose() => _app.Dispose();

        public ICustomerDataManager Customers => _app.Resolve<ICustomerDataManager>();

        public T Resolve<T>() => _app.Resolve<T>();

        public Customer Customer => Customers.GetCustomers().Single();

        public BaseFittingActivity Fitting => (BaseFittingActivity)AndroidHost.TopActivity;

        /// <summary>The fragment on top of the fitting's container.</summary>
        public Fragment Screen => Fitting.SupportFragmentManager.FindFragmentById(R.trConsultMasterContainer);

        public T View<T>(int id) where T : View => _app.View<T>(id);

        public void Tap(int id) => _app.Tap(id);

        public void TapDialogButton() => _app.TapDialogButton();

        /// <summary>Leaves the fitting and opens the customer again from the home's list, as the user does.</summary>
        public void ReopenFromList()
        {
            Fitting.Finish();
            _app.Tap(R.radioList);
            var row = _app.View<Android.Widget.ListView>(R.listView_customers).GetChildAt(0).FindViewById<View>(R.layoutMain);
            row.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down, 100, 10));
            row.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up, 100, 10));
        }

        /// <summary>Enters thresholds for the right ear in the audiogram input (value field, number picker, Done).</summary>
        public void EnterRightAudiogram(params (int field, int dB)[] values)
        {
            var input = (AudiogramInputFragment)Screen;
            var right = ((ViewGroup)input.View.FindViewById(R.layoutMain)).GetChildAt(0);
            foreach (var (field, dB) in values)
            {
                right.FindViewById(field).PerformClick();
                View<Android.Widget.NumberPicker>(R.number_pickier).Value = dB / 5;
                Tap(R.dialog_btn_1);
            }
        }
    }
}
