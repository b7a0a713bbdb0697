/*
 * Builds FoundationUI.Core's container without a platform host, then drives its pages as a user
 * would and prints each resulting tree with PagePrinter. The helpers find views by type and
 * predicate in the logical tree and then act on them directly. Buttons get SendClicked, lists get
 * a new SelectedItem, and entries get Text followed by SendCompleted. One drawer, navigation
 * service and device mock view model are shared by all steps, which run in order. Select and Type
 * act on whatever page the drawer's navigation page currently shows, so each step depends on where
 * the previous one navigated.
 */
using System;
using System.IO;
using System.Linq;
using Autofac;
using Foundation.Core.BusinessLayer.Bootstrapper;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.Logger;
using FoundationUI.Core.Bootstrapper;
using FoundationUI.Core.Models;
using FoundationUI.Core.MVVM;
using FoundationUI.Core.Navigation;
using FoundationUI.Core.ViewModel;
using FoundationUI.Core.ViewModel.DeviceMock;
using FoundationUI.Core.Views;
using FoundationUI.Core.Views.DebugView;
using FoundationUI.Core.Views.MainDrawer;
using Xamarin.Forms;

namespace FormsDemo
{
    /// <summary>
    /// Registers FoundationUI.Core as the app's bootstrapper does, opens its main drawer and goes to each
    /// page, tapping and typing as a user would; after each step it prints what the page shows.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// This subclass adds nothing; it only makes the base bootstrapper's own behaviour
        /// instantiable here.
        /// </summary>
        private sealed class Bootstrapper : FoundationBootstrapperBase
        {
        }

        private static void Main()
        {
            var logFilePath = Path.Combine(Path.GetTempPath(), "FormsDemo", "log.txt");
            var foundation = new Bootstrapper();
            // Only LogFilePath is configured; every other configuration value keeps its default.
            foundation.InitializeFoundationLayer(new FoundationBootstrapperConfiguration { LogFilePath = logFilePath });
            foundation.InitializeLogger();
            // This removes any log file left at that path by an earlier run.
            File.Delete(logFilePath);
            foundation.RegisterFoundationClasses(AutofacContainer.ContainerBuilder);
            new FoundationUiBootstrapper().RegisterFoundationUiClasses(AutofacContainer.ContainerBuilder);
            // The container is built once, after both registration calls. The locator is then
            // handed that same container, and every later Resolve in Main goes through the
            // locator.
            AutofacContainer.IoCContainer = AutofacContainer.ContainerBuilder.Build();
            var locator = AutofacContainer.IoCContainer.Resolve<ILocator>();
            locator.SetContainer(AutofacContainer.IoCContainer);

            // As the app's DebugViewActivity does before it shows the log page.
            locator.Resolve<INavigationMappingsService>().RegisterMapping(
                NavigationMapping<Type, Type>.FromTypes(typeof(LogViewModel), typeof(LogPage)));

            var logger = locator.Resolve<ILogger>();
            logger.Log("FormsDemo", "started");
            // The second message spans two lines. If it is shown as a label, PagePrinter prints
            // its second line as an indented continuation.
            logger.Log("FormsDemo", "a message over two lines" + Environment.NewLine + "   at FormsDemo.Program.Main()");

            var navigationService = locator.Resolve<INavigationService<PropertyChangedHandlerBase>>();
            var deviceMock = locator.Resolve<DeviceMockViewModel>();
            // The debug page lists this item. Selecting it runs Open, which navigates to the same
            // deviceMock instance that the drawer's Diagnostic item also uses.
            locator.Resolve<IDebugViewItemService>().RegisterDebugViewItem(new DebugViewItem
            {
                Title = "Device mock",
                Open = () => navigationService.Navigate(deviceMock)
            });

            Step("Main drawer, opened on its first item");
            var drawerViewModel = locator.Resolve<MainDrawerPageViewModel>();
            drawerViewModel.InitMasterPageItems(new[]
            {
                Item(locator.Resolve<LogViewModel>(), "log", "Log"),
                Item(locator.Resolve<DebugViewModel>(), "debug", "Debug"),
                Item(deviceMock, "mock", "Diagnostic")
            });
            var drawer = new MainDrawerPage();
            drawer.InitFromViewModel(drawerViewModel);
            PagePrinter.Print(drawer);

            Step("Tap \"Debug\" in the drawer");
            Tap<Button>(drawer.Master, "Debug");
            PagePrinter.Print(drawer);

            Step("Tap \"Device mock\" on the debug page (navigates to the device mock)");
            Select(drawer, "Device mock");
            PagePrinter.Print(CurrentPage(drawer));

            Step("Select \"Info\": the general information of the mocked hearing instruments");
            Select(drawer, "Info");
            PagePrinter.Print(CurrentPage(drawer));

            Step("Type ZENON_L2 into DeviceNameLeft, 300 into BatteryLeft (no byte: taken back), switch IsMockEnabled on");
            Type(drawer, "DeviceNameLeft", "ZENON_L2");
            Type(drawer, "BatteryLeft", "300");
            // The switch is found by its automation id and turned on by setting IsToggled
            // directly, without any tap event.
            Find<Switch>(CurrentPage(drawer), item => item.AutomationId == "TA-IsMockEnabledSwitch").IsToggled = true;
            PagePrinter.Print(CurrentPage(drawer));

            Step("Back, then \"Program Information\": type 3 into CurrentProgram, 4294967295 into OperationTime");
            // Waiting on BackAsync ensures the next Select sees the page under the one just left,
            // not a page still in transition.
            navigationService.BackAsync().Wait();
            Select(drawer, "Program Information");
            Type(drawer, "CurrentProgram", "3");
            Type(drawer, "OperationTime", "4294967295");
            PagePrinter.Print(CurrentPage(drawer));

            Step("Back, then the configuration shown modally");
            navigationService.BackAsync().Wait();
            var configuration = locator.Resolve<ConfigurationViewModel>();
            navigationService.NavigateModal(configuration);
            // Modal pages are not in the drawer's tree, so the page is taken from the top of the
            // current navigation page's ModalStack.
            var navigation = locator.Resolve<IPlatformNavigationProvider>().GetCurrentNavigationPage().Navigation;
            PagePrinter.Print(navigation.ModalStack.Last());
            Console.WriteLine($"current view model: {navigationService.GetCurrentViewModelMaybe().Object.GetType().Name}, " +
                              $"navigated {navigationService.GetNavigationModeUsedToNavigateToCurrentViewModel().Object}");

            Step("Close the modal page; the drawer shows");
            navigationService.BackModal().Wait();
            Console.WriteLine($"modal pages open: {navigation.ModalStack.Count}");
            PagePrinter.Print(drawer);

            Step("Tap \"Log\" in the drawer: the lines the Foundation logger wrote");
            Tap<Button>(drawer.Master, "Log");
            PagePrinter.Print(drawer.Detail);

            Step("Tap \"Clear\" on the log page");
            Tap<Button>(drawer.Detail, "Clear");
            PagePrinter.Print(drawer.Detail);
        }

