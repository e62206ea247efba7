/*
 * Dialog view model for creating or editing an AxiaNode. Each edited field is forwarded to the
 * wrapped model. Id, Ip and PeekMeterOffset setters first validate the value and write any error
 * into the DataErrors map from the base class. Only a valid value reaches the model and raises
 * change notification. Every setter except the ServerIpAddr, JsonTcpPort and RestPort setters
 * makes OkCommand re-check whether it can run. That command closes the dialog with a true result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using Solrovan;
using Solrovan.Practices.Prism.Extender.View;
using MatrixConfigurator.Helper;
using MatrixConfigurator.Model;
using MatrixConfigurator.ViewModel.System;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;
using MatrixConfigurator.Properties;

namespace MatrixConfigurator.ViewModel
{
    public class AxiaNodeViewModel : MatrixDialogViewModel, IAxiaNode, IDataErrorInfo
    {
        #region fields

        /// <summary>
        /// The node being edited. All property getters and setters read from and write to this
        /// instance directly.
        /// </summary>
        private readonly AxiaNode _axiaNode;
        /// <summary>
        /// Existing nodes, used only for the Id and Ip duplicate checks.
        /// </summary>
        private readonly IList<AxiaNode> _nodesList;

        #endregion

        #region constructor

        /// <summary>
        /// Used for a new node: it chains to the main constructor with a fresh, empty AxiaNode.
        /// </summary>
        public AxiaNodeViewModel(IDialogWindow view, IList<AxiaNode> nodesList, IValueContainer confNode) : this(view, new AxiaNode(), nodesList, confNode)
        {
        }

        public AxiaNodeViewModel(IDialogWindow view, AxiaNode axiaNode, IList<AxiaNode> nodesList, IValueContainer confNode)
            : base(view, confNode)
        {
            // Both model arguments are required because every property and duplicate check reads
            // them.
            if (axiaNode == null)
                throw new ArgumentNullException(@"axiaNode must not be a null");
            _axiaNode = axiaNode;

            if (nodesList == null)
                throw new ArgumentNullException(@"nodesList must not be a null");
            _nodesList = nodesList;
        }

        #endregion

        public AxiaNode AxiaNode { get { return _axiaNode; } }

        #region Id

        /// <summary>
        /// Returns true and clears the Id error only when the value is non-empty, contains only
        /// word characters, and, outside edit mode, is not already the Id of a node in _nodesList.
        /// For example, "node-1" fails because '-' is not a word character, while "node_1" passes.
        /// </summary>
        private bool ValidateIDProperty(string value)
        {
            var result = false;
            if (string.IsNullOrEmpty(value))
                DataErrors[ConstantLibrary.IdProperty] = Resources.RequiredError;
            else if (Regex.IsMatch(value, @"[^\w]+"))
                DataErrors[ConstantLibrary.IdProperty] = Resources.ProhibitedCharacters;
            else if (!IsEdit && _nodesList.Where(o => o.Id == value).Any())
                DataErrors[ConstantLibrary.IdProperty] = string.Format(Resources.AllreadyExistsErrorFormat, Resources.Node);
            else
            {
                result = true;
                DataErrors.Remove(ConstantLibrary.IdProperty);
            }
            return result;
        }

        public string Id
        {
            get { return _axiaNode.Id; }
            set
            {
                // An invalid Id is not stored and raises no property change, but the error stays
                // in DataErrors and the command is still re-checked below.
                if (ValidateIDProperty(value))
                {
                    _axiaNode.Id = value;
                    RaisePropertyChanged(ConstantLibrary.IdProperty);
                }
                OkCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        #region Ip

        /// <summary>
        /// Requires a non-empty value that Validators.IsValidIP accepts and that no node in
        /// _nodesList already has as its Ip. This duplicate check does not consult IsEdit.
        /// </summary>
        private bool ValidateIPProperty(string value)
        {
            var result = false;
            if (string.IsNullOrEmpty(value))
                DataErrors[ConstantLibrary.IpProperty] = Resources.RequiredError;
            else if (!Validators.IsValidIP(value))
                DataErrors[ConstantLibrary.IpProperty] = Resources.InvalidIP;
            else if (_nodesList.Any(o => (o.Ip == value)))
                DataErrors[ConstantLibrary.IpProperty] = string.Format(Resources.AllreadyExistsErrorFormat, Resources.Node);
            else
            {
                result = true;
                DataErrors.Remove(ConstantLibrary.IpProperty);
            }
            return result;
        }

        public string Ip
        {
            get { return _axiaNode.Ip; }
            set
            {
                if (ValidateIPProperty(value))
                {
                    _axiaNode.Ip = value;
                    RaisePropertyChanged(ConstantLibrary.IpProperty);
                }
                OkCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        #region Login

        public string Login
        {
            get { return _axiaNode.Login; }
            set
            {
                // Login and Password have no validation. They are written only when they differ
                // from the stored value.
                if (_axiaNode.Login != value)
                {
                    _axiaNode.Login = value;
                    RaisePropertyChanged(ConstantLibrary.LoginProperty);
                    OkCommand.RaiseCanExecuteChanged();
                }
            }
        }

        #endregion
        #region Password

        public string Password
        {
            get { return _axiaNode.Password; }
            set
            {
                if (_axiaNode.Password != value)
                {
                    _axiaNode.Password = value;
                    RaisePropertyChanged(ConstantLibrary.PasswordProperty);
                    OkCommand.RaiseCanExecuteChanged();
                }
            }
        }

        #endregion
        #region ServerIpAddress
        /// <summary>
        /// The server address and port properties below write straight to the model. They do no
        /// validation, raise no change notification and do not re-check OkCommand.
        /// </summary>
        public string ServerIpAddrA1
        {
            get { return _axiaNode.ServerIpAddrA1; }
            set
            {
                _axiaNode.ServerIpAddrA1 = value;
            }
        }
        public string ServerIpAddrA2
        {
            get { return _axiaNode.ServerIpAddrA2; }
            set
            {
                _axiaNode.ServerIpAddrA2 = value;
            }
        }
        public string ServerIpAddrB1
        {
            get { return _axiaNode.ServerIpAddrB1; }
            set
            {
                _axiaNode.ServerIpAddrB1 = value;
            }
        }
        public string ServerIpAddrB2
        {
            get { return _axiaNode.ServerIpAddrB2; }
            set
            {
                _axiaNode.ServerIpAddrB2 = value;
            }
        }

        #endregion
        #region JsonTcpPort
        public int JsonTcpPortA
        {
            get { return _axiaNode.JsonTcpPortA; }
            set
            {
                _axiaNode.JsonTcpPortA = value;
            }
        }
        public int JsonTcpPortB
        {
            get { return _axiaNode.JsonTcpPortB; }
            set
            {
                _axiaNode.JsonTcpPortB = value;
            }
        }
        #endregion
        #region RestPort
        public int RestPortA
        {
            get { return _axiaNode.RestPortA; }
            set
            {
                _axiaNode.RestPortA = value;
            }
        }
        public int RestPortB
        {
            get { return _axiaNode.RestPortB; }
            set
            {
                _axiaNode.RestPortB = value;
            }
        }
        #endregion
        #region PeekMeterOffset

        /// <summary>
        /// Accepts the inclusive range -100 to 100. For example, 100 passes and 100.5 fails, and
        /// the range is shown in the error text.
        /// </summary>
        private bool ValidatePeekMeterOffset(double value)
        {
            bool result;
            if (value < -100 || value > 100)
            {
                DataErrors[ConstantLibrary.PeekMeterOffsetProperty] =
                    string.Format(Resources.RangeErrorFormat, -100.0, 100.0);
                result = false;
            }
            else
            {
                DataErrors.Remove(ConstantLibrary.PeekMeterOffsetProperty);
                result = true;

            }
            return result;
        }

        public double PeekMeterOffset
        {
            get { return _axiaNode.PeekMeterOffset; }
            set
            {
                if(ValidatePeekMeterOffset(value))
                {
                    _axiaNode.PeekMeterOffset = value;
                    RaisePropertyChanged(() => PeekMeterOffset);
                }
                OkCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion
      
        /// <summary>
        /// Created on first access and kept in _okCommand. It can run only when both Ip and Id are
        /// non-empty and the base class's _canExecuteOkCommand also returns true.
        /// </summary>
        public override DelegateCommand OkCommand
        {
            get
            {
                if (_okCommand == null)
                    _okCommand = new DelegateCommand(() => CloseWindow(true), () =>
                    {
                        if (string.IsNullOrEmpty(Ip) || string.IsNullOrEmpty(Id))
                            return false;
                        return _canExecuteOkCommand();
                    }
                    );

                return _okCommand;
            }
        }
    }
}
