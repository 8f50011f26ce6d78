/*
 * Request events of the extension's interop part: the tool window sends a request, and the
 * extension's packages that subscribe to RequestEvent carry it out.
 */
namespace QuavaNex.VisualStudio.CATWSInterop
{
    using System;

    /// <summary>
    /// Commands that a request may carry.
    /// </summary>
    public enum CATCommands
    {
        cmdParseCommand = 0,        // parse the summary of a build command
    }

    /// <summary>
    /// Arguments of a request event.
    /// </summary>
    public class CatEventArgs : EventArgs
    {
        public CatEventArgs(string source, string target, CATCommands command, string argument)
        {
            Source = source;
            Target = target;
            Command = command;
            Argument = argument;
        }

        public string Source { get; private set; }

        public string Target { get; private set; }

        public CATCommands Command { get; private set; }

        public string Argument { get; private set; }
    }

    /// <summary>
    /// Singleton that hands the requests on to their subscribers.
    /// </summary>
    public class CatEventManager
    {
        private static readonly CatEventManager EventManager = new CatEventManager();

        /// <summary>
        /// Raised for each request sent.
        /// </summary>
        public event EventHandler<CatEventArgs> RequestEvent;

        [System.Diagnostics.DebuggerStepThrough]
        public static CatEventManager Instance()
        {
            return EventManager;
        }

        /// <summary>
        /// Send a request to the subscribers.
        /// </summary>
        public void SendRequestEvent(CatEventArgs args)
        {
            var handler = RequestEvent;
            if (handler != null)
                handler(this, args);
        }
    }
}
