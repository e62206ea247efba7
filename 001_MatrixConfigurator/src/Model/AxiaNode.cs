/*
 * Model of a matrix configuration stored in IValueContainer trees. AxiaNode holds a node's
 * address, credentials, server addresses and ports and an ordered list of DevicePin children, each
 * an input or output with level-detection settings and an id derived from the node. MatrixPin is a
 * matrix entry built from a device pin, a virtual line or another matrix pin, and pushes later
 * changes to its clones; VirtualLine is a named line whose suffixes form pin ids. Load reads a
 * node with defaults for missing values, Save writes a new child under a parent, and SetValues
 * copies another instance in through notifying setters.
 */
using D3API.Common.ValueContainer;
using Solrovan;
using Solrovan.Practices.Prism.Extender;
using MatrixConfigurator.Helper;
using MatrixTypes;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;

namespace MatrixConfigurator.Model
{
    /// <summary>
    /// Pins keeps every output added through AddPin in a block at the front and inputs after it;
    /// _lastDevicePinNumber marks that boundary, so direct edits to Pins bypass the counter.
    /// </summary>
    public class AxiaNode : ObservableObject, IAxiaNode, ISetValues<IAxiaNode>, IValueContainerHelper, ICloneable
    {
        private string _id = null;
        private string _ip = null;

        private bool _useBeginEnd = false;
        private string _login = "admin";
        private string _password = "admin";

        private double _peekMeterOffset = 0;

        private string _serverIpAddrA1 = "127.0.0.1";
        private string _serverIpAddrA2 = null;
        private string _serverIpAddrB1 = "127.0.0.2";
        private string _serverIpAddrB2 = null;

        private int _jsonTcpPortA = 15352;
        private int _jsonTcpPortB = 15352;
        private int _restPortA = 9999;
        private int _restPortB = 9999;

        /// <summary>
        /// Chosen at construction only; DevicePin.DeviceId reads it to decide how to derive an id,
        /// and neither Load nor SetValues changes it.
        /// </summary>
        public MatrixTypes.MatrixTypes MatrixType { get; private set; }

        /// <summary>
        /// Created on first read of Pins.
        /// </summary>
        protected ObservableCollection<DevicePin> _pins = null;

        /// <summary>
        /// A node built without arguments is treated as an AxiaMatrix node.
        /// </summary>
        public AxiaNode()
        {
            MatrixType = MatrixTypes.MatrixTypes.AxiaMatrix;
        }

        public AxiaNode(MatrixTypes.MatrixTypes matrix_type)
        {
            MatrixType = matrix_type;
        }

        /// <summary>
        /// A null container leaves every setting at its field default.
        /// </summary>
        public AxiaNode(IValueContainer cont, MatrixTypes.MatrixTypes matrix_type)
        {
            MatrixType = matrix_type;
            if (null != cont)
                Load(cont);
        }

        public void Load(IValueContainer cont)
        {
            // Ip is read before Id because a missing Id is built from it.
            Ip = VCLoader.Load(cont, ConstantLibrary.IpProperty, string.Empty).Trim();

            var id = VCLoader.Load(cont, ConstantLibrary.IdProperty, string.Empty).Trim();
            Id = string.IsNullOrEmpty(id) ? $"{Ip}:93" : id;

            // A missing entry counts as 1, so it loads as true; any positive number is true, zero
            // or a negative number false.
            var useBeginEnd = VCLoader.Load(cont, ConstantLibrary.UseBeginEnd, 1);
            UseBeginEnd = useBeginEnd > 0;
            // A missing Login or Password loads as an empty string, replacing the "admin" field
            // default.
            Login = VCLoader.Load(cont, ConstantLibrary.LoginProperty, string.Empty).Trim();
            Password = VCLoader.Load(cont, ConstantLibrary.PasswordProperty, string.Empty).Trim();

            // A missing offset loads as 0.
            PeekMeterOffset = VCLoader.Load(cont, ConstantLibrary.PeekMeterOffsetProperty, 0.0);

            // A1 and B1 fall back to the same loopback addresses as their fields, while missing A2
            // and B2 load as empty strings instead of null.
            ServerIpAddrA1 = VCLoader.Load(cont, ConstantLibrary.ServerIpAddrA1Property, "127.0.0.1").Trim();
            ServerIpAddrA2 = VCLoader.Load(cont, ConstantLibrary.ServerIpAddrA2Property, string.Empty).Trim();
            ServerIpAddrB1 = VCLoader.Load(cont, ConstantLibrary.ServerIpAddrB1Property, "127.0.0.2").Trim();
            ServerIpAddrB2 = VCLoader.Load(cont, ConstantLibrary.ServerIpAddrB2Property, string.Empty).Trim();

            // Missing ports take the field initializers' defaults: 15352 for JSON, 9999 for REST.
            JsonTcpPortA = VCLoader.Load(cont, ConstantLibrary.JsonTcpPortAProperty, 15352);
            JsonTcpPortB = VCLoader.Load(cont, ConstantLibrary.JsonTcpPortBProperty, 15352);
            RestPortA = VCLoader.Load(cont, ConstantLibrary.RestPortAProperty, 9999);
            RestPortB = VCLoader.Load(cont, ConstantLibrary.RestPortBProperty, 9999);

            // Child containers named by PinProperty become DevicePins owned by this node and go
            // through AddPin, so outputs end up ahead of inputs; other children are ignored, and
            // existing Pins are kept, so a second Load adds to them.
            foreach (IValueContainer pinCont in cont)
            {
                if (pinCont.ContainerName == ConstantLibrary.PinProperty)
                {
                    AddPin(new DevicePin(pinCont, this));
                }
            }
        }

