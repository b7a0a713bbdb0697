/*
 * Service-locator contract covering resolving, several forms of registration, instance creation
 * and registration checks; SetContainer accepts a built Autofac IContainer.
 */
using System.Collections.Generic;
using Autofac;

namespace FoundationUI.Core.MVVM
{
    public interface ILocator
    {
        T Resolve<T>() where T : class;
        void Register<TService>() where TService : class;
        void Register<TService>(TService instance) where TService : class;
        void Register<TImplementer, TInterface>() where TImplementer : class;
        TService CreateInstance<TService>() where TService : class;
        void RegisterMultiple(IDictionary<System.Type, System.Type> mappingsToRegister);
        bool IsRegistered<TInterface>() where TInterface : class;
        void SetContainer(IContainer container);
    }
}
