/*
 * Each synchronous method passes the operation name and arguments to Invoke and casts element 0 of
 * the result array. Each Async method passes the same call to InvokeAsync with a completion
 * callback that is built on first use and then cached. The callback wraps the result in the
 * matching CompletedEventArgs and raises its event only if someone is subscribed. Reading Result
 * on those args rethrows the call's error or throws if the call was cancelled.
 */
namespace DrawTools.cn.com.brimera.www {
    using System;
    using System.ComponentModel;
    using System.Configuration;
    using System.Threading;
    using System.Web.Services;
    using System.Web.Services.Protocols;

    /// <summary>
    /// 模板服务的 SOAP 客户端（地址取 App.config 的 TemplateServiceUrl）：版本、模板目录、目录下的模板、模板文件。
    /// 各 ...Async 经 InvokeAsync 按名字找同名的公开同步方法，从它的特性与签名得出 SOAP 报文，所以同步方法不能删
    /// </summary>
    [WebServiceBinding(Name = "TemplateServiceSoap", Namespace = "http://tempuri.org/")]
    public partial class TemplateService : SoapHttpClientProtocol {
        /// <summary>
        /// Callbacks built lazily by the Async methods; each casts its argument to
        /// InvokeCompletedEventArgs.
        /// </summary>
        private SendOrPostCallback GetVersionOperationCompleted;
        private SendOrPostCallback GetTempletDirOperationCompleted;
        private SendOrPostCallback GetTempletbyDirOperationCompleted;
        private SendOrPostCallback GetFileListOperationCompleted;

        private static readonly string ConfiguredUrl;

        // 在第一次基类构造（加载 System.Web）之前读：Mono 的测试宿主里此后 appSettings 读不到
        static TemplateService() {
            ConfiguredUrl = ConfigurationManager.AppSettings["TemplateServiceUrl"];
        }

        public TemplateService() {
            // A missing or empty setting leaves Url at the base class default.
            if (!string.IsNullOrEmpty(ConfiguredUrl)) {
                this.Url = ConfiguredUrl;
            }
        }

        public event GetVersionCompletedEventHandler GetVersionCompleted;
        public event GetTempletDirCompletedEventHandler GetTempletDirCompleted;
        public event GetTempletbyDirCompletedEventHandler GetTempletbyDirCompleted;
        public event GetFileListCompletedEventHandler GetFileListCompleted;

