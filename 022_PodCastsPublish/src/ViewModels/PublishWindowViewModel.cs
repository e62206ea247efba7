/*
 * Drives a WPF window that prepares one source video and publishes it: it can re-render the file
 * through an injected video editor, move the original into an archive directory, and upload the
 * result to YouTube. The constructor loads configuration to fill the template lists and defaults,
 * then wires four commands, two of which are gated by the CanEdit and CanPublish checks. Edit and
 * Publish each start a background task with a new cancellation source, and Publish can chain
 * EditTask into PublishTask. The private StateMode field is shared by both tasks and decides
 * whether an edit error is rethrown, whether a success box is shown and when the state resets.
 * Message boxes and the results window are marshalled through the captured dispatcher, and
 * disposal cancels and awaits the running task.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using CommonUtils;
using CommonUtils.Helpers;
using Solrovan;
using PodCasts.Infrastructure.Domain;
using PodCasts.Infrastructure.Skylark.SkylarkExceptions;
using PodCasts.Infrastructure.YouTube;
using PodCasts.Publish.Properties;
using PodCasts.Publish.Utils;
using PodCasts.Publish.ViewModels.YouTube;
using PodCasts.Publish.Views;
using PodCasts.Settings;
using PodCasts.Settings.Models.Common;
using PodCasts.Settings.Models.Templates;
using WpfUtils;
using WpfUtils.Notifiers;

namespace PodCasts.Publish.ViewModels
{
    public sealed class PublishWindowViewModel : BaseNotifier, IDisposable
    {
        /// <summary>
        /// Taken from Application.Current so that code running on thread-pool tasks can show
        /// message boxes and windows on the UI thread through InvokeAsync.
        /// </summary>
        private readonly Dispatcher _dispatcher;
        /// <summary>
        /// Sentinel "no template" entry, always first in VideoTemplates; EditTask compares the
        /// selection against it and passes null to the editor instead of this object.
        /// </summary>
        private readonly VideoTemplate _videoNoTemplate = new VideoTemplate { Name = Resources.NoTemplate };
        private readonly IVideoEditor _videoEditor;
        private readonly Action _forceCloseWindow;
        private readonly string _defaultRenderDirectory;
        /// <summary>
        /// Filled by the upload callbacks, with one entry looked up per hosting type, and shown by
        /// the results window; it is cleared only after a run in which some entry carries an
        /// exception.
        /// </summary>
        private readonly List<PublishResult> _results;
        /// <summary>
        /// Both messages are copied into ProgressMessage when the matching in-progress flag turns
        /// on, and ProgressMessage returns to null when it turns off.
        /// </summary>
        private readonly string _editingInProgressMessage = Resources.EditingInProgress;
        private readonly string _publishInProgressMessage = Resources.PublishInProgress;

        private bool _isWindowEnabled;
        private bool _disposed;
        /// <summary>
        /// Replaced on every Edit or Publish; StopAsync cancels it, disposes it and sets it back to
        /// null.
        /// </summary>
        private CancellationTokenSource _cancelTokenSource;
        private Task _backgroundTask;

        private string _sourceFileName;
        private string _title;
        private string _description;
        private bool _isPublishInProgress;
        private bool _isYouTubePublished;
        private bool _isVkPublished;
        private bool _isPreEdit;
        private string _destinationFilename;
        private VideoTemplate _selectedVideoTemplate;
        private bool _isEditingInProgress;
        private bool _moveSourceToArchive;
        private string _sourceArchiveDirectory;
        private bool _wasEdited;
        /// <summary>
        /// Written by Edit and Publish and read inside EditTask; it is reset to None when a publish
        /// ends or when an edit-only run ends.
        /// </summary>
        private StateMode _currentState = StateMode.None;
        private string _progressMessage;
        private int _progressValue;
        private bool _isProgressIndeterminate;
        private VideoEncodingTemplate _selectedVideoEncodingTemplate;
        private string _mediaInfo;

        /// <summary>
        /// Throws ArgumentNullException for a null editor before the file name is checked, so a
        /// null editor wins over an empty file name.
        /// </summary>
        public PublishWindowViewModel(string filename, IVideoEditor video_editor, Action force_close_window)
        {
            _dispatcher = Application.Current.Dispatcher;

            _videoEditor = video_editor ?? throw new ArgumentNullException(nameof(video_editor));
            _forceCloseWindow = force_close_window;
            // Read once here; later changes in the editor's Exists are not seen by CanEdit.
            VideoEditorExists = _videoEditor.Exists;
            _results = new List<PublishResult>();

            // An empty string is rejected the same way as null, with ArgumentNullException.
            if (string.IsNullOrEmpty(filename)) throw new ArgumentNullException(nameof(filename));

            // The setter also runs ActualizeMediaInfo, so the source file is opened by the media
            // engine while the object is being constructed.
            SourceFileName = filename;

            // A null config, or null sections inside it, leaves the lists holding only their
            // defaults because every access below is null-conditional.
            var config = ConfigRepository.Load();

            VideoTemplates = new List<VideoTemplate> { _videoNoTemplate };

            if (config?.VideoTemplates != null)
            {
                // Configured templates are appended after the sentinel and sorted by name, so the
                // "no template" entry stays at index 0 and is the default selection.
                VideoTemplates.AddRange(config.VideoTemplates.OrderBy(x => x.Name));
            }

            SelectedVideoTemplate = _videoNoTemplate;

            VideoEncodingTemplates = new List<VideoEncodingTemplate>();

            if (config?.VideoEncodingTemplates != null)
            {
                // Highest resolution comes first, ties are broken by higher frame rate and then by
                // higher audio bit rate. For example, two templates with equal resolution at 50
                // and 25 fps are ordered 50 then 25, so the 50 fps one becomes the default.
                VideoEncodingTemplates.AddRange(config.VideoEncodingTemplates
                    .OrderByDescending(x => x.Resolution)
                    .ThenByDescending(x => x.FrameRate)
                    .ThenByDescending(x => x.AudioBitRate));
            }

            // With no configured encoding templates the selection is null, and CanEdit then stays
            // false.
            SelectedVideoEncodingTemplate = VideoEncodingTemplates.FirstOrDefault();

            SourceArchiveDirectory = config?.CommonSettings?.SourceArchiveDirectory;

            // Falls back to an empty string, which is passed as the initial directory of the save
            // dialog.
            _defaultRenderDirectory = config?.CommonSettings?.DefaultRenderDirectory ?? string.Empty;

            // Each command casts its parameter to Window, so the view must pass the owning window
            // as the command parameter or the cast throws.
            PublishCommand = new RelayCommand(window => Publish((Window)window), window => CanPublish());
            EditCommand = new RelayCommand(window => Edit((Window)window), window => CanEdit());
            SelectDestinationFilenameCommand = new RelayCommand(window => SelectDestinationFilename((Window)window));
            SelectSourceArchiveDirectoryCommand = new RelayCommand(window => SelectSourceArchiveDirectory((Window)window));

            IsWindowEnabled = true;
            // Because archiving is on by default, CanEdit requires a non-blank
            // SourceArchiveDirectory unless the user turns this option off.
            MoveSourceToArchive = true;
        }

        /// <summary>
        /// Like the other notifying properties below, the setter returns early on an equal value,
        /// so PropertyChanged fires only on a real change.
        /// </summary>
        public bool IsWindowEnabled
        {
            get => _isWindowEnabled;
            set
            {
                if (value == _isWindowEnabled)
                {
                    return;
                }

                _isWindowEnabled = value;
                OnPropertyChanged(nameof(IsWindowEnabled));
            }
        }

        public YouTubePublishSettingsViewModel YouTubeSettings { get; } = new YouTubePublishSettingsViewModel();

        public string Title
        {
            get => _title;
            set
            {
                if (value == _title)
                {
                    return;
                }

                _title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        public string Description
        {
            get => _description;
            set
            {
                if (value == _description)
                {
                    return;
                }

                _description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        public string SourceFileName
        {
            get => _sourceFileName;
            set
            {
                if (value == _sourceFileName)
                {
                    return;
                }

                _sourceFileName = value;
                // MediaInfo is recomputed before SourceFileName is announced, so bindings see the
                // new media description by the time the file name notification arrives.
                ActualizeMediaInfo();
                OnPropertyChanged(nameof(SourceFileName));
            }
        }

        /// <summary>
        /// Builds the one-line media summary from the media element that the Solrovan engine
        /// creates for the current source; a null or empty source leaves the previous summary
        /// untouched.
        /// </summary>
        private void ActualizeMediaInfo()
        {
            if (string.IsNullOrEmpty(SourceFileName))
            {
                return;
            }

            IMediaElem mediaFile = SolrovanEnvironment.MdbEngineImpl.CreateMediaElemFromFile(SourceFileName);
            // RealSize is treated as milliseconds and added to DateTime tick zero, so only the
            // time of day is formatted. For example, 3,723,000 ms gives 01:02:03, and a value of
            // 25 hours would show as 01:00:00.
            DateTime duration = new DateTime(0).AddMilliseconds(mediaFile.RealSize);
            // Produces text such as "1920x1080 25fps 48000Hz 01:02:03".
            MediaInfo = $"{mediaFile.VideoFmt.Width}x{mediaFile.VideoFmt.Height} {mediaFile.VideoFmt.FrameRate}fps {mediaFile.SamplingFrequency}Hz {duration:HH:mm:ss}";
        }

        public string MediaInfo
        {
            get => _mediaInfo;
            set
            {
                if (value == _mediaInfo)
                {
                    return;
                }

                _mediaInfo = value;
                OnPropertyChanged(nameof(MediaInfo));
            }
        }

        public string DestinationFilename
        {
            get => _destinationFilename;
            set
            {
                if (value == _destinationFilename)
                {
                    return;
                }

                _destinationFilename = value;
                OnPropertyChanged(nameof(DestinationFilename));
            }
        }

        public bool IsPreEdit
        {
            get => _isPreEdit;
            set
            {
                if (value == _isPreEdit)
                {
                    return;
                }

                _isPreEdit = value;
                OnPropertyChanged(nameof(IsPreEdit));
                // IsPreEdit feeds both CanEdit and CanPublish, so WPF is asked to re-query
                // CanExecute at once instead of waiting for its next input-driven requery.
                CommandManager.InvalidateRequerySuggested();
            }
        }

        public bool WasEdited
        {
            get => _wasEdited;
            set
            {
                if (value == _wasEdited)
                {
                    return;
                }

                _wasEdited = value;
                OnPropertyChanged(nameof(WasEdited));
            }
        }

        public bool IsEditingInProgress
        {
            get => _isEditingInProgress;
            set
            {
                if (value == _isEditingInProgress)
                {
                    return;
                }

                _isEditingInProgress = value;
                // Setting the flag to false clears ProgressMessage to null; in edit-then-publish,
                // EditTask clears it before PublishTask sets the publish message.
                ProgressMessage = value ? _editingInProgressMessage : null;
                OnPropertyChanged(nameof(IsEditingInProgress));
            }
        }

        public bool IsPublishInProgress
        {
            get => _isPublishInProgress;
            set
            {
                if (value == _isPublishInProgress)
                {
                    return;
                }

                _isPublishInProgress = value;
                ProgressMessage = value ? _publishInProgressMessage : null;
                OnPropertyChanged(nameof(IsPublishInProgress));
            }
        }

        public string ProgressMessage
        {
            get => _progressMessage;
            set
            {
                if (value == _progressMessage)
                {
                    return;
                }

                _progressMessage = value;
                OnPropertyChanged(nameof(ProgressMessage));
            }
        }

        public int ProgressValue
        {
            get => _progressValue;
            set
            {
                if (value == _progressValue)
                {
                    return;
                }

                _progressValue = value;
                OnPropertyChanged(nameof(ProgressValue));
            }
        }

        public bool IsProgressIndeterminate
        {
            get => _isProgressIndeterminate;
            set
            {
                if (value == _isProgressIndeterminate)
                {
                    return;
                }

                _isProgressIndeterminate = value;
                OnPropertyChanged(nameof(IsProgressIndeterminate));
            }
        }

        public bool IsYouTubePublished
        {
            get => _isYouTubePublished;
            set
            {
                if (value == _isYouTubePublished)
                {
                    return;
                }

                _isYouTubePublished = value;
                OnPropertyChanged(nameof(IsYouTubePublished));
            }
        }

        public bool VideoEditorExists { get; }

        public bool MoveSourceToArchive
        {
            get => _moveSourceToArchive;
            set
            {
                if (value == _moveSourceToArchive)
                {
                    return;
                }

                _moveSourceToArchive = value;
                OnPropertyChanged(nameof(MoveSourceToArchive));
            }
        }

        public string SourceArchiveDirectory
        {
            get => _sourceArchiveDirectory;
            set
            {
                if (value == _sourceArchiveDirectory)
                {
                    return;
                }

                _sourceArchiveDirectory = value;
                OnPropertyChanged(nameof(SourceArchiveDirectory));
            }
        }

        public bool IsVkPublished
        {
            get => _isVkPublished;
            set
            {
                if (value == _isVkPublished)
                {
                    return;
                }

                _isVkPublished = value;
                OnPropertyChanged(nameof(IsVkPublished));
            }
        }

        public List<VideoTemplate> VideoTemplates { get; }

        public VideoTemplate SelectedVideoTemplate
        {
            get => _selectedVideoTemplate;
            set
            {
                // The static Equals tolerates null on either side, which matters because
                // ChangeSourceAndRestoreSettings sets the selection to null.
                if (Equals(value, _selectedVideoTemplate))
                {
                    return;
                }

                _selectedVideoTemplate = value;
                OnPropertyChanged(nameof(SelectedVideoTemplate));
            }
        }

        public List<VideoEncodingTemplate> VideoEncodingTemplates { get; }

        public VideoEncodingTemplate SelectedVideoEncodingTemplate
        {
            get => _selectedVideoEncodingTemplate;
            set
            {
                if (Equals(value, _selectedVideoEncodingTemplate))
                {
                    return;
                }

                _selectedVideoEncodingTemplate = value;
                OnPropertyChanged(nameof(SelectedVideoEncodingTemplate));
            }
        }

        public ICommand EditCommand { get; }
        public ICommand PublishCommand { get; }
        public ICommand SelectDestinationFilenameCommand { get; }
        public ICommand SelectSourceArchiveDirectoryCommand { get; }

        /// <summary>
        /// Disables the window and picks the state from IsPreEdit. With pre-edit on, publishing
        /// runs only as a continuation of a fully completed EditTask.
        /// </summary>
        private void Publish(Window window)
        {
            IsWindowEnabled = false;
            IsProgressIndeterminate = true;
            _currentState = IsPreEdit ? StateMode.EditAndPublish : StateMode.OnlyPublish;
            _cancelTokenSource = new CancellationTokenSource();
            var token = _cancelTokenSource.Token;

            // OnlyOnRanToCompletion means PublishTask is skipped when EditTask faults or is
            // canceled. In EditAndPublish mode EditTask rethrows its errors for exactly this
            // reason.
            _backgroundTask = IsPreEdit
                ? Task.Run(async () => await EditTask(window, token).ContinueWith(task => PublishTask(window, token), TaskContinuationOptions.OnlyOnRanToCompletion), token)
                : Task.Run(async () => await PublishTask(window, token), token);
        }

        /// <summary>
        /// Edit-only run: EditTask shows the success box and resets the state itself, because
        /// _currentState is OnlyEdit.
        /// </summary>
        private void Edit(Window window)
        {
            IsWindowEnabled = false;
            _currentState = StateMode.OnlyEdit;
            _cancelTokenSource = new CancellationTokenSource();
            var token = _cancelTokenSource.Token;
            _backgroundTask = Task.Run(async () => { await EditTask(window, token); }, token);
        }

        /// <summary>
        /// Suggests the source file's own name in the configured render directory. An empty result,
        /// meaning the dialog was cancelled, keeps the current destination.
        /// </summary>
        private void SelectDestinationFilename(Window window)
        {
            using (new WindowHider(window))
            {
                string defaultFilename = Path.GetFileName(SourceFileName);
                var selectedFilename = VideoFileTypeHelper.SelectSaveFilename(window, null, _defaultRenderDirectory, defaultFilename);

                if (string.IsNullOrEmpty(selectedFilename))
                {
                    return;
                }

                // Exact string comparison rejects picking the source path itself as the render
                // target; a path that differs only in letter case is not caught here.
                if (selectedFilename == SourceFileName)
                {
                    MessageBox.Show(Resources.DestinationFileCannotBeTheSameAsSourceFile, Resources.Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }

                DestinationFilename = selectedFilename;
            }
        }

        /// <summary>
        /// An empty selection stores null, which disables Edit while MoveSourceToArchive is on.
        /// </summary>
        private void SelectSourceArchiveDirectory(Window window)
        {
            using (new WindowHider(window))
            {
                string selectedDir = CommonSettingsHelper.SelectDirectory(window, SourceArchiveDirectory);
                SourceArchiveDirectory = string.IsNullOrEmpty(selectedDir) ? null : selectedDir;
            }
        }

        /// <summary>
        /// Renders SourceFileName into DestinationFilename, optionally archives the original, then
        /// makes the rendered file the new source. In EditAndPublish mode every error is shown and
        /// rethrown so the publish continuation does not run; in OnlyEdit mode errors end at the
        /// message box.
        /// </summary>
        private async Task EditTask(Window window, CancellationToken token)
        {
            IsEditingInProgress = true;
            IsProgressIndeterminate = true;

            try
            {
                // Progress from the editor arrives through OnProgressUpdated, and the token lets
                // StopAsync cancel the render.
                await _videoEditor.EditAsync(
                    SelectedVideoEncodingTemplate,
                    Equals(SelectedVideoTemplate, _videoNoTemplate) ? null : SelectedVideoTemplate,
                    SourceFileName,
                    DestinationFilename,
                    OnProgressUpdated,
                    token);

                // Runs after the render and before the source swap, so it is the original input
                // file that gets moved.
                if (MoveSourceToArchive)
                {
                    await MoveSourceToArchiveExecute(window);
                }

                // From here on SourceFileName points at the rendered file, so a chained
                // PublishTask uploads the edited output.
                ChangeSourceAndRestoreSettings();

                // The success box appears only for an edit-only run; in edit-then-publish mode the
                // publish step reports the outcome instead.
                if (_currentState == StateMode.OnlyEdit)
                {
                    await _dispatcher.InvokeAsync(() =>
                    {
                        MessageBox.Show(window, Resources.EditingCompletedSuccessfully, Resources.Info, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    });
                }
            }
            catch (OperationCanceledException)
            {
                // A cancelled edit-only run ends silently, while in EditAndPublish mode the
                // exception is rethrown to skip the publish continuation.
                if (_currentState == StateMode.EditAndPublish)
                {
                    throw;
                }
            }
            catch (NewsCutListWasNotModifiedException)
            {
                // Shows the not-modified message, then rethrows only when a publish is chained.
                await _dispatcher.InvokeAsync(() =>
                {
                    return ShowErrorMessageBox(window, Resources.VideoWasNotModified);
                });

                if (_currentState == StateMode.EditAndPublish)
                {
                    throw;
                }
            }
            catch (CpMediaException e)
            {
                await _dispatcher.InvokeAsync(() =>
                {
                    // The exception's ErrorCode is cast to CpMediaExitCode and its description is
                    // logged. The log line also records source, destination and both templates
                    // serialized with Newtonsoft.Json.
                    string message = EnumHelper.GetDescription((CpMediaExitCode)e.ErrorCode);
                    string source = $"SourceFileName={SourceFileName}";
                    string destination = $"DestinationFilename={DestinationFilename}";
                    string videoTemplate = $"SelectedVideoTemplate={Newtonsoft.Json.JsonConvert.SerializeObject(SelectedVideoTemplate)}";
                    string videoEncodingTemplate = $"SelectedVideoEncodingTemplate={Newtonsoft.Json.JsonConvert.SerializeObject(SelectedVideoEncodingTemplate)}";
                    PluginLog.LogError($"CpMediaException: Message={message}: {source} {destination} {videoEncodingTemplate} {videoTemplate}");

                    ShowErrorMessageBox(window, Resources.ErrorDuringVideoRendering);
                });

                if (_currentState == StateMode.EditAndPublish)
                {
                    throw;
                }
            }
            catch (Exception e)
            {
                PluginLog.LogException(e);

                await _dispatcher.InvokeAsync(() =>
                {
                    return ShowErrorMessageBox(window, Resources.ErrorDuringVideoRendering);
                });

                if (_currentState == StateMode.EditAndPublish)
                {
                    throw;
                }
            }
            finally
            {
                // Runs on success and on every error path. The state is reset only for OnlyEdit,
                // so EditAndPublish keeps its state for the following PublishTask, which disables
                // the window again right away.
                IsEditingInProgress = false;
                IsProgressIndeterminate = true;
                if (_currentState == StateMode.OnlyEdit)
                {
                    _currentState = StateMode.None;
                }

                IsWindowEnabled = true;
            }
        }

        /// <summary>
        /// Editor progress callback; a value of -1 is ignored and leaves the bar as it is, while
        /// any other value switches the bar to determinate and shows that value.
        /// </summary>
        private void OnProgressUpdated(int progress_value)
        {
            if (progress_value == -1)
            {
                return;
            }

            IsProgressIndeterminate = false;
            ProgressValue = progress_value;
        }

        /// <summary>
        /// Leaves the view ready for a further step on the rendered file: the new source triggers a
        /// fresh media summary, pre-edit is turned off, and the template selection is cleared to
        /// null rather than the sentinel.
        /// </summary>
        private void ChangeSourceAndRestoreSettings()
        {
            SourceFileName = DestinationFilename;
            DestinationFilename = null;
            WasEdited = true;
            IsPreEdit = false;
            SelectedVideoTemplate = null;
            MoveSourceToArchive = true;
        }

        /// <summary>
        /// Errors are logged and shown but not rethrown, so a failed move does not stop EditTask
        /// from swapping the source. A null SourceArchiveDirectory makes Path.Combine throw, and
        /// that lands in this catch.
        /// </summary>
        private async Task MoveSourceToArchiveExecute(Window window)
        {
            try
            {
                if (SourceFileName == null) throw new ArgumentNullException(nameof(SourceFileName));

                string fileName = Path.GetFileName(SourceFileName);
                string newFileName = Path.Combine(SourceArchiveDirectory, fileName);

                // If the source already sits at the archive path, nothing is moved.
                if (SourceFileName == newFileName)
                {
                    return;
                }

                // A file with the same name already in the archive is deleted so the move
                // overwrites it instead of failing.
                if (File.Exists(newFileName))
                {
                    File.Delete(newFileName);
                }

                File.Move(SourceFileName, newFileName);
            }
            catch (Exception e)
            {
                PluginLog.LogException(e);
                await _dispatcher.InvokeAsync(() =>
                {
                    return ShowErrorMessageBox(window, Resources.ErrorMovingSourceFileToArchive);
                });
            }
        }

        /// <summary>
        /// Starts the selected uploads and waits for all of them, then shows the results window.
        /// The finally block restores the idle UI and resets the state whether the uploads succeed,
        /// fail or are cancelled, and cancellation itself is swallowed without any message.
        /// </summary>
        private async Task PublishTask(Window window, CancellationToken token)
        {
            // The window is disabled again here because a preceding EditTask re-enables it in its
            // finally block.
            IsPublishInProgress = true;
            IsProgressIndeterminate = false;
            ProgressValue = 0;
            IsWindowEnabled = false;

            try
            {
                List<Task> uploads = new List<Task>();

                if (IsYouTubePublished)
                {
                    // The upload task is started here and only awaited through Task.WhenAll, so
                    // its exceptions reach the catch blocks below.
                    uploads.Add(YouTubePublish(token));
                }

                if (IsVkPublished)
                {
                    throw new NotImplementedException();
                }

                await Task.WhenAll(uploads);

                // Runs on the UI thread. If any result carries an exception, the results are
                // cleared and the window stays open so the user can try again; otherwise the
                // window is force-closed.
                await _dispatcher.InvokeAsync(() =>
                {
                    new ResultsWindow
                    {
                        Owner = window,
                        Icon = window.Icon,
                        DataContext = new ResultsWindowViewModel(_results)
                    }.ShowDialog();

                    if (_results.Any(x => x.Exception != null))
                    {
                        _results.Clear();
                        return;
                    }

                    _forceCloseWindow();
                });
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception e)
            {
                PluginLog.LogException(e);
                await _dispatcher.InvokeAsync(() =>
                {
                    return ShowErrorMessageBox(window, Resources.ErrorDuringPublishing);
                });
            }
            finally
            {
                // Shared exit for success, failure and cancellation: the progress bar goes back to
                // indeterminate at 0, the state returns to None and the window is re-enabled.
                IsPublishInProgress = false;
                ProgressValue = 0;
                IsProgressIndeterminate = true;
                _currentState = StateMode.None;
                IsWindowEnabled = true;
            }
        }

        /// <summary>
        /// Authorizes with Google for the selected profile's user id, using the configured secrets
        /// file and token store, and honors the cancellation token. It then uploads SourceFileName
        /// with the title, description and YouTube settings.
        /// </summary>
        private async Task YouTubePublish(CancellationToken token)
        {
            var credential = await GoogleAuthorizationHelper.AuthorizeAsync(
                YouTubeSettings.SelectedPublishProfile.UserId,
                ConfigRepository.GetSecretsPath(),
                ConfigRepository.GetFileStoreDirectory(),
                token);

            // The publisher is disposed once the upload has finished or thrown.
            using (var publisher = new YouTubePublisher(credential))
            {
                var videoFile = new YouTubeVideoFile
                {
                    Filename = SourceFileName,
                    Name = Title,
                    Description = Description,
                    PrivacyStatus = YouTubeSettings.SelectedPrivacyStatus,
                    CategoryId = YouTubeSettings.SelectedCategory.Key,
                    Tags = YouTubeSettings.Tags.SplitByComma().ToList()
                };

                await publisher.PublishAsync(
                    videoFile,
                    result =>
                    {
                        // Both callbacks tag their data with the hosting type so that results are
                        // grouped per service in _results.
                        OnProgressChanged(result, HostingType.YouTube);
                    },
                    url =>
                    {
                        OnUrlReceived(url, HostingType.YouTube);
                    },
                    token);
            }
        }

        /// <summary>
        /// Maps upload status to UI state: while uploading it converts bytes sent into a
        /// percentage, and on failure it logs the exception and stores it in the entry for this
        /// hosting type.
        /// </summary>
        private void OnProgressChanged(UploadResult result, HostingType hosting_type)
        {
            // The file size is read again on every callback, from the current SourceFileName.
            long fileSize = new FileInfo(SourceFileName).Length;

            switch (result.Status)
            {
                case UploadStatus.Uploading:
                    {
                        // Computed in long arithmetic before the cast; for example 50,000,000
                        // bytes sent of a 200,000,000 byte file gives 25.
                        ProgressValue = (int)(result.BytesSent * 100 / fileSize);
                        break;
                    }
                case UploadStatus.Failed:
                    {
                        // Finds the entry for this hosting type, or appends a new one, so that
                        // repeated failures update a single entry.
                        var publishResult = _results.FirstOrDefault(x => x.HostingType == hosting_type);

                        if (publishResult == null)
                        {
                            publishResult = new PublishResult();
                            _results.Add(publishResult);
                        }

                        PluginLog.LogException(result.Exception);
                        publishResult.Exception = result.Exception;
                        break;
                    }
                case UploadStatus.NotStarted:
                case UploadStatus.Starting:
                case UploadStatus.Completed:
                    break;
                default:
                    // Any status not listed above throws.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Stores the published video URL on the entry for the hosting type, creating the entry
        /// first when none exists yet.
        /// </summary>
        private void OnUrlReceived(string url, HostingType hosting_type)
        {
            var publishResult = _results.FirstOrDefault(x => x.HostingType == hosting_type);

            if (publishResult == null)
            {
                publishResult = new PublishResult();
                _results.Add(publishResult);
            }

            publishResult.Url = url;
        }

        /// <summary>
        /// Publish is allowed only with a non-blank title, at least one service selected and valid
        /// YouTube settings when YouTube is chosen. With pre-edit on, every edit precondition must
        /// also hold.
        /// </summary>
        private bool CanPublish()
        {
            if (IsPreEdit && !CanEdit())
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(Title))
            {
                return false;
            }

            if (!IsPublishServiceSelected)
            {
                return false;
            }

            if (IsYouTubePublished && !YouTubeSettings.IsValid())
            {
                return false;
            }

            // Publish stays disabled whenever IsVkPublished is set, even when YouTube is selected
            // too.
            if (IsVkPublished)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Edit is allowed only with pre-edit on, an existing editor, a destination file and an
        /// encoding template. Archiving, when on, also needs a non-blank archive directory.
        /// </summary>
        private bool CanEdit()
        {
            if (!IsPreEdit)
            {
                return false;
            }

            if (!VideoEditorExists)
            {
                return false;
            }

            if (string.IsNullOrEmpty(DestinationFilename))
            {
                return false;
            }

            if (SelectedVideoEncodingTemplate == null)
            {
                return false;
            }

            if (MoveSourceToArchive && string.IsNullOrWhiteSpace(SourceArchiveDirectory))
            {
                return false;
            }

            return true;
        }

        private bool IsPublishServiceSelected => IsYouTubePublished || IsVkPublished;

        /// <summary>
        /// Returns the MessageBoxResult so it can be used as the result of the InvokeAsync lambdas
        /// that call it.
        /// </summary>
        private static MessageBoxResult ShowErrorMessageBox(Window owner_window, string error_message)
        {
            return MessageBox.Show(owner_window, error_message, Resources.Error, MessageBoxButton.OK, MessageBoxImage.Hand);
        }

        /// <summary>
        /// Cancels the running task and waits for it to finish, swallowing any exception including
        /// cancellation, then disposes and clears the token source. With no task running it returns
        /// without touching the source.
        /// </summary>
        private async Task StopAsync()
        {
            if (_backgroundTask == null)
            {
                return;
            }

            try
            {
                _cancelTokenSource?.Cancel();
                await _backgroundTask;
            }
            catch
            {
            }
            finally
            {
                _backgroundTask = null;
                _cancelTokenSource?.Dispose();
                _cancelTokenSource = null;
            }
        }

        /// <summary>
        /// The _disposed flag makes repeated calls do nothing. StopAsync is started on the thread
        /// pool and not awaited, so Dispose returns before the background work has stopped.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                Task.Run(async () => await StopAsync());
            }

            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// None means idle. OnlyEdit and OnlyPublish come from the Edit and Publish commands, and
        /// EditAndPublish is a Publish with pre-edit on, where EditTask rethrows its errors.
        /// </summary>
        private enum StateMode
        {
            None,
            OnlyEdit,
            OnlyPublish,
            EditAndPublish
        }
    }
}
