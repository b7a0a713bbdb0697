/*
 * Wraps an Autofac container behind ILocator so callers can register and resolve services without
 * touching Autofac directly. Each registration method fills a fresh ContainerBuilder and merges it
 * into the current container with Update, so registrations land in that container rather than in a
 * new one. The container must be set, through the constructor or SetContainer, before any register
 * or resolve call.
 */
using System;
using System.Collections.Generic;
using Autofac;

namespace FoundationUI.Core.MVVM
{
    internal class LocatorService : ILocator
    {
        private IContainer _container;

        /// <summary>
        /// Leaves _container unset, so SetContainer must be called before any other member is used.
        /// </summary>
        public LocatorService() {}

        /// <summary>
        /// A null container is replaced by an empty built one, so registrations can still be merged
        /// into it later with Update.
        /// </summary>
        public LocatorService(IContainer container)
        {
            if (container != null)
            {
                SetContainer(container);
            }
            else
            {
                ContainerBuilder containerBuilder = new ContainerBuilder();

                SetContainer(containerBuilder.Build());
            }
        }

        public void SetContainer(IContainer container)
        {
            _container = container;
        }

        public T Resolve<T>() where T : class
        {
            return _container.Resolve<T>();
        }

        /// <summary>
        /// Registers an existing object, so Resolve&lt;TService&gt;() then returns that same
        /// instance.
        /// </summary>
        public void Register<TService>(TService instance) where TService : class
        {
            ContainerBuilder containerBuilder = CreateContainerBuilder();

            containerBuilder.RegisterInstance(instance);

            // apply the update
            containerBuilder.Update(_container);
        }

        private static ContainerBuilder CreateContainerBuilder()
        {
            return new ContainerBuilder();
        }

        /// <summary>
        /// SingleInstance makes every Resolve&lt;TInterface&gt;() return one shared TImplementer,
        /// created on the first resolve.
        /// </summary>
        public void Register<TImplementer, TInterface>() where TImplementer : class
        {
            ContainerBuilder containerBuilder = CreateContainerBuilder();
            containerBuilder.RegisterType<TImplementer>()
                            .As<TInterface>()
                            .SingleInstance();
            containerBuilder.Update(_container);
        }

        /// <summary>
        /// Registers multiple mappings with the container.
        /// </summary>
        /// <remarks>
        /// NO interface check is being performed on the mapping value. Thus, FOR NOW! the mapping value type will be 
        /// up to the programmer.
        /// </remarks>
        /// <param name="mappingsToRegister">Mappings of key type to value type which will be registered with the container</param> 
        public void RegisterMultiple(IDictionary<Type, Type> mappingsToRegister)
        {
            // All mappings go into one builder and are merged with a single Update call.
            ContainerBuilder containerBuilder = CreateContainerBuilder();

            foreach (var mapping in mappingsToRegister)
            {
                var keyType = mapping.Key;
                var valueType = mapping.Value;
                var regBuild = containerBuilder.RegisterTypes(keyType)
                                               .SingleInstance();

                // With a null value the As call is skipped, and only the key type's own
                // registration is added.
                if (valueType != null)
                {
                    regBuild.As(valueType);
                }
            }

            containerBuilder.Update(_container);
        }

        /// <summary>
        /// Resolves from a child lifetime scope that is disposed before the method returns.
        /// </summary>
        public TService CreateInstance<TService>() where TService : class
        {
            TService service;
            using (ILifetimeScope scope = _container.BeginLifetimeScope())
            {
                service = scope.Resolve<TService>();
            }
            return service;
        }

        /// <summary>
        /// Registers TService as its own type, with one shared instance.
        /// </summary>
        public void Register<TService>() where TService : class
        {
            var containerBuilder = CreateContainerBuilder();
            containerBuilder.RegisterType<TService>().
                             SingleInstance();
            containerBuilder.Update(_container);
        }

        public bool IsRegistered<TInterface>() where TInterface : class
        {
            return _container.IsRegistered<TInterface>();
        }
    }
}