        /// <summary>
        /// 启动时的版本检查：服务上的版本高于本程序时 HaveNewVersion = 1，相同、更低或连不上时为 0
        /// </summary>
        public void CheckNewVersion() {
            // Reset first, so a timeout, network error or unparsable reply leaves 0.
            Common.HaveNewVersion = 0;
            try {
                // In milliseconds, and it stays set on this instance for later calls.
                this.Timeout = 3000;
                if (new Version(this.GetVersion().Trim()) > typeof(TemplateService).Assembly.GetName().Version) {
                    Common.HaveNewVersion = 1;
                }
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// The SOAPAction URI, namespaces and wrapped literal style fix the request shape; they
        /// must match the service's WSDL.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/GetVersion", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetVersion() {
            return (string)this.Invoke("GetVersion", new object[0])[0];
        }

        public void GetVersionAsync(object userState = null) {
            if (this.GetVersionOperationCompleted == null) {
                this.GetVersionOperationCompleted = arg => {
                    InvokeCompletedEventArgs a = (InvokeCompletedEventArgs)arg;
                    this.GetVersionCompleted?.Invoke(this, new GetVersionCompletedEventArgs(a.Results, a.Error, a.Cancelled, a.UserState));
                };
            }
            // The Completed event is raised through the callback; without a subscriber the result
            // is discarded.
            this.InvokeAsync("GetVersion", new object[0], this.GetVersionOperationCompleted, userState);
        }

        [SoapDocumentMethod("http://tempuri.org/GetTempletDir", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string[] GetTempletDir() {
            return (string[])this.Invoke("GetTempletDir", new object[0])[0];
        }

        public void GetTempletDirAsync(object userState = null) {
            if (this.GetTempletDirOperationCompleted == null) {
                this.GetTempletDirOperationCompleted = arg => {
                    InvokeCompletedEventArgs a = (InvokeCompletedEventArgs)arg;
                    this.GetTempletDirCompleted?.Invoke(this, new GetTempletDirCompletedEventArgs(a.Results, a.Error, a.Cancelled, a.UserState));
                };
            }
            this.InvokeAsync("GetTempletDir", new object[0], this.GetTempletDirOperationCompleted, userState);
        }

        [SoapDocumentMethod("http://tempuri.org/GetTempletbyDir", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string[] GetTempletbyDir(string dir) {
            return (string[])this.Invoke("GetTempletbyDir", new object[] { dir })[0];
        }

        public void GetTempletbyDirAsync(string dir, object userState = null) {
            if (this.GetTempletbyDirOperationCompleted == null) {
                this.GetTempletbyDirOperationCompleted = arg => {
                    InvokeCompletedEventArgs a = (InvokeCompletedEventArgs)arg;
                    this.GetTempletbyDirCompleted?.Invoke(this, new GetTempletbyDirCompletedEventArgs(a.Results, a.Error, a.Cancelled, a.UserState));
                };
            }
            this.InvokeAsync("GetTempletbyDir", new object[] { dir }, this.GetTempletbyDirOperationCompleted, userState);
        }

        [SoapDocumentMethod("http://tempuri.org/GetFileList", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElement(DataType = "base64Binary")]
        public byte[] GetFileList(string dir, string name) {
            return (byte[])this.Invoke("GetFileList", new object[] { dir, name })[0];
        }

        public void GetFileListAsync(string dir, string name, object userState = null) {
            if (this.GetFileListOperationCompleted == null) {
                this.GetFileListOperationCompleted = arg => {
                    InvokeCompletedEventArgs a = (InvokeCompletedEventArgs)arg;
                    this.GetFileListCompleted?.Invoke(this, new GetFileListCompletedEventArgs(a.Results, a.Error, a.Cancelled, a.UserState));
                };
            }
            this.InvokeAsync("GetFileList", new object[] { dir, name }, this.GetFileListOperationCompleted, userState);
        }
    }

    public partial class GetVersionCompletedEventArgs : AsyncCompletedEventArgs {
        private readonly object[] results;

        internal GetVersionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// RaiseExceptionIfNecessary throws TargetInvocationException wrapping Error, or
        /// InvalidOperationException if cancelled, before the cast.
        /// </summary>
        public string Result {
            get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; }
        }
    }

    public partial class GetTempletDirCompletedEventArgs : AsyncCompletedEventArgs {
        private readonly object[] results;

        internal GetTempletDirCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// Same guard as GetVersionCompletedEventArgs.Result, casting to an array of directory
        /// names.
        /// </summary>
        public string[] Result {
            get { this.RaiseExceptionIfNecessary(); return (string[])this.results[0]; }
        }
    }

    public partial class GetTempletbyDirCompletedEventArgs : AsyncCompletedEventArgs {
        private readonly object[] results;

        internal GetTempletbyDirCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// Same guard, returning the names that GetTempletbyDir produced for the requested
        /// directory.
        /// </summary>
        public string[] Result {
            get { this.RaiseExceptionIfNecessary(); return (string[])this.results[0]; }
        }
    }

    public partial class GetFileListCompletedEventArgs : AsyncCompletedEventArgs {
        private readonly object[] results;

        internal GetFileListCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// Same guard, returning the decoded file bytes.
        /// </summary>
        public byte[] Result {
            get { this.RaiseExceptionIfNecessary(); return (byte[])this.results[0]; }
        }
    }
}
