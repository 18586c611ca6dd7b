// Stand-in for the Silverlight runtime: the client's Application and the plug-in host that loaded its XAP.
using System.Windows.Interop;

namespace System.Windows
{
    public class Application
    {
        public Application(Uri source)
        {
            Host = new SilverlightHost(source);
            Current = this;
        }

        public static Application Current { get; private set; }

        public SilverlightHost Host { get; }
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        internal SilverlightHost(Uri source)
        {
            Source = source;
        }

        public Uri Source { get; }
    }
}
