// Stands in for the Xamarin.Forms platform (Android, iOS), which can't run here: it shows the page
// on the console and turns typed commands into the taps, typing and presses of a learner.
using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace QMath.Console
{
    using Console = System.Console;

    public static class Program
    {
        const string Help = "Commands: tap ROW | type ROW FIELD VALUE | press TEXT (a button or toolbar item) | back | quit";

        public static void Main()
        {
            // An alert is answered by typing the accept button's text, with case ignored. Any
            // other reply, an empty line or the end of input counts as the cancel button, whereas
            // a platform's dialog waits for a tap on one of its two buttons.
            var platform = new StandInPlatform(alert =>
            {
                Console.Write($"{alert.Title}: {alert.Message} [{alert.Accept}/{alert.Cancel}] ");
                return string.Equals(Console.ReadLine()?.Trim(), alert.Accept, StringComparison.OrdinalIgnoreCase);
            });
            Console.WriteLine(Help);
            Show(platform);

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var words = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                {
                    continue;
                }
                try
                {
                    switch (words[0].ToLowerInvariant())
                    {
                        case "quit":
                            return;
                        case "tap" when words.Length == 2:
                            platform.Tap(int.Parse(words[1]));
                            break;
                        case "type" when words.Length >= 3:
                            platform.Type(int.Parse(words[1]), int.Parse(words[2]), words.Length == 4 ? words[3] : "");
                            break;
                        case "press" when words.Length >= 2:
                            if (!platform.Press(line.Trim().Substring(words[0].Length).Trim()))
                            {
                                Console.WriteLine("No such button or toolbar item.");
                                continue;
                            }
                            break;
                        case "back":
                            if (!platform.Back())
                            {
                                Console.WriteLine("This is the first page.");
                                continue;
                            }
                            break;
                        default:
                            Console.WriteLine(Help);
                            continue;
                    }
                }
                catch (Exception e) when (e is FormatException || e is ArgumentOutOfRangeException || e is InvalidOperationException)
                {
                    Console.WriteLine("No such row or field. " + Help);
                    continue;
                }
                Show(platform);
            }
        }

        static void Show(StandInPlatform platform)
        {
            var page = platform.CurrentPage;
            Console.WriteLine();
            Console.WriteLine($"=== {page.Title} ===");
            if (page.ToolbarItems.Any())
            {
                Console.WriteLine("Toolbar: " + string.Join(" ", page.ToolbarItems.Select(t => $"[{t.Text}]")));
            }
            if (platform.LastScroll != null)
            {
                int top = StandInPlatform.Rows(platform.List).ToList().FindIndex(r => r.Row.BindingContext == ((ITemplatedItemsListScrollToRequestedEventArgs)platform.LastScroll).Item) + 1;
                Console.WriteLine($"(scrolled to row {top})");
                platform.LastScroll = null;
            }
            // Only labels with text, buttons and lists are printed here. Entries outside a list
            // and other visible views are skipped, whereas a platform draws every visible view.
            foreach (var element in StandInPlatform.Visible(page))
            {
                switch (element)
                {
                    case Label label when !string.IsNullOrEmpty(label.Text):
                        Console.WriteLine(label.Text);
                        break;
                    case Button button:
                        Console.WriteLine($"[{button.Text}]");
                        break;
                    case ListView list:
                        ShowRows(list);
                        break;
                }
            }
        }

        static void ShowRows(ListView list)
        {
            Cell header = null;
            int number = 0;
            foreach (var (groupHeader, row) in StandInPlatform.Rows(list))
            {
                if (groupHeader != null && groupHeader != header)
                {
                    header = groupHeader;
                    Console.WriteLine(((TextCell)header).Text);
                }
                number++;
                if (row is TextCell text)
                {
                    Console.WriteLine($"  {number}. {text.Text}  {text.Detail}");
                    continue;
                }
                int field = 0;
                var parts = StandInPlatform.Visible(row).Select(element =>
                    element is Label label ? label.Text :
                    element is WebView web ? Plain(((HtmlWebViewSource)web.Source).Html) :
                    element is Entry entry ? $"[{++field} {entry.Placeholder}: {entry.Text}]" :
                    "");
                Console.WriteLine($"  {number}. " + string.Join("  ", parts.Where(p => !string.IsNullOrEmpty(p))));
            }
        }

        /// <summary>
        /// A statement's HTML as text: tags removed, an exponent after ^, a fraction as a/b.
        /// </summary>
        public static string Plain(string html)
        {
            html = Regex.Replace(html, "<(head|style|script)[^>]*>.*?</\\1>", "", RegexOptions.Singleline);
            html = Regex.Replace(html, "(?<=\\d)<span class=\"f\">", " ");
            html = Regex.Replace(html, "\\s*<sup>(.*?)</sup>", m =>
            {
                var exponent = Regex.Replace(m.Groups[1].Value, "<[^>]+>", "").Trim();
                return "^" + (Regex.IsMatch(exponent, "^\\d+$") ? exponent : "(" + exponent + ")");
            });
            html = WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]+>", ""));
            return Regex.Replace(html, "\\s+", " ").Replace("( ", "(").Replace(" )", ")").Trim();
        }
    }
}
