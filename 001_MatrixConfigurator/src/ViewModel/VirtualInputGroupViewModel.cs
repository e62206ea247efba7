/*
 * Two-list editor for a VirtualInputGroup's members. SourcePinsCollection offers the matrix input
 * pins that are not yet in the group, and TargetPinsCollection starts as a copy of the group's
 * Inputs. The move commands shift the selected pin between the lists and reorder the target list.
 * All edits stay in these local collections until OK, which points each target pin at the group
 * and installs the target collection as the group's Inputs. Any change to the target list marks
 * the dialog as changed.
 */
namespace MatrixConfigurator.ViewModel
{
    using global::System.Collections.Generic;
    using global::System.Collections.ObjectModel;
    using global::System.Collections.Specialized;
    using global::System.Linq;
    using Microsoft.Practices.Prism.Commands;
    using Solrovan;
    using Solrovan.Practices.Prism.Extender.View;
    using Model;

    public class VirtualInputGroupViewModel : VirtualLineViewModel
    {
        #region Private fields

        private MatrixPin _selectedSourceItem;
        private ObservableCollection<MatrixPin> _sourcePinsCollection;

        private MatrixPin _selectedTargetItem;
        private ObservableCollection<MatrixPin> _targetPinsCollection;

        private DelegateCommand<bool?> _moveFromToTargetCommand;

        private DelegateCommand<bool?> _moveUpDownCommand;

        #endregion private fields

        public VirtualInputGroupViewModel(IDialogWindow view, VirtualInputGroup virtualGroup, IList<VirtualLine> lines, IValueContainer confNode)
            : base(view, virtualGroup, lines, confNode)
        {

        }
        /// <summary>
        /// При редактировании InputGroup
        /// </summary>
        private VirtualInputGroup _virtualInputGroup
        {
            // The constructor accepts only a VirtualInputGroup and passes it to the base class as
            // VirtualLine, so this cast holds.
            get { return (VirtualInputGroup)VirtualLine; }
        }

