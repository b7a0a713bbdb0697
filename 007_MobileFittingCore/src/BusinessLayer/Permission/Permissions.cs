namespace MobileFitting.Core.BusinessLayer.Permission
{
    public enum EnumPermission
    {
        Camera,
        Contacts,
        Location,
        Microphone,
        Storage,
        PhoneState,

        // Names the app (006) asks the same permissions under: phone state, and the accounts (GET_ACCOUNTS, the Contacts group)
        ReadPhoneState = PhoneState,
        ReadPhonestate = PhoneState,
        Accounts = Contacts,
        Account = Contacts,
        AccountManager = Contacts,

        // ... and the microphone (RECORD_AUDIO)
        AudioRecord = Microphone,
        RECORD_AUDIO = Microphone,

        // ... and the external storage
        ExternalStorage = Storage
    }
}
