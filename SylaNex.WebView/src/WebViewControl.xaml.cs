/*
 * WPF control that hosts a WebView2 showing a 3D preview page, which is served from an embedded
 * resource. Callers put messages into a queue, and the queue is sent to the page as JSON only
 * after initialization finishes. First OnLoaded starts the core, then
 * OnCoreWebView2InitializationCompleted sets it up and navigates to a placeholder URL.
 * OnWebResourceRequested answers that URL with the embedded page, and NavigationCompleted
 * completes the task source. When the combined completion reports IsCompleted,
 * OnInitializedCompletion sets _isInitialized and sends the queue. Color dependency properties
 * turn into look-and-fill messages, and messages coming back from the page report loading progress
 * and errors.
 */
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SylaNex.WebView.Messages;
using DentalConfig;
using DentalConfig.Threading.Tasks;
using DentalConfig.Utils;
using DentalGUIHelper;

namespace SylaNex.WebView
{
    /// <summary>
    /// Interaction logic for WebViewControl.xaml
    /// </summary>
    public partial class WebViewControl : UserControl
    {
        /// <summary>
        /// Defaults to false, and LoadFiles sets it to whether any files were given.
        /// </summary>
        public static readonly DependencyProperty HasDataToDisplayProperty = DependencyProperty.Register(nameof(HasDataToDisplay), typeof(bool), typeof(WebViewControl), new PropertyMetadata(false));

        /// <summary>
        /// Each color property shares WebViewUISettings_Changed. The name passed to Register must
        /// match a WebViewUISettings property, or WithColor ignores the value.
        /// </summary>
        public static readonly DependencyProperty GroupSelectorBackgroundColorProperty = DependencyProperty.Register(nameof(GroupSelectorBackgroundColor), typeof(Color?),
            typeof(WebViewControl), new PropertyMetadata(null) { PropertyChangedCallback = new PropertyChangedCallback(WebViewUISettings_Changed) });

        public static readonly DependencyProperty GroupSelectorBackgroundHoverColorProperty = DependencyProperty.Register(nameof(GroupSelectorBackgroundHoverColor), typeof(Color?),
            typeof(WebViewControl), new PropertyMetadata(null) { PropertyChangedCallback= new PropertyChangedCallback(WebViewUISettings_Changed) });

        public static readonly DependencyProperty GroupSelectorSliderForegroundColorProperty = DependencyProperty.Register(nameof(GroupSelectorSliderForegroundColor), typeof(Color?),
            typeof(WebViewControl), new PropertyMetadata(null) { PropertyChangedCallback = new PropertyChangedCallback(WebViewUISettings_Changed) });

        public static readonly DependencyProperty GroupSelectorSliderForegroundHoverColorProperty = DependencyProperty.Register(nameof(GroupSelectorSliderForegroundHoverColor), typeof(Color?),
            typeof(WebViewControl), new PropertyMetadata(null) { PropertyChangedCallback = new PropertyChangedCallback(WebViewUISettings_Changed) });

        public static readonly DependencyProperty GroupSelectorSliderBackgroundColorProperty = DependencyProperty.Register(nameof(GroupSelectorSliderBackgroundColor), typeof(Color?),
            typeof(WebViewControl), new PropertyMetadata(null) { PropertyChangedCallback = new PropertyChangedCallback(WebViewUISettings_Changed) });

        public static readonly DependencyProperty GroupSelectorSliderBackgroundHoverColorProperty = DependencyProperty.Register(nameof(GroupSelectorSliderBackgroundHoverColor), typeof(Color?),
            typeof(WebViewControl), new PropertyMetadata(null) { PropertyChangedCallback = new PropertyChangedCallback(WebViewUISettings_Changed) });

        /// <summary>
        /// The "as Color?" cast makes an unset property read back as null, and the nullable
        /// WithColor overload then skips it.
        /// </summary>
        public Color? GroupSelectorBackgroundColor { get => GetValue(GroupSelectorBackgroundColorProperty) as Color?; set => SetValue(GroupSelectorBackgroundColorProperty, value); }
        public Color? GroupSelectorBackgroundHoverColor { get => GetValue(GroupSelectorBackgroundHoverColorProperty) as Color?; set => SetValue(GroupSelectorBackgroundHoverColorProperty, value); }
        public Color? GroupSelectorSliderForegroundColor { get => GetValue(GroupSelectorSliderForegroundColorProperty) as Color?; set => SetValue(GroupSelectorSliderForegroundColorProperty, value); }
        public Color? GroupSelectorSliderForegroundHoverColor { get => GetValue(GroupSelectorSliderForegroundHoverColorProperty) as Color?; set => SetValue(GroupSelectorSliderForegroundHoverColorProperty, value); }
        public Color? GroupSelectorSliderBackgroundColor { get => GetValue(GroupSelectorSliderBackgroundColorProperty) as Color?; set => SetValue(GroupSelectorSliderBackgroundColorProperty, value); }
        public Color? GroupSelectorSliderBackgroundHoverColor { get => GetValue(GroupSelectorSliderBackgroundHoverColorProperty) as Color?; set => SetValue(GroupSelectorSliderBackgroundHoverColorProperty, value); }

