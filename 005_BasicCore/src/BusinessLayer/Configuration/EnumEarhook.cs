/*
 * Lists earhook and coupling kinds numbered from NONE = 0 upward. UNKNOWN is 1, separate from
 * NONE, and ITEDOME ends at 13.
 */
namespace Basic.Core.BusinessLayer.Configuration
{
    public enum EnumEarhook
    {
        NONE = 0,

        UNKNOWN,

        STANDARDEARHOOKWITHDAMPER,

        STANDARDEARHOOKWITHOUTDAMPER,

        SMALLEARHOOK,

        LIFETUBE,

        ERUDOME,

        ERUCLICKMOLD,

        ERUCUSTOM,

        ITESTANDARDRECEIVER,

        SMALLEARHOOKWITHDAMPER,

        SMALLEARHOOKWITHOUTDAMPER,

        FLEXDOMEEARHOOKWITHDAMPER,

        ITEDOME
    }
}
