// Stand-in for the browser engine that Mono's WebBrowser loads as "mono-webkit" when
// MONO_BROWSER_ENGINE=webkit; Debian's Mono has no engine, so no page would ever load. It fetches
// a page on a worker thread, reports LoadFinished on the thread that asked, and answers only the
// calls the launcher makes: the document's Url and GetElementById(id).InnerText. Everything else
// returns its type's default.
using System;
using System.Net;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Activation;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Remoting.Services;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    [Engine]
    public class WebBrowser : ContextBoundObject
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    internal class EngineAttribute : ProxyAttribute
    {
        public override MarshalByRefObject CreateInstance(Type serverType)
        {
            return (MarshalByRefObject)new Engine(serverType, null).GetTransparentProxy();
        }
    }

    internal class Engine : RealProxy, IRemotingTypeInfo
    {
        private readonly string innerText;
        private SynchronizationContext context;
        private LoadFinishedEventHandler loadFinished;
        private string url = "about:blank";
        private string html = string.Empty;

        public Engine(Type type, string innerText) : base(type)
        {
            this.innerText = innerText;
        }

        public string TypeName { get; set; }

        public bool CanCastTo(Type type, object o)
        {
            return true;
        }

        public override IMessage Invoke(IMessage message)
        {
            if (message is IConstructionCallMessage)
                return EnterpriseServicesHelper.CreateConstructionReturnMessage((IConstructionCallMessage)message, (MarshalByRefObject)GetTransparentProxy());
            IMethodCallMessage call = (IMethodCallMessage)message;
            Type returnType = ((MethodInfo)call.MethodBase).ReturnType;
            object result = returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null;
            switch (call.MethodName)
            {
                case "Load":
                    context = SynchronizationContext.Current;
                    result = true;
                    break;
                case "add_LoadFinished":
                    loadFinished += (LoadFinishedEventHandler)call.Args[0];
                    break;
                case "get_Navigation":
                case "get_Document":
                    result = GetTransparentProxy();
                    break;
                case "Go":
                    if (call.Args[0] is string)
                        Go((string)call.Args[0]);
                    break;
                case "Render":
                    html = call.Args[0] is byte[] ? Encoding.UTF8.GetString((byte[])call.Args[0]) : call.Args[0] as string;
                    break;
                case "get_Url":
                    result = url;
                    break;
                case "GetElementById":
                    result = GetElementById((string)call.Args[0]);
                    break;
                case "get_InnerText":
                    result = innerText;
                    break;
            }
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }

        private void Go(string address)
        {
            SynchronizationContext caller = SynchronizationContext.Current ?? context;
            ThreadPool.QueueUserWorkItem(delegate(object state)
            {
                string page = string.Empty;
                try
                {
                    if (address.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                        using (WebClient client = new WebClient())
                            page = client.DownloadString(address);
                }
                catch (WebException)
                {
                    // An unreachable page loads as an empty document, as a browser's error page would.
                }
                SendOrPostCallback finish = delegate(object s)
                {
                    url = address;
                    html = page;
                    if (loadFinished != null)
                        loadFinished(GetTransparentProxy(), new LoadFinishedEventArgs(address));
                };
                if (caller != null)
                    caller.Post(finish, null);
                else
                    finish(null);
            });
        }

        private object GetElementById(string id)
        {
            Match match = Regex.Match(html ?? string.Empty, "<(\\w+)[^>]*?\\bid\\s*=\\s*([\"']?)" + Regex.Escape(id) + "\\2(?=[\\s>/])[^>]*>(.*?)</\\1\\s*>",
                RegexOptions.Singleline | RegexOptions.IgnoreCase);
            if (!match.Success)
                return null;
            string text = WebUtility.HtmlDecode(Regex.Replace(match.Groups[3].Value, "<[^>]*>", string.Empty));
            return new Engine(typeof(IElement), text).GetTransparentProxy();
        }
    }
}
