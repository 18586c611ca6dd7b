using System;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;

namespace solbeBex.Client.Utility.Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Exits with code 1 unless exactly four arguments are given: page address, XAP
            // address, then the key and value handed to GenerateWebLink.
            if (args.Length != 4)
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- <page address> <XAP address> <key> <value>");
                return 1;
            }

            // The host's part: it loads the client from the XAP, gives it the page and builds the element tree.
            new Application(new Uri(args[1]));
            HtmlPage.Load(new Uri(args[0]));
            var part = new FrameworkElement { Name = "part" };
            var panel = new Panel { Name = "panel" };
            // Passing part to the Control constructor makes the control its visual parent but
            // leaves part's logical Parent null. Adding the control to panel sets panel as both of
            // the control's parents.
            panel.Children.Add(new Control(part) { Name = "control" });

            Console.WriteLine("GetCurrentWebPageAddress: " + UIHelper.GetCurrentWebPageAddress());
            Console.WriteLine("GetCurrentWebHostAddress: " + UIHelper.GetCurrentWebHostAddress());
            Console.WriteLine("GenerateWebLink({0}, {1}): {2}", args[2], args[3], UIHelper.GenerateWebLink(args[2], args[3]));
            foreach (var pair in UIHelper.GetCurrentWebPageParameters())
                Console.WriteLine("GetCurrentWebPageParameters: {0} = {1}", pair.Key, pair.Value);
            Console.WriteLine("IsImplicitParent(part, panel), visual tree searched: " + part.IsImplicitParent(panel));
            Console.WriteLine("IsImplicitParent(part, panel), logical chain only: " + part.IsImplicitParent(panel, false));
            Console.WriteLine("FindAncestor<Panel>(part), visual tree searched: " + (part.FindAncestor<Panel>()?.Name ?? "none"));
            Console.WriteLine("FindAncestor<Panel>(part), logical chain only: " + (part.FindAncestor<Panel>(false)?.Name ?? "none"));
            return 0;
        }
    }
}
