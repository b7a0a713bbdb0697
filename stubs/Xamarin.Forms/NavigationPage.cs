// Stands in for Xamarin.Forms: a page holding a stack of pages; the top one is shown.
// Pushes and pops happen at once; modal pages are kept on a stack of their own.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    /// <summary>
    /// Pushed pages are kept in a list whose first entry is RootPage and whose last is CurrentPage.
    /// Each push or pop also updates logical children and raises Pushed or Popped before the task
    /// is returned.
    /// </summary>
    public class NavigationPage : Page
    {
        public static readonly BindableProperty BarBackgroundColorProperty =
            BindableProperty.Create("BarBackgroundColor", typeof(Color), typeof(NavigationPage));

        public static readonly BindableProperty BarTextColorProperty =
            BindableProperty.Create("BarTextColor", typeof(Color), typeof(NavigationPage));

        private readonly PageStack _navigation;

        public NavigationPage(Page root)
        {
            _navigation = new PageStack(this);
            _navigation.PushAsync(root);
        }

        public event EventHandler<NavigationEventArgs> Pushed;

        public event EventHandler<NavigationEventArgs> Popped;

        public Color BarBackgroundColor
        {
            get { return (Color)GetValue(BarBackgroundColorProperty); }
            set { SetValue(BarBackgroundColorProperty, value); }
        }

        public Color BarTextColor
        {
            get { return (Color)GetValue(BarTextColorProperty); }
            set { SetValue(BarTextColorProperty, value); }
        }

        public Page RootPage
        {
            get { return _navigation.NavigationStack.First(); }
        }

        public Page CurrentPage
        {
            get { return _navigation.NavigationStack.Last(); }
        }

        public override INavigation Navigation
        {
            get { return _navigation; }
        }

        private sealed class PageStack : INavigation
        {
            private readonly NavigationPage _owner;
            private readonly List<Page> _pages = new List<Page>();
            private readonly List<Page> _modalPages = new List<Page>();

            public PageStack(NavigationPage owner)
            {
                _owner = owner;
            }

            public IReadOnlyList<Page> NavigationStack
            {
                get { return _pages; }
            }

            public IReadOnlyList<Page> ModalStack
            {
                get { return _modalPages; }
            }

            public Task PushAsync(Page page)
            {
                _pages.Add(page);
                _owner.AddLogicalChild(page);
                _owner.Pushed?.Invoke(_owner, new NavigationEventArgs(page));
                return Task.CompletedTask;
            }

            /// <summary>
            /// Pops the top page; the root page stays (the result is then null).
            /// </summary>
            public Task<Page> PopAsync()
            {
                if (_pages.Count < 2)
                {
                    return Task.FromResult<Page>(null);
                }

                var page = _pages[_pages.Count - 1];
                _pages.RemoveAt(_pages.Count - 1);
                _owner.RemoveLogicalChild(page);
                _owner.Popped?.Invoke(_owner, new NavigationEventArgs(page));
                return Task.FromResult(page);
            }

            public Task PushModalAsync(Page page)
            {
                // Unlike Xamarin.Forms, where a modal page reaches navigation itself, this only
                // lists the page and gives it no parent, so its Navigation comes back null.
                _modalPages.Add(page);
                return Task.CompletedTask;
            }

            public Task<Page> PopModalAsync()
            {
                if (_modalPages.Count == 0)
                {
                    throw new InvalidOperationException("PopModalAsync failed because modal stack is currently empty.");
                }

                var page = _modalPages[_modalPages.Count - 1];
                _modalPages.RemoveAt(_modalPages.Count - 1);
                return Task.FromResult(page);
            }
        }
    }
}
