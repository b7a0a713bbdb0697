/*
 * Registers the UI core's services and view models with an Autofac container builder so they can
 * be resolved once the container is built. Each service here is registered as a single instance,
 * so every resolve within one container shares one object. View models get no lifetime call and so
 * keep Autofac's default, which creates a new one on each resolve. The navigation service is
 * closed over PropertyChangedHandlerBase and Xamarin.Forms Page, the same pair the platform
 * navigation wrapper is registered under.
 */
using Autofac;
using FoundationUI.Core.MVVM;
using FoundationUI.Core.Navigation;
using FoundationUI.Core.ViewModel;
using FoundationUI.Core.ViewModel.DeviceMock;
using FoundationUI.Core.Views.DebugView;
using FoundationUI.Core.Views.MainDrawer;
using Xamarin.Forms;

namespace FoundationUI.Core.Bootstrapper
{
    public class FoundationUiBootstrapper : IFoundationUiBootstrapper
    {
        public void RegisterFoundationUiClasses(ContainerBuilder containerBuilder)
        {
            RegisterViewModels(containerBuilder);
            containerBuilder.RegisterType<LocatorService>().As<ILocator>().SingleInstance();
            containerBuilder.RegisterType<DebugViewItemService>().As<IDebugViewItemService>().SingleInstance();
            containerBuilder.RegisterType<FormsCommandFactoryService>().As<ICommandFactoryService>().SingleInstance();
            containerBuilder.RegisterType<FormsPageCache>().As<IFormsPageCache>().SingleInstance();
            containerBuilder.RegisterType<NavigationMappingsService>().As<INavigationMappingsService>().SingleInstance();

            // This single registration is exposed under two interfaces, so resolving either
            // interface returns the same singleton wrapper rather than two separate instances.
            containerBuilder.RegisterType<FormsNavigationEventWrapper>()
                .As<IFormsNavigationEventWrapper>()
                .As<IPlatformNavigationEventProvider>()
                .SingleInstance();

            containerBuilder.RegisterType<FormsNavigationWrapper>()
                .As<IPlatformNavigationProvider>()
                .As<IPlatformNavigation<Page, PropertyChangedHandlerBase>>()
                .SingleInstance();

            containerBuilder.RegisterType<ResolveViewForViewModelService>().As<IResolveViewForViewModelService>().SingleInstance();
            containerBuilder.RegisterType<NavigationService<PropertyChangedHandlerBase, Page>>().As<INavigationService<PropertyChangedHandlerBase>>().SingleInstance();
        }

        /// <summary>
        /// With no lifetime given, each resolve of one of these view models builds a fresh object
        /// instead of sharing one.
        /// </summary>
        private static void RegisterViewModels(ContainerBuilder containerBuilder)
        {
            containerBuilder.RegisterType<DebugViewModel>();
            containerBuilder.RegisterType<LogViewModel>();
            containerBuilder.RegisterType<MainDrawerPageViewModel>();
            containerBuilder.RegisterType<DeviceMockViewModel>();
            containerBuilder.RegisterType<GeneralInfoViewModel>();
            containerBuilder.RegisterType<ActiveProgramInfoViewModel>();
            containerBuilder.RegisterType<ConfigurationViewModel>();
        }
    }
}