        /// <summary>
        /// Does nothing for a null parent; otherwise writes one "Node" child holding the settings,
        /// followed by one child per pin.
        /// </summary>
        public void Save(IValueContainer parentNode)
        {

            if (null == parentNode)
                return;

            var node = parentNode.CreateNode("Node", string.Empty);
            node.SetValue(ConstantLibrary.IdProperty, Id);
            node.SetValue(ConstantLibrary.IpProperty, Ip);

            // Stored as 1 or 0, the form Load reads back.
            var useBeginEnd = UseBeginEnd ? 1 : 0;
            node.SetValue(ConstantLibrary.UseBeginEnd, useBeginEnd);

            // Empty credentials are left out, so reloading them gives empty strings again.
            if (!string.IsNullOrEmpty(Login))
                node.SetValue(ConstantLibrary.LoginProperty, Login);
            if (!string.IsNullOrEmpty(Password))
                node.SetValue(ConstantLibrary.PasswordProperty, Password);

            node.SetValue(ConstantLibrary.PeekMeterOffsetProperty, PeekMeterOffset);

            node.SetValue(ConstantLibrary.ServerIpAddrA1Property, ServerIpAddrA1);
            node.SetValue(ConstantLibrary.ServerIpAddrA2Property, ServerIpAddrA2);
            node.SetValue(ConstantLibrary.ServerIpAddrB1Property, ServerIpAddrB1);
            node.SetValue(ConstantLibrary.ServerIpAddrB2Property, ServerIpAddrB2);

            node.SetValue(ConstantLibrary.JsonTcpPortAProperty, JsonTcpPortA);
            node.SetValue(ConstantLibrary.JsonTcpPortBProperty, JsonTcpPortB);
            node.SetValue(ConstantLibrary.RestPortAProperty, RestPortA);
            node.SetValue(ConstantLibrary.RestPortBProperty, RestPortB);
            // Pins are written in list order, outputs first, and Load on a fresh node rebuilds the
            // same order through AddPin.
            foreach (var pin in Pins)
                pin.Save(node);
        }

        #region Properties

        public string Id { get { return _id; } set { SetProperty(ref _id, value, ConstantLibrary.IdProperty); } }
        public string Ip { get { return _ip; } set { SetProperty(ref _ip, value, ConstantLibrary.IpProperty); } }
        public bool UseBeginEnd { get => _useBeginEnd; set => SetProperty(ref _useBeginEnd, value, ConstantLibrary.UseBeginEnd); }
        public string Login { get => _login; set => SetProperty(ref _login, value, ConstantLibrary.LoginProperty); }
        public double PeekMeterOffset { get => _peekMeterOffset; set => SetProperty(ref _peekMeterOffset, value, () => PeekMeterOffset); }
        public string Password { get => _password; set => SetProperty(ref _password, value, ConstantLibrary.PasswordProperty); }
        public string ServerIpAddrA1 { get => _serverIpAddrA1; set => SetProperty(ref _serverIpAddrA1, value, ConstantLibrary.ServerIpAddrA1Property); }
        public string ServerIpAddrA2 { get => _serverIpAddrA2; set => SetProperty(ref _serverIpAddrA2, value, ConstantLibrary.ServerIpAddrA2Property); }
        public string ServerIpAddrB1 { get => _serverIpAddrB1; set => SetProperty(ref _serverIpAddrB1, value, ConstantLibrary.ServerIpAddrB1Property); }
        public string ServerIpAddrB2 { get => _serverIpAddrB2; set => SetProperty(ref _serverIpAddrB2, value, ConstantLibrary.ServerIpAddrB2Property); }
        public int JsonTcpPortA { get => _jsonTcpPortA; set => SetProperty(ref _jsonTcpPortA, value, ConstantLibrary.JsonTcpPortAProperty); }
        public int JsonTcpPortB { get => _jsonTcpPortB; set => SetProperty(ref _jsonTcpPortB, value, ConstantLibrary.JsonTcpPortBProperty); }
        public int RestPortA { get => _restPortA; set => SetProperty(ref _restPortA, value, ConstantLibrary.RestPortAProperty); }
        public int RestPortB { get => _restPortB; set => SetProperty(ref _restPortB, value, ConstantLibrary.RestPortBProperty); }
        /// <summary>
        /// Created empty on first access, so callers never get null.
        /// </summary>
        public ObservableCollection<DevicePin> Pins { get { if (null == _pins) _pins = new ObservableCollection<DevicePin>(); return _pins; } }
        #endregion

