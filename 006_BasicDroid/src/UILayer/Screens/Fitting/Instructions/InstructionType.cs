using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Basic.Droid.UILayer.Screens.Fitting.Instructions
{
    /// <summary>
    /// Enum for instruction types
    /// </summary>
    public enum InstructionType
    {
        /// <summary>
        /// PureToneInst and OkayScreenInst share the values of FitCoupling and AssembleHI, so one
        /// switch cannot have a case for both names.
        /// </summary>
        FitCoupling,
        AssembleHI,
        // The names FittingInformationActivity counts the pages under: the coupling's and the assembly's
        PureToneInst = FitCoupling,
        OkayScreenInst = AssembleHI
    }

    /// <summary>
    /// Enum for Fitting types
    /// </summary>
    public enum FittingType
    {
        BTE,
        ITC,
        CIC,
        // FittingInformationFragment's name for the behind-the-ear instructions (tube, connector, mold)
        Connect = BTE
    }
}
