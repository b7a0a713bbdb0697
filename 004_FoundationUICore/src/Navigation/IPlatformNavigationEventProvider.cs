/*
 * Exposes settable push and pop event handlers for platform navigation.
 */
using System;

namespace FoundationUI.Core.Navigation
{
    public interface IPlatformNavigationEventProvider
    {
        EventHandler NavigationPushed { get; set; }

        EventHandler NavigationPopped { get; set; }
    }
}