        /// <summary>
        /// Outputs added through AddPin minus outputs removed through RemovePin; it is also the
        /// index where the next output is inserted.
        /// </summary>
        private int _lastDevicePinNumber = 0;

        /// <summary>
        /// Inputs go to the end and outputs right after the last output: adding In a, Out b, Out c,
        /// In d in that order gives [b, c, a, d]. A pin of any other type is not added.
        /// </summary>
        public void AddPin(DevicePin pin)
        {
            switch (pin.Type)
            {
                case InputType.Input:
                    Pins.Add(pin);
                    break;
                case InputType.Output:
                    Pins.Insert(_lastDevicePinNumber++, pin);
                    break;
            }
        }

        /// <summary>
        /// A null pin is ignored; removing an output lowers the counter so the next output still
        /// lands at the end of the output block.
        /// </summary>
        public void RemovePin(DevicePin pin)
        {
            if (null == pin)
                return;

            if (pin.Type == InputType.Output)
                _lastDevicePinNumber--;

            Pins.Remove(pin);
        }

        /// <summary>
        /// MemberwiseClone shares the same Pins collection, so the clone gets its own collection
        /// filled with pin clones.
        /// </summary>
        public object Clone()
        {
            // The copy also keeps MatrixType and the output counter; because DevicePin.Clone is a
            // shallow copy, each pin clone's Parent still refers to this node, not to the new one.
            var clone = (AxiaNode)this.MemberwiseClone();
            clone._pins = new ObservableCollection<DevicePin>();
            // Pins
            for (int i = 0; i < this.Pins.Count; i++)
            {
                // Add rather than AddPin keeps the source order, which already has outputs first.
                clone.Pins.Add((DevicePin)this.Pins[i].Clone());
            }
            return clone;
        }

        /// <summary>
        /// The Pins pass needs an AxiaNode with the same pin count.
        /// </summary>
        public void SetValues(IAxiaNode values)
        {
            // Copies the IAxiaNode settings through the notifying setters; MatrixType and the
            // output counter stay as they are.
            this.Id = values.Id;
            this.Ip = values.Ip;
            this.Login = values.Login;
            this.Password = values.Password;
            this.PeekMeterOffset = values.PeekMeterOffset;
            this.ServerIpAddrA1 = values.ServerIpAddrA1;
            this.ServerIpAddrA2 = values.ServerIpAddrA2;
            this.ServerIpAddrB1 = values.ServerIpAddrB1;
            this.ServerIpAddrB2 = values.ServerIpAddrB2;
            this.JsonTcpPortA = values.JsonTcpPortA;
            this.JsonTcpPortB = values.JsonTcpPortB;
            this.RestPortA = values.RestPortA;
            this.RestPortB = values.RestPortB;

            // UseBeginEnd and Pins are not on IAxiaNode, so values must be an AxiaNode; any other
            // implementation fails this cast.
            AxiaNode axValues = (AxiaNode)values;
            this.UseBeginEnd = axValues.UseBeginEnd;

            // The throw comes after the node settings above are copied, so a mismatch leaves them
            // changed and the pins untouched; a fresh Clone of this node has a matching count.
            if (axValues.Pins.Count != Pins.Count)
                throw new IndexOutOfRangeException("Index выйдет за границы массива");

            // Pins are paired by index, so both lists must be in the same order; a pair that
            // compares equal, such as the same instance, is skipped.
            for (int i = 0, e = Pins.Count; i < e; i++)
            {
                if (Pins[i] != axValues.Pins[i])
                    this.Pins[i].SetValues(axValues.Pins[i]);
            }
        }
    }


