/*
 * Declares contracts for reading and writing named device parameters with change notifications,
 * looking devices up by id, and opening a track service.
 */
using System;
using System.Collections.Generic;

namespace D3API
{
    public interface IRemoteDevice : IDisposable
    {
        bool SetDeviceParameter(string param_id, string value);
        string GetDeviceParameter(string param_id);
        event EventHandler<IEnumerable<ParamChangeNotify>> DeviceParamsChanged;
    }

    public interface IRemoteDeviceManager
    {
        IRemoteDevice GetDevice(string device_id);
    }

    public interface ITrack2Service
    {
        void OpenTrack2(Track2ServiceParams track_params);
    }
}
