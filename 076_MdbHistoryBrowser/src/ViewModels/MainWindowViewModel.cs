using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using Solrovan.Practices.Prism.Extender.ICSharpCodeTreeView;
using Solrovan.Practices.Prism.Extender.View;
using Solrovan.Practices.Prism.Extender.ViewModel;
using D3API.Common.Helpers;
using Solrovan.Sys;
using LinqKit;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Win32;
using MdbHistoryBrowser.ViewModels.Filters;
using MdbHistoryBrowser.ViewModels.WrapperCollection;
using MdbHistoryBrowser.Models;
using MdbHistoryBrowser.Views;
using System.Xml;
using System.Runtime.Serialization;

namespace MdbHistoryBrowser.ViewModels
{
    /// <summary>
    /// View model for the main window: owns the history data provider, the paged list of history
    /// groups and the filter tree, and runs the filter, context-menu, detail and save/load
    /// commands.
    /// </summary>
    internal class MainWindowViewModel : DialogValidatableViewModel
    {
        private readonly TaskScheduler _guiScheduler;

        /// <summary>
        /// Set at the end of construction and cleared in CloseWindow, so other code sees null
        /// before the window exists and after it closes.
        /// </summary>
        internal static IView MainWindowView;

        /// <summary>
        /// Провайдер данных для таблицы PH_History
        /// </summary>
        private PH_History_Provider _provider;

        public MainWindowViewModel(IDialogWindow view) : base(view)
        {
            SortColumn = string.Empty;
            // The provider is created only when this connection string is present; on failure the
            // constructor returns early and _provider stays null.
            string eFConnectionString = ConnectionString.GetEFConnectionString("Models.PH_History_EF");
            if (string.IsNullOrEmpty(eFConnectionString))
            {
                DebugLog.DoDbgLog("MdbHistoryBrowser", "Create MainWindowViewModel",
                    string.Format("{0}: Connection string is empty! Can not create database provider",
                                  "MdbHistoryBrowser"),
                    EVT_LOG_TYPE.EVT_MSG_PROC_FAILED);
                MessageBox.Show((Window)View, Properties.Resources.ConnectionNotExists, Properties.Resources.Error, MessageBoxButton.OK,
                                MessageBoxImage.Exclamation);

                // Returning here also skips setting MainWindowView and _guiScheduler, so both stay
                // unset for this instance.
                return;
            }

            _provider = new PH_History_Provider(eFConnectionString);

            string errorMessage = null;
            // Проверяем наличие имеющихся таблиц по заданному шаблону (PH_History_00_10)
            TableState state = _provider.CheckTablesByVersion();
            // Any state other than OK nulls the provider below; a state missing from this switch
            // leaves errorMessage null, so the message box shows an empty text.
            switch (state)
            {
                case TableState.ConnectionNotExists:
                    errorMessage = Properties.Resources.ConnectionNotExists;
                    break;
                case TableState.NeedUpdates:
                    errorMessage = Properties.Resources.NeedUpdates;
                    break;
                case TableState.TableNotExists:
                    errorMessage = Properties.Resources.TableNotExists;
                    break;
            }

            if (state != TableState.OK)
            {
                // Every command and property that touches the database checks _provider for null,
                // so clearing it disables them instead of failing later.
                _provider = null;
                MessageBox.Show((Window)View, errorMessage, Properties.Resources.Error, MessageBoxButton.OK,
                                MessageBoxImage.Exclamation);
            }

            MainWindowView = view;
            // Captured on the constructing thread, which is the UI thread, so work scheduled on it
            // can touch bound objects.
            _guiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
        }

        #region Поля и свойства для биндинга DataGrid