    /// <summary>
    /// One input or output of an AxiaNode. Its DeviceId is either stored or, when empty, derived
    /// from the parent's matrix type and id, the pin type, AbonentId and Number.
    /// </summary>
    public class DevicePin : ObservableObject, IDevicePin, ISetValues<IDevicePin>, IValueContainerHelper, ICloneable
    {
        #region Constructor
        /// <summary>
        /// The parent must be non-null before DeviceId is read with no stored id, since the getter
        /// dereferences it.
        /// </summary>
        public DevicePin(AxiaNode parentNode)
        {
            _parent = parentNode;
        }

        public DevicePin(IValueContainer cont, AxiaNode parentNode) : this(parentNode)
        {
            if (null != cont)
                Load(cont);
        }
        #endregion

        public void Load(IValueContainer cont)
        {
            DeviceId = VCLoader.Load(cont, ConstantLibrary.IdProperty, string.Empty).Trim();
            // A missing number loads as -1.
            Number = VCLoader.Load(cont, "Num", -1);
            AbonentId = VCLoader.Load(cont, ConstantLibrary.AbonentIdProperty, string.Empty).Trim();
            // Only the text "in", in any letter case, gives Input; any other value, including a
            // missing one, gives Output.
            Type = (VCLoader.Load(cont, ConstantLibrary.TypeProperty, string.Empty).Trim().ToLower() == "in" ? InputType.Input : InputType.Output);
            double detectTreshold;
            // -1 marks a missing value: the DetectThresholdCorrectProp key is tried first, then
            // DetectTresholdProperty, then -60. A stored threshold of exactly -1 is therefore read
            // as missing.
            DetectTreshold = detectTreshold = VCLoader.Load(cont, ConstantLibrary.DetectThresholdCorrectProp, _minusOne);

            if (detectTreshold == _minusOne)
            {
                DetectTreshold = detectTreshold = VCLoader.Load(cont, ConstantLibrary.DetectTresholdProperty, _minusOne);
                if (detectTreshold == _minusOne)
                {
                    DetectTreshold = DetectTresholdDefault;
                }
            }

            // Missing values load as 10 for DetectOffTime, 3 for ClipDetectOffTime and -9 for
            // ClipDetectThreshold; a pin built without Load keeps the field default of -6 for the
            // last one.
            DetectOffTime = VCLoader.Load(cont, ConstantLibrary.DetectOffTimeProperty, 10.0);

            ClipDetectOffTime = VCLoader.Load(cont, ConstantLibrary.ClipDetectOffTimeProperty, 3.0);
            ClipDetectThreshold = VCLoader.Load(cont, ConstantLibrary.ClipDetectThresholdProperty, -9.0);

            // Only 1 gives true; 0, negatives and a missing entry give false, and a value above 1
            // also goes through DigiException.AssertAndLog.
            int clearDisabledMeters = VCLoader.Load(cont, ConstantLibrary.ClearDisabledMetersProperty, 0);
            if (clearDisabledMeters > 1)
                DigiException.AssertAndLog("ClearDisabledMeters can not be great then 1");
            ClearDisabledMeters = ((clearDisabledMeters == 1) ? true : false);
        }

        /// <summary>
        /// Writes the DeviceId getter's result, so a derived id is saved like a stored one and Load
        /// reads it back as stored.
        /// </summary>
        public void Save(IValueContainer parentNode)
        {
            IValueContainer node = parentNode.CreateNode(ConstantLibrary.PinProperty, string.Empty);
            node.SetValue(ConstantLibrary.IdProperty, DeviceId);
            node.SetValue("Num", Number);
            node.SetValue(ConstantLibrary.AbonentIdProperty, AbonentId);
            node.SetValue(ConstantLibrary.TypeProperty, Type.GetDescription());
            // The threshold goes only under DetectThresholdCorrectProp, the key Load tries first.
            node.SetValue(ConstantLibrary.DetectThresholdCorrectProp, DetectTreshold);
            node.SetValue(ConstantLibrary.DetectOffTimeProperty, DetectOffTime);

            node.SetValue(ConstantLibrary.ClipDetectOffTimeProperty, ClipDetectOffTime);
            node.SetValue(ConstantLibrary.ClipDetectThresholdProperty, ClipDetectThreshold);
            node.SetValue(ConstantLibrary.ClearDisabledMetersProperty, (ClearDisabledMeters ? 1 : 0));
        }

