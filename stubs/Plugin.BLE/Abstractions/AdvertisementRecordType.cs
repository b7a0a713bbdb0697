// Stand-in for Plugin.BLE's AdvertisementRecordType: the kinds of advertisement record the project reads.
namespace Plugin.BLE.Abstractions
{
    public enum AdvertisementRecordType
    {
        UuidsIncomplete128Bit = 0x06,
        ManufacturerSpecificData = 0xFF
    }
}
