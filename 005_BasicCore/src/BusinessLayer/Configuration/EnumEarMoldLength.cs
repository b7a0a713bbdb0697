/*
 * Lists ear mold lengths numbered from NONE = 0 upward, ending with EARMOLDDIC at 9.
 */
namespace Basic.Core.BusinessLayer.Configuration
{
    public enum EnumEarMoldLength
    {
        NONE = 0,
        EARMOLDNONE,
        EARMOLDSHORT,
        EARMOLDLONG,
        CLICKMOLDSHORT,
        RICSCLICMOLDLONG,
        RICMCLICMOLDLONG,
        RICPCLICMOLDLONG,
        EARMOLDSPLONG,
        EARMOLDDIC
    }
}
