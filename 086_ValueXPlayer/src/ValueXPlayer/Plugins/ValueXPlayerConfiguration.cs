/*
 * Holds one player plugin configuration as a data contract: a player event address, a receiver
 * event address, a schedule name, a receiver variable and a required element count. It also holds
 * a runtime ValueXPlayerState, which is not a data member and so is not serialized. The host and
 * module properties read and write straight into the two EvtAddress objects, so they edit those
 * objects in place. Identity comes from a private Guid, exposed as UID and used to build
 * EndpointName. Equals compares by reflection over public properties, Clone deep-copies the
 * addresses, and PropertyChanged is raised only when the state changes.
 */
using System;
using Solrovan.Practices.Prism.Extender;
using Solrovan.Practices.Prism.Extender.View;
using System.Runtime.Serialization;
using System.Windows;
using System.Runtime.Serialization;
using System.ComponentModel;
using Solrovan.Events;
using System.Reflection;
using ValueXPlayer.Plugins.Model;

namespace ValueXPlayer.Plugins
{
    /// <summary>
    /// параметры учавствующие в настройке плагина
    /// </summary>
    [DataContract(Namespace = "solrovan.example/valuexplayer")]
    public class ValueXPlayerConfiguration : INotifyPropertyChanged, IValueXPlayerConfiguration, IEquatable<ValueXPlayerConfiguration>, ICloneable
    {

        /// <summary>
        /// создает новый объект
        /// </summary>
        public ValueXPlayerConfiguration(int requireElementCount = 4)
            :
            this(new EvtAddress(null, "5807"), "Default", new EvtAddress(null, "ValueServer"), string.Empty, requireElementCount)
        {
        }
        /// <summary>
        /// Each constructed instance, a clone included, gets a new Guid. On deserialization
        /// DataContractSerializer skips field initializers, so the value comes from the data, and
        /// OnDeserializedMethod replaces a missing one.
        /// </summary>
        [DataMember]
        private Guid _id = Guid.NewGuid();

        /// <summary>
        /// создает новый объект
        /// </summary>
        public ValueXPlayerConfiguration(EvtAddress playerEvent, string scheduleName, EvtAddress recieverEvent, string recieverVar, int requireElementCount = 4)
        {
            // Both addresses are kept by reference, so the host and module setters edit the
            // caller's EvtAddress objects.
            _playerEvent = playerEvent;
            ScheduleName = scheduleName;
            _recieverEvent = recieverEvent;
            RecieverVariable = recieverVar;
            RequireElementCount = requireElementCount;
        }

        [DataMember]
        public int RequireElementCount { get; set; }

        private string _uid;
        /// <summary>
        /// уникальный идентификатор
        /// </summary>
        public string UID
        {
            get
            {
                // Cached on first read. _uid is not a data member, so after deserialization it is
                // rebuilt from the restored Guid.
                if (string.IsNullOrEmpty(_uid))
                    _uid = _id.ToString();

                return _uid;
            }
        }

        private string _endpoint;
        /// <summary>
        /// имя точки входа в Нод
        /// </summary>
        public string EndpointName
        {
            get
            {
                // The UID followed by "_endpoint", cached after the first read.
                if (string.IsNullOrEmpty(_endpoint))
                    _endpoint = string.Format("{0}_endpoint", UID);
                return _endpoint;
            }
        }

        /// <summary>
        /// Хост события плеера
        /// </summary>
        public string EventSenderHost { get { return _playerEvent.Host; } set { _playerEvent.Host = value; } }

        /// <summary>
        /// Модуль события плеера
        /// </summary>
        public string EventSender { get { return _playerEvent.Module; } set { _playerEvent.Module = value; } }

        [DataMember]
        readonly EvtAddress _playerEvent;

        /// <summary>
        /// возвращает адрес события плеера
        /// </summary>
        public string EventSenderFullAddress
        {
            get { return _playerEvent.Address; }
        }

        /// <summary>
        /// имя расписания
        /// </summary>
        [DataMember]
        public string ScheduleName { get; set; }

        /// <summary>
        /// модуль события получателя
        /// </summary>
        public string RecieverModule
        {
            get { return _recieverEvent.Module; }
            set { _recieverEvent.Module = value; }
        }

        /// <summary>
        /// хост события получателя
        /// </summary>
        public string RecieverHost
        {
            get { return _recieverEvent.Host; }
            set { _recieverEvent.Host = value; }
        }

        [DataMember]
        readonly EvtAddress _recieverEvent;

        /// <summary>
        /// возвращает адрес события получателя
        /// </summary>
        public string RecieverFullAddress
        {
            get { return _recieverEvent.Address; }
        }

        /// <summary>
        /// имя события получателя
        /// </summary>
        [DataMember]
        public string RecieverVariable { get; set; }

        private ValueXPlayerState _valueXPlayerState;

        /// <summary>
        /// состояние X-плеера
        /// </summary>
        public ValueXPlayerState ValueXPlayerState
        {
            get { return _valueXPlayerState; }
            set
            {                
                // The call resolves to the IEquatable overload, so only IsPlaying and XPlayerMode
                // are compared, and an equal state object is ignored without raising anything.
                // While the current state is null, any assignment, even null, is stored and
                // announced.
                if (_valueXPlayerState == null || !_valueXPlayerState.Equals(value))
                {
                    _valueXPlayerState = value;
                    RaisePropertyChanged(ValueXPlayerStateProperty);
                }
            }
        }


        public static readonly string ValueXPlayerStateProperty = "ValueXPlayerState";

        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }


        /// <summary>
        /// Walks every public property of the type, including the derived UID and EndpointName and
        /// the runtime ValueXPlayerState, and stops at the first pair that differs. Two nulls count
        /// as equal; a null on only one side counts as different.
        /// </summary>
        public bool Equals(ValueXPlayerConfiguration obj)
        {
            if (obj == null)
                return false;

            var result = true;

            foreach (var property in typeof(ValueXPlayerConfiguration).GetProperties())
            {
                var srcValue = property.GetValue(this, null);
                var objValue = property.GetValue(obj, null);

                if (objValue == null && srcValue == null)
                {
                    continue;
                }

                if (objValue == null || !objValue.Equals(srcValue))
                {
                    result = false;
                    break;
                }

            }

            return result;
        }

        public object Clone()
        {
            // The addresses are cloned so that edits through the clone's host and module setters
            // do not reach this instance. The state object is shared by reference, and the
            // constructor gives the clone a new Guid and thus a different UID.
            var playerEvent = (EvtAddress)_playerEvent.Clone();
            var recieverEvent = (EvtAddress)_recieverEvent.Clone();

            var cloned = new ValueXPlayerConfiguration(
                playerEvent,
                ScheduleName,
                recieverEvent,
                RecieverVariable,
                RequireElementCount)
            {
                _valueXPlayerState = ValueXPlayerState
            };

            return cloned;
        }

        [OnDeserialized]
        internal void OnDeserializedMethod(StreamingContext context)
        {
            // Without this, every configuration stored without an id would keep Guid.Empty and
            // share one UID.
            if (_id == Guid.Empty)
                _id = Guid.NewGuid();
        }
    }
}
