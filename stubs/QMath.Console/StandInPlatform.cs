// Stands in for the Xamarin.Forms platform (Android, iOS), which can't run here and is not served.
// It does the platform's part and no more: platform services, system resources and the current
// culture for DependencyService, a main thread, pages made platform-enabled and sent Appearing,
// alerts answered, and the taps, typing and presses that a platform's renderers turn into calls.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace QMath.Console
{
    public sealed class StandInPlatform
    {
        static readonly object alertSubscriber = new object();
        static StandInPlatform current;

        readonly MainThread mainThread = new MainThread();

        /// <summary>
        /// Starts the app; each alert a page shows is answered by answerAlert (true is the accept
        /// button).
        /// </summary>
        public StandInPlatform(Func<AlertArguments, bool> answerAlert)
        {
            if (current == null)
            {
                MessagingCenter.Subscribe<Page, AlertArguments>(alertSubscriber, Page.AlertSignalName,
                    (page, alert) => alert.SetResult(current.AnswerAlert(alert)));
            }
            current = this;
            AnswerAlert = answerAlert;

            SynchronizationContext.SetSynchronizationContext(mainThread);
            Device.PlatformServices = new StandInPlatformServices(mainThread);
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new StandInSystemResources());
            DependencyService.RegisterSingleton<ILocalize>(new StandInLocalize());

            App = new App();
            var navigation = (NavigationPage)App.MainPage;
            navigation.Pushed += (sender, e) =>
            {
                var stack = navigation.Navigation.NavigationStack;
                stack[stack.Count - 2].SendDisappearing();
                Show(e.Page);
            };
            navigation.Popped += (sender, e) =>
            {
                e.Page.SendDisappearing();
                Show(navigation.CurrentPage);
            };
            Show(navigation);
            RunUntilIdle();
        }

        public App App { get; }

        public Func<AlertArguments, bool> AnswerAlert { get; set; }

        /// <summary>
        /// The last scroll a list asked for, until the caller clears it.
        /// </summary>
        public ScrollToRequestedEventArgs LastScroll { get; set; }

        public Page CurrentPage => ((NavigationPage)App.MainPage).CurrentPage;

        /// <summary>
        /// The visible elements of a page or cell, in reading order; a list's rows come from Rows.
        /// </summary>
        public static IEnumerable<Element> Visible(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
            {
                yield break;
            }
            yield return element;

            IEnumerable<Element> children =
                element is ContentPage page ? new Element[] { page.Content } :
                element is ViewCell cell ? new Element[] { cell.View } :
                element is Layout<View> layout ? layout.Children :
                Enumerable.Empty<Element>();
            foreach (var child in children.Where(c => c != null).SelectMany(Visible))
            {
                yield return child;
            }
        }

        /// <summary>
        /// The list's rows with their group headers (null for a plain list).
        /// </summary>
        public static IEnumerable<(Cell Header, Cell Row)> Rows(ListView list)
        {
            ITemplatedItemsList<Cell> items = list.TemplatedItems;
            if (!list.IsGroupingEnabled)
            {
                return Enumerable.Range(0, items.Count).Select(i => ((Cell)null, items[i]));
            }
            return Enumerable.Range(0, items.Count).Select(items.GetGroup)
                .SelectMany(group => Enumerable.Range(0, group.Count).Select(i => (group.HeaderContent, group[i])));
        }

        /// <summary>
        /// The list of the page shown.
        /// </summary>
        public ListView List => Visible(CurrentPage).OfType<ListView>().First();

        /// <summary>
        /// Taps row number (from 1) of the page's list, as a renderer reports a tap.
        /// </summary>
        public void Tap(int number)
        {
            var list = List;
            var cell = Rows(list).ElementAt(number - 1).Row;
            if (list.IsGroupingEnabled)
            {
                var place = list.TemplatedItems.GetGroupAndIndexOfItem(cell.BindingContext);
                list.NotifyRowTapped(place.Item1, place.Item2, cell);
            }
            else
            {
                list.NotifyRowTapped(number - 1, cell);
            }
            RunUntilIdle();
        }

        /// <summary>
        /// The visible entry fields of row number (from 1).
        /// </summary>
        public List<Entry> Fields(int number) => Visible(Rows(List).ElementAt(number - 1).Row).OfType<Entry>().ToList();

        /// <summary>
        /// Types text into field number (from 1) of row number (from 1).
        /// </summary>
        public void Type(int row, int field, string text)
        {
            Fields(row)[field - 1].Text = text;
            RunUntilIdle();
        }

        /// <summary>
        /// Presses the visible button or the toolbar item with this text; false if there is none.
        /// </summary>
        public bool Press(string text)
        {
            var button = Visible(CurrentPage).OfType<Button>().FirstOrDefault(b => b.Text == text);
            var item = CurrentPage.ToolbarItems.FirstOrDefault(t => t.Text == text);
            if (button != null)
            {
                ((IButtonController)button).SendClicked();
            }
            else if (item != null)
            {
                ((IMenuItemController)item).Activate();
            }
            RunUntilIdle();
            return button != null || item != null;
        }

        /// <summary>
        /// The back button; false where the page shown is the first one.
        /// </summary>
        public bool Back()
        {
            bool handled = App.MainPage.SendBackButtonPressed();
            RunUntilIdle();
            return handled;
        }

        /// <summary>
        /// Runs what the app left on the main thread until none of its async work is pending.
        /// </summary>
        public void RunUntilIdle() => mainThread.RunUntilIdle();

        void Show(Page page)
        {
            Enable(page);
            page.SendAppearing();
        }

        void Enable(Element element)
        {
            if (element is VisualElement visual)
            {
                if (visual.IsPlatformEnabled)
                {
                    return;
                }
                visual.IsPlatformEnabled = true;
            }
            if (element is ListView list)
            {
                list.ScrollToRequested += (sender, e) => LastScroll = e;
            }
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                Enable(child);
            }
        }
    }

    /// <summary>
    /// The main thread: work posted to it, and the continuations of the app's async methods, run in
    /// RunUntilIdle on the thread that started the platform.
    /// </summary>
    sealed class MainThread : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback, object)> queue = new BlockingCollection<(SendOrPostCallback, object)>();
        int pending;

        public override void Post(SendOrPostCallback d, object state) => queue.Add((d, state));

        public override void OperationStarted() => Interlocked.Increment(ref pending);

        public override void OperationCompleted() => Interlocked.Decrement(ref pending);

        public void RunUntilIdle()
        {
            while (queue.Count > 0 || Volatile.Read(ref pending) > 0)
            {
                var (callback, state) = queue.Take();
                callback(state);
            }
        }
    }

    sealed class StandInPlatformServices : IPlatformServices
    {
        readonly MainThread mainThread;

        public StandInPlatformServices(MainThread mainThread)
        {
            this.mainThread = mainThread;
        }

        public bool IsInvokeRequired => SynchronizationContext.Current != mainThread;

        public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;

        public string RuntimePlatform => "StandIn";

        public void BeginInvokeOnMainThread(Action action) => mainThread.Post(_ => action(), null);

        public Ticker CreateTicker() => throw new NotSupportedException("The stand-in platform runs no animations.");

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => throw new NotSupportedException();

        public string GetMD5Hash(string input) => throw new NotSupportedException();

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;

        public Color GetNamedColor(string name) => Color.Default;

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) =>
            throw new NotSupportedException("The stand-in platform has no network.");

        public IIsolatedStorageFile GetUserStoreForApplication() =>
            throw new NotSupportedException("The stand-in platform has no isolated storage.");

        public void OpenUriAction(Uri uri)
        {
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();

        public void QuitApplication()
        {
        }

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
            new SizeRequest(new Size(0, 0));
    }

    sealed class StandInSystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>
    /// The culture of this process.
    /// </summary>
    sealed class StandInLocalize : ILocalize
    {
        public CultureInfo GetCurrentCultureInfo() => CultureInfo.CurrentUICulture;

        public void SetLocale() => CultureInfo.CurrentCulture = GetCurrentCultureInfo();
    }
}