        #region Poperties
        /// <summary>
        /// Sentinel for a missing threshold in Load.
        /// </summary>
        private const double _minusOne = -1.0;

        /// <summary>
        /// Set once by the constructor; Clone copies the reference.
        /// </summary>
        private readonly AxiaNode _parent = null;

        public AxiaNode Parent { get { return _parent; } }

        protected string _deviceID = null;

        /// <summary>
        /// A non-empty stored id wins. Otherwise an AxiaMatrix parent gives the type description,
        /// parent Id and AbonentId, or Number padded to two digits when AbonentId is empty; an
        /// Encoder parent gives AbonentId; any other case returns the empty stored value.
        /// </summary>
        public string DeviceId
        {
            get
            {
                if (string.IsNullOrEmpty(_deviceID))
                {
                    if (Parent.MatrixType == MatrixTypes.MatrixTypes.AxiaMatrix)
                    {
                        if (!string.IsNullOrEmpty(AbonentId))
                            return $"{Type.GetDescription()}_{Parent.Id}_{AbonentId}";
                        else
                            return $"{Type.GetDescription()}_{Parent.Id}_{Number:D2}";
                    }
                    else if (Parent.MatrixType == MatrixTypes.MatrixTypes.Encoder)
                    {
                        // An Encoder pin without AbonentId falls through to the null or empty
                        // stored id.
                        if (!string.IsNullOrEmpty(AbonentId))
                        {
                            return $"{AbonentId}";
                        }
                    }

                }
                return _deviceID;
            }
            // No change event here; derived ids are announced by the Type, Number and AbonentId
            // setters instead.
            private set
            {
                if (_deviceID != value)
                {
                    _deviceID = value;
                }
            }
        }

        /// <summary>
        /// A real change of Type also raises DeviceIdProperty, because the derived id includes the
        /// type description.
        /// </summary>
        public InputType Type
        {
            get { return _type; }
            set
            {
                if (SetProperty(ref _type, value, ConstantLibrary.TypeProperty))
                {
                    RaisePropertyChanged(ConstantLibrary.DeviceIdProperty);
                }
            }
        }
        /// <summary>
        /// Number is the id's fallback suffix, so its changes raise DeviceIdProperty too.
        /// </summary>
        public int Number
        {
            get { return _number; }
            set
            {
                if (SetProperty(ref _number, value, ConstantLibrary.NumberProperty))
                {
                    RaisePropertyChanged(ConstantLibrary.DeviceIdProperty);
                }
            }
        }

        public string AbonentId
        {
            get { return _abonentId; }
            set
            {
                if (SetProperty(ref _abonentId, value, ConstantLibrary.AbonentIdProperty))
                {
                    RaisePropertyChanged(ConstantLibrary.DeviceIdProperty);
                }

            }
        }


        #endregion

        #region Properties
        /// <summary>
        /// Field defaults for pins built without Load; Load passes the same numbers except -9 for
        /// ClipDetectThreshold.
        /// </summary>
        private const double DetectTresholdDefault = -60.0;
        private const double DetectOffTimeDefault = 10.0;
        private const double ClipDetectOffTimeDefault = 3.0;
        private const double ClipDetectThresholdDefault = -6.0;

        private string _abonentId = null;
        private InputType _type = InputType.Input;
        private int _number = 0;
        private double _detectTreshold = DetectTresholdDefault;
        public double DetectTreshold { get { return _detectTreshold; } set { SetProperty(ref _detectTreshold, value, ConstantLibrary.DetectTresholdProperty); } }

        private double _detectOffTime = DetectOffTimeDefault;
        public double DetectOffTime { get { return _detectOffTime; } set { SetProperty(ref _detectOffTime, value, ConstantLibrary.DetectOffTimeProperty); } }

        //для dsxtcp is running
        public double ClipDetectOffTime { get => _clipDetectOffTime; set => SetProperty(ref _clipDetectOffTime, value, ConstantLibrary.ClipDetectOffTimeProperty); }
        public double ClipDetectThreshold { get => _clipDetectThreshold; set => SetProperty(ref _clipDetectThreshold, value, ConstantLibrary.ClipDetectThresholdProperty); }

        private double _clipDetectOffTime = ClipDetectOffTimeDefault;
        private double _clipDetectThreshold = ClipDetectThresholdDefault;

        //параметр по которому в режиме SendMeterLevels будем понятть нужно ли очищать метры перед отправкой если от девайса нет разрешения
        //на отсылку данных
        private bool _clearDisabledMeters = false;
        public bool ClearDisabledMeters { get => _clearDisabledMeters; set => SetProperty(ref _clearDisabledMeters, value, ConstantLibrary.ClearDisabledMetersProperty); }
        #endregion