        public static readonly DependencyProperty BackgroundColorProperty = DependencyProperty.Register(nameof(BackgroundColor), typeof(Color?),
            typeof(WebViewControl), new PropertyMetadata(null) { PropertyChangedCallback = new PropertyChangedCallback(WebViewUISettings_Changed) });

        public Color? BackgroundColor { get => GetValue(BackgroundColorProperty) as Color?; set => SetValue(BackgroundColorProperty, value); }

        /// <summary>
        /// Raised when the page reports "onloadstart".
        /// </summary>
        public event EventHandler DataLoadingStarted;
        /// <summary>
        /// Raised when the page reports "onloadend", and also by LoadFiles when it is given no
        /// files.
        /// </summary>
        public event EventHandler DataLoadingEnded;
        /// <summary>
        /// Messages wait here in FIFO order until _isInitialized is true, and ProcessRequestQueue
        /// then sends them all in one pass.
        /// </summary>
        private readonly Queue<WebViewMessage> _messageRequestQueue = new Queue<WebViewMessage>();
        /// <summary>
        /// Created in OnLoaded and completed when navigation to the embedded page finishes.
        /// Initialization therefore needs both the core and the page.
        /// </summary>
        private TaskCompletionSource<bool> _isInitializedTaskCompletionSource;
        /// <summary>
        /// Gates ProcessRequestQueue and the live dev-tools setting, and is set only by
        /// OnInitializedCompletion.
        /// </summary>
        private bool _isInitialized;
        private INotifyTaskCompletion _notifyInitializedCompletion;
        private bool _areDevToolsEnabled;
        private string _uiLanguage;
        private bool _showFOVSlider;

        /// <summary>
        /// When true, ProcessRequestQueue writes each outgoing JSON message to Trace.
        /// </summary>
        private static bool UseDebugableWebView = false;
        /// <summary>
        /// Not a real file: OnWebResourceRequested answers requests for this exact URL with the
        /// embedded index.html.
        /// </summary>
        private static readonly string NavigatePlaceHolder = "file:///com.welnodor/webview/index.html";
        private _3DPreviewConfigurationHelper _3dPreviewConfigHelper;
        /// <summary>
        /// Holds the exception from OnLoaded or from a failed core initialization.
        /// </summary>
        private Exception WebView2InitializationException;

        /// <summary>
        /// Event handlers are attached before the core exists so that no initialization or
        /// navigation event is missed. The preview configuration is read from
        /// 3dpreview-configuration.xml in the config directory.
        /// </summary>
        public WebViewControl()
        {
            InitializeComponent();
            Loaded += OnLoaded;

            webView.CoreWebView2InitializationCompleted += OnCoreWebView2InitializationCompleted;
            webView.WebMessageReceived += OnWebMessageReceived;
            webView.NavigationCompleted += OnWebViewNavigationCompleted;

            var configResult = XmlHelper.DeserializeFromXml<_3DPreviewConfiguration>(Path.Combine(ConfigBase.ApplicationSettings.ConfigDir, "3dpreview-configuration.xml"));
            // The helper handles a null configuration by finding no color mapping.
            _3dPreviewConfigHelper = new _3DPreviewConfigurationHelper(configResult.Result, ConfigBase.ColorParams);
        }

        /// <summary>
        /// The method is async void, so any exception is caught and stored in
        /// WebView2InitializationException rather than escaping to the dispatcher.
        /// </summary>
        private async void OnLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The task source has to exist before EnsureCoreWebView2Async starts, because the
                // navigation that completes it follows from the core initializing.
                _isInitializedTaskCompletionSource = new TaskCompletionSource<bool>(TaskCreationOptions.AttachedToParent);

                // EnsureCoreWebView2Async creates the environment from these properties.
                webView.CreationProperties = new CoreWebView2CreationProperties
                {
                    AdditionalBrowserArguments = "--disable-features=RendererCodeIntegrity",
                    UserDataFolder = Path.Combine(ConfigBase.ApplicationSettings.UserPath, "webview2")
                };

