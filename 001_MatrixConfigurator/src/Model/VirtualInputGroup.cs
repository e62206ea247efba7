/*
 * Models a virtual line that bundles several matrix input pins under one name and id. Loading is
 * done in two steps: the loading constructor reads name, id and suffixes, and
 * InitializeInnerInputs later resolves the stored member ids against the shared InputMatrixPin
 * list and adds them. Save writes the same data back as a Group node with one Source child per
 * member. Members are kept as clones of their root pins, each pointing back to this group through
 * IVirtualLine, and SetValues and Clone rebuild those clones rather than sharing them.
 */
namespace MatrixConfigurator.Model
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Solrovan;
    using D3API.Common.ValueContainer;

    public class VirtualInputGroup : VirtualLine
    {
        /// <summary>
        /// Kept only from the loading constructor until InitializeInnerInputs, which reads the
        /// UnitedInputs node from it and then sets it to null.
        /// </summary>
        private IValueContainer _valueContainer;
        private const string _suffixOutInVirtualInputGroup = ".Group";

        private const string _unitedInputsProperty = "UnitedInputs";
        private ObservableCollection<MatrixPin> _inputs;

        #region Ctor
        /// <summary>
        /// Для создания пустого изначально инпута
        /// </summary>
        /// <param name="inputMatrixPins"></param>
        public VirtualInputGroup(IList<MatrixPin> inputMatrixPins)
        {
            SuffixIn = string.Empty;
            // A new group gets ".Group" as its output suffix, the same default that Load and Save
            // use.
            SuffixOut = _suffixOutInVirtualInputGroup;

            InputMatrixPin = inputMatrixPins; // Все входящие ФР в матрицу
        }

        /// <summary>
        /// На основе загруженного
        /// </summary>
        /// <param name="cont"></param>
        /// <param name="inputMatrixPins"></param>
        public VirtualInputGroup(IValueContainer cont, IList<MatrixPin> inputMatrixPins)
        {
            _valueContainer = cont;
            // The pin list is stored before Load runs, so InitializeInnerInputs can resolve member
            // ids against it later.
            InputMatrixPin = inputMatrixPins; // Все входящие ФР в матрицу
            if (null != cont)
                Load(cont);
        }
        #endregion Ctor

        #region IConfig
        public override void Load(IValueContainer currentNode)
        {
            Name = VCLoader.Load(currentNode, ConstantLibrary.NameProperty, string.Empty).Trim();
            MatrixId = VCLoader.Load(currentNode, ConstantLibrary.MatrixIdProperty, string.Empty).Trim();
            // An empty id is reported through AssertAndLog, but loading goes on and the suffixes
            // are still read.
            if (string.IsNullOrEmpty(MatrixId))
                DigiException.AssertAndLog("Empty Id!!!!");

            SuffixIn = VCLoader.Load(currentNode, ConstantLibrary.SuffixInProperty, string.Empty).Trim();
            // If no SuffixOut entry is stored, ".Group" is used, which matches Save leaving the
            // entry out when the value equals that default.
            SuffixOut = VCLoader.Load(currentNode, ConstantLibrary.SuffixOutProperty, _suffixOutInVirtualInputGroup).Trim();
        }

        // InputMatrixPin Инициализация инпутов
        public void InitializeInnerInputs()
        {
            // Requires the container given to the loading constructor. Since it is cleared at the
            // end, member pins are resolved once per load.
            IValueContainer inputNode = _valueContainer.FindNode(_unitedInputsProperty);
            if (null != inputNode)
            {
                foreach (IValueContainer child in inputNode)
                {
                    var matID = VCLoader.Load(child, ConstantLibrary.MatrixIdProperty, string.Empty).Trim();

                    if (!string.IsNullOrEmpty(matID))
                    {
                        // SingleOrDefault gives null when no pin has this id, and AddMartixPin
                        // ignores null. If two pins share the id, it throws.
                        var value = InputMatrixPin.Where(o => o.MatrixId == matID).SingleOrDefault();
                        AddMartixPin(value);
                    }
                }
            }

            inputNode = null;
            _valueContainer = null;
        }
        public override void Save(IValueContainer parentNode)
        {
            IValueContainer node = parentNode.CreateNode("Group", string.Empty);
            node.SetValue(ConstantLibrary.NameProperty, Name);
            node.SetValue(ConstantLibrary.MatrixIdProperty, MatrixId);

            // Each suffix is written only when it differs from the default that Load falls back
            // to, so a load followed by a save gives the same values.
            if (string.Empty != SuffixIn)
                node.SetValue(ConstantLibrary.SuffixInProperty, SuffixIn);

            if (_suffixOutInVirtualInputGroup != SuffixOut)
                node.SetValue(ConstantLibrary.SuffixOutProperty, SuffixOut);

            if (Inputs.Any())
            {
                IValueContainer inputNode = node.CreateNode(_unitedInputsProperty, string.Empty);
                // Members are written in collection order, and InitializeInnerInputs adds them
                // back in the same order.
                foreach (var item in Inputs)
                {
                    IValueContainer sourceNode = inputNode.CreateNode("Source", string.Empty);
                    sourceNode.SetValue(ConstantLibrary.MatrixIdProperty, item.MatrixId);
                }

            }
        }
        #endregion IConfig

        public void AddMartixPin(MatrixPin matrixPin)
        {
            // Защита от добавления уже созданного экземпляра
            if (null == matrixPin)
                return;
            // Duplicates are detected by DeviceId, not MatrixId, so a second pin from an already
            // included device is skipped.
            if (Inputs.Where(o => o.DeviceId == matrixPin.DeviceId).Any())
                return;

            // Ищем главного родителя
            MatrixPin node = matrixPin;
            // Walks up to the top of the Parent chain, so adding a clone of pin P clones P itself,
            // not the clone.
            while (null != node.Parent)
                node = node.Parent;

            var clone = (MatrixPin)node.Clone();
            // The clone points back at this group. MatrixPinViewModel.CueIsVisible checks this to
            // hide Cue for group members.
            clone.IVirtualLine = this;
            Inputs.Add(clone);
        }

        /// <summary>
        /// Does not touch Inputs itself. It only hands the pin to its parent's RemoveClonedItem and
        /// asserts when there is no parent.
        /// </summary>
        public void RemoveMatrixPin(MatrixPin matrixPin)
        {
            if (null == matrixPin.Parent)
                DigiException.AssertAndLog("Parent reference from MatrixPin placed in VirtualInputGroup not be a null");
            else
                matrixPin.Parent.RemoveClonedItem(matrixPin);
        }
        /// <summary>
        /// Входные направления из матрицы, упакованные в клоны
        /// </summary>
        public ObservableCollection<MatrixPin> Inputs
        {
            // Created on first read, so callers never get null unless null is assigned through the
            // setter.
            get { return _inputs ?? (_inputs = new ObservableCollection<MatrixPin>()); }
            set
            {
                _inputs = value;
                RaisePropertyChanged(ConstantLibrary.InputsProperty);
            }
        }

        public override void SetValues(Model.IVirtualLine values)
        {
            base.SetValues(values);
            if (values is VirtualInputGroup)
            {
                VirtualInputGroup cValues = (VirtualInputGroup)values;
                // Очищяем клоны в матрице.
                while (Inputs.Count > 0)
                    RemoveMatrixPin(Inputs[0]);

                // Each incoming member goes through AddMartixPin, so it is re-cloned from its root
                // pin and checked for a duplicate DeviceId.
                foreach (var item in cValues.Inputs)
                    AddMartixPin(item);
            }
        }

        public override object Clone()
        {
            // MemberwiseClone shares InputMatrixPin and the container reference, so only Inputs is
            // replaced, with a new collection of pin clones.
            var clone = (VirtualInputGroup)MemberwiseClone();
            clone.Inputs = new ObservableCollection<MatrixPin>();

            foreach (var item in Inputs)
            {
                var iClone = (MatrixPin) item.Clone();
                clone.Inputs.Add(iClone);
            }

            return clone;
        }

        /// <summary>
        /// The full list of the matrix's input pins, given at construction and used to look up
        /// members by MatrixId.
        /// </summary>
        public readonly IList<MatrixPin> InputMatrixPin;
    }
}
