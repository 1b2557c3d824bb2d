/*
 * Supplies a ServerComputer, the web user and an AspLog through static properties of MyProject,
 * each created lazily, plus the current request and response. Each object property asks its own
 * ThreadSafeObjectProvider. That provider returns the instance already held in its context value,
 * or builds one with new T() on first use and stores it for later calls.
 */
namespace My
{
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    internal class MyComputer : Microsoft.VisualBasic.Devices.ServerComputer
    {
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerHidden]
        public MyComputer()
        {
        }
    }

    [Microsoft.VisualBasic.CompilerServices.StandardModule]
    [Microsoft.VisualBasic.HideModuleName]
    internal sealed class MyProject
    {
        private static readonly ThreadSafeObjectProvider<MyComputer> m_ComputerObjectProvider = new ThreadSafeObjectProvider<MyComputer>();

        [System.ComponentModel.Design.HelpKeyword("My.Computer")]
        internal static MyComputer Computer
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                // Once the provider has stored a MyComputer, repeated reads return that same
                // object.
                return m_ComputerObjectProvider.GetInstance;
            }
        }

        private static readonly ThreadSafeObjectProvider<Microsoft.VisualBasic.ApplicationServices.WebUser> m_UserObjectProvider = new ThreadSafeObjectProvider<Microsoft.VisualBasic.ApplicationServices.WebUser>();

        [System.ComponentModel.Design.HelpKeyword("My.User")]
        internal static Microsoft.VisualBasic.ApplicationServices.WebUser User
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                // The WebUser comes from its own provider, independent of the Computer and Log
                // providers.
                return m_UserObjectProvider.GetInstance;
            }
        }

        [System.ComponentModel.Design.HelpKeyword("My.Request")]
        internal static System.Web.HttpRequest Request
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                System.Web.HttpContext ctx = System.Web.HttpContext.Current;
                // HttpContext.Current is null when no request is being processed on this thread,
                // and callers then get null rather than an exception.
                if (ctx != null)
                {
                    return ctx.Request;
                }
                else
                {
                    return null;
                }
            }
        }

        [System.ComponentModel.Design.HelpKeyword("My.Response")]
        internal static System.Web.HttpResponse Response
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                System.Web.HttpContext ctx = System.Web.HttpContext.Current;
                // Same rule as Request: with no current context the result is null.
                if (ctx != null)
                {
                    return ctx.Response;
                }
                else
                {
                    return null;
                }
            }
        }

        private static readonly ThreadSafeObjectProvider<Microsoft.VisualBasic.Logging.AspLog> m_LogObjectProvider = new ThreadSafeObjectProvider<Microsoft.VisualBasic.Logging.AspLog>();

        [System.ComponentModel.Design.HelpKeyword("My.Application.Log")]
        internal static Microsoft.VisualBasic.Logging.AspLog Log
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                return m_LogObjectProvider.GetInstance;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Runtime.InteropServices.ComVisible(false)]
        internal sealed class ThreadSafeObjectProvider<T> where T : new()
        {
            internal T GetInstance
            {
                [System.Diagnostics.DebuggerHidden]
                get
                {
                    T value = m_Context.Value;
                    // A value-type T is never null, so for it this branch never runs.
                    if (value == null)
                    {
                        // On the first read nothing is stored, so the instance is built and
                        // stored, and later reads return that same object.
                        value = new T();
                        m_Context.Value = value;
                    }
                    return value;
                }
            }

            /// <summary>
            /// Backing store for the cached T, written only by GetInstance after a null read.
            /// </summary>
            private readonly Microsoft.VisualBasic.MyServices.Internal.ContextValue<T> m_Context;

            [System.Diagnostics.DebuggerHidden]
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public ThreadSafeObjectProvider()
            {
                m_Context = new Microsoft.VisualBasic.MyServices.Internal.ContextValue<T>();
            }
        }
    }
}