        private static MasterPageItem Item(PropertyChangedHandlerBase viewModel, string icon, string title)
        {
            // For example, icon debug and title Debug give the images ic_debug.png and
            // ic_debug_selected.png and the automation id TA-Debug.
            return new MasterPageItemBuilder().WithViewModel(viewModel)
                                              .WithImageSource("ic_" + icon + ".png")
                                              .WithSelectedImageSource("ic_" + icon + "_selected.png")
                                              .WithTitle(title)
                                              .WithAutomationId("TA-" + title)
                                              .Build();
        }

        private static void Step(string title)
        {
            Console.WriteLine();
            Console.WriteLine("== " + title);
        }

        private static Page CurrentPage(MasterDetailPage drawer)
        {
            // This requires the drawer's Detail to be a NavigationPage; otherwise the cast throws
            // InvalidCastException.
            return ((NavigationPage)drawer.Detail).CurrentPage;
        }

        private static void Tap<T>(Element root, string text) where T : Button
        {
            // Clicks the first button in the logical tree whose Text matches exactly. With no
            // match Find returns null, and the call then throws NullReferenceException.
            Find<T>(root, button => button.Text == text).SendClicked();
        }

        private static void Select(MasterDetailPage drawer, string title)
        {
            // The first ListView on the current page is used. Its items must all be DebugViewItem,
            // and exactly one must have the title, or Cast or Single throws.
            var list = Find<ListView>(CurrentPage(drawer), view => true);
            list.SelectedItem = list.ItemsSource.Cast<DebugViewItem>().Single(item => item.Title == title);
        }

        private static void Type(MasterDetailPage drawer, string propertyName, string text)
        {
            // Entries are found by the pattern TA-<property>Entry, for example
            // TA-BatteryLeftEntry. Text is set first, and then Completed is raised as pressing
            // return would.
            var entry = Find<Entry>(CurrentPage(drawer), view => view.AutomationId == "TA-" + propertyName + "Entry");
            entry.Text = text;
            entry.SendCompleted();
        }

        private static T Find<T>(Element root, Func<T, bool> match) where T : Element
        {
            // The search is depth first: the root itself is tested before its logical children,
            // and the first non-null result from a child's subtree wins. When nothing matches
            // anywhere, the result is null.
            var found = root as T;
            if (found != null && match(found))
            {
                return found;
            }

            return root.LogicalChildren.Select(child => Find(child, match)).FirstOrDefault(view => view != null);
        }
    }
}
