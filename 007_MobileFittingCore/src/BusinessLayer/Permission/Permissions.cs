namespace MobileFitting.Core.BusinessLayer.Permission
{
    public enum EnumPermission
    {
        Camera,
        Contacts,
        Location,
        Microphone,
        Storage,
        PhoneState
    }
}