        /// <summary>
        /// Коллекция отображаемых объектов в DataGrid. 
        /// </summary>
        private OneThreadWrapperCollection<int,PH_HISTORY_GROUP> _items;
        public OneThreadWrapperCollection<int,PH_HISTORY_GROUP> Items 
        {
            get
            {
                // With no provider the grid binds to null and shows nothing.
                if (_provider == null)
                {
                    return null;
                }
                if (_items == null)
                {
                    // В данном случае настройки свободно менять. 
                    // Никакого негативного перегружания основного потока не создается
                    _items = new OneThreadWrapperCollection<int, PH_HISTORY_GROUP>(_provider, 50, 5);
                    ///Элемент из пула может быть взят и освобожден подряд значительно быстрее, чем запрос на формирование новой страницы от основного потока
                    ///Проблема решается последовательным оповещением о сортировке Items и проверкой этого события в его назначении
                    _items.Sorted += ItemsSortedHandler;

                }
                return _items;
            }

        }
        
        /// <summary>
        /// Отписка от события по завершению сортировки
        /// </summary>
        private void ItemsSortedHandler(object sender, EventArgs e)
        {
            // The handler detaches itself on the first Sorted event, so it reacts to one sort
            // only; CloseWindow calls it directly to make sure it is detached.
            _items.Sorted -= ItemsSortedHandler;
            
        }

        /// <summary>
        /// Команда для создания нового окна (открытия подробной информации о конкретной записи)
        /// </summary>
        private DelegateCommand<PH_HISTORY_GROUP> _openDetailWindowCommand;
        public DelegateCommand<PH_HISTORY_GROUP> OpenDetailWindowCommand
        {
            get
            {
                if (_openDetailWindowCommand == null)
                {
                    // The second lambda is CanExecute: the command is disabled while no row is
                    // passed.
                    _openDetailWindowCommand = new DelegateCommand<PH_HISTORY_GROUP>(
                        (a =>
                        {
                            //Определяем порядок событий. Теоретически, может возникнуть необходимость
                            //одновременного использования этих данных или, по крайней мере, в разных
                            //экземплярах окна подробностей
                            Task.Factory.StartNew(() =>
                              {
                                  if (!a.TitleIsLoaded)
                                  {
                                      a.LoadTitle();
                                  }
                                  if (a.StateInDB == PhStateInDB.Undefined)
                                  {
                                      a.CheckStateInDB();                                      
                                  }
                                  if (!a.IsLoadedRootNode)
                                  {
                                      // Attributes are filled before LoadRootNode, so the root
                                      // node is built from items that already carry their
                                      // AttributeItem.
                                      TransformAttribute(a);
                                      a.LoadRootNode();
                                  }
                              });


                            
                            DetailWindow openWindow = new DetailWindow(a);
                            openWindow.Show(ViewCore);
                        }), (p => p != null)
                        );
                }
                return _openDetailWindowCommand;
            }

        }
        /// <summary>
        /// Заполняет атрибуты элементов истории данными из базы
        /// </summary>
        /// <param name="group"></param>
        private void TransformAttribute(PH_HISTORY_GROUP group)
        {
            if (group.IsLoadedRootNode)
            {
                return;
            }
            // PhItems keys are the attribute IDs as strings, so these keys go to the provider as
            // the ID list.
            string[] attributeStings = group.PhItems.Where(o => o.Value.PhType == PhHistoryType.Attributes).Select(o => o.Key).ToArray();
            if (!attributeStings.Any())
            {
                return;
            }

            if (_provider == null)
            {
                return;
            }
            List<AttributeItem> attributeItems = _provider.GetAttributes(attributeStings);
            if (attributeItems == null || !attributeItems.Any())
            {
                return;
            }
            
            foreach (var attribute in attributeItems)
            {
                String str = attribute.ID.ToString();
                // Lookup by ID.ToString() matches the key format above; a returned ID with no such
                // key throws KeyNotFoundException.
                PhHistoryAttribute historyItem = (PhHistoryAttribute)group.PhItems[str];
                historyItem.AttributeItem = attribute;
            }
           
        }
        