        /// <summary>
        /// Shallow copy: the clone shares Parent and keeps the stored, not the derived, DeviceId.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        public void SetValues(IDevicePin values)
        {
            // Stores the other pin's DeviceId getter result, so an id that was derived there
            // becomes fixed here and no longer follows this pin's Type, Number or AbonentId.
            this.DeviceId = values.DeviceId;
            this.Type = values.Type;
            this.Number = values.Number;
            this.AbonentId = values.AbonentId;
            this.DetectTreshold = values.DetectTreshold;
            this.DetectOffTime = values.DetectOffTime;
            this.ClipDetectOffTime = values.ClipDetectOffTime;
            this.ClipDetectThreshold = values.ClipDetectThreshold;
            this.ClearDisabledMeters = values.ClearDisabledMeters;
        }
    }

    /// <summary>
    /// Matrix entry with Name, DeviceId, MatrixId and Type. A pin made by Clone is listed in its
    /// source's _clonedItems with Parent pointing at the source, and later changes to those four
    /// properties on the source are copied to every listed clone.
    /// </summary>
    public class MatrixPin : ObservableObject, IMatrixPin, IValueContainerHelper, ICloneable
    {
        private InputType _type = InputType.Input;
        private string _deviceID = null;
        private string _matrixId = null;
        private string _name = null;

        private bool _cue;
        /// <summary>
        /// Virtual line this pin was built from or shares with its source; Cue changes are pushed
        /// to it.
        /// </summary>
        private IVirtualLine _iVirtualLine = null;
        public MatrixPin Parent = null;
        /// <summary>
        /// Clones made from this pin that receive its property changes; emptied by
        /// RemoveClonedItem(this).
        /// </summary>
        private System.Collections.Generic.List<MatrixPin> _clonedItems = new System.Collections.Generic.List<MatrixPin>();

        /// <summary>
        /// Type is set before Load because Load reads Cue only for outputs.
        /// </summary>
        public MatrixPin(IValueContainer cont, InputType type)
        {
            Type = type;
            if (null != cont)
                Load(cont);
        }

        /// <summary>
        /// Used by Clone, which fills the pin afterwards.
        /// </summary>
        internal MatrixPin()
        {
        }

        /// <summary>
        /// Type must be set first: SetValues(IVirtualLine) picks the suffix and the Cue source from
        /// it.
        /// </summary>
        internal MatrixPin(IVirtualLine vLine, InputType type)
        {
            Type = type;
            SetValues(vLine);
        }

        public void Load(IValueContainer currentNode)
        {
            Name = VCLoader.Load(currentNode, ConstantLibrary.NameProperty, string.Empty).Trim();
            DeviceId = VCLoader.Load(currentNode, ConstantLibrary.DeviceIdProperty, string.Empty).Trim();
            MatrixId = VCLoader.Load(currentNode, ConstantLibrary.MatrixIdProperty, string.Empty).Trim();

            // An empty DeviceId or MatrixId is reported through DigiException.AssertAndLog.
            if (string.IsNullOrEmpty(DeviceId) || string.IsNullOrEmpty(MatrixId))
                DigiException.AssertAndLog("Empty IDs!!!!");

            // An input keeps Cue false.
            if (_type == InputType.Output)
                Cue = VCLoader.Load(currentNode, ConstantLibrary.CueProperty, false);
        }

        /// <summary>
        /// A null parent gets nothing; otherwise one Pin child with Name and both ids is written.
        /// </summary>
        public void Save(IValueContainer parentNode)
        {
            if (parentNode == null)
                return;

            IValueContainer node = parentNode.CreateNode(ConstantLibrary.PinProperty, string.Empty);

            node.SetValue(ConstantLibrary.NameProperty, Name);
            node.SetValue(ConstantLibrary.DeviceIdProperty, DeviceId);
            node.SetValue(ConstantLibrary.MatrixIdProperty, MatrixId);

            // Cue is written only for an output whose Cue is true; Load's false default covers the
            // rest.
            if (Type == InputType.Output)
                if ((Cue))
                    node.SetValue(ConstantLibrary.CueProperty, Cue);
        }

