/*
 * Hosts a WebView2 browser in a WPF user control and drives the viewer page in it through JSON
 * messages. Public members and property callbacks put messages from WebViewMessageFactory into one
 * FIFO queue. ProcessRequestQueue posts them only after initialization is signalled, so calls made
 * earlier are kept and sent in order. Setup starts on the first Loaded event: it creates an
 * environment with its own user data folder, ensures the core, applies settings on success, and
 * answers a fixed page URL from an embedded resource. Replies from the page are dispatched by
 * "topic". The file also maps file names to mesh colors through an XML configuration.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Serialization;
using DentalConfig;
using DentalConfig.Threading.Tasks;
using DentalConfig.Utils;
using DentalGUIHelper;
using SylaNex.WebView.Messages;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json;

namespace SylaNex.WebView
{
    public partial class WebViewControl : UserControl
    {
        // Set this to true to additionally print every message sent to the webview to the trace output
        private static bool UseDebugableWebView = false;

        /// <summary>
        /// Raised from the page's "onloadstart" and "onloadend" topics. DataLoadingEnded is also
        /// raised directly by LoadFiles when it gets no files.
        /// </summary>
        public event EventHandler DataLoadingStarted;
        public event EventHandler DataLoadingEnded;

        public static readonly DependencyProperty HasDataToDisplayProperty = DependencyProperty.Register("HasDataToDisplay", typeof (bool),
            typeof (WebViewControl), new PropertyMetadata(false));

        public static readonly DependencyProperty BackgroundColorProperty = DependencyProperty.Register("BackgroundColor", typeof (Color?),
            typeof (WebViewControl), new PropertyMetadata(null)
            {
                PropertyChangedCallback = new PropertyChangedCallback((o, e) =>
                {
                    WebViewControl control = o as WebViewControl;
                    if (control == null) { return; }
                    // A null value fails this test, so clearing the property sends nothing and the
                    // page keeps its last background.
                    if(!(e.NewValue is Color))
                    {
                        return;
                    }
                    Color newValue = (Color)e.NewValue;
                    // Queued instead of posted, so a color set before initialization is still
                    // applied once the queue is flushed.
                    control._messageRequestQueue.Enqueue(WebViewMessageFactory.CreateSetBackgroundMessage(newValue));
                    control.ProcessRequestQueue();
                })
            });


        /// <summary>
        /// Shared by every sender and drained in FIFO order, which keeps a scene reset ahead of the
        /// files that follow it.
        /// </summary>
        private readonly Queue<WebViewMessage> _messageRequestQueue = new Queue<WebViewMessage>();
        /// <summary>
        /// Also marks setup as started for OnLoaded. It is reset to null when environment creation
        /// fails, so a later Loaded event tries again. NavigationCompleted sets its result.
        /// </summary>
        private TaskCompletionSource<bool> _isInitializedTaskCompletionSource;
        /// <summary>
        /// Set by OnInitializedCompletion and never cleared. Until then ProcessRequestQueue leaves
        /// messages queued and AreDevToolsEnabled only stores its value.
        /// </summary>
        private bool _isInitialized;
        private INotifyTaskCompletion _notifyInitializedCompletion;
        private bool _areDevToolsEnabled;
        private string _uiLanguage;
        private bool _showFOVSlider;
        private _3DPreviewConfigurationHelper _3dPreviewConfigHelper;

        private static readonly string NavigatePlaceHolder = "file:///com.welnodor/webview/index.html";
        private Exception WebView2InitializationException = null;

        public WebViewControl()
        {
            InitializeComponent();
            Loaded += OnLoaded;
            webView.CoreWebView2InitializationCompleted += OnCoreWebView2InitializationCompleted;
            webView.WebMessageReceived += OnWebMessageReceived;
            webView.NavigationCompleted += OnWebViewNavigationCompleted;

            // Reads the color mapping from the application's config directory. If the result is
            // null, the helper's null checks make every color lookup return null.
            string xmlConfigFilePath = Path.Combine(ConfigBase.ApplicationSettings.ConfigDir, "3dpreview-configuration.xml");
            OpResult<_3DPreviewConfiguration> configurationResult = XmlHelper.DeserializeFromXml<_3DPreviewConfiguration>(xmlConfigFilePath);
            _3DPreviewConfiguration config = configurationResult.Result;
            _3dPreviewConfigHelper = new _3DPreviewConfigurationHelper(config, ConfigBase.ColorParams);
        }

        public bool HasDataToDisplay
        {
            get { return (bool)this.GetValue(HasDataToDisplayProperty); }
            set { SetValue(HasDataToDisplayProperty, value); }
        }

        public Color? BackgroundColor
        {
            get { return (Color?)this.GetValue(BackgroundColorProperty); }
            set { SetValue(BackgroundColorProperty, value); }
        }
        public bool IsLoadingData { get; set; }
        public bool AreDevToolsEnabled
        {
            get { return _areDevToolsEnabled; }
            set
            {
                _areDevToolsEnabled = value;
                // Before the core exists the value is only stored.
                // OnCoreWebView2InitializationCompleted copies it into the settings later.
                if(!_isInitialized) { return; }
                webView.CoreWebView2.Settings.AreDevToolsEnabled = _areDevToolsEnabled;
            }
        }

        public string CurrentTreatmentPath { get; private set; }

        public string UILanguageId
        {
            get { return _uiLanguage; }
            set
            {
                _uiLanguage = value;
                // Queues a message on every set, even when the value is unchanged.
                _messageRequestQueue.Enqueue(WebViewMessageFactory.CreateSetUILanguage(value));
                ProcessRequestQueue();
            }
        }

        public bool IsFOVSliderVisible
        {
            get { return _showFOVSlider; }
            set
            {
                _showFOVSlider = value;
                _messageRequestQueue.Enqueue(WebViewMessageFactory.CreateFOVSliderVisibilityMessage(value));
                ProcessRequestQueue();
            }
        }
        public void ShowGroupSelector(bool showFOV)
        {
            _messageRequestQueue.Enqueue(WebViewMessageFactory.CreateGroupSelectorVisibilityMessage(true, showFOV));
            // Remembered so that each later LoadFiles queues a selector message matching the last
            // Show or Hide call.
            ShowGroupSelectorOnFileLoad = true;
            ProcessRequestQueue();
        }

        public void HideGroupSelector()
        {
            _messageRequestQueue.Enqueue(WebViewMessageFactory.CreateGroupSelectorVisibilityMessage(false, false));
            ShowGroupSelectorOnFileLoad = false;
            ProcessRequestQueue();
        }

        private bool ShowGroupSelectorOnFileLoad { get; set; }

        public void LoadFiles(IList<string> files, bool replaceContent = true)
        {
            // Null and empty lists are handled the same way: both flags are cleared,
            // DataLoadingEnded is raised at once, and no message is queued.
            bool hasFiles = files != null && files.Any();
            IsLoadingData = hasFiles;
            HasDataToDisplay = hasFiles;
            if(!hasFiles)
            {
                if(DataLoadingEnded != null) { this.DataLoadingEnded(this, EventArgs.Empty); }
                return;
            }

            // With replaceContent false, the new files are added to whatever the page already
            // shows.
            if(replaceContent)
            {
                _messageRequestQueue.Enqueue(WebViewMessageFactory.CreateResetSceneMessage());
            }

            _messageRequestQueue.Enqueue(WebViewMessageFactory.CreateLoadProjectMessage(files.Select(f => new FileInfo(f)), _3dPreviewConfigHelper));
            // Only the visibility flag is passed, so isFovSliderVisible goes out as null with this
            // batch.
            _messageRequestQueue.Enqueue(WebViewMessageFactory.CreateGroupSelectorVisibilityMessage(ShowGroupSelectorOnFileLoad));
            // If initialization has not finished, the batch stays queued until
            // OnInitializedCompletion flushes it.
            if(_notifyInitializedCompletion == null || !_notifyInitializedCompletion.IsCompleted)
            {
                return;
            }
            // Calling the handler directly marks the control initialized and flushes the queue, so
            // the ProcessRequestQueue call after it usually finds the queue empty.
            OnInitializedCompletion(_notifyInitializedCompletion, new PropertyChangedEventArgs("IsCompleted"));
            ProcessRequestQueue();
        }


        public void ZoomToScene()
        {
            _messageRequestQueue.Enqueue(WebViewMessageFactory.CreateZoomToSceneMessage());
            ProcessRequestQueue();
        }

        private async void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire more than once. Only a call made while no completion source exists
            // starts setup.
            if(_isInitializedTaskCompletionSource != null) { return; }
            _isInitializedTaskCompletionSource = new TaskCompletionSource<bool>(TaskCreationOptions.AttachedToParent);

            CoreWebView2CreationProperties properties = new CoreWebView2CreationProperties();
            properties.AdditionalBrowserArguments = "--disable-features=RendererCodeIntegrity";
            properties.UserDataFolder= Path.Combine(ConfigBase.ApplicationSettings.UserPath, "webview2" );
            CoreWebView2Environment cwv2Environment;
            try
            {
                cwv2Environment = await CoreWebView2Environment.CreateAsync(null, null, properties);
            }
            catch(Exception ex)
            {
                // The failure is stored and reported without rethrowing. Queued messages stay
                // unsent because no initialization follows.
                WebView2InitializationException = ex;
                ErrorReporting.HandleException(ex, false);
                _isInitializedTaskCompletionSource = null;
                return;
            }

            // The wrapper gets both the core task and the completion source's task.
            // OnInitializedCompletion listens to its PropertyChanged.
            _notifyInitializedCompletion = NotifyTaskCompletion.ConditionalAwaitResult(webView.EnsureCoreWebView2Async(cwv2Environment), _isInitializedTaskCompletionSource.Task);
            _notifyInitializedCompletion.PropertyChanged += OnInitializedCompletion;
        }

        private void OnWebResourceRequested(object sender, CoreWebView2WebResourceRequestedEventArgs e)
        {
            // Only the exact placeholder URL is answered here. Every other request passes through
            // unchanged.
            if (String.Equals(e.Request.Uri, NavigatePlaceHolder))
            {
                // The page comes from a resource embedded in the assembly, so no file has to exist
                // at that file URL.
                e.Response = webView.CoreWebView2.Environment.CreateWebResourceResponse(
                    System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("SylaNex.WebView.index.html"),
                    200, "Ok", "content-type: text/html; charset=UTF-8");
            }
        }

        private async Task InjectMessageForwarderAsync()
        {
            string javaScriptFowarderSource = @"window.addEventListener(""message"", function (event) {  window.chrome.webview.postMessage(event.data);});";
            await webView.CoreWebView2.AddScriptToExecuteOnDocumentCreatedAsync(javaScriptFowarderSource);

        }
        private void OnInitializedCompletion(object sender, PropertyChangedEventArgs e)
        {
            // Only the "IsCompleted" notification counts; other property changes from the wrapper
            // are ignored.
            if(e.PropertyName != "IsCompleted") { return; }
            _isInitialized = true;
            ProcessRequestQueue();
        }

        private void ProcessRequestQueue()
        {
            // Messages stay queued and are not dropped until initialization is signalled.
            if(!_isInitialized) { return; }
            while(_messageRequestQueue.Count > 0)
            {
                var messageRequest = _messageRequestQueue.Dequeue();
                var json = JsonConvert.SerializeObject(messageRequest);
                if(UseDebugableWebView) 
                {
                    System.Diagnostics.Trace.WriteLine(json);
                }
                // The JsonProperty names on the message classes become the keys the page reads.
                webView.CoreWebView2.PostWebMessageAsJson(json);
            }
        }

        private void OnWebViewNavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            // TrySetResult leaves an existing result alone, so later navigations change nothing.
            _isInitializedTaskCompletionSource.TrySetResult(true);
        }

        private void OnCoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            // Unsubscribes first so this setup runs at most once.
            webView.CoreWebView2InitializationCompleted -= OnCoreWebView2InitializationCompleted;
            if(e.IsSuccess)
            {
                webView.CoreWebView2.WebResourceRequested += OnWebResourceRequested;
                webView.CoreWebView2.Settings.IsBuiltInErrorPageEnabled = false;
                webView.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
                webView.CoreWebView2.Settings.AreDevToolsEnabled = this.AreDevToolsEnabled;
                // The "*" filter over all contexts routes every request to OnWebResourceRequested,
                // which is how the placeholder page gets served.
                webView.CoreWebView2.AddWebResourceRequestedFilter("*", CoreWebView2WebResourceContext.All);
                return;
            }
            WebView2InitializationException = e.InitializationException;

        }

        private void OnWebMessageReceived(object sender, CoreWebView2WebMessageReceivedEventArgs e)
        {
            try
            {
                if(e == null || e.WebMessageAsJson == null) { return; }
                // Reads only the "topic" key first. An "error" payload is parsed again below for
                // its title and text.
                var responseMessage = JsonParser.Deserialize<JsonParser.Message>(e.WebMessageAsJson);
                if(responseMessage == null) { return; }
                if(responseMessage.MessageTypeId == "onloadstart")
                {
                    IsLoadingData = true;
                    this.DataLoadingStarted?.Invoke(this, EventArgs.Empty);
                    return;
                }

                if(responseMessage.MessageTypeId == "onloadend")
                {
                    IsLoadingData = false;
                    this.DataLoadingEnded?.Invoke(this, EventArgs.Empty);
                    return;
                }
                if(responseMessage.MessageTypeId == "error")
                {
                    var errorMessage = JsonParser.Deserialize<JsonParser.ErrorMessage>(e.WebMessageAsJson);
                    if(errorMessage == null)
                    {
                        // An error payload that does not parse to an object is logged instead of
                        // shown.
                        ErrorReporting.AddSessionEvent("OnWebMessageReceivedUnknownErrorMessage(" + e.WebMessageAsJson + ")");
                        return;
                    }
                    ExoNotification.Show(errorMessage.Message, errorMessage.Title, MessageBoxImage.Error);
                    return;
                }
                // Any other or missing topic is recorded with its raw JSON.
                ErrorReporting.AddSessionEvent("OnWebMessageReceivedUnknownMessage(" + e.WebMessageAsJson + ")");
            }
            catch(Exception ex)
            {
                // Exceptions, including parse failures, are reported and not rethrown, so a bad
                // message from the page does not escape the handler.
                ErrorReporting.HandleException(ex, false);
            }
        }


    }

    internal static class JsonParser
    {
        public static T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public class Message
        {
            [JsonProperty("topic")]
            public string MessageTypeId { get; set; }
        }

        public class ErrorMessage : Message
        {
            [JsonProperty("title")]
            public string Title { get; set; }
            [JsonProperty("message")]
            public string Message { get; set; }
        }
    }

    public class _3DPreviewConfiguration
    {

        /// <summary>
        /// Each ColorMapping element sits directly under the root as a list entry, with no wrapper
        /// element.
        /// </summary>
        [XmlElement("ColorMapping")]
        public List<ColorMapping> ColorMappings { get; set; }
    }

    public class ColorMapping
    {
        /// <summary>
        /// Tested as a .NET regular expression against the file name without its extension. Without
        /// anchors it matches anywhere in the name.
        /// </summary>
        public string FileNameRegex { get; set; }
        public string ColorKeyword { get; set; }
    }

    public class _3DPreviewConfigurationHelper
    {
        private _3DPreviewConfiguration _config;
        private ColorProvider _colorProvider;
        public _3DPreviewConfigurationHelper(_3DPreviewConfiguration config, ColorProvider colorProvider)
        {
            this._config = config;
            this._colorProvider = colorProvider;
        }


        public ColorDefinition GetData(string fileName)
        {
            // The first matching mapping wins, so XML order decides overlaps. For example,
            // "upper_jaw.stl" is tested as "upper_jaw". A null config, a null list or no match
            // returns null.
            ColorMapping colorMapping = _config?.ColorMappings?.FirstOrDefault(cm => cm.FileNameRegex != null && System.Text.RegularExpressions.Regex.IsMatch(Path.GetFileNameWithoutExtension(fileName), cm.FileNameRegex));
            if(colorMapping == null) { return null ; }
            var colorKeyword = colorMapping.ColorKeyword;
            // An empty keyword counts as no color. Any other keyword is resolved by the color
            // provider.
            if(string.IsNullOrEmpty(colorKeyword)) { return null; }
            return _colorProvider.GetColorDefinition(colorKeyword);
        }

    }
}
