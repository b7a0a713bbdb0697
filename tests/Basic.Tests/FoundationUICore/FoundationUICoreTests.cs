/*
 * Drives FoundationUI.Core's navigation service, master/detail drawer, log view, mock property
 * pages and value converters on Xamarin.Forms objects built in memory. The constructor builds a
 * container from the Foundation and FoundationUI registrations. It hands that container to the
 * ILocator that every test resolves through, and adds the LogViewModel-to-LogPage navigation
 * mapping. User actions are simulated by setting control properties, or by sending clicks and
 * completions to controls found with Find, which walks a page's logical tree. Each instance logs
 * into its own temp folder, which is removed in Dispose.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Foundation.Core.BusinessLayer.Bootstrapper;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.Logger;
using FoundationUI.Core.Bootstrapper;
using FoundationUI.Core.Converter;
using FoundationUI.Core.MVVM;
using FoundationUI.Core.Navigation;
using FoundationUI.Core.ViewModel;
using FoundationUI.Core.ViewModel.DeviceMock;
using FoundationUI.Core.ViewModels.DeviceMock;
using FoundationUI.Core.Views;
using FoundationUI.Core.Views.DebugView;
using FoundationUI.Core.Views.DeviceMock;
using FoundationUI.Core.Views.MainDrawer;
using Xamarin.Forms;
using Xunit;

namespace Basic.Tests.FoundationUICore
{
    [Collection("Global")]
    public class FoundationUICoreTests : IDisposable
    {
        private sealed class Bootstrapper : FoundationBootstrapperBase
        {
        }

        /// <summary>
        /// xUnit builds one instance per test, so each test writes to a separate log file in its
        /// own folder.
        /// </summary>
        private readonly string _logFolder = Path.Combine(Path.GetTempPath(), "FoundationUICoreTests-" + Guid.NewGuid().ToString("N"));
        private readonly ILocator _locator;

        /// <summary>
        /// Registers Foundation.Core and FoundationUI.Core as the app's bootstrapper does, and the
        /// navigation mappings as its DebugViewActivity does.
        /// </summary>
        public FoundationUICoreTests()
        {
            var foundation = new Bootstrapper();
            // Only the log path is configured, and the logger is initialized before the classes
            // are registered and the container is built.
            foundation.InitializeFoundationLayer(new FoundationBootstrapperConfiguration { LogFilePath = Path.Combine(_logFolder, "log.txt") });
            foundation.InitializeLogger();
            foundation.RegisterFoundationClasses(AutofacContainer.ContainerBuilder);
            new FoundationUiBootstrapper().RegisterFoundationUiClasses(AutofacContainer.ContainerBuilder);
            AutofacContainer.IoCContainer = AutofacContainer.ContainerBuilder.Build();
            _locator = AutofacContainer.IoCContainer.Resolve<ILocator>();
            // The locator is given the built container, and every later _locator.Resolve call goes
            // through it.
            _locator.SetContainer(AutofacContainer.IoCContainer);
            _locator.Resolve<INavigationMappingsService>().RegisterMapping(
                NavigationMapping<Type, Type>.FromTypes(typeof(LogViewModel), typeof(LogPage)));
        }

        public void Dispose()
        {
            Directory.Delete(_logFolder, true);
        }

        [Fact]
        public async Task NavigatesForwardBackAndModal()
        {
            var navigation = _locator.Resolve<INavigationService<PropertyChangedHandlerBase>>();
            var provider = _locator.Resolve<IPlatformNavigationProvider>();
            // The provider is given a bare ContentPage; the stacks asserted below belong to the
            // Navigation of the page it then reports as current.
            provider.SetCurrentNavigation(new ContentPage());
            var platform = provider.GetCurrentNavigationPage().Navigation;
            var info = _locator.Resolve<GeneralInfoViewModel>();
            var configuration = _locator.Resolve<ConfigurationViewModel>();

            navigation.Navigate(info);
            // Navigate pushes a DisplayMockPropertyPage whose BindingContext is the very view
            // model passed in.
            Assert.Same(info, Assert.IsType<DisplayMockPropertyPage>(platform.NavigationStack.Last()).BindingContext);
            // GetCurrentViewModelMaybe returns a wrapper whose Object is the current view model.
            Assert.Same(info, navigation.GetCurrentViewModelMaybe().Object);

            await navigation.BackAsync();
            // Going back leaves only the root page on the stack, and the wrapper then converts to
            // false because there is no current view model.
            Assert.Single(platform.NavigationStack);
            Assert.False(navigation.GetCurrentViewModelMaybe());

            navigation.NavigateModal(configuration);
            Assert.Same(configuration, platform.ModalStack.Single().BindingContext);
            // The service records that the current view model was reached modally.
            Assert.Equal(NavigationMode.Modal, navigation.GetNavigationModeUsedToNavigateToCurrentViewModel().Object);

            // A normal step under the modal page waits until the modal page closes.
            navigation.Navigate(info);
            Assert.Same(configuration, navigation.GetCurrentViewModelMaybe().Object);
            // After BackModal the modal stack is empty and the step held under it has taken
            // effect, making info the current view model.
            await navigation.BackModal();
            Assert.Empty(platform.ModalStack);
            Assert.Same(info, navigation.GetCurrentViewModelMaybe().Object);
        }

        [Fact]
        public void DrawerItemSelectionChangesTheDetail()
        {
            var log = _locator.Resolve<LogViewModel>();
            var debug = _locator.Resolve<DebugViewModel>();
            var items = new[] { Item(log, "log"), Item(debug, "debug") };
            var viewModel = _locator.Resolve<MainDrawerPageViewModel>();
            // The items are handed to the view model before the drawer is built from it, and the
            // initial detail is the first item's page, a LogPage inside a NavigationPage.
            viewModel.InitMasterPageItems(items);
            var drawer = new MainDrawerPage();
            drawer.InitFromViewModel(viewModel);
            Assert.IsType<LogPage>(((NavigationPage)drawer.Detail).CurrentPage);

            // The drawer is opened first so the assertion below can show that choosing an item
            // closes it.
            drawer.IsPresented = true;
            // The button is found by its text in the master page's logical tree and clicked as a
            // user would.
            Find<Button>(drawer.Master, button => button.Text == "debug").SendClicked();

            var detail = Assert.IsType<NavigationPage>(drawer.Detail);
            Assert.Same(debug, Assert.IsType<DebugPage>(detail.CurrentPage).BindingContext);
            // The new NavigationPage is also the one the navigation provider now reports as
            // current.
            Assert.Same(detail, _locator.Resolve<IPlatformNavigationProvider>().GetCurrentNavigationPage());
            Assert.Equal("debug", drawer.Title);
            Assert.False(drawer.IsPresented);
            // Only the chosen item is selected, and its icon switches to the _selected image while
            // the other keeps its plain one.
            Assert.Equal(new[] { false, true }, items.Select(item => item.IsSelected));
            Assert.Equal(new[] { "log.png", "debug_selected.png" }, items.Select(item => item.IconSource));
        }

        [Fact]
        public void LogViewModelListsLoggedLines()
        {
            var logger = _locator.Resolve<ILogger>();
            logger.Log("Tag", "first");
            // A message with a line break and an indented second line stays a single entry.
            logger.File("Tag", "second" + Environment.NewLine + "  at Somewhere");
            var page = new LogPage { BindingContext = new LogViewModel(logger, _locator.Resolve<ICommandFactoryService>()) };
            var viewModel = (LogViewModel)page.BindingContext;

            Assert.Equal(new[] { "Tag: first", "Tag: second" + Environment.NewLine + "  at Somewhere" },
                viewModel.LogEntries.Select(entry => entry.Content));
            Assert.All(viewModel.LogEntries, entry => Assert.Equal("Log", entry.Type));
            // Timestamp is a string, and it must differ from DateTime's default value formatted
            // with "G", so each entry has its time set.
            Assert.All(viewModel.LogEntries, entry => Assert.NotEqual(default(DateTime).ToString("G"), entry.Timestamp));
            // The page's ListView holds one row per entry, so the page is bound to LogEntries.
            Assert.Equal(2, Find<ListView>(page, list => true).TemplatedItems.Count);

            Find<Button>(page, button => button.Text == "Clear").SendClicked();
            Assert.Empty(viewModel.LogEntries);
            // A newly resolved LogViewModel is empty too, so Clear reaches beyond this one
            // instance's list.
            Assert.Empty(_locator.Resolve<LogViewModel>().LogEntries);
        }

        [Theory]
        [InlineData(typeof(GeneralInfoViewModel), "DeviceNameLeft", "Default", "ZENON_L2", "ZENON_L2")]
        [InlineData(typeof(GeneralInfoViewModel), "BatteryLeft", "Numeric", "42", "42")]
        [InlineData(typeof(GeneralInfoViewModel), "BatteryLeft", "Numeric", "300", "100")]
        [InlineData(typeof(ActiveProgramInfoViewModel), "CurrentProgram", "Numeric", "-3", "-3")]
        [InlineData(typeof(ActiveProgramInfoViewModel), "OperationTime", "Numeric", "4294967295", "4294967295")]
        [InlineData(typeof(ActiveProgramInfoViewModel), "OperationTime", "Numeric", "-1", "0")]
        [InlineData(typeof(ConfigurationViewModel), "SystemSoundLowBatEnabled", "Switch", "False", "False")]
        public void MockPropertyIsEditedByItsType(Type viewModelType, string name, string input, string typed, string expected)
        {
            var viewModel = (MockPropertyViewModelBase)AutofacContainer.IoCContainer.Resolve(viewModelType);
            var page = new DisplayMockPropertyPage { BindingContext = viewModel };
            // The property is found by Name, and then its row is found by the cell's
            // BindingContext, so the row edited is exactly the one bound to that property.
            var property = viewModel.MockProperties.Single(mockProperty => mockProperty.Name == name);
            var row = Find<ListView>(page, list => true).TemplatedItems.Single(cell => cell.BindingContext == property);

            if (input == "Switch")
            {
                // Switch rows are edited by toggling, and the parsed "False" turns the switch off.
                Find<Switch>(row, view => true).IsToggled = bool.Parse(typed);
            }
            else
            {
                var entry = Find<Entry>(row, view => view.AutomationId == "TA-" + name + "Entry");
                // The keyboard's ToString is compared with the input column, so each property is
                // expected to get the keyboard named there, Default or Numeric.
                Assert.Equal(input, entry.Keyboard.ToString());
                entry.Text = typed;
                // Setting Text is followed by SendCompleted, the event raised when the user
                // confirms the entry.
                entry.SendCompleted();
            }

            // The rows give the limits applied on commit: battery 300 becomes 100, operation time
            // -1 becomes 0 while 4294967295 is kept, and program -3 is kept as it is.
            Assert.Equal(expected, property.Value);
        }

        [Theory]
        [InlineData(true, "#FFFFFFFF")]
        [InlineData(false, "#FF000000")]
        [InlineData("yes", "#FF000000")]
        public void BooleanToColorConverterConverts(object value, string expected)
        {
            var converter = new BooleanToColorConverter { ColorIfTrue = Color.White, ColorIfFalse = Color.Black };
            // ToHex gives #AARRGGBB, so true maps to opaque white, and false or the string "yes"
            // maps to opaque black.
            Assert.Equal(expected, ((Color)converter.Convert(value, typeof(Color), null, CultureInfo.InvariantCulture)).ToHex());
        }

        [Theory]
        [InlineData("42", (byte)42)]
        [InlineData("256", (byte)7)]
        [InlineData(5, (byte)7)]
        public void StringToByteConverterConverts(object value, byte expected)
        {
            var converter = new StringToByteConverter { ValueIfInvalid = 7 };
            // "256" does not fit in a byte and gives ValueIfInvalid, 7; the int 5 also gives 7.
            Assert.Equal(expected, converter.Convert(value, typeof(byte), null, CultureInfo.InvariantCulture));
        }

        private static MasterPageItem Item(PropertyChangedHandlerBase viewModel, string title)
        {
            // The icons follow the title: "log" gives log.png and log_selected.png, the pair the
            // drawer test checks.
            return new MasterPageItemBuilder().WithViewModel(viewModel)
                                              .WithImageSource(title + ".png")
                                              .WithSelectedImageSource(title + "_selected.png")
                                              .WithTitle(title)
                                              .Build();
        }

        /// <summary>
        /// A depth-first search in child order. The root itself is returned when it is a T and
        /// passes match. Otherwise each logical child's subtree is searched in turn, and the first
        /// hit wins. With no hit anywhere the result is null.
        /// </summary>
        private static T Find<T>(Element root, Func<T, bool> match) where T : Element
        {
            var found = root as T;
            if (found != null && match(found))
            {
                return found;
            }

            // Select is lazy, so FirstOrDefault stops searching at the first child subtree that
            // yields a match.
            return root.LogicalChildren.Select(child => Find(child, match)).FirstOrDefault(view => view != null);
        }
    }
}