        #region Properties
        /// <summary>
        /// Each of these four setters forwards a real change to every clone, and each clone
        /// forwards it on to its own clones.
        /// </summary>
        public InputType Type { get { return _type; } set { if (SetProperty(ref _type, value, ConstantLibrary.TypeProperty)) { foreach (MatrixPin item in _clonedItems) item.Type = _type; } } }
        public string DeviceId { get { return _deviceID; } set { if (SetProperty(ref _deviceID, value, ConstantLibrary.DeviceIdProperty)) { foreach (MatrixPin item in _clonedItems) item.DeviceId = _deviceID; } } }
        public string MatrixId { get { return _matrixId; } set { if (SetProperty(ref _matrixId, value, ConstantLibrary.MatrixIdProperty)) { foreach (MatrixPin item in _clonedItems) item.MatrixId = _matrixId; } } }
        public string Name { get { return _name; } set { if (SetProperty(ref _name, value, ConstantLibrary.NameProperty)) { foreach (MatrixPin item in _clonedItems) item.Name = _name; } } }

        /// <summary>
        /// Only a real change reaches the linked virtual line; clones do not receive Cue.
        /// </summary>
        public bool Cue { get { return _cue; } set { if (!SetProperty(ref _cue, value, ConstantLibrary.CueProperty)) return; if (null != _iVirtualLine) { _iVirtualLine.Cue = value; } } }
        #endregion

        #region IMatrixPin
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Names the pin after the device pin's id with its last two-digit group raised by one:
        /// "Mic 07" becomes "Mic 08", "Mic 07a" becomes "Mic 08a", "Mic 99" becomes "Mic 100". The
        /// group must start at a word boundary and be followed by at most one character and then
        /// word characters to the end; with no match the name is the id unchanged.
        /// </summary>
        public void SetValues(IDevicePin pin)
        {
            Name = pin.DeviceId;
            var regEx = new Regex(@"\b(\d\d).?\w*$"); //Выделяем последние две цифры
            var match = regEx.Match(Name);
            if (match.Success && match.Groups.Count > 0)
            {
                var s = match.Groups[1].ToString();
                var count = int.Parse(s) + 1;
                var nextName = $"{Name.Substring(0, match.Groups[1].Index)}{count.ToString("D2")}";
                if (Name.Length > match.Groups[1].Index + match.Groups[1].Length)
                {
                    nextName += Name.Substring(match.Groups[1].Index + match.Groups[1].Length);
                }
                Name = nextName;
            }
            Type = pin.Type;
            var type_str = pin.Type.GetDescription();
            DeviceId = pin.DeviceId;
            // MatrixId is "mx_", the type description, "_" and the device id.
            MatrixId = $"mx_{type_str}_{pin.DeviceId}";
        }

        /// <summary>
        /// Copies every IMatrixPin value plus the virtual line; values must be a MatrixPin for the
        /// cast below.
        /// </summary>
        public void SetValues(IMatrixPin pin)
        {
            Name = pin.Name;
            Type = pin.Type;
            DeviceId = pin.DeviceId;
            MatrixId = pin.MatrixId;
            // Cue is set before IVirtualLine, so a change is pushed to this pin's previous line,
            // which is null for a new clone.
            Cue = pin.Cue;
            IsReadOnly = pin.IsReadOnly;
            this.IVirtualLine = ((MatrixPin)pin).IVirtualLine;
        }
        #endregion

        //поле на которое указывают существующие вирт линии
        public IVirtualLine IVirtualLine { get { return _iVirtualLine; } set { _iVirtualLine = value; } }

        /// <summary>
        /// An input takes SuffixIn, an output SuffixOut and the line's Cue, and both ids become the
        /// line's MatrixId plus that suffix, e.g. "L1" with ".Out" gives "L1.Out".
        /// </summary>
        public void SetValues(IVirtualLine vLine)
        {
            string suffix;
            if (Type == InputType.Input)
            {
                suffix = vLine.SuffixIn;
            }
            else
            {
                suffix = vLine.SuffixOut;
                // Set on the field, so no change event is raised and nothing is pushed back to the
                // line.
                _cue = vLine.Cue;
            }
            Name = vLine.Name;
            MatrixId = DeviceId = $"{vLine.MatrixId}{suffix}";

            this.IVirtualLine = vLine;
        }

        /// <summary>
        /// Removing this pin itself first detaches every clone, each from its input group, then
        /// takes this pin out of its own group; removing a clone detaches only that clone. A null
        /// pin is ignored.
        /// </summary>
        public void RemoveClonedItem(MatrixPin pin)
        {
            if (null == pin)
                return;

            //когда удаляется конкретный Клон его удаляем из списка 
            //родителя клонов и инпутов 
            //если род. удаляется всегда обнуляем список клонов 
            if (pin == this)
                while (_clonedItems.Count > 0)
                {
                    // Each clone leaves the list before the recursive call, so the loop ends when
                    // the list is empty and the call only handles the group.
                    var clone = _clonedItems[0];
                    _clonedItems.Remove(clone);
                    RemoveClonedItem(clone);
                }
            // When the line is a VirtualInputGroup, the pin leaves that group's Inputs.
            if (pin.IVirtualLine is VirtualInputGroup)
            {
                VirtualInputGroup inGroup = (VirtualInputGroup)pin.IVirtualLine;
                inGroup.Inputs.Remove(pin);
            }
            _clonedItems.Remove(pin);
        }

