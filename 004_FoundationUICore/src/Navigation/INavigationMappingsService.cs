/*
 * Registers navigation mappings between two types, either one at a time or as a sequence.
 */
using System;
using System.Collections.Generic;

namespace FoundationUI.Core.Navigation
{
    public interface INavigationMappingsService
    {
        void RegisterMappings(IEnumerable<NavigationMapping<Type, Type>> mappingsToRegister);
        void RegisterMapping(NavigationMapping<Type, Type> mappingToRegister);
    }
}
