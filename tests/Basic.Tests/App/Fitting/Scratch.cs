using System;
using System.Linq;
using Android.App;
using Android.Widget;
using Basic.Tests.App.Home;
using Xunit;
using Xunit.Abstractions;
using R = Basic.Droid.Resource.Id;

namespace Basic.Tests.App.Fitting
{
    [Collection("Global")]
    public sealed class Scratch : IDisposable
    {
        private readonly HomeApp _app = new HomeApp();
        private readonly ITestOutputHelper _out;
        public Scratch(ITestOutputHelper o) { _out = o; }
        public void Dispose() => _app.Dispose();

        [Fact]
        public void Run()
        {
            _app.Tap(R.radioNew);
            _app.Type(R.edTxtLastName, "Miller");
            _app.Type(R.edTxtFirstName, "Anna");
            _app.Tap(R.btnSave);
            var a = AndroidHost.TopActivity;
            _out.WriteLine(a.GetType().Name);
            foreach (var f in ((Android.Support.V4.App.FragmentActivity)a).SupportFragmentManager.Fragments) _out.WriteLine("frag " + f.GetType().Name);
            _app.Tap(R.txtEnterAudiogram);
            foreach (var f in ((Android.Support.V4.App.FragmentActivity)a).SupportFragmentManager.Fragments) _out.WriteLine("frag " + f.GetType().Name);
            var frag = ((Android.Support.V4.App.FragmentActivity)a).SupportFragmentManager.Fragments.OfType<Basic.Droid.UILayer.AudiogramInputFragment>().Single();
            var right = ((Android.Views.ViewGroup)frag.View.FindViewById(R.layoutMain)).GetChildAt(0);
            foreach (var (id, v) in new[] { (R.txt_500Hz_val, 8), (R.txt_1KHz_val, 9), (R.txt_2KHz_val, 10), (R.txt_4KHz_val, 11) })
            {
                right.FindViewById(id).PerformClick();
                _app.View<NumberPicker>(R.number_pickier).Value = v;
                _app.Tap(R.dialog_btn_1);
            }
            _out.WriteLine(frag.AudiogramContentR.Audiogram.Frequency2KHz.ToString());
            _app.Tap(R.btnActionBarRight);
            _out.WriteLine(AndroidHost.TopActivity.GetType().Name);
            foreach (var f in ((Android.Support.V4.App.FragmentActivity)a).SupportFragmentManager.Fragments) _out.WriteLine("frag " + f.GetType().Name);
            var c = _app.Resolve<Basic.Core.BusinessLayer.DBManager.ICustomerDataManager>().GetCustomers().Single();
            _out.WriteLine(c.RecommendationStatus + " " + c.CurrentEarSide);
            foreach (var r in _app.Resolve<Basic.Core.BusinessLayer.DBManager.ICustomerDataManager>().GetRecommendations(c.CustomerId)) _out.WriteLine(r == null ? "null" : r.EarSide + " " + r.HiName + " " + r.Mold + " " + r.Cluster);
            foreach (var d in AndroidHost.Dialogs) _out.WriteLine("dialog " + d);
            _app.TapDialogButton();
            foreach (var f in ((Android.Support.V4.App.FragmentActivity)a).SupportFragmentManager.Fragments) _out.WriteLine("frag " + f.GetType().Name);
            c = _app.Resolve<Basic.Core.BusinessLayer.DBManager.ICustomerDataManager>().GetCustomers().Single();
            _out.WriteLine(c.RecommendationStatus + " " + c.CurrentEarSide);
            foreach (var r in _app.Resolve<Basic.Core.BusinessLayer.DBManager.ICustomerDataManager>().GetRecommendations(c.CustomerId)) _out.WriteLine(r == null ? "null" : r.EarSide + " " + r.HiName + " " + r.Mold + " " + r.Cluster);
            foreach (var d in AndroidHost.Dialogs) _out.WriteLine("dialog " + d);
            foreach (var id in new[] { R.txt_hiSelected, R.txt_moldSelected, R.txt_comfortProfile }) { var t = AndroidHost.TopActivity.FindViewById<TextView>(id); _out.WriteLine(id + " " + t?.Text); }
        }

        [Fact]
        public void Pure()
        {
            _app.Tap(R.radioNew);
            _app.Type(R.edTxtLastName, "Miller");
            _app.Type(R.edTxtFirstName, "Anna");
            _app.Tap(R.swt);
            _app.Tap(R.btnSave);
            var a = (Android.Support.V4.App.FragmentActivity)AndroidHost.TopActivity;
            void Frags() { foreach (var f in a.SupportFragmentManager.Fragments) _out.WriteLine("frag " + f.GetType().Name); }
            Frags();
            _app.Resolve<Basic.Core.BusinessLayer.DBManager.IConfigurationManager>().SetHeadphoneName("Sennheiser HD201");
            _app.Tap(R.txtPureTone);
            Frags();
            for (int i = 0; i < 5; i++) _app.Tap(R.imgBtnNext);
            Frags();
            var test = a.SupportFragmentManager.Fragments.OfType<Basic.Droid.UILayer.PureToneTestActivity>().Single();
            var pages = test.ChildFragmentManager.Fragments.OfType<Basic.Droid.UILayer.PureToneTestFragment>().ToList();
            _out.WriteLine("pages " + pages.Count);
            for (int i = 0; i < 4; i++)
            {
                var page = test.ChildFragmentManager.Fragments.OfType<Basic.Droid.UILayer.PureToneTestFragment>().Single(f => f.View != null && f.IsVisible);
                for (int k = 0; k <= i; k++) page.View.FindViewById(R.img_btn_increase).PerformClick();
                _out.WriteLine("tracks " + Android.Media.AudioTrack.Tracks.Count);
                test.View.FindViewById(R.imgBtnNext).PerformClick();
            }
            Frags();
            var c = _app.Resolve<Basic.Core.BusinessLayer.DBManager.ICustomerDataManager>().GetCustomers().Single();
            var au = _app.Resolve<Basic.Core.BusinessLayer.DBManager.ICustomerDataManager>().GetAudiogram(c.CustomerId, Foundation.Core.BusinessLayer.Configuration.EnumEarSide.Right);
            _out.WriteLine(au == null ? "null" : au.Frequency500Hz + " " + au.Frequency1KHz + " " + au.Frequency2KHz + " " + au.Frequency4KHz);
        }
    }
}
