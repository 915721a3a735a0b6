// Stand-in for the phone: the part of a Xamarin.Forms platform (Android or iOS) that loads App, runs
// its main thread, shows its pages and hands them the user's taps and typing. The screen is text:
// one command a line from standard input, and the page in front printed after each.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace MelnoVio.Phone
{
    public class Phone : SynchronizationContext, IPlatformServices, ISystemResourcesProvider
    {
        static readonly object alerts = new object();
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        readonly Thread mainThread = Thread.CurrentThread;
        readonly App app;

        static Phone()
        {
            // A real platform shows each alert as a dialog and waits for the user; here it is
            // printed and answered at once with false, as if the cancel button were pressed.
            MessagingCenter.Subscribe<Page, AlertArguments>(alerts, Page.AlertSignalName, (page, alert) =>
            {
                Console.WriteLine("alert: " + alert.Title + ": " + alert.Message);
                alert.SetResult(false);
            });
        }

        public Phone()
        {
            SetSynchronizationContext(this);
            Device.PlatformServices = this;
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(this);
            app = new App();
            app.SendStart();
        }

        public static void Main()
        {
            var phone = new Phone();
            for (string line = ""; line != null; line = Console.ReadLine())
            {
                phone.Run(line);
            }
        }

        /// <summary>
        /// Does one command, runs what the app queued until nothing has run for half a second, then
        /// prints the page in front.
        /// </summary>
        public void Run(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2);
            string rest = words.Length > 1 ? words[1].Trim() : "";
            var navigation = (NavigationPage)app.MainPage;
            var elements = Elements(Front()).ToList();
            switch (words[0])
            {
                case "tap":
                    var target = elements.FirstOrDefault(e => Name(e)?.Trim() == rest);
                    if (target is Button button)
                        button.SendClicked();
                    else if (target is ImageButton imageButton)
                        imageButton.SendClicked();
                    else if (target is IGestureRecognizers touched)
                        foreach (var tap in touched.GestureRecognizers.OfType<TapGestureRecognizer>())
                            tap.SendTapped(target as View);
                    else
                        Console.WriteLine("not on the screen: " + rest);
                    break;
                case "type":
                    var entry = elements.OfType<Entry>().FirstOrDefault(e => (rest + " ").StartsWith(e.Placeholder + " "));
                    if (entry == null)
                        Console.WriteLine("no such field: " + rest);
                    else
                        entry.Text = rest.Substring(entry.Placeholder.Length).Trim();
                    break;
                case "tab":
                    var tabs = navigation.CurrentPage as TabbedPage;
                    var tab = tabs?.Children.FirstOrDefault(p => p.Title == rest);
                    if (tab == null)
                        Console.WriteLine("no such tab: " + rest);
                    else
                        tabs.CurrentPage = tab;
                    break;
                case "back":
                    navigation.PopAsync();
                    break;
                case "show":
                case "":
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
            Pump();
            Console.WriteLine(Screen());
        }

        void Pump()
        {
            do
            {
                foreach (var page in Pages())
                    page.IsPlatformEnabled = true;
            }
            while (Next());
        }

        bool Next()
        {
            if (!queue.TryTake(out var action, 500))
                return false;
            action();
            return true;
        }

        Page Front() => app.MainPage.Navigation.ModalStack.LastOrDefault() ?? ((NavigationPage)app.MainPage).CurrentPage;

        public string Screen()
        {
            var page = Front();
            var lines = new List<string> { "== " + page.GetType().Name };
            if (page is TabbedPage tabs)
            {
                lines.Add(string.Join(" | ", tabs.Children.Select(p => p == tabs.CurrentPage ? "*" + p.Title + "*" : p.Title)));
                page = tabs.CurrentPage;
            }
            lines.AddRange(Elements(page).Select(Show).Where(text => !string.IsNullOrEmpty(text)));
            return string.Join(Environment.NewLine, lines) + Environment.NewLine;
        }

        IEnumerable<Page> Pages()
        {
            var navigation = app.MainPage.Navigation;
            var pages = new[] { app.MainPage }.Concat(navigation.NavigationStack).Concat(navigation.ModalStack).ToList();
            return pages.Concat(pages.OfType<TabbedPage>().SelectMany(tabs => tabs.Children));
        }

        static IEnumerable<Element> Elements(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return Enumerable.Empty<Element>();
            IEnumerable<Element> children = element.LogicalChildren;
            if (element is ListView list)
                children = list.TemplatedItems.OfType<ViewCell>().Select(cell => cell.View);
            else if (element is Label label && label.FormattedText != null)
                children = label.FormattedText.Spans;
            else if (element is TabbedPage)
                children = Enumerable.Empty<Element>();
            return new[] { element }.Concat(children.SelectMany(Elements));
        }

        static string Name(Element element)
        {
            switch (element)
            {
                case Button button:
                    return string.IsNullOrEmpty(button.Text) ? (button.ImageSource as FileImageSource)?.File : button.Text;
                case ImageButton button:
                    return (button.Source as FileImageSource)?.File;
                case Span span:
                    return span.Text;
                case Label label:
                    return label.FormattedText?.ToString() ?? label.Text;
                case Entry entry:
                    return entry.Placeholder;
                default:
                    return null;
            }
        }

        static string Show(Element element)
        {
            switch (element)
            {
                case Button _:
                    return "[" + Name(element) + "]";
                case ImageButton _:
                    return "(" + Name(element) + ")";
                case Entry entry:
                    return "<" + entry.Placeholder + ": " + (entry.IsPassword ? new string('•', entry.Text?.Length ?? 0) : entry.Text) + ">";
                case Label _:
                    return Name(element);
                default:
                    return null;
            }
        }

        public override void Post(SendOrPostCallback callback, object state) => queue.Add(() => callback(state));

        public void BeginInvokeOnMainThread(Action action) => queue.Add(action);

        public bool IsInvokeRequired => Thread.CurrentThread != mainThread;

        /// <summary>
        /// Fixed to Android whatever the host is, where a real platform reports its own.
        /// </summary>
        public string RuntimePlatform => Device.Android;

        /// <summary>
        /// Always Light, where a device reports the system's current theme.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        /// <summary>
        /// Prints the address instead of handing it to the system to open in a browser or other
        /// app.
        /// </summary>
        public void OpenUriAction(Uri uri) => Console.WriteLine("open: " + uri);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        /// <summary>
        /// Every named size is 14 here, where a platform gives each NamedSize its own size.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;

        public Color GetNamedColor(string name) => Color.Default;

        public IResourceDictionary GetSystemResources() => new ResourceDictionary();

        /// <summary>
        /// Every view measures zero by zero here, unlike a platform, which measures the native
        /// control.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();

        /// <summary>
        /// On a device Device.StartTimer calls back repeatedly until the callback returns false;
        /// this stub throws instead.
        /// </summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();

        public Ticker CreateTicker() => throw new NotSupportedException();

        public string GetHash(string input) => throw new NotSupportedException();

        public string GetMD5Hash(string input) => throw new NotSupportedException();

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        public void QuitApplication()
        {
        }
    }
}