        /// <summary>
        /// Корневой узел дерева
        /// </summary>
        private FilterTreeNode _rootTreeNode;
        public FilterTreeNode RootTreeNode
        {
            get
            {
                // Created lazily as an empty And group. Its constructor takes false, while groups
                // added by the user take true.
                if (_rootTreeNode == null)
                {
                    CombinerFilter<PH_HISTORY> combinerFilter = new CombinerFilter<PH_HISTORY>(CombinerFilterEnum.And, false, null);
                    _rootTreeNode = new FilterTreeNode(combinerFilter, Properties.Resources.Group, false);
                    _rootTreeNode.StateChanged += RootNodeStateChanged;
                }
                return _rootTreeNode;
            }
            set
            {
                // Отменяем предыдущей подписки
                if (_rootTreeNode != null)
                {
                    // Unsubscribe before the assignment; if SetProperty reports no change, the
                    // early return leaves the same node without a subscription.
                    _rootTreeNode.StateChanged -= RootNodeStateChanged;
                }
                // Установка свойства с отменой при неудачной попытке
                if (!SetProperty(ref _rootTreeNode, value, () => RootTreeNode))
                {
                    return;
                }

                // Новая подписка
                if (_rootTreeNode != null)
                {
                    _rootTreeNode.StateChanged += RootNodeStateChanged;
                }
            }
        }

