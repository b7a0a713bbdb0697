/*
 * Region codes, numbered from Germany at 0 to China at 7.
 */
namespace MobileFitting.Core.BusinessLayer.Utilities
{
    public enum EnumRegion
    {
        Germany,
        Netherland,
        SwitzerlandGerman,
        SwitzerlandFrench,
        Usa,
        Brazil,
        India,
        China
    }
}