        /// <summary>
        /// The clone copies this pin's values, including its virtual line, and is registered so
        /// later changes here flow to it.
        /// </summary>
        public object Clone()
        {
            var matrixPin = new MatrixPin() { Parent = this };
            matrixPin.SetValues(this);
            _clonedItems.Add(matrixPin);
            return matrixPin;
        }

    }

    /// <summary>
    /// Named line whose MatrixId plus SuffixIn or SuffixOut gives the ids of matrix pins built from
    /// it.
    /// </summary>
    public class VirtualLine : ObservableObject, IVirtualLine, ISetValues<IVirtualLine>, IValueContainerHelper, ICloneable
    {
        public VirtualLine()
        {
            SuffixIn = _suffixInVirtualLine;
            SuffixOut = _suffixOutVirtualLine;
        }

        /// <summary>
        /// Suffixes get their defaults only through Load; with a null container they stay null.
        /// </summary>
        public VirtualLine(IValueContainer cont)
        {
            if (null != cont)
                Load(cont);
        }

        /// <summary>
        /// An empty MatrixId is reported through DigiException.AssertAndLog; missing suffixes fall
        /// back to ".In" and ".Out".
        /// </summary>
        public virtual void Load(IValueContainer currentNode)
        {
            Name = VCLoader.Load(currentNode, ConstantLibrary.NameProperty, string.Empty).Trim();

            MatrixId = VCLoader.Load(currentNode, ConstantLibrary.MatrixIdProperty, string.Empty).Trim();

            Cue = VCLoader.Load(currentNode, ConstantLibrary.CueProperty, false);

            if (string.IsNullOrEmpty(MatrixId))
                DigiException.AssertAndLog("Empty Id!!!!");

            SuffixIn = VCLoader.Load(currentNode, ConstantLibrary.SuffixInProperty, _suffixInVirtualLine).Trim();
            SuffixOut = VCLoader.Load(currentNode, ConstantLibrary.SuffixOutProperty, _suffixOutVirtualLine).Trim();
        }

        /// <summary>
        /// Writes one Line child; suffixes are written only when they differ from the defaults,
        /// which Load restores when absent.
        /// </summary>
        public virtual void Save(IValueContainer parentNode)
        {
            IValueContainer node = parentNode.CreateNode("Line", string.Empty);
            node.SetValue(ConstantLibrary.MatrixIdProperty, MatrixId);
            node.SetValue(ConstantLibrary.NameProperty, Name);
            node.SetValue(ConstantLibrary.CueProperty, Cue);

            if (SuffixIn != _suffixInVirtualLine)
                node.SetValue(ConstantLibrary.SuffixInProperty, SuffixIn);
            if (SuffixOut != _suffixOutVirtualLine)
                node.SetValue(ConstantLibrary.SuffixOutProperty, SuffixOut);
        }

        #region Properties
        private string _matrixId = null;
        public string MatrixId { get { return _matrixId; } set { SetProperty(ref _matrixId, value, ConstantLibrary.MatrixIdProperty); } }
        private string _name = null;
        public string Name { get { return _name; } set { SetProperty(ref _name, value, ConstantLibrary.NameProperty); } }

        private bool _cue;
        public bool Cue { get { return _cue; } set { SetProperty(ref _cue, value, ConstantLibrary.CueProperty); } }
        #endregion

        #region Static Properties
        private const string _suffixInVirtualLine = ".In";
        private const string _suffixOutVirtualLine = ".Out";
        /// <summary>
        /// Set by the constructors and Load; derived types may also set them.
        /// </summary>
        public string SuffixIn { get; protected set; } = null;
        public string SuffixOut { get; protected set; } = null;
        #endregion

        #region IVirtualLine
        /// <summary>
        /// Shallow copy, suffixes included.
        /// </summary>
        public virtual object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Suffixes are not copied.
        /// </summary>
        public virtual void SetValues(IVirtualLine values)
        {
            this.Name = values.Name;
            this.MatrixId = values.MatrixId;
            this.Cue = values.Cue;
        }
        #endregion
    }
}