        private void RootNodeStateChanged(object sender, NodeStateEventArgs e)
        {
            // Execute and Save depend on the tree state and on whether it has children, so both
            // must be re-evaluated on every state change.
            ExecuteCommand.RaiseCanExecuteChanged();
            SaveSettingsCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Выбранный в дереве фильтров объект
        /// </summary>
        private FilterTreeNode _selectedItem;
        public FilterTreeNode SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                // Commands created lazily can still be null here, so null entries are skipped.
                if (!SetProperty(ref _selectedItem, value, () => SelectedItem))
                {
                    return;
                }

                
                // Вызываю событие проверки доступности констроллов контекстного меню 
                // (для проверки возможностей добавления\удаления)
                // Необходимо потому что только при событии SelectedItemChanged узел не переходит в состояние Unchanged
                DelegateCommand[] delegateCommands = new DelegateCommand[] { _addCommand, _addGroupCommand, _removeCommand };
                foreach (var delegateCommand in delegateCommands)
                {
                    if(delegateCommand == null) continue;
                    delegateCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Метод для получения ближайшего родительского объекта типа CombinerFilter
        /// </summary>
        /// <param name="current"></param>
        /// <returns></returns>
        private FilterTreeNode GetParentCombinerFilter(FilterTreeNode current)
        {
            if (current == null)
            {
                throw new ArgumentNullException();
            }
            FilterTreeNode tryNode = current;
            do
            {
                if (tryNode.FilterAction is CombinerFilter<PH_HISTORY>)
                {
                    return tryNode;
                }
                // Assumes every parent in the filter tree is a FilterTreeNode; any other parent
                // type throws InvalidCastException.
                tryNode = (FilterTreeNode)tryNode.Parent;
            } while (tryNode != null);
            return null;
        }
        #endregion

        #region Команды управления контекстным меню

        private DelegateCommand _addCommand;
        /// <summary>
        /// Команда для добавления условия в родительскую ветку
        /// </summary>
        public DelegateCommand AddCommand
        {
            get
            {
                if (_addCommand == null)
                {
                    // Делегат передаю DelegateCommand.CanExecute проверяет. Если нет родителя, или он не задан
                    // фильтром условия, то ему прилетит null, и использовать его нипочем не получится
                    _addCommand = new DelegateCommand(AddHandler, CanAddHandler);
                }
                return _addCommand;
            }
        }

        /// <summary>
        /// Команда для добавления группы условий в родительскую ветку
        /// </summary>
        private DelegateCommand _addGroupCommand;
        public DelegateCommand AddGroupCommand
        {
            get
            {
                if (_addGroupCommand == null)
                {
                    _addGroupCommand = new DelegateCommand(AddGroupHandler, CanAddHandler);
                }
                return _addGroupCommand;
            }
        }

        private DelegateCommand _removeCommand;
        public DelegateCommand RemoveCommand
        {
            get
            {
                if (_removeCommand == null)
                {
                    // A node can be removed only when it has a filter whose CanDelete allows it.
                    _removeCommand = new DelegateCommand(RemoveHandler, () => 
                        SelectedItem != null && SelectedItem.FilterAction != null && SelectedItem.FilterAction.CanDelete);
                }
                return _removeCommand;
            }
        }

        /// <summary>
        /// Used by both add commands: a selected node with a filter is needed;
        /// GetParentCombinerFilter then finds the group that receives the new node.
        /// </summary>
        private bool CanAddHandler()
        {
            return SelectedItem != null && SelectedItem.FilterAction != null;
        }

        #endregion


        public string SortColumn;
        public ListSortDirection SortDirection;

        /// <summary>
        /// _provider must not be null. A null expression removes the filter. The list is re-sorted
        /// with the current column and direction so it reloads from the first page.
        /// </summary>
        public void ApplyItemExpression(Expression<Func<PH_HISTORY, bool>> itemsExpression)
        {
            _provider.ItemExpression = itemsExpression;
            Items.Sort(SortColumn, SortDirection);
        }

        /// <summary>
        /// Проверка того, что провайдер определен
        /// </summary>
        private bool ProviderIsDefined
        {
            get { return _provider != null; }
        }

        /// <summary>
        /// Выполнение текущей цепочки отбора
        /// </summary>
        private DelegateCommand _executeCommand;
        public DelegateCommand ExecuteCommand
        {
            get
            {
                if (_executeCommand == null)
                {
                    // Enabled only with a provider, a non-empty root and the root in the Unchanged
                    // state, which UpdateParentState gives a tree changed since it was last run.
                    _executeCommand = new DelegateCommand(ExecuteCommandHandler,
                                                          () => ProviderIsDefined && RootTreeNode.State == NodeState.Unchanged &&
                                                                RootTreeNode.Children.Any());
                }
                return _executeCommand;
            }

        }



        /// <summary>
        /// Очистка текущих установленных фильтров
        /// </summary>
        private DelegateCommand _clearCommand;
        public DelegateCommand ClearCommand
        {
            get
            {
                if (_clearCommand == null)
                {
                    _clearCommand = new DelegateCommand(ClearCommandHandler,
                                                          () => ProviderIsDefined);
                }
                return _clearCommand;
            }

        }

        /// <summary>
        /// Dialog filter pattern for filter setup files, used by both Save and Load.
        /// </summary>
        private const string _mask = "(*.mhb)|*.mhb";
        private const string _beginProp = "Begin";
        private const string _endProp = "End";


        private const string _saveSettingsCommandProp = "SaveSettingsCommand";
        /// <summary>
        /// Команда сохранения фильтрации полей в файл
        /// </summary>
        private DelegateCommand _saveSettingsCommand;
        public DelegateCommand SaveSettingsCommand
        {
            get
            {
                if (_saveSettingsCommand == null)
                {
                    _saveSettingsCommand = new DelegateCommand(SaveSettingsCommandHandler,
                                                          () => RootTreeNode.Children.Any());
                }
                return _saveSettingsCommand;
            }

        }

        const string _loadSettingsCommandProp = "LoadSettingCommand";
        /// <summary>
        /// Команда открытия и чтения файла с сохраненной сессией (домена) поиска
        /// </summary>
        private DelegateCommand _loadSettingsCommand;
        public DelegateCommand LoadSettingCommand
        {
            get
            {
                if (_loadSettingsCommand==null)
                {
                    _loadSettingsCommand = new DelegateCommand(LoadSettingsCommandHandler);
                }
                return _loadSettingsCommand;
            }
        }

        /// <summary>
        /// Disposing _items waits for its loader task to end before the window closes.
        /// </summary>
        public override void CloseWindow(bool DialogResult)
        {
            if (_provider!= null)
            {
                _provider.Dispose();
            }
            if (_items != null)
            {
                _items.Dispose();
                //Необходимо поскольку основной поток не успевает обработать событие  OneThreadWrapperCollection.Sorted
                ItemsSortedHandler(null, EventArgs.Empty);
            }
            MainWindowView = null;
            base.CloseWindow(DialogResult);
        }

        
        #region Обработчики команд 

        private void AddHandler()
        {
            FilterTreeNode parentNode = GetParentCombinerFilter(SelectedItem);
            if (parentNode == null)
            {
                return;
            }

            // The dialog gets the target group so its choice is made in that group's context.
            AddFilterViewModel addWindow = new AddFilterViewModel(new AddFilterWindow(), parentNode);
            if (!addWindow.ShowDialog(View))
            {
                return;
            }
            //В контекстном меню узла в цепочке сохранились различия
            //Выбранный узел выбирал в контекстном меню значение
            MenuItemSelf<Type> menuItem = addWindow.SelectedTreeNode.MenuItem;
            //По логике добавления необходимо создание нового дочернего узла на основе нового цельного меню
            FilterTreeNode newNode = new FilterTreeNode(true);

            // Checked before any change to the tree, so a rejected menu item leaves the parent
            // untouched.
            if (!newNode.FieldCommand.CanExecute(menuItem))
            {
                return;
            }

            // Disabled here; RemoveHandler turns it back on when the last child of a group is
            // removed.
            parentNode.EnabledContextMenuCommand = false;
            parentNode.Children.Add(newNode);
            // The node is added before the command runs, so the command sees it with its parent
            // set.
            newNode.FieldCommand.Execute(menuItem);
            //По умолчанию комманда меня нового узла установит состояние в Unchanged
            newNode.State = NodeState.New;
            SelectedItem = newNode;
        }

        private void AddGroupHandler()
        {
            AddGroupViewModel addGroupWindow = new AddGroupViewModel(new AddGroupWindow());
            if (!addGroupWindow.ShowDialog(View))
            {
                return;
            }
            // The parent is looked up only after the dialog is confirmed; with no group ancestor
            // the dialog result is discarded.
            FilterTreeNode parentNode = GetParentCombinerFilter(SelectedItem);
            if (parentNode == null)
            {
                return;
            }
            //По умолчанию новые узлы помечаются состоянием New
            FilterTreeNode newNode = new FilterTreeNode(new CombinerFilter<PH_HISTORY>(addGroupWindow.SelectedFilter, true, null), Properties.Resources.Group, true);
            parentNode.Children.Add(newNode);
            newNode.UpdateParentState();
            newNode.State = NodeState.New;
            SelectedItem = newNode;
        }

        private void RemoveHandler()
        {
            FilterTreeNode removeNode = SelectedItem;
            // The parent is read before the node is detached from it.
            FilterTreeNode removeNodeParent = (FilterTreeNode)removeNode.Parent;

            string caption;
            if(removeNode.FilterAction is CombinerFilter<PH_HISTORY>){
                caption = Properties.Resources.DeleteCaptionGroup;
            }
            else
            {
                caption = String.Format(Properties.Resources.DeleteCaptionFormat, removeNode.FieldView);
            }
            if (MessageBox.Show((Window)View, caption, Properties.Resources.DeleteConfirmation, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation) != MessageBoxResult.OK)
            {
                return;
            }

            //Выбираем родительский узел
            //Таким образом в состоянии Parent будет при перевыборе при закрытии контекстного меню и триггер
            //сработает на установку контекстного меню
            SelectedItem = removeNodeParent;
            //По идее, состояние UnChange устанавливается автоматически, но контекстное меню уже было вызвано, 
            //а следовательно появиться не сможет
            


            removeNode.UpdateParentState();

            removeNode.State = NodeState.Removed;

            removeNodeParent.Children.Remove(removeNode);
                 
            if (removeNodeParent == _rootTreeNode)
            {
                // Если в корневом элементе ничего не содержится, то отправляю его в состоянии Empty
                if (!removeNodeParent.Children.Any())
                {
                    // An empty root gets EmptyRoot instead of a regular state; ExecuteCommand also
                    // stays disabled because the root has no children.
                    removeNodeParent.State = NodeState.EmptyRoot;
                }
                
            }
            else
            {
                // В остальных случаях проверяю, нужно ли переустанавливать состояние на проведение операций с контекстным меню 
                if (!removeNodeParent.Children.Any() && (removeNodeParent.FilterAction != null) &&
                removeNodeParent.FilterAction is CombinerFilter<PH_HISTORY>)
                {
                    // An emptied group turns its context-menu commands back on so it can take new
                    // children again.
                    removeNodeParent.EnabledContextMenuCommand = true;
                }
            }
        }

        /// <summary>
        /// Выполнение текущей цепочки отбора
        /// </summary>
        private void ExecuteCommandHandler()
        {
            // The states are reset before building the expression, so a failed build still leaves
            // the tree marked as applied.
            RootTreeNode.SetChildStateNotChanged();
            try
            {


                // Expand inlines the LinqKit sub-expressions so Entity Framework gets a single
                // translatable expression tree.
                Expression<Func<PH_HISTORY, bool>> itemsExpression = RootTreeNode.GetExpression().Expand();
                ApplyItemExpression(itemsExpression);
            }
            catch (Exception exception)
            {
                string expandedException = ExceptionToStringExpander.GetExpandedException(exception);
                string logString = string.Format("{0}: Can not apply filter. Exception: {1}", "MdbHistoryBrowser",
                                                 expandedException);
                DebugLog.DoDbgLog("MdbHistoryBrowser", "ExecuteCommand", logString, EVT_LOG_TYPE.EVT_MSG_PROC_FAILED);
            }
        }


        private void ClearCommandHandler()
        {
            // Only the parent state is updated here; the tree nodes stay, and only the applied
            // filter is removed below.
            RootTreeNode.UpdateParentState();
            ApplyItemExpression(null);
        }

        /// <summary>
        /// Команда для сериализации текущей конфигурации фильтров в файл
        /// </summary>
        private void SaveSettingsCommandHandler()
        {

            
            if (_rootTreeNode == null)
                return;
            
            // Создаем диалог сохранения файла
            SaveFileDialog saveDlg = new SaveFileDialog { Filter = _mask };
            bool? saveDlgRes = saveDlg.ShowDialog();
            // A null result is treated as confirmation; only an explicit false cancels.
            if (saveDlgRes.HasValue && saveDlgRes.Value == false)
            {
                // Если нажали кнопку отмены - ничего не делаем
                return;
            }

            if (String.IsNullOrEmpty(saveDlg.FileName))
            {
                // Имя файла не задано - ничего не делаем
                return;
            }
            // Создаем поток записи в файл
            using (FileStream fileStream = new FileStream(saveDlg.FileName, FileMode.Create))
            {
                // Инициализируем и настраиваем Xml writer
                using (XmlDictionaryWriter writer = XmlDictionaryWriter.CreateTextWriter(fileStream))
                {
                    PhHistoryResolver resolver = new PhHistoryResolver();
                    // Инициализируем сериализатор дерева фильтрации объектов
                    DataContractSerializer serializer = new DataContractSerializer(typeof(FilterTreeNode), null, Int32.MaxValue, true, false, null, resolver);

                    // Записываем начало сериализации
                    serializer.WriteStartObject(writer, _rootTreeNode);


                    // Записываем корневой пространство имен Tree View
                    writer.WriteAttributeString("xmlns", "icsc", null, "http://ICSharpCode.TreeView");

                    // Записываем контент
                    DebugLog.DoDbgLog("MdbHistoryBrowser", _saveSettingsCommandProp, _beginProp, EVT_LOG_TYPE.EVT_INFORM);
                    try
                    {
                        serializer.WriteObjectContent(writer, _rootTreeNode);

                        // Записываем конец сериализации
                        serializer.WriteEndObject(writer);

                    }
                    catch (SerializationException exception)
                    {
                        string expandedException = ExceptionToStringExpander.GetExpandedException(exception);
                        string logString = string.Format("{0}: Can not save settings. Exception: {1}", "MdbHistoryBrowser", expandedException);
                        DebugLog.DoDbgLog("MdbHistoryBrowser", _saveSettingsCommandProp, logString, EVT_LOG_TYPE.EVT_MSG_PROC_FAILED);
                    }
                    finally
                    {
                        DebugLog.DoDbgLog("MdbHistoryBrowser", _saveSettingsCommandProp, _endProp, EVT_LOG_TYPE.EVT_INFORM);
                    }
                    
                    
                }
            }
        }

        /// <summary>
        /// Обработчик загрузки конфигурации фильтра сохраненной ранее в файл
        /// </summary>
        private void LoadSettingsCommandHandler()
        {
            // Создаем диалоговое окно открытия файла
            OpenFileDialog fileDialog = new OpenFileDialog { Filter = _mask };

            // Отображаем его
            bool? openFileDlgRes = fileDialog.ShowDialog();
            // Same cancel rule as saving: only an explicit false returns.
            if (openFileDlgRes.HasValue && openFileDlgRes.Value == false)
            {
                // Если нажата кнопка отмены - ничего не делаем
                return;
            }


            // Создаем поток чтения из файла
            using (FileStream fileStream = new FileStream(fileDialog.FileName, FileMode.Open, FileAccess.Read))
            {

                // Создаем Xml Reader
                using (XmlReader xmlReader = XmlReader.Create(fileStream))
                {

                    using (var reader = XmlDictionaryReader.CreateDictionaryReader(xmlReader))
                    {

                        // Создаем десериализатор объекта FilterTreeNode
                        DataContractSerializer serializer = new DataContractSerializer(typeof(FilterTreeNode));

                        // Добавляем резолвер для создания нужного типа
                        PhHistoryResolver resolver = new PhHistoryResolver();

                        DebugLog.DoDbgLog("MdbHistoryBrowser", _loadSettingsCommandProp, _beginProp, EVT_LOG_TYPE.EVT_INFORM);
                        // Читаем и заменяем корневой фильтр, инициализируем его через сеттер
                        try
                        {
                            // Assigned through the setter so the loaded root gets the StateChanged
                            // subscription.
                            RootTreeNode = (FilterTreeNode)serializer.ReadObject(reader, true, resolver);

                            // Устанавливаем выбранный объект так,  чтобы можно было добавить новое условие
                            SelectedItem = RootTreeNode;

                            // Обновляем родительские состояния для того, чтобы условия начали фильтровать объекты
                            if (RootTreeNode != null)
                            {
                                RootTreeNode.UpdateParentState();
                            }
                        }
                        catch (Exception exception)
                        {
                            string expandedException = ExceptionToStringExpander.GetExpandedException(exception);
                            string logString = string.Format("{0}: Can not load settings. Exception: {1}", "MdbHistoryBrowser", expandedException);
                            DebugLog.DoDbgLog("MdbHistoryBrowser", _loadSettingsCommandProp, logString, EVT_LOG_TYPE.EVT_MSG_PROC_FAILED);
                        }
                        finally
                        {
                            DebugLog.DoDbgLog("MdbHistoryBrowser", _loadSettingsCommandProp, _endProp, EVT_LOG_TYPE.EVT_INFORM);
                        }
                    }
                }
            }
        }


        #endregion

        
    }
}
