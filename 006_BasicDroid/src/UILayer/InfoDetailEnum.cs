/*
 * The entries of the info and settings screens that OnInfoClick, OnSettingsClick and SettingsPop
 * receive. Values are implicit from 0, so inserting a member renumbers those after it.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using Android.Content;

namespace Basic.Droid.UILayer
{
    /// <summary>
    /// Enum for InfoListFragment List and Details
    /// </summary>
    public enum InfoDetailEnum
    {
        MedicalInfo,
        SupportedHearingAids,
        UserGuide,
        FAQs,
        AppInfo,
        Imprint,
        Language,
        Country,
        Brand,
        SupportedDevices,
        BackupRestoreInfo,
        BackupRestore,
        BackupUserInput,
        RestoreUserInput,
        BackupList,
        HiTailoring,
        Statistics
    }
}