                // The core task and the navigation task go together to ConditionalAwaitResult. Its
                // IsCompleted change is what OnInitializedCompletion waits for.
                _notifyInitializedCompletion = NotifyTaskCompletion.ConditionalAwaitResult(webView.EnsureCoreWebView2Async(), _isInitializedTaskCompletionSource.Task);
                _notifyInitializedCompletion.PropertyChanged += OnInitializedCompletion;
            }
            catch (Exception ex)
            {
                WebView2InitializationException = ex;
            }
        }

        /// <summary>
        /// Remembered so that LoadFiles sends the same group-selector visibility again after each
        /// load.
        /// </summary>
        private bool ShowGroupSelectorOnFileLoad { get; set; }
        /// <summary>
        /// Queues a message that shows the selector and sends it at once if the control is
        /// initialized; otherwise it waits in the queue.
        /// </summary>
        public void ShowGroupSelector(bool showFOV)
        {
            _messageRequestQueue.Enqueue(WebViewMessageFactory.CreateGroupSelectorVisibilityMessage(true, showFOV));
            ShowGroupSelectorOnFileLoad = true;
            ProcessRequestQueue();
        }

        public void HideGroupSelector()
        {
            _messageRequestQueue.Enqueue(WebViewMessageFactory.CreateGroupSelectorVisibilityMessage(false, false));
            ShowGroupSelectorOnFileLoad = false;
            ProcessRequestQueue();
        }

        /// <summary>
        /// The "*" filter sends every request through here, but only the placeholder URL gets a
        /// response and all other requests go on unchanged.
        /// </summary>
        private void OnWebResourceRequested(object sender, CoreWebView2WebResourceRequestedEventArgs e)
        {
            // for performance we do not navigate initially to our webpage.
            // instead we pass the html content directly via webresource requested.
            if (string.Equals(e.Request.Uri, NavigatePlaceHolder))
            {
                // Serves the embedded page stream as an HTML 200 response.
                e.Response = webView.CoreWebView2.Environment.CreateWebResourceResponse(Assembly.GetExecutingAssembly().GetManifestResourceStream("SylaNex.WebView.index.html"), 200, "Ok", "content-type: text/html; charset=UTF-8");
            }
        }

        /// <summary>
        /// Adds a script that runs on every new document and passes each window "message" event to
        /// the host, where it arrives in OnWebMessageReceived.
        /// </summary>
        private async Task InjectMessageForwarderAsync()
        {
            string script = "window.addEventListener(\"message\", function (event) {" +
                "  window.chrome.webview.postMessage(event.data);" +
                "});";

            await webView.CoreWebView2.AddScriptToExecuteOnDocumentCreatedAsync(script);
        }

        /// <summary>
        /// Other property changes are ignored. LoadFiles also calls this directly with an
        /// IsCompleted event.
        /// </summary>
        private void OnInitializedCompletion(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(INotifyTaskCompletion.IsCompleted))
            {
                return;
            }

            _isInitialized = true;
            ProcessRequestQueue();
        }

        /// <summary>
        /// Setting a color back to null sends nothing, because the pattern match on Color fails.
        /// </summary>
        private static void WebViewUISettings_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not WebViewControl control || e.NewValue is not Color newColor)
            {
                return;
            }

            // Once the control is loaded, only the changed color is sent, in its own message.
            if (control.IsLoaded)
            {
                control._messageRequestQueue.Enqueue(WebViewMessageFactory.CreateAdjustUILookAndFillMessageWithUISettings()
                        .WithColor(e.Property, newColor));
            }
            else
            {
                // Removing the handler before adding it keeps one subscription, however many
                // colors are set before load (for example from XAML).
                control.Loaded -= WebView_Loaded_CreateAdjustUILookAndFillMessage;
                control.Loaded += WebView_Loaded_CreateAdjustUILookAndFillMessage;
            }

            // Calling this is harmless before initialization, because the queue simply keeps its
            // messages.
            control.ProcessRequestQueue();
        }

        /// <summary>
        /// Runs once on Loaded and sends every color that has a value in one message, so colors set
        /// before load are not lost.
        /// </summary>
        private static void WebView_Loaded_CreateAdjustUILookAndFillMessage(object sender, RoutedEventArgs e)
        {
            if (sender is not WebViewControl control)
            {
                return;
            }

            control.Loaded -= WebView_Loaded_CreateAdjustUILookAndFillMessage;

            var message = WebViewMessageFactory.CreateAdjustUILookAndFillMessageWithUISettings()
                    .WithColor(GroupSelectorBackgroundColorProperty, control.GroupSelectorBackgroundColor)
                    .WithColor(GroupSelectorBackgroundHoverColorProperty, control.GroupSelectorBackgroundHoverColor)
                    .WithColor(GroupSelectorSliderForegroundColorProperty, control.GroupSelectorSliderForegroundColor)
                    .WithColor(GroupSelectorSliderForegroundHoverColorProperty, control.GroupSelectorSliderForegroundHoverColor)
                    .WithColor(GroupSelectorSliderBackgroundColorProperty, control.GroupSelectorSliderBackgroundColor)
                    .WithColor(GroupSelectorSliderBackgroundHoverColorProperty, control.GroupSelectorSliderBackgroundHoverColor)
                    .WithColor(BackgroundColorProperty, control.BackgroundColor);
            // The message is only queued here; it goes out on the next ProcessRequestQueue call,
            // at the latest when initialization completes.
            control._messageRequestQueue.Enqueue(message);
        }

        public bool HasDataToDisplay { get => (bool)GetValue(HasDataToDisplayProperty); set => SetValue(HasDataToDisplayProperty, value); }
        public bool IsLoadingData { get; set; }
        /// <summary>
        /// Before initialization the value is only stored, and
        /// OnCoreWebView2InitializationCompleted applies it when the core is set up.
        /// </summary>
        public bool AreDevToolsEnabled
        {
            get => _areDevToolsEnabled; 

            set
            {
                _areDevToolsEnabled = value;
                if (!_isInitialized)
                {
                    return;
                }

                webView.CoreWebView2.Settings.AreDevToolsEnabled = _areDevToolsEnabled;
            }
        }

        public string CurrentTreatmentPath { get; private set; }
        /// <summary>
        /// Every set queues a language message, even when the value is unchanged.
        /// </summary>
        public string UILanguageId
        {
            get => _uiLanguage; 
            
            set
            {
                _uiLanguage = value;
                _messageRequestQueue.Enqueue(WebViewMessageFactory.CreateSetUILanguage(value));
                ProcessRequestQueue();
            }
        }

        /// <summary>
        /// Every set queues a visibility message, even when the value is unchanged.
        /// </summary>
        public bool IsFOVSliderVisible
        {
            get => _showFOVSlider; 

            set
            {
                _showFOVSlider = value;
                _messageRequestQueue.Enqueue(WebViewMessageFactory.CreateFOVSliderVisibilityMessage(value));
                ProcessRequestQueue();
            }
        }

        /// <summary>
        /// For an empty or null list, both flags are cleared and DataLoadingEnded is raised
        /// straight away. Nothing is queued in that case, not even a reset.
        /// </summary>
        public void LoadFiles(IList<string> files, List<AdditionalFileGroup> additionalGroups, bool replaceContent = true)
        {
            var hasFiles = files != null && files.Any();
            IsLoadingData = hasFiles;
            HasDataToDisplay = hasFiles;
            if (!hasFiles)
            {
                DataLoadingEnded?.Invoke(this, EventArgs.Empty);
                return;
            }

            // The reset is queued ahead of the files so the page clears the old scene before
            // adding the new one.
            if(replaceContent)
                _messageRequestQueue.Enqueue(WebViewMessageFactory.CreateResetSceneMessage());

            // The cast expects the factory to return an AddFilesMessage.
            var msg = (AddFilesMessage)WebViewMessageFactory.CreateLoadProjectMessage(
                    files.Select(f => new FileInfo(f)), _3dPreviewConfigHelper);

            // Each group is merged in front of the files collected so far. Example: files [a, b]
            // with groups [c] and then [d] give [d, c, a, b].
            if (additionalGroups != null)
                foreach (var group in additionalGroups)
                    msg = msg.Merge((AddFilesMessage)WebViewMessageFactory.CreateLoadProjectMessage(group.Files.Select(f => new FileInfo(f)), _3dPreviewConfigHelper, group.Opacity));

            _messageRequestQueue.Enqueue(msg);

            // The group-selector visibility is sent after the files, so the setting from
            // ShowGroupSelector or HideGroupSelector applies to the new scene.
            _messageRequestQueue.Enqueue(WebViewMessageFactory.CreateGroupSelectorVisibilityMessage(this.ShowGroupSelectorOnFileLoad, null));

            // If initialization is already complete, this sets _isInitialized and sends the queue.
            // Otherwise the queued messages wait until the initialization completion arrives.
            if (this._notifyInitializedCompletion is not null && this._notifyInitializedCompletion.IsCompleted)
            {
                this.OnInitializedCompletion(this._notifyInitializedCompletion, new PropertyChangedEventArgs(nameof(INotifyTaskCompletion.IsCompleted)));
            }
            else
            {
                return;
            }

            // By this point the queue is usually empty after the call above, so this pass normally
            // sends nothing.
            ProcessRequestQueue();
        }

        public void ZoomToScene()
        {
            _messageRequestQueue.Enqueue(WebViewMessageFactory.CreateZoomToSceneMessage());
            ProcessRequestQueue();
        }

        /// <summary>
        /// Before initialization it returns and leaves the queue intact. After that it removes and
        /// sends messages in the order they were queued.
        /// </summary>
        private void ProcessRequestQueue()
        {
            if (!_isInitialized)
            {
                return;
            }

            while (_messageRequestQueue.Count > 0)
            {
                string messageJson = JsonConvert.SerializeObject(_messageRequestQueue.Dequeue());
                if (UseDebugableWebView)
                {
                    System.Diagnostics.Trace.WriteLine(messageJson);
                }

                webView.CoreWebView2.PostWebMessageAsJson(messageJson);
            }
        }

        /// <summary>
        /// TrySetResult makes later navigations harmless. Navigation success is not checked, so a
        /// failed load also counts as initialized.
        /// </summary>
        private void OnWebViewNavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            this._isInitializedTaskCompletionSource.TrySetResult(true);
        }

        /// <summary>
        /// The handler removes itself so the setup runs only once.
        /// </summary>
        private void OnCoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            webView.CoreWebView2InitializationCompleted -= OnCoreWebView2InitializationCompleted;

            if (e.IsSuccess)
            {
                webView.CoreWebView2.WebResourceRequested += OnWebResourceRequested;

                webView.CoreWebView2.Settings.IsBuiltInErrorPageEnabled = false;
                webView.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
                webView.CoreWebView2.Settings.AreDevToolsEnabled = AreDevToolsEnabled;

                // Request interception is needed so that the placeholder URL can be answered with
                // the embedded page.
                webView.CoreWebView2.AddWebResourceRequestedFilter("*", CoreWebView2WebResourceContext.All);

                // Loads the embedded page; its NavigationCompleted completes the initialization.
                webView.CoreWebView2.Navigate(NavigatePlaceHolder);
            }
            else
            {
                // On failure no navigation starts, so the task source never completes and queued
                // messages are never sent.
                WebView2InitializationException = e.InitializationException;
            }
        }

        /// <summary>
        /// Sorts page messages by MessageTypeId. Load start and end update IsLoadingData and raise
        /// the events, while errors are shown as a notification. Anything else is logged with its
        /// raw JSON, and any exception is passed to ErrorReporting so a bad message cannot break
        /// the host.
        /// </summary>
        private void OnWebMessageReceived(object sender, CoreWebView2WebMessageReceivedEventArgs e)
        {
            try
            {
                if (e == null || e.WebMessageAsJson == null) return;

                JsonParser.Message message = e == null ? null : JsonParser.Deserialize<JsonParser.Message>(e.WebMessageAsJson);
                if (message == null) return;

                if (message.MessageTypeId == "onloadstart")
                {
                    IsLoadingData = true;
                    DataLoadingStarted?.Invoke(this, EventArgs.Empty);
                }
                else if (message.MessageTypeId == "onloadend")
                {
                    IsLoadingData = false;
                    DataLoadingEnded?.Invoke(this, EventArgs.Empty);
                }
                else if (message.MessageTypeId == "error")
                {
                    // The same JSON is parsed a second time as an error message to read its title
                    // and text.
                    var errorMessage = JsonParser.Deserialize<JsonParser.ErrorMessage>(e.WebMessageAsJson);
                    if (errorMessage == null)
                    {
                        ErrorReporting.AddSessionEvent("OnWebMessageReceivedUnknownErrorMessage(" + e.WebMessageAsJson + ")");
                        return;
                    }

                    ExoNotification.Show(errorMessage.Message, ConfigBase.Translation.StringFormat("SylaNex.Main.3DPreview.Notification.TitleTemplate", errorMessage.Title), MessageBoxImage.Error);
                }
                else
                {
                    ErrorReporting.AddSessionEvent("OnWebMessageReceivedUnknownMessage(" + e.WebMessageAsJson + ")");
                }
            } 
            catch (Exception ex) { ErrorReporting.HandleException(ex, false); }
        }
    }
}
