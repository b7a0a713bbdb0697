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
        FitCoupling,
        AssembleHI,
        PureToneInst,
        OkayScreenInst
    }

    /// <summary>
    /// Enum for Fitting types
    /// </summary>
    public enum FittingType
    {
        BTE,
        ITC,
        CIC,
        Connect
    }
}
