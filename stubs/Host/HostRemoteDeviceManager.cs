// Stand-in for the host's remote device manager (D3API.RemoteDeviceManager of the native host,
// which reaches hardware remote panels such as "TR7-LINK"): each device is a set of parameters
// kept in memory. A change, made by a plug-in or by a test acting as the panel, is announced to
// the device's subscribers as a batch of one.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using D3API;

namespace Host
{
    public class HostRemoteDeviceManager : IRemoteDeviceManager
    {
        private readonly ConcurrentDictionary<string, HostRemoteDevice> _devices = new ConcurrentDictionary<string, HostRemoteDevice>();

        public IRemoteDevice GetDevice(string device_id)
        {
            return new HostRemoteDeviceHandle(Device(device_id));
        }

        /// <summary>
        /// The device's shared parameters, as the host holds them.
        /// </summary>
        public HostRemoteDevice Device(string device_id)
        {
            return _devices.GetOrAdd(device_id, id => new HostRemoteDevice(id));
        }
    }

    public class HostRemoteDevice
    {
        private readonly ConcurrentDictionary<string, string> _parameters = new ConcurrentDictionary<string, string>();

        public HostRemoteDevice(string id)
        {
            Id = id;
        }

        public string Id { get; }

        public event EventHandler<IEnumerable<ParamChangeNotify>> ParamsChanged;

        public string Get(string param_id)
        {
            string value;
            return _parameters.TryGetValue(param_id, out value) ? value : null;
        }

        public void Set(string param_id, string value)
        {
            _parameters[param_id] = value;
            ParamsChanged?.Invoke(this, new[] { new ParamChangeNotify { Name = param_id, Value = value } });
        }
    }

    /// <summary>
    /// What GetDevice hands a plug-in: the device's parameters until it is disposed.
    /// </summary>
    public class HostRemoteDeviceHandle : IRemoteDevice
    {
        private readonly HostRemoteDevice _device;

        public HostRemoteDeviceHandle(HostRemoteDevice device)
        {
            _device = device;
            _device.ParamsChanged += OnParamsChanged;
        }

        public event EventHandler<IEnumerable<ParamChangeNotify>> DeviceParamsChanged;

        public bool SetDeviceParameter(string param_id, string value)
        {
            _device.Set(param_id, value);
            return true;
        }

        public string GetDeviceParameter(string param_id)
        {
            return _device.Get(param_id);
        }

        private void OnParamsChanged(object sender, IEnumerable<ParamChangeNotify> changes)
        {
            DeviceParamsChanged?.Invoke(this, changes);
        }

        public void Dispose()
        {
            _device.ParamsChanged -= OnParamsChanged;
        }
    }
}