        /// <summary>
        /// Выбираемый результат в нижней таблице
        /// </summary>
        public MatrixPin SelectedSourceItem
        {
            get { return _selectedSourceItem; }
            set
            {
                SetProperty(ref _selectedSourceItem, value, () => SelectedSourceItem);
                // Moving into the group depends on a source item being selected, so the command is
                // re-evaluated here.
                MoveFromToTargetCommand.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// Вся входящая в группу ФР
        /// </summary>
        public ObservableCollection<MatrixPin> SourcePinsCollection
        {
            get
            {
                if (null == _sourcePinsCollection )
                {
                    if (null != _virtualInputGroup.InputMatrixPin)
                    {
                        // Удаляем vlines.
                        // 1.все группы.
                        // 2.отображаем только те ФР не входящие в группу.
                        string martixID = _virtualInputGroup.MatrixId + _virtualInputGroup.SuffixIn;
                        var sMatrixPins = _virtualInputGroup.InputMatrixPin.Where(o => o.MatrixId != martixID)
                                .Where(o => !_virtualInputGroup.Inputs.Any(j => j.MatrixId == o.MatrixId));

                        // Клонирование
                        _sourcePinsCollection = new ObservableCollection<MatrixPin>();
                        foreach (var item in sMatrixPins)
                        {
                            // Pins that already have a Parent are used as they are, and all others
                            // are cloned. Clones are pointed at this group at once; shared pins only
                            // when OK adds them to the group.
                            var value = item.Parent != null ? item : (MatrixPin)item.Clone();
                            if (!ReferenceEquals(value, item))
                                value.IVirtualLine = _virtualInputGroup;
                            _sourcePinsCollection.Add(value);
                        }
                        return _sourcePinsCollection;
                    }
                    // With no pin list, an empty collection is cached, so later reads do not try
                    // to build it again.
                    return _sourcePinsCollection = new ObservableCollection<MatrixPin>();
                }
                return _sourcePinsCollection;
            }
        }
        /// <summary>
        /// Выбираемый результат в верхней таблице
        /// </summary>
        public MatrixPin SelectedTargetItem
        {
            get { return _selectedTargetItem; }
            set
            {
                if (SetProperty(ref _selectedTargetItem, value, () => SelectedTargetItem))
                {
                    // Selecting a target item clears the source selection.
                    SelectedSourceItem = null;
                    MoveUpDownCommand.RaiseCanExecuteChanged();
                }
            }
        }
        /// <summary>
        /// Табилица в которую добавляются ФР
        /// </summary>
        public ObservableCollection<MatrixPin> TargetPinsCollection
        {
            get
            {
                if (null == _targetPinsCollection)
                {
                    // A copy of Inputs, so moves and reorders leave the group untouched until OK
                    // replaces Inputs with this collection.
                    _targetPinsCollection = new ObservableCollection<MatrixPin>(_virtualInputGroup.Inputs);
                    _targetPinsCollection.CollectionChanged += CollectionChangedHandler;
                }

                return _targetPinsCollection;
            }
        }

        /// <summary>
        /// Дойствия производимые перемещением объектов между таблицами
        /// </summary>
        /// <value>
        /// The move from to target command.
        /// </value>
        public DelegateCommand<bool?> MoveFromToTargetCommand
        {
            get
            {
                return _moveFromToTargetCommand ?? (_moveFromToTargetCommand = 
                    new DelegateCommand<bool?>(intoGroup =>
                    {
                        // true moves the source selection into the group, and false moves the
                        // target selection back out.
                        var value = intoGroup.Value ? SelectedSourceItem : SelectedTargetItem;
                        var to = intoGroup.Value ? TargetPinsCollection : SourcePinsCollection;
                        var from = intoGroup.Value ? SourcePinsCollection : TargetPinsCollection;
                        // The pin is added to the destination before it is removed from the
                        // origin, so it is never held by neither list.
                        to.Add(value);
                        from.Remove(value);
                        if (intoGroup.Value)
                            SelectedSourceItem = null;
                        else
                            SelectedTargetItem = null;
                    }, p =>
                    {
                        // Available only when the list that the pin would be taken from has a
                        // selection.
                        MatrixPin test = p.Value ? _selectedSourceItem : _selectedTargetItem;
                        return test != null;
                    }));
            }
        }
        /// <summary>
        /// Действие вверх и вниз
        /// </summary>
        public DelegateCommand<bool?> MoveUpDownCommand
        {
            get
            {
                return _moveUpDownCommand ?? (_moveUpDownCommand = new DelegateCommand<bool?>(down =>
                {
                    var fromIndex = TargetPinsCollection.IndexOf(_selectedTargetItem);
                    // true moves the pin one place down (index + 1), and false moves it one place
                    // up.
                    var to = down.Value ? fromIndex +1 : fromIndex - 1;
                    TargetPinsCollection.Move(fromIndex,to);
                }, p =>
                {
                    int index = TargetPinsCollection.IndexOf(_selectedTargetItem);
                    if (index == -1) // Элемент не выбран
                        return false;
                    // For example, with three pins, index 2 cannot move down because 3 is past the
                    // last index 2, and index 0 cannot move up because -1 is below 0.
                    if (p.Value && ((index + 1) > TargetPinsCollection.Count - 1))
                        return false;
                    if (!p.Value && ((index - 1) < 0)) 
                        return false;
                    return true;

                }));
            }
        }

        private void CollectionChangedHandler(object sender, NotifyCollectionChangedEventArgs ea)
        {
            // Any add, remove or move in the target list counts as an edit, just like a property
            // change in the base class.
            if (!_isChanged)
            {
                _isChanged = true;
                OkCommand.RaiseCanExecuteChanged();
            }

            // Indices shift after each change, so the up/down limits are re-checked.
            MoveUpDownCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Переопределения команды Ok
        /// </summary>
        public override DelegateCommand OkCommand
        {
            get
            {
                if (_okCommand == null)
                    _okCommand = new DelegateCommand(() =>
                    {
                        // Отписываемся
                        TargetPinsCollection.CollectionChanged -= CollectionChangedHandler;

                        foreach (var pin in TargetPinsCollection)
                            pin.IVirtualLine = _virtualInputGroup;
                        // The group now holds this same collection instance, and the Inputs setter
                        // raises the change notification.
                        _virtualInputGroup.Inputs = TargetPinsCollection;
                        CloseWindow(true);
                    }, () =>
                    {
                        // Both a name and an id are required before the base rules are applied.
                        if (string.IsNullOrEmpty(Name) || string.IsNullOrEmpty(MatrixId))
                            return false;
                        return _canExecuteOkCommand();
                    });
                return _okCommand;
            }
        }
    }
}
