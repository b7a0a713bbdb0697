/*
 * Lists vent options with implicit numbers starting at NONE = 0. The sized VENT_ members take 1 to
 * 8, then dome, click sleeve and tip variants follow, and VENT_OPEN ends at 27.
 */
namespace Basic.Core.BusinessLayer.Configuration
{
    public enum EnumVent
    {
        NONE,

        VENT_0_0MM,

        VENT_0_8MM,

        VENT_1_0MM,

        VENT_1_3MM,

        VENT_1_6MM,

        VENT_2_0MM,

        VENT_2_5MM,

        VENT_3_0MM,

        OPENDOME_ITE,

        CLOSEDDOME_ITE,

        DOUBLEDOME_ITE,

        SEMIOPENDOME_TULIPDOME_ITE,

        CLICKSLEEVE_VENTED_ITE,

        CLICKSLEEVE_UNVENTED_ITE,

        CLICKSLEEVE_SEMI_ITE,

        CLICKSLEEVE_VENTED_RIC,

        CLICKSLEEVE_UNVENTED_RIC,

        CLICKSLEEVE_SEMI_RIC,

        OPENTIP,

        CLOSEDTIP,

        DOUBLETIP,

        SEMIOPENTIP_TULIPTIP,

        OPENDOME,

        CLOSEDDOME,

        DOUBLEDOME,

        SEMIOPENDOME_TULIPDOME,

        VENT_OPEN
    }
}
