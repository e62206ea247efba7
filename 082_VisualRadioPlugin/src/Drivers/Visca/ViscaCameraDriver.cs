/*
 * Drives a PTZ camera over VISCA. Each public call either builds a packet with ViscaPacketHelper
 * and hands it to the IViscaExplorer, or reads a reply and copies it into the shared ViscaCamera
 * model. Pan, tilt, zoom and focus steps are sent asynchronously at speeds stored on that model.
 * Reads, presets and white balance wait for a synchronous reply whose Results bytes are decoded
 * here. Results go to the ICallbackReceived, and exposure-mode reads can be held with
 * PrepareStateCache and ReleaseStateCache so that a burst of getters sends a single query.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace VisualRadioPlugin.Drivers.Visca
{
	public class ViscaCameraDriver : IDeviceDriver, IDisposable
	{
		#region Constants

		public const int CAMERA_MAX_ADDRESS = 7;

		/// <summary>
		/// Text that GetCustomValue returns when the current exposure mode sets the requested value
		/// automatically, so there is no number to read from the camera.
		/// </summary>
		private const string AUTO_LABEL = "Auto";

		#endregion

		#region Fields

		/// <summary>
		/// Receives command outcomes. It is used both through CallbackReceivedHelper and through
		/// SendCallbackResult, which posts to the thread pool.
		/// </summary>
		private readonly ICallbackReceived m_CallbackReceived;

		/// <summary>
		/// Local model of the camera. It holds the cached exposure, focus and white balance modes
		/// and the pan, tilt, zoom and focus speeds that the motion commands read. Several methods
		/// decide from this cache alone, without asking the camera.
		/// </summary>
		private readonly ViscaCamera m_Camera;

		/// <summary>
		/// Transport for packets. SendAsyncCommand is used where no reply is parsed.
		/// SendSyncCommand returns a ViscaResult whose Results array is decoded by byte index. The
		/// driver disposes it in Dispose, so the driver owns it.
		/// </summary>
		private readonly IViscaExplorer m_ViscaExplorer;

		/// <summary>
		/// While true, the exposure getters skip the camera query and trust
		/// m_Camera.AutomaticExposureMode. It is volatile so that a flag set on one thread is seen
		/// by getters running on another.
		/// </summary>
		private volatile bool m_UseCameraStateCache;

		#endregion

		#region Constructor

		public ViscaCameraDriver(ICallbackReceived callback, ViscaCamera camera, IViscaExplorer visca_explorer)
		{
			m_CallbackReceived = callback;
			m_ViscaExplorer = visca_explorer;
			m_Camera = camera;
		}

		#endregion

		#region BaseCameraDriver

		public BaseCamera GetActiveCamera()
		{
			return m_Camera;
		}

		public State GetPowerState()
		{
			return State.On;
		}

		public void SetPower(State power)
		{
		}

		/// <summary>
		/// Values other than Auto and Manual return before any packet or callback is sent. For the
		/// two handled values, IsFullAuto is updated before the packet goes out.
		/// </summary>
		public void SetStateMode(StateMode stateMode)
		{
			switch (stateMode)
			{
				case StateMode.Auto:
					m_Camera.IsFullAuto = true;
					break;
				case StateMode.Manual:
					m_Camera.IsFullAuto = false;
					break;
				default:
					return;
			}

			ViscaPacket packet = ViscaPacketHelper.PrepareStateModePacket(stateMode);
			m_ViscaExplorer.SendAsyncCommand(packet);

			SendCallbackResult(new CmdResult(DeviceCommand.StateMode, DeviceCommandResult.CommandComplete));
		}

		/// <summary>
		/// Refreshes the exposure mode from the camera unless the state cache is active. Every mode
		/// other than FullAuto, including the iris and shutter priority modes, is reported as
		/// Manual.
		/// </summary>
		public StateMode GetStateMode()
		{
			if (!m_UseCameraStateCache)
				ReadCameraAutomaticExposureMode();

			if (m_Camera.AutomaticExposureMode != CameraAutomaticExposureMode.FullAuto)
				return StateMode.Manual;
			else
				return StateMode.Auto;
		}

		#endregion

		#region IPtzCameraDriver

		/// <summary>
		/// Up and Down are checked against the cached exposure mode and are not refreshed here, so
		/// a stale cache can reject or allow a step. Manual switches the camera to iris priority.
		/// Auto is always answered as disabled.
		/// </summary>
		public void SetIris(CameraIrisType irisType)
		{
			switch (irisType)
			{
				case CameraIrisType.Up:
				case CameraIrisType.Down:
					// Iris steps make sense only when the iris is not driven automatically. That
					// holds in Manual or IrisPriority. Any other mode reports the command as
					// disabled and sends nothing.
					if (m_Camera.AutomaticExposureMode != CameraAutomaticExposureMode.Manual &&
						m_Camera.AutomaticExposureMode != CameraAutomaticExposureMode.IrisPriority)
					{
						CallbackReceivedHelper.SendDeviceDisabledCommand(m_CallbackReceived, DeviceCommand.Iris);
						return;
					}

					ViscaPacket packet = ViscaPacketHelper.PrepareIrisPacket(irisType);
					m_ViscaExplorer.SendAsyncCommand(packet);

					CallbackReceivedHelper.SendCompleteCommand(m_CallbackReceived, DeviceCommand.Iris);
					break;
				case CameraIrisType.Auto:
					CallbackReceivedHelper.SendDeviceDisabledCommand(m_CallbackReceived, DeviceCommand.Iris);
					break;
				case CameraIrisType.Manual:
					ViscaPacket irisPriorityPacket = ViscaPacketHelper.PrepareIrisPriorityPacket();
					m_ViscaExplorer.SendAsyncCommand(irisPriorityPacket);

					CallbackReceivedHelper.SendCompleteCommand(m_CallbackReceived, DeviceCommand.Iris);
					break;
				default:
					throw new ArgumentOutOfRangeException("irisType", irisType, null);
			}
		}

		/// <summary>
		/// Only IrisPriority counts as a manually set iris. Manual exposure also reports Auto here,
		/// because the check is on that single mode.
		/// </summary>
		public CameraIrisType GetIris()
		{
			if (!m_UseCameraStateCache)
				ReadCameraAutomaticExposureMode();

			if (m_Camera.AutomaticExposureMode != CameraAutomaticExposureMode.IrisPriority)
				return CameraIrisType.Auto;
			else
				return CameraIrisType.Manual;
		}

		/// <summary>
		/// Same structure as SetIris with shutter priority in place of iris priority. Steps need
		/// Manual or ShutterPriority, Auto is rejected, and Manual sends the shutter-priority
		/// packet.
		/// </summary>
		public void SetShutter(CameraShutterType shutterType)
		{
			switch (shutterType)
			{
				case CameraShutterType.Up:
				case CameraShutterType.Down:
					if (m_Camera.AutomaticExposureMode != CameraAutomaticExposureMode.Manual &&
						m_Camera.AutomaticExposureMode != CameraAutomaticExposureMode.ShutterPriority)
					{
						CallbackReceivedHelper.SendDeviceDisabledCommand(m_CallbackReceived, DeviceCommand.Shutter);
						return;
					}

					ViscaPacket packet = ViscaPacketHelper.PrepareShutterPacket(shutterType);
					m_ViscaExplorer.SendAsyncCommand(packet);

					CallbackReceivedHelper.SendCompleteCommand(m_CallbackReceived, DeviceCommand.Shutter);
					break;
				case CameraShutterType.Auto:
					CallbackReceivedHelper.SendDeviceDisabledCommand(m_CallbackReceived, DeviceCommand.Shutter);
					break;
				case CameraShutterType.Manual:
					ViscaPacket shutterPriorityPacket = ViscaPacketHelper.PrepareShutterPriorityPacket();
					m_ViscaExplorer.SendAsyncCommand(shutterPriorityPacket);

					CallbackReceivedHelper.SendCompleteCommand(m_CallbackReceived, DeviceCommand.Shutter);
					break;
				default:
					throw new ArgumentOutOfRangeException("shutterType", shutterType, null);
			}
		}

		public CameraShutterType GetShutter()
		{
			if (!m_UseCameraStateCache)
				ReadCameraAutomaticExposureMode();

			if (m_Camera.AutomaticExposureMode != CameraAutomaticExposureMode.ShutterPriority)
				return CameraShutterType.Auto;
			else
				return CameraShutterType.Manual;
		}

		/// <summary>
		/// Gain steps are allowed only in full Manual exposure. Auto and Manual requests are both
		/// answered as disabled because no gain-mode packet is sent.
		/// </summary>
		public void SetGain(CameraGainType gainType)
		{
			switch (gainType)
			{
				case CameraGainType.Up:
				case CameraGainType.Down:
					if (m_Camera.AutomaticExposureMode != CameraAutomaticExposureMode.Manual)
					{
						CallbackReceivedHelper.SendDeviceDisabledCommand(m_CallbackReceived, DeviceCommand.Gain);
						return;
					}

					ViscaPacket packet = ViscaPacketHelper.PrepareGainPacket(gainType);
					m_ViscaExplorer.SendAsyncCommand(packet);

					CallbackReceivedHelper.SendCompleteCommand(m_CallbackReceived, DeviceCommand.Gain);

					break;
				case CameraGainType.Auto:
				case CameraGainType.Manual:
					CallbackReceivedHelper.SendDeviceDisabledCommand(m_CallbackReceived, DeviceCommand.Gain);
					break;
				default:
					throw new ArgumentOutOfRangeException("gainType", gainType, null);
			}
		}

		/// <summary>
		/// Always reports Auto whatever the camera state. The gain number itself is read by
		/// GetCustomValue.
		/// </summary>
		public CameraGainType GetGain()
		{
			return CameraGainType.Auto;
		}

		/// <summary>
		/// Near, far and stop steps are refused while auto focus is on. Mode changes send the
		/// packet and update the cached flag. Steps use the focus speed stored on the camera model.
		/// Any other focus type sends nothing.
		/// </summary>
		public void SetFocus(CameraFocusType focus_type)
		{
			if (m_Camera.IsFocusAuto)
				if (focus_type == CameraFocusType.Up || focus_type == CameraFocusType.Down || focus_type == CameraFocusType.Stop)
				{
					CallbackReceivedHelper.SendDeviceDisabledCommand(m_CallbackReceived, DeviceCommand.Focus);
					return;
				}

			if (focus_type == CameraFocusType.Auto || focus_type == CameraFocusType.Manual)
			{
				bool auto = (focus_type == CameraFocusType.Auto);
				ViscaPacket packet = ViscaPacketHelper.PrepareFocusModePacket(auto);
				m_ViscaExplorer.SendAsyncCommand(packet);

				m_Camera.IsFocusAuto = auto;

				SendCallbackResult(new CmdResult(DeviceCommand.Focus, DeviceCommandResult.CommandComplete));

				return;
			}

			// The speed is read before the branch, so SetSpeed(FocusSpeed, n) must come earlier
			// for the step to use n.
			int speed = m_Camera.GetEngineValue(CameraEngineType.FocusSpeed).Value;
			if (focus_type == CameraFocusType.Up)
			{
				ViscaPacket packet = ViscaPacketHelper.PrepareFocusNearSpeedPacket(speed);
				m_ViscaExplorer.SendAsyncCommand(packet);
			}
			else if (focus_type == CameraFocusType.Down)
			{
				ViscaPacket packet = ViscaPacketHelper.PrepareFocusFarSpeedPacket(speed);
				m_ViscaExplorer.SendAsyncCommand(packet);
			}
			else if (focus_type == CameraFocusType.Stop)
			{
				ViscaPacket packet = ViscaPacketHelper.PrepareFocusStopPacket();
				m_ViscaExplorer.SendAsyncCommand(packet);
			}
		}

		/// <summary>
		/// Queries the focus mode. A reply with at least three bytes updates the cache, and a byte
		/// value of 3 at index 2 means manual while any other value means auto. With no usable
		/// reply, the previous cached flag is returned unchanged.
		/// </summary>
		public CameraFocusType GetFocus()
		{
			ViscaPacket packet = ViscaPacketHelper.PrepareGetFocusModePacket();
			ViscaResult result = m_ViscaExplorer.SendSyncCommand(packet);

			if (result != null && result.Results?.Length >= 3)
			{
				byte auto = result.Results[2];
				m_Camera.IsFocusAuto = auto != 3;
			}

			return m_Camera.IsFocusAuto ? CameraFocusType.Auto : CameraFocusType.Manual;
		}

		/// <summary>
		/// Mode values are sent synchronously and stored on the model. Red and blue gain steps are
		/// sent only while the cached mode is ColorTemperature. Unlisted values return with no
		/// packet and no callback. Both sent paths end with one WhiteBalance complete callback.
		/// </summary>
		public void SetWhiteBalance(CameraWhiteBalanceType wb_type)
		{
			switch (wb_type)
			{
				case CameraWhiteBalanceType.Auto:
				case CameraWhiteBalanceType.Indoor:
				case CameraWhiteBalanceType.Outdoor:
				case CameraWhiteBalanceType.Manual:
				case CameraWhiteBalanceType.ColorTemperature:
					ViscaPacket packet = ViscaPacketHelper.PrepareWhiteBalanceModePacket(wb_type);
					m_ViscaExplorer.SendSyncCommand(packet);

					m_Camera.WhiteBalanceMode = wb_type;
					break;
				case CameraWhiteBalanceType.RGainUp:
				case CameraWhiteBalanceType.RGainDown:
				case CameraWhiteBalanceType.BGainUp:
				case CameraWhiteBalanceType.BGainDown:
					if (m_Camera.WhiteBalanceMode != CameraWhiteBalanceType.ColorTemperature)
					{
						CallbackReceivedHelper.SendDeviceDisabledCommand(m_CallbackReceived, DeviceCommand.WhiteBalance);
						return;
					}
					// This reuses the packet variable declared in the mode case. C# scopes a
					// switch-section local to the whole switch block, so this compiles.
					packet = ViscaPacketHelper.PrepareColorTempPacket(wb_type);
					m_ViscaExplorer.SendSyncCommand(packet);
					break;
				default:
					return;
			}

			SendCallbackResult(new CmdResult(DeviceCommand.WhiteBalance, DeviceCommandResult.CommandComplete));
		}

		/// <summary>
		/// Byte 2 of the reply selects the mode. Auto, auto trace and any unknown byte all map to
		/// Auto. A missing or short reply leaves the cached mode as the return value.
		/// </summary>
		public CameraWhiteBalanceType GetWhiteBalance()
		{
			ViscaPacket packet = ViscaPacketHelper.PrepareGetWhiteBalanceModePacket();
			ViscaResult result = m_ViscaExplorer.SendSyncCommand(packet);

			if (result != null && result.Results?.Length >= 3)
			{
				switch (result.Results[2])
				{
					case VISCA_COMMANDS.VISCA_WB_INDOOR:
						m_Camera.WhiteBalanceMode = CameraWhiteBalanceType.Indoor;
						break;
					case VISCA_COMMANDS.VISCA_WB_OUTDOOR:
						m_Camera.WhiteBalanceMode = CameraWhiteBalanceType.Outdoor;
						break;
					case VISCA_COMMANDS.VISCA_WB_MANUAL:
						m_Camera.WhiteBalanceMode = CameraWhiteBalanceType.Manual;
						break;
					case VISCA_COMMANDS.VISCA_WB_COLOR_TEMPERATURE:
						m_Camera.WhiteBalanceMode = CameraWhiteBalanceType.ColorTemperature;
						break;
					case VISCA_COMMANDS.VISCA_WB_AUTO:
					case VISCA_COMMANDS.VISCA_WB_AUTO_TRACE:
					default:
						m_Camera.WhiteBalanceMode = CameraWhiteBalanceType.Auto;
						break;
				}
			}

			return m_Camera.WhiteBalanceMode;
		}

		/// <summary>
		/// Maps an engine type to its inquiry packet and decodes the reply. Gain and white balance
		/// go through their own readers. A failed read becomes 0 through GetValueOrDefault, so
		/// callers cannot tell a real zero from no reply. Unknown types throw.
		/// </summary>
		private int GetValue(CameraEngineType type)
		{
			ViscaPacket packet;
			if (type == CameraEngineType.IrisValue)
				packet = ViscaPacketHelper.PrepareGetIrisValuePacket();
			else if (type == CameraEngineType.FocusValue)
				packet = ViscaPacketHelper.PrepareGetFocusValuePacket();
			else if (type == CameraEngineType.ZoomValue)
				packet = ViscaPacketHelper.PrepareGetZoomValuePacket();
			else if (type == CameraEngineType.ShutterValue)
				packet = ViscaPacketHelper.PrepareGetShutterValuePacket();
			else if (type == CameraEngineType.GainValue)
				return GetGainValue().GetValueOrDefault();
			else if (type == CameraEngineType.WhiteBalanceValue)
				return GetColorTempValue().GetValueOrDefault();
			else if (type == CameraEngineType.RedGainValue)
				packet = ViscaPacketHelper.PrepareGetRedGainValuePacket();
			else if (type == CameraEngineType.BlueGainValue)
				packet = ViscaPacketHelper.PrepareGetBlueGainValuePacket();
			else
				throw new Exception("Undefined CameraEngineType");

			return GetValue(packet).GetValueOrDefault();
		}

		/// <summary>
		/// Virtual so that a derived driver can read gain differently. GetValue and GetCustomValue
		/// both come through here.
		/// </summary>
		protected virtual int? GetGainValue()
		{
			ViscaPacket packet = ViscaPacketHelper.PrepareGetGainValuePacket();
			return GetValue(packet);
		}

		/// <summary>
		/// The reply must be exactly four bytes. The value is the single byte at index 2, not
		/// nibble-packed like the other readers, so any other length yields null.
		/// </summary>
		private int? GetColorTempValue()
		{
			ViscaPacket packet = ViscaPacketHelper.PrepareGetColorTempValuePacket();
			ViscaResult result = m_ViscaExplorer.SendSyncCommand(packet);

			if (result?.Results?.Length == 4)
			{
				return (result.Results[2]);
			}
			return null;
		}

		/// <summary>
		/// Rebuilds a 16-bit value from four reply bytes that each carry one nibble. For example,
		/// bytes 2 to 5 of 0x01, 0x02, 0x03, 0x04 give (1&lt;&lt;12)+(2&lt;&lt;8)+(3&lt;&lt;4)+4 =
		/// 0x1234 = 4660. The bytes are not masked, so a byte above 0x0F spills into the next
		/// nibble. Replies shorter than six bytes give null.
		/// </summary>
		private int? GetValue(ViscaPacket packet)
		{
			ViscaResult result = m_ViscaExplorer.SendSyncCommand(packet);

			if (result?.Results?.Length >= 6)
				return (result.Results[2] << 12) + (result.Results[3] << 8) + (result.Results[4] << 4) + (result.Results[5]);

			return null;
		}

		/// <summary>
		/// Only the speed and gain entries are served from the camera model. Every other engine
		/// type gets a fresh EngineValue of zeros instead of a live reading.
		/// </summary>
		public EngineValue GetEngineValue(CameraEngineType engine_type)
		{
			switch (engine_type)
			{
				case CameraEngineType.Pan:
				case CameraEngineType.Tilt:
				case CameraEngineType.ZoomSpeed:
				case CameraEngineType.FocusSpeed:
				case CameraEngineType.RedGainValue:
				case CameraEngineType.BlueGainValue:
					return m_Camera.GetEngineValue(engine_type);
				default:
					return new EngineValue(0, 0, 0);
			}
		}

		/// <summary>
		/// Builds display text for exposure and white balance values. It returns the Auto label
		/// when the cached mode sets the value automatically and "N/A" when the read or the
		/// conversion fails. For white balance outside ColorTemperature it returns null, and for
		/// any other engine type it returns an empty string.
		/// </summary>
		public string GetCustomValue(CameraEngineType engine_type)
		{
			switch (engine_type)
			{
				case CameraEngineType.IrisValue:
					// The iris is fixed by the camera in FullAuto and ShutterPriority, so it is
					// read only in Manual or IrisPriority. This uses the cached mode, which may
					// need PrepareStateCache or a getter to be current.
					if (m_Camera.AutomaticExposureMode == CameraAutomaticExposureMode.FullAuto ||
						m_Camera.AutomaticExposureMode == CameraAutomaticExposureMode.ShutterPriority)
						return AUTO_LABEL;

					ViscaPacket packetIris = ViscaPacketHelper.PrepareGetIrisValuePacket();
					int? valueIris = GetValue(packetIris);
					return valueIris == null ? "N/A" : IrisValueToString(valueIris.Value);

				case CameraEngineType.ShutterValue:
					if (m_Camera.AutomaticExposureMode == CameraAutomaticExposureMode.FullAuto ||
						m_Camera.AutomaticExposureMode == CameraAutomaticExposureMode.IrisPriority)
						return AUTO_LABEL;

					var packetShutter = ViscaPacketHelper.PrepareGetShutterValuePacket();
					var valueShutter = GetValue(packetShutter);
					return valueShutter == null ? "N/A" : ShutterValueToString(valueShutter.Value);

				case CameraEngineType.GainValue:
					if (m_Camera.AutomaticExposureMode != CameraAutomaticExposureMode.Manual)
						return AUTO_LABEL;

					var valueGain = GetGainValue();
					return valueGain == null ? "N/A" : ViscaExposureValues.ToGainString(valueGain.Value) ?? "N/A";

				case CameraEngineType.WhiteBalanceValue:
					if (m_Camera.WhiteBalanceMode != CameraWhiteBalanceType.ColorTemperature)
						return null;
					var valueColorTemp = GetColorTempValue();
					return valueColorTemp == null ? "N/A" : ViscaExposureValues.PtzOpticsColorTempValueToString(valueColorTemp.Value) ?? "N/A";
			}

			return string.Empty;
		}

		/// <summary>
		/// Virtual hooks that let a derived driver change how raw shutter and iris numbers are
		/// turned into text.
		/// </summary>
		protected virtual string ShutterValueToString(int value)
		{
			return ViscaExposureValues.ToShutterString(value);
		}

		protected virtual string IrisValueToString(int value)
		{
			return ViscaExposureValues.ToIrisString(value);
		}

		/// <summary>
		/// Writes into the EngineValue object held by the camera model. Zoom, SetFocus, MoveDevice
		/// and SavePreset read that object later, so the new speed applies from the next command.
		/// </summary>
		public void SetSpeed(CameraEngineType engineType, int speed)
		{
			m_Camera.GetEngineValue(engineType).Value = speed;
		}

		/// <summary>
		/// Tele and wide use the stored zoom speed. Stop carries no speed, and any other zoom type
		/// sends nothing.
		/// </summary>
		public void Zoom(CameraZoomType zoom_type)
		{
			int speed = m_Camera.GetEngineValue(CameraEngineType.ZoomSpeed).Value;
			if (zoom_type == CameraZoomType.In)
			{
				ViscaPacket packet = ViscaPacketHelper.PrepareZoomTeleSpeedPacket(speed);
				m_ViscaExplorer.SendAsyncCommand(packet);
			}
			else if (zoom_type == CameraZoomType.Out)
			{
				ViscaPacket packet = ViscaPacketHelper.PrepareZoomWideSpeedPacket(speed);
				m_ViscaExplorer.SendAsyncCommand(packet);
			}
			else if (zoom_type == CameraZoomType.Stop)
			{
				ViscaPacket packet = ViscaPacketHelper.PrepareZoomStopPacket();
				m_ViscaExplorer.SendAsyncCommand(packet);
			}
		}

		/// <summary>
		/// The current pan and tilt speeds go into every move packet. A Home move also reports Zoom
		/// and Focus complete and sets the cached focus to auto without sending a focus packet.
		/// </summary>
		public void MoveDevice(CameraMoveType move_type)
		{
			ViscaPacket packet = ViscaPacketHelper.PrepareMovePacket(move_type,
				m_Camera.GetEngineValue(CameraEngineType.Pan).Value,
				m_Camera.GetEngineValue(CameraEngineType.Tilt).Value);

			m_ViscaExplorer.SendAsyncCommand(packet);

			CallbackReceivedHelper.SendCompleteCommand(m_CallbackReceived, DeviceCommand.Move);

			if (move_type == CameraMoveType.Home)
			{
				CallbackReceivedHelper.SendCompleteCommand(m_CallbackReceived, DeviceCommand.Zoom);

				m_Camera.IsFocusAuto = true;
				CallbackReceivedHelper.SendCompleteCommand(m_CallbackReceived, DeviceCommand.Focus);
			}
		}

		/// <summary>
		/// Decodes pan and tilt from a reply of at least 11 bytes. Bytes 2 to 5 give the pan and
		/// bytes 6 to 9 give the tilt, each masked to its low nibble and packed like GetValue. For
		/// example, 0x0A, 0x00, 0x01, 0x0F gives 0xA01F. A null or short reply gives (0, 0).
		/// </summary>
		private Tuple<int, int> GetPanTiltPosition()
		{
			ViscaPacket packet = ViscaPacketHelper.PrepareGetPanTiltPacket();
			ViscaResult result = m_ViscaExplorer.SendSyncCommand(packet);

			if (result == null || result.Results.Length < 11)
				return new Tuple<int, int>(0, 0);

			var pan = ((result.Results[2] & 0x0f) << 12) + ((result.Results[3] & 0x0F) << 8) + ((result.Results[4] & 0x0F) << 4) + (result.Results[5] & 0x0F);
			var tilt = ((result.Results[6] & 0x0F) << 12) + ((result.Results[7] & 0x0F) << 8) + ((result.Results[8] & 0x0F) << 4) + (result.Results[9] & 0x0F);

			return new Tuple<int, int>(pan, tilt);
		}

		/// <summary>
		/// Sends the same inquiry as GetPanTiltPosition only to test that the camera answers with a
		/// full-length reply. The position itself is discarded.
		/// </summary>
		public bool TryGetPanTiltPosition()
		{
			ViscaPacket packet = ViscaPacketHelper.PrepareGetPanTiltPacket();
			ViscaResult result = m_ViscaExplorer.SendSyncCommand(packet);
			if (result == null) return false;
			return result.Results?.Length >= 11;
		}

		#endregion

		#region Others

		public bool IsConnected()
		{
			return m_ViscaExplorer.IsConnected();
		}

		/// <summary>
		/// Sends the absolute red gain synchronously and then posts a RedGain completion on the
		/// thread pool.
		/// </summary>
		public void SetRedGain(int value)
		{
			ViscaPacket packet = ViscaPacketHelper.PrepareRedGainValuePacket(value);
			m_ViscaExplorer.SendSyncCommand(packet);
			SendCallbackResult(new CmdResult(DeviceCommand.RedGain, DeviceCommandResult.CommandComplete));
		}

		public void SetBlueGain(int value)
		{
			ViscaPacket packet = ViscaPacketHelper.PrepareBlueGainValuePacket(value);
			m_ViscaExplorer.SendSyncCommand(packet);
			SendCallbackResult(new CmdResult(DeviceCommand.RedGain, DeviceCommandResult.CommandComplete));
		}

		/// <summary>
		/// Both gain getters read the camera through GetValue, so a missing reply returns 0.
		/// </summary>
		public int GetRedGain()
		{
			return GetValue(CameraEngineType.RedGainValue);
		}

		public int GetBlueGain()
		{
			return GetValue(CameraEngineType.BlueGainValue);
		}
		#endregion

		#region Preset

		/// <summary>
		/// Replays a preset in a fixed order: speeds, pan and tilt, zoom, focus, exposure, white
		/// balance, then a SetPreset callback. Each packet waits for its reply, so the steps reach
		/// the camera in this order.
		/// </summary>
		public void ApplyPreset(BaseDevicePreset preset)
		{
			try
			{
				// A preset that is not a ViscaPreset throws here. The empty catch below swallows
				// it, and also any failure in a later step, so the steps already sent stay applied
				// and the SetPreset callback is never posted.
				ViscaPreset viscaPreset = (ViscaPreset)preset;

				// Set Speed (Pan, Tilt, Zoom, Focus)
				{
					// The preset speeds are stored on the model first so that later manual moves
					// keep using them. The pan and tilt packet below also carries them directly.
					m_Camera.GetEngineValue(CameraEngineType.Pan).Value = viscaPreset.PanSpeed;
					m_Camera.GetEngineValue(CameraEngineType.Tilt).Value = viscaPreset.TiltSpeed;
					m_Camera.GetEngineValue(CameraEngineType.ZoomSpeed).Value = viscaPreset.ZoomSpeed;
					m_Camera.GetEngineValue(CameraEngineType.FocusSpeed).Value = viscaPreset.FocusSpeed;
				}

				// Set Pan Tilt
				{
					ViscaPacket packet = ViscaPacketHelper.PrepareSetPanTiltPacket(
						viscaPreset.PanSpeed, 
						viscaPreset.TiltSpeed, 
						viscaPreset.PanPosition, 
						viscaPreset.TiltPosition);
					m_ViscaExplorer.SendSyncCommand(packet);
				}

				// Set Zoom
				{
					ViscaPacket packet = ViscaPacketHelper.PrepareZoomValuePacket(viscaPreset.ZoomPosition);
					m_ViscaExplorer.SendSyncCommand(packet);
				}

				// Set Focus
				{
					{
						ViscaPacket packet = ViscaPacketHelper.PrepareFocusModePacket(viscaPreset.FocusAuto);
						m_ViscaExplorer.SendSyncCommand(packet);
						m_Camera.IsFocusAuto = viscaPreset.FocusAuto;
					}

					// The focus position is sent only for manual focus, because with auto focus on
					// the camera chooses the position.
					if (!viscaPreset.FocusAuto)
					{
						ViscaPacket packet = ViscaPacketHelper.PrepareFocusValuePacket(viscaPreset.FocusPosition);
						m_ViscaExplorer.SendSyncCommand(packet);
					}
				}

				// Expousure Mode
				{
					// The cached mode is set before the packets go out, so the model shows the
					// preset mode even if a later send throws. Each case sends the mode and then
					// only the values that the mode leaves to the user.
					m_Camera.AutomaticExposureMode = viscaPreset.AutomaticExposureMode;
					switch (viscaPreset.AutomaticExposureMode)
					{
						case CameraAutomaticExposureMode.Manual:
							{
								ViscaPacket packet = ViscaPacketHelper.PrepareStateModePacket(StateMode.Manual);
								m_ViscaExplorer.SendSyncCommand(packet);
							}

							{
								ViscaPacket packet = ViscaPacketHelper.PrepareIrisValuePacket(viscaPreset.IrisPosition);
								m_ViscaExplorer.SendSyncCommand(packet);
							}

							{
								ViscaPacket packet = ViscaPacketHelper.PrepareShutterValuePacket(viscaPreset.ShutterValue);
								m_ViscaExplorer.SendSyncCommand(packet);
							}

							{
								ViscaPacket packet = ViscaPacketHelper.PrepareGainValuePacket(viscaPreset.GainValue);
								m_ViscaExplorer.SendSyncCommand(packet);
							}
							
							break;
						case CameraAutomaticExposureMode.ShutterPriority:
							{
								ViscaPacket packet = ViscaPacketHelper.PrepareShutterPriorityPacket();
								m_ViscaExplorer.SendSyncCommand(packet);
							}

							{
								ViscaPacket packet = ViscaPacketHelper.PrepareShutterValuePacket(viscaPreset.ShutterValue);
								m_ViscaExplorer.SendSyncCommand(packet);
							}

							break;
						case CameraAutomaticExposureMode.IrisPriority:
							{
								ViscaPacket packet = ViscaPacketHelper.PrepareIrisPriorityPacket();
								m_ViscaExplorer.SendSyncCommand(packet);
							}

							{
								ViscaPacket packet = ViscaPacketHelper.PrepareIrisValuePacket(viscaPreset.IrisPosition);
								m_ViscaExplorer.SendSyncCommand(packet);
							}

							break;
						case CameraAutomaticExposureMode.FullAuto:
							{
								ViscaPacket packet = ViscaPacketHelper.PrepareStateModePacket(StateMode.Auto);
								m_ViscaExplorer.SendSyncCommand(packet);
							}
							break;
					}
				}

				// Balance White
				{
					// Goes through SetWhiteBalance, which stores the mode and posts its own
					// WhiteBalance callback. Then either the colour temperature or the red and
					// blue gains are sent, depending on the mode.
					SetWhiteBalance(viscaPreset.WhiteBalanceType);
					if (viscaPreset.WhiteBalanceType == CameraWhiteBalanceType.ColorTemperature)
					{
						ViscaPacket packet = ViscaPacketHelper.PrepareColorTempValuePacket(viscaPreset.ColorTempValue);
						m_ViscaExplorer.SendSyncCommand(packet);
					} else if (viscaPreset.WhiteBalanceType == CameraWhiteBalanceType.Manual)
					{
						ViscaPacket packet = ViscaPacketHelper.PrepareRedGainValuePacket(viscaPreset.RedGainValue);
						m_ViscaExplorer.SendSyncCommand(packet);
						packet = ViscaPacketHelper.PrepareBlueGainValuePacket(viscaPreset.BlueGainValue);
						m_ViscaExplorer.SendSyncCommand(packet);
					}
				}

				SendCallbackResult(new CmdResult(
					DeviceCommand.SetPreset,
					DeviceCommandResult.CommandComplete));
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Fills the preset from the speeds, focus flag and modes cached on the model, plus live
		/// reads for positions and values. Failed reads store 0 or (0, 0) instead of stopping the
		/// capture. Exceptions are swallowed, and unlike ApplyPreset no callback is sent.
		/// </summary>
		public void SavePreset(BaseDevicePreset preset)
		{
			try
			{
				ViscaPreset viscaPreset = (ViscaPreset)preset;

				// 1. Get Speed (Pan, Tilt, Zoom, Focus)
				{
					viscaPreset.PanSpeed = m_Camera.GetEngineValue(CameraEngineType.Pan).Value;
					viscaPreset.TiltSpeed = m_Camera.GetEngineValue(CameraEngineType.Tilt).Value;
					viscaPreset.ZoomSpeed = m_Camera.GetEngineValue(CameraEngineType.ZoomSpeed).Value;
					viscaPreset.FocusSpeed = m_Camera.GetEngineValue(CameraEngineType.FocusSpeed).Value;
				}

				// 2. Get Pan Tilt
				{
					Tuple<int, int> position = GetPanTiltPosition();
					viscaPreset.PanPosition = position.Item1;
					viscaPreset.TiltPosition = position.Item2;
				}

				// 3. Get Zoom
				viscaPreset.ZoomPosition = GetValue(CameraEngineType.ZoomValue);

				// 4. Get Focus
				{
					viscaPreset.FocusAuto = m_Camera.IsFocusAuto;
					// The focus position is captured only in manual focus, matching ApplyPreset,
					// which sends it only in that case.
					if (!m_Camera.IsFocusAuto)
						viscaPreset.FocusPosition = GetValue(CameraEngineType.FocusValue);
				}

				// 5. Get Expousure Mode
				{
					viscaPreset.AutomaticExposureMode = m_Camera.AutomaticExposureMode;
					// This follows the cached exposure mode without refreshing it first. FullAuto
					// falls through without reading any exposure values, so those preset fields
					// keep their previous contents.
					switch (m_Camera.AutomaticExposureMode)
					{
						case CameraAutomaticExposureMode.Manual:
							{
								viscaPreset.IrisPosition = GetValue(CameraEngineType.IrisValue);
								viscaPreset.ShutterValue = GetValue(CameraEngineType.ShutterValue);
								viscaPreset.GainValue = GetValue(CameraEngineType.GainValue);
							}
							break;
						case CameraAutomaticExposureMode.ShutterPriority:
							{
								viscaPreset.ShutterValue = GetValue(CameraEngineType.ShutterValue);
							}
							break;
						case CameraAutomaticExposureMode.IrisPriority:
							{
								viscaPreset.IrisPosition = GetValue(CameraEngineType.IrisValue);
							}
							break;
					}
				}

				// 6. balance white
				{
					viscaPreset.WhiteBalanceType = m_Camera.WhiteBalanceMode;
					if (m_Camera.WhiteBalanceMode == CameraWhiteBalanceType.ColorTemperature)
					{
						viscaPreset.ColorTempValue = GetValue(CameraEngineType.WhiteBalanceValue);
					} 
					else if (m_Camera.WhiteBalanceMode == CameraWhiteBalanceType.Manual)
					{
						viscaPreset.RedGainValue = GetValue(CameraEngineType.RedGainValue);
						viscaPreset.BlueGainValue = GetValue(CameraEngineType.BlueGainValue);
					}
				
				}
			}
			catch (Exception)
			{

			}
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Runs the callback on a thread-pool task so that the caller does not wait for the
		/// receiver. Two callbacks posted in a row may therefore arrive in either order.
		/// </summary>
		private void SendCallbackResult(CmdResult cmd_result)
		{
			Task.Run(() => m_CallbackReceived.CallbackReceivedData(cmd_result));
		}
		#endregion

		/// <summary>
		/// Reads the exposure mode once and then sets the flag, in that order, so that getters on
		/// other threads do not use the cache before it has been filled. Call ReleaseStateCache
		/// afterwards to go back to querying on each get.
		/// </summary>
		public void PrepareStateCache()
		{
			ReadCameraAutomaticExposureMode();
			m_UseCameraStateCache = true;
		}

		public void ReleaseStateCache()
		{
			m_UseCameraStateCache = false;
		}

		/// <summary>
		/// Maps byte 2 of the mode reply to the model's exposure mode, and any unknown byte becomes
		/// FullAuto. A null or short reply leaves the previous mode in place, and so does the
		/// cache.
		/// </summary>
		private void ReadCameraAutomaticExposureMode()
		{
			ViscaPacket packet = ViscaPacketHelper.PrepareGetStateModePacket();
			ViscaResult result = m_ViscaExplorer.SendSyncCommand(packet);

			if (result != null && result.Results?.Length >= 3)
			{
				byte exposure = result.Results[2];
				switch (exposure)
				{
					case VISCA_COMMANDS.VISCA_AUTO_EXP_MANUAL:
						m_Camera.AutomaticExposureMode = CameraAutomaticExposureMode.Manual;
						break;
					case VISCA_COMMANDS.VISCA_AUTO_EXP_IRIS_PRIORITY:
						m_Camera.AutomaticExposureMode = CameraAutomaticExposureMode.IrisPriority;
						break;
					case VISCA_COMMANDS.VISCA_AUTO_EXP_SHUTTER_PRIORITY:
						m_Camera.AutomaticExposureMode = CameraAutomaticExposureMode.ShutterPriority;
						break;
					case VISCA_COMMANDS.VISCA_AUTO_EXP_FULL:
					default:
						m_Camera.AutomaticExposureMode = CameraAutomaticExposureMode.FullAuto;
						break;
				}
			}
		}

		public void Dispose()
		{
			m_ViscaExplorer.Dispose();
		}
	}
}
