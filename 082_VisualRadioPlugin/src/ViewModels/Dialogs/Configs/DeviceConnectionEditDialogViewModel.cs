/*
 * A view-model for the dialog that adds or edits one camera connection config: it checks the
 * fields, refuses to save a connection whose hash matches another config's, and offers a "check
 * connection" command. For Visca and TeleView a successful driver connect is not enough; a
 * background task must read the pan-tilt position, and it can first try camera ids 1 to 7. The
 * flag _isConnected is shared between that task and AfterCheckConnection, which runs back on the
 * UI dispatcher. While IsConnectionInProgress is true, CheckViewModel returns false, so both the
 * check command and saving stay blocked until AfterCheckConnection clears it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using CommonUtils;
using VisualRadioPlugin.BL.Components.Specific.Devices.Utils;
using VisualRadioPlugin.BL.Models.Configs.DeviceConfigs;
using VisualRadioPlugin.Drivers;
using VisualRadioPlugin.Drivers.Visca;
using VisualRadioPlugin.Properties;
using VisualRadioPlugin.Utils;
using WpfUtils.Notifiers;
using WpfUtils.Windows.BaseViewModels.Dialogs;

namespace VisualRadioPlugin.ViewModels.Dialogs.Configs
{
    /// <summary>
    /// Вью-модель диалога настройки параметров подключения Device.
    /// </summary>
    public class DeviceConnectionEditDialogViewModel : BaseEditorDialogViewModel
    {
        #region private members

        /// <summary>
        /// Существующие хэши конфигурации подключения.
        /// </summary>
        private readonly List<int> _existConnectionHashes;

        /// <summary>
        /// Модель конфигрурации устройства.
        /// </summary>
        private DeviceConfig _deviceConfigModel;

        /// <summary>
        /// Заголовок поля "Имя".
        /// </summary>
        private string _nameLabel;

        /// <summary>
        /// Автоопределение номера камеры.
        /// </summary>
        private bool _tryToDetectAutomatically;

        /// <summary>
        /// Соединение выполнено успешно.
        /// </summary>
        private bool _isConnected;

        /// <summary>
        /// Выполняется попытка соединения.
        /// </summary>
        private bool _isConnectionInProgress;

        /// <summary>
        /// Токен отмены ожидания команды.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        #endregion

        #region Ctor

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="model_config">Модель конфигурации устройства</param>
        /// <param name="device_configs">Существующие настройки подключения</param>
        public DeviceConnectionEditDialogViewModel(IEnumerable<DeviceConfig> device_configs, DeviceConfig model_config = null)
        {
            // Connection hashes of every config passed in; ViewModelToModel compares the edited
            // config against this list to catch duplicates.
            _existConnectionHashes = device_configs.Select(x => x.GetConnectionHashCode()).ToList();

            // A null config means a new device is being added, so a config is created with Visca
            // as the default protocol.
            if (model_config == null)
            {
                DeviceConfigModel = new DeviceConfig
                {
                    Name = Resources.NewCamera,
                    ProtocolType = CameraProtocolType.Visca
                };
            }
            else
            {
                DeviceConfigModel = model_config;
                // When editing, the config's own hash is removed so an unchanged config does not
                // clash with itself. List.Remove drops only the first match, so if another config
                // has the same hash it still counts as a duplicate.
                _existConnectionHashes.Remove(model_config.GetConnectionHashCode());
            }

            CameraProtocolTypes = new List<CameraProtocolType>
            {
                CameraProtocolType.Visca,
                CameraProtocolType.TeleView,
                CameraProtocolType.ViscaJvc,
                CameraProtocolType.Panasonic,
                CameraProtocolType.Emulation,
            };

            // The title is chosen by whether a config was passed in, not by its contents.
            WindowTitle = model_config == null ? Resources.AddDeviceConfig : Resources.EditDeviceConfig;
            // Must run after DeviceConfigModel is set, because the label depends on its
            // ProtocolType.
            SetNameLabel();

            // CheckViewModel serves as the can-execute check, so the button is disabled while
            // required fields are invalid or a check is running.
            CheckConnectionCommand = new RelayCommand(CheckConnection, CheckViewModel);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Типы протоколов.
        /// </summary>
        public List<CameraProtocolType> CameraProtocolTypes { get; }

        /// <summary>
        /// Модель конфигрурации устройства.
        /// </summary>
        public DeviceConfig DeviceConfigModel
        {
            get => _deviceConfigModel;
            set
            {
                // The guard avoids unsubscribing and resubscribing the same instance.
                if (Equals(value, _deviceConfigModel))
                    return;

                // The handler is detached from the old config so its later edits no longer touch
                // this dialog.
                if (_deviceConfigModel != null)
                    _deviceConfigModel.PropertyChanged -= ConfigPropertyChanged;

                _deviceConfigModel = value;

                // Any change to a config field re-runs SetNameLabel and raises a change for
                // DeviceConfigModel.
                if (_deviceConfigModel != null)
                    _deviceConfigModel.PropertyChanged += ConfigPropertyChanged;

                OnPropertyChanged("DeviceConfigModel");
            }
        }

        /// <summary>
        /// Изменение полекй конфигурации камеры. Обновления состояния кнопок.
        /// </summary>
        private void ConfigPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The label depends on ProtocolType, but it is recomputed on every property change
            // because the event's property name is not checked.
            SetNameLabel();
            OnPropertyChanged("DeviceConfigModel");
        }

        /// <summary>
        /// Признак, что необходимо автоматически определить номер камеры.
        /// </summary>
        public bool TryToDetectAutomatically
        {
            get => _tryToDetectAutomatically;
            set
            {
                if (value == _tryToDetectAutomatically)
                    return;
                _tryToDetectAutomatically = value;
                OnPropertyChanged("TryToDetectAutomatically");
            }
        }

        /// <summary>
        /// Заголовок поля "Имя".
        /// </summary>
        public string NameLabel
        {
            get => _nameLabel;
            private set
            {
                if (value == _nameLabel)
                    return;
                _nameLabel = value;
                OnPropertyChanged("NameLabel");
            }
        }

        /// <summary>
        /// Устанавливает заголовок поля "Имя".
        /// </summary>
        private void SetNameLabel()
        {
            var label = Resources.NameDD;

            // Only the Emulation protocol gets a hint appended to the label; any other protocol,
            // or a null model, keeps the plain label.
            NameLabel = DeviceConfigModel != null && DeviceConfigModel.ProtocolType == CameraProtocolType.Emulation
                ? $"{label} ({Resources.ToTestABadConnectionEnter} 'test_bad_connection')"
                : label;
        }

        /// <summary>
        /// Выполняется проверка соединения.
        /// </summary>
        public bool IsConnectionInProgress
        {
            get => _isConnectionInProgress;
            set
            {
                if (value == _isConnectionInProgress)
                    return;
                _isConnectionInProgress = value;
                OnPropertyChanged("IsConnectionInProgress");
            }
        }

        #region Commands

        /// <summary>
        /// Команда "Проверить подключение".
        /// </summary>
        public ICommand CheckConnectionCommand { get; set; }

        /// <summary>
        /// Проверка соединения.
        /// </summary>
        private void CheckConnection()
        {
            // Setting this makes CheckViewModel return false, which disables the command and
            // saving until AfterCheckConnection resets it.
            IsConnectionInProgress = true;
            _isConnected = false; // сброс перед проверкой
            try
            {
                bool is_connected;
                // This driver is disposed when the using block ends; the Visca probes later build
                // and dispose their own drivers.
                using (var driver = DeviceDriverFactory.Build(DeviceConfigModel, new LocalCallBackReceiver()))
                {
                    // A null driver ends the check right away with _isConnected still false, so
                    // the error message is shown.
                    if (driver == null)
                    {
                        AfterCheckConnection();
                        return;
                    }

                    is_connected = driver.IsConnected();
                }

                // For Visca and TeleView, IsConnected alone is not accepted as success; success is
                // set only when TryGetPanTiltPosition gets a reply.
                if (is_connected && (DeviceConfigModel.ProtocolType == CameraProtocolType.Visca ||
                                     DeviceConfigModel.ProtocolType == CameraProtocolType.TeleView))
                {
                    // The 10-second limit covers the whole probe, including auto-detection; on
                    // timeout the OperationCanceledException is caught and ignored.
                    _cancellationTokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(10));
                    var token = _cancellationTokenSource.Token;
                    // The task is not awaited, so CheckConnection returns at once while
                    // IsConnectionInProgress stays true until the finally block runs.
                    Task.Run(async () =>
                    {
                        try
                        {
                            await ViscaTask(token);
                        }
                        catch (OperationCanceledException)
                        {
                            //Ignore
                        }
                        catch (Exception e)
                        {
                            PluginLog.LogException(e);
                        }
                        finally
                        {
                            // AfterCheckConnection changes bound properties and shows a
                            // MessageBox, so it is sent to the UI dispatcher; being in finally, it
                            // runs after success, timeout or error alike.
                            await Application.Current.Dispatcher.InvokeAsync(AfterCheckConnection);
                        }
                    },token).ConfigureAwait(false);
                }
                else
                {
                    // For the other protocols, the driver's IsConnected result is the final
                    // answer.
                    _isConnected = is_connected;
                    AfterCheckConnection();
                }
            }
            catch (Exception e)
            {
                // An exception from the factory or the driver is logged and reported as a failed
                // connection.
                PluginLog.LogException(e);
                AfterCheckConnection();
            }
        }

        /// <summary>
        /// Вызывается после проверки соединения.
        /// </summary>
        private void AfterCheckConnection()
        {
            // The auto-detect option is cleared after every check, so each detection must be asked
            // for again.
            IsConnectionInProgress = false;
            TryToDetectAutomatically = false;
            // The message is picked from _isConnected, which the background probe may have set.
            MessageBox.Show(CurrentWindow, _isConnected
                    ? Resources.ConnectionEstablished
                    : Resources.ConnectionError, Resources.Information, MessageBoxButton.OK,
                MessageBoxImage.Asterisk);
        }

        /// <summary>
        /// Выполняет проверку соединения по протоколу Visca.
        /// </summary>
        private async Task ViscaTask(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            if (TryToDetectAutomatically)
            {
                // Candidates are clones with CameraId 1 to 7 and are built lazily, so TakeWhile
                // checks _isConnected before each one. For example, if the camera answers at id 3,
                // ids 1, 2 and 3 are probed, then the loop stops.
                var candidate_configs = Enumerable.Range(1, 7)
                    .Select(i =>
                    {
                        var candidate_config = DeviceConfigModel.CloneConfig();
                        candidate_config.CameraId = i;
                        return candidate_config;
                    })
                    .TakeWhile(candidate_config => !_isConnected);

                foreach (var candidate_config in candidate_configs)
                {
                    // Checked before each candidate so a timeout stops the search between probes.
                    token.ThrowIfCancellationRequested();
                    await TryGetPanTiltPosition(candidate_config, token).ConfigureAwait(false);
                }
            }

            // The current model is probed in every case. After a successful detection its CameraId
            // already holds the found id, so that id is probed again; without auto-detection this
            // is the only probe.
            await TryGetPanTiltPosition(DeviceConfigModel.CloneConfig(), token).ConfigureAwait(false);
        }

        /// <summary>
        /// Пытается получить положение камерси.
        /// </summary>
        private async Task TryGetPanTiltPosition(DeviceConfig config, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            // A separate driver is built for each candidate config and disposed after its probe.
            using (var driver = DeviceDriverFactory.Build(config, new LocalCallBackReceiver()))
            {
                if (driver != null && driver.IsConnected())
                {
                    // This path is reached only for Visca and TeleView configs.
                    var visca_driver = (ViscaCameraDriver) driver;
                    // The 300 ms wait can be cut short by the token, which also ends the probe
                    // with OperationCanceledException.
                    await Task.Delay(300, token); //ожидание для ответа ptz команды
                    if (visca_driver.TryGetPanTiltPosition())
                    {
                        // The detected id is written into the edited model, so it is saved with
                        // the dialog.
                        _isConnected = true;
                        DeviceConfigModel.CameraId = config.CameraId;
                    }
                }
            }
        }

        #endregion

        #endregion

        #region BaseEditorDialog implementation

        /// <summary>
        /// Заголовок окна.
        /// </summary>
        public sealed override string WindowTitle { get; set; }

        /// <summary>
        /// Конвертировать модель в ViewModel.
        /// </summary>
        protected override void ModelToViewModel()
        {
        }

        /// <summary>
        /// Проверить ViewModel перед конвертацией в модель.
        /// </summary>
        /// <returns>true - проверка пройдена</returns>
        protected override bool CheckViewModel()
        {
            // Saving is refused while a connection check is running.
            if (IsConnectionInProgress)
                return false;

            if (string.IsNullOrWhiteSpace(DeviceConfigModel.Name))
                return false;

            // Port is stored as a string and must parse as an int.
            if (!int.TryParse(DeviceConfigModel.Port, out var _))
                return false;

            if (string.IsNullOrWhiteSpace(DeviceConfigModel.IpAddress))
                return false;

            // CameraId 0 is rejected only for Visca and TeleView; the other protocols accept it.
            if (0 == DeviceConfigModel.CameraId)
            {
                if (DeviceConfigModel.ProtocolType == CameraProtocolType.Visca ||
                    DeviceConfigModel.ProtocolType == CameraProtocolType.TeleView)
                    return false;
            }


            return true;
        }

        /// <summary>
        /// Конвертировать ViewModel в модель.
        /// </summary>
        /// <returns>true - конвертация прошла успешно</returns>
        protected override bool ViewModelToModel()
        {
            // Duplicates are found by connection hash only. If another config with the same
            // connection settings is already listed, the warning is shown and false keeps the
            // dialog from applying the change.
            if (!_existConnectionHashes.Contains(DeviceConfigModel.GetConnectionHashCode()))
                return true;

            MessageBox.Show(CurrentWindow, Resources.DeviceWithCurrentConnectionSettingsIsAlreadyExist, Resources.Warning, MessageBoxButton.OK);
            return false;
        }

        /// <summary>
        /// Произошло освобождение неуправляемых ресурсов.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (!disposing)
                return;

            // The cancellation source from the last check is disposed and cleared when the dialog
            // is disposed.
            _cancellationTokenSource?.Dispose();
            _cancellationTokenSource = null;
        }

        #endregion
    }
}
