/*
 * Defines the schedule's stored data: three kinds of task action (commutation, preset, macro),
 * schedule templates that own lists of actions, schedule items and their modifiers, and a manager
 * that holds the loaded items. All persistence goes through IValueContainer trees. Save methods
 * create named child nodes ("template", "schedule_modifier", "action") and write keyed values, and
 * Load methods read the same keys with defaults. The three action kinds share their Id,
 * Description and StartTime handling through CommonActionEvent. On reload, an action's kind is
 * recognised only by which type child sits under its "action" node, and TaskActionFactory returns
 * an empty object that must then be given the same node through Load. ScheduleManager does no
 * loading itself: it raises events and takes results through its Reply methods.
 */
using System;
using System.Collections.Generic;

using Solrovan;
using Solrovan.Sys;
using Solrovan.Events;

using MatrixTypes;

using D3API.Common;
using D3API.Common.Generic;
using D3API.Common.ValueContainer;



namespace RouterManualControl
{
    /// <summary>
    /// Общие события DefaultActionItem типов
    /// </summary>
    public class CommonActionEvent : IDefaultItemEvent2, IDefaultItemLoadEvent, IDefaultItemRemoveEvent2, IDefaultItemSaveEvent2
    {
        /// <summary>
        /// This is the owning action object itself, passed as this from each action's constructor,
        /// so every value read here is written straight into that action.
        /// </summary>
        private ITaskAction action;

        public CommonActionEvent(ITaskAction taskAction)
        {
            action = taskAction;
        }

        /// <summary>
        /// Expects the "action" node that Save creates, not its parent. Missing keys give an empty
        /// Id, an empty Description and the TimeSpan.Zero default for StartTime.
        /// </summary>
        public void Load(IValueContainer container)
        {
            action.Id = VCLoader.Load(container, "Id", "");
            action.Description = VCLoader.Load(container, "Description", "");
           
            // A StartTime that cannot be read is logged and skipped. The action keeps the
            // StartTime it already had (TimeSpan.Zero on a newly constructed action), and the load
            // still counts as done.
            try
            {
                action.StartTime = VCLoader.Load(container, "StartTime", TimeSpan.Zero);
            }
            catch (Exception e)
            {
                DebugLog.DoDbgLog("RouterManualControlPlugin", "MSG", String.Format("Can`t read StartTime field for action id:{0}. Exception text:{1}", action.Id, e.Message), EVT_LOG_TYPE.EVT_SYS_WORK);
            }           
        }

        /// <summary>
        /// Writes only the Id under a new "action" node, which is enough for the receiver to
        /// identify the action to delete; description and time are not sent.
        /// </summary>
        public void Remove(IValueContainer container)
        {
            container.CreateNode("action", "").
                SetValue("Id", action.Id);
        }

        /// <summary>
        /// Creates the "action" child under the given parent and returns that child, not the
        /// parent, so the action classes can hang their type-specific node beneath it.
        /// </summary>
        public IValueContainer Save(IValueContainer container)
        {
            IValueContainer actionNode = container.CreateNode("action", "");
            actionNode.SetValue("Id", action.Id);
            actionNode.SetValue("Description", action.Description);
            // StartTime is stored as its raw tick count, a long. For example, 01:30:00 is written
            // as 54000000000.
            actionNode.SetValue("StartTime", action.StartTime.Ticks);
            return actionNode;
        }
    }
    /// <summary>
    /// Задача на коммутацию
    /// </summary>
    public class CommutationAction : ICommutationAction, ITaskAction, ICustomItem, IDefaultItemEvent2, IDefaultItemLoadEvent, IDefaultItemRemoveEvent2, IDefaultItemSaveEvent2, ICloneable
    {
        private TimeSpan startTime;
        /// <summary>
        /// Routing operation of this commutation, persisted as its integer value under the "Action"
        /// key.
        /// </summary>
        private MixAction mixAction;
        private CommonActionEvent commonActionEvent;
        private string id = string.Empty;
        private string description = string.Empty;
        /// <summary>
        /// Both pins start as fresh objects, so Load can assign their Id directly. Only the pin Id
        /// is persisted; other pin data is not restored by Load.
        /// </summary>
        private MatrixPin inputPin = new MatrixPin();
        private MatrixPin outputPin = new MatrixPin();

        public CommutationAction()
        {
            // Every constructor creates commonActionEvent. Load, Remove and Save use it without a
            // null check.
            commonActionEvent = new CommonActionEvent(this);
        }

        public CommutationAction(string id)
        {
            Id = id;
            commonActionEvent = new CommonActionEvent(this);
        }

        /// <summary>
        /// Builds the action from an existing commutation using cloned pins, not the commutation's
        /// own pin objects. Id stays empty on this path.
        /// </summary>
        public CommutationAction(Commutation commutation)
        {
            LoadFromCommutaton(commutation);
            commonActionEvent = new CommonActionEvent(this);
        }

        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        /// <summary>
        /// Display name of the action kind, taken from resource strings rather than stored per
        /// instance.
        /// </summary>
        public string ActionName        
        {
            get 
            {
                return Properties.Resources.Commutation;
            }
        }

        /// <summary>
        /// Shows the route as output&lt;-input using the pins' user names, with X when a pin has no
        /// user name. For example, output "Mon1" and an unnamed input give "Mon1&lt;-X". Returns an
        /// empty string if either pin is null.
        /// </summary>
        public string UserName
        {
            get
            {
                if (inputPin == null || outputPin == null)
                {
                    return "";
                }
                return String.Format("{0}<-{1}",
                    !String.IsNullOrEmpty(outputPin.UserName) ? outputPin.UserName : "X",
                    !String.IsNullOrEmpty(inputPin.UserName) ? inputPin.UserName : "X");
            }
            // The name is always derived from the pins; any assignment throws DigiAssException.
            set
            {
                throw new DigiAssException("Can`t set CommutationAction user name");
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        public TimeSpan StartTime
        {
            get
            {
                return startTime;
            }
            set
            {
                startTime = value;
            }
        }

        /// <summary>
        /// Входной пин
        /// </summary>
        public MatrixPin InputPin
        {
            get
            {
                return inputPin;
            }
            set
            {
                inputPin = value;
            }
        }

        /// <summary>
        /// Выходной пин
        /// </summary>
        public MatrixPin OutputPin
        {
            get
            {
                return outputPin;
            }
            set
            {
                outputPin = value;
            }
        }

        public MixAction Action
        {
            get
            {
                return mixAction;
            }
            set
            {
                mixAction = value;
            }
        }

        /// <summary>
        /// Reads the common fields from the "action" node, then the pin Ids and the operation from
        /// its "commutation_action" child. Without that child it stops after the common fields, and
        /// the pins and operation keep their current values.
        /// </summary>
        public void Load(IValueContainer container)
        {
            commonActionEvent.Load(container);

            IValueContainer commutationNode = container.FindNode("commutation_action");
            if (commutationNode == null)
            {
                return;
            }            
            // Assigns into the existing pin objects, so InputPin and OutputPin must be non-null
            // when Load runs.
            inputPin.Id = VCLoader.Load(commutationNode, "InputPinId", "");
            outputPin.Id = VCLoader.Load(commutationNode, "OutputPinId", "");
            // A missing "Action" key yields 0 cast to MixAction.
            mixAction = (MixAction)VCLoader.Load(commutationNode, "Action", 0);
        }

        public void Remove(IValueContainer container)
        {
            commonActionEvent.Remove(container);
        }

        /// <summary>
        /// Produces parent &gt; action &gt; commutation_action. Unlike CommonActionEvent.Save, it
        /// returns the parent container that was passed in.
        /// </summary>
        public IValueContainer Save(IValueContainer container)
        {
            IValueContainer actionNode = commonActionEvent.Save(container).CreateNode("commutation_action", "");
            // A null pin is saved as an empty Id, which Load then restores as a pin with an empty
            // Id.
            actionNode.SetValue("InputPinId", inputPin == null ? "" : inputPin.Id);
            actionNode.SetValue("OutputPinId", outputPin == null ? "" : outputPin.Id);
            actionNode.SetValue("Action", (int)mixAction);

            return container;
        }

        /// <summary>
        /// Builds the copy through the constructor, so the copy's commonActionEvent points to the
        /// copy. A null pin in the source leaves the copy's default new pin in place rather than
        /// null.
        /// </summary>
        public object Clone()
        {
            CommutationAction action = new CommutationAction();
            action.Id = id;
            action.Description = description;
            action.StartTime = startTime;

            // Входной пин
            if (inputPin != null)
            {
                action.InputPin = (MatrixPin)inputPin.Clone();
            }

            // Выходной пин
            if (outputPin != null)
            {
                action.OutputPin = (MatrixPin)outputPin.Clone();
            }

            action.Action = mixAction;
            return action;
        }

        /// <summary>
        /// Загрузка настроек из коммутации
        /// </summary>
        private void LoadFromCommutaton(Commutation commutation)
        {
            InputPin = (MatrixPin)commutation.InputPin.Clone();
            OutputPin = (MatrixPin)commutation.OutputPin.Clone();
            Action = commutation.Action;
        }
    }
    
    /// <summary>
    /// Задаиа на полную смену конфигурации матрицы (полное включение пресета)
    /// </summary>
    public class PresetAction : IPresetAction, ITaskAction, ICustomItem, IDefaultItemEvent2, IDefaultItemLoadEvent, IDefaultItemRemoveEvent2, IDefaultItemSaveEvent2, ICloneable
    {
        private TimeSpan startTime;
        private CommonActionEvent commonActionEvent;
        private string id = string.Empty;
        private string description = string.Empty;
        /// <summary>
        /// Starts with an empty PresetItem so Load can set its Id; the Id is the only preset value
        /// persisted.
        /// </summary>
        private PresetItem presetItem = new PresetItem();

        public PresetAction()
        {
            commonActionEvent = new CommonActionEvent(this);
        }

        public PresetAction(string id)
        {
            Id = id;
            commonActionEvent = new CommonActionEvent(this);
        }

        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public string ActionName        
        {
            get 
            {
                return Properties.Resources.Preset;
            }
        }

        public string UserName
        {
            get 
            {
                return presetItem == null ? "" : presetItem.UserName;
            }
            set 
            {
                throw new DigiAssException("Can`t set PresetAction user name");
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        public TimeSpan StartTime
        {
            get
            {
                return startTime;
            }
            set
            {
                startTime = value;
            }
        }

        /// <summary>
        /// Пресет, который должен включиться
        /// </summary>
        public PresetItem Preset
        {
            get
            {
                return presetItem;
            }
            set
            {
                presetItem = value;
            }
        }

        /// <summary>
        /// Same two-step read as CommutationAction.Load: the common fields come from the "action"
        /// node, then PresetId comes from the "preset_action" child if there is one.
        /// </summary>
        public void Load(IValueContainer container)
        {
            commonActionEvent.Load(container);

            IValueContainer presetNode = container.FindNode("preset_action");
            if (presetNode == null)
            {
                return;
            }
            // Writes into the existing presetItem, so Preset must be non-null when Load runs.
            this.presetItem.Id = VCLoader.Load(presetNode, "PresetId", "");
        }

        public void Remove(IValueContainer container)
        {
            commonActionEvent.Remove(container);
        }

        /// <summary>
        /// Writes the common "action" node first, then adds "preset_action" with the preset Id
        /// beneath it. Returns the parent container.
        /// </summary>
        public IValueContainer Save(IValueContainer container)
        {
            IValueContainer actionNode = commonActionEvent.Save(container);

            // With no preset, only the common "action" node is written. On reload
            // TaskActionFactory finds no type child in it and returns null, so that action is not
            // restored.
            if (presetItem == null)
            {
                return container;
            }
            actionNode.CreateNode("preset_action", "").SetValue("PresetId", presetItem.Id);
            return container;
        }

        /// <summary>
        /// Clones the preset if there is one. If the source preset is null, the copy keeps its
        /// default empty PresetItem.
        /// </summary>
        public object Clone()
        {
            PresetAction action = new PresetAction();
            action.Id = id;
            action.Description = description;
            action.StartTime = startTime;

            if (presetItem != null)
            {
                action.Preset = (PresetItem)presetItem.Clone();
            }
            return action;
        }
    }

    /// <summary>
    /// Задача на запуск (включение) макроса
    /// </summary>
    public class MacrosAction : IMacrosAction, ITaskAction, ICustomItem, IDefaultItemEvent2, IDefaultItemLoadEvent, IDefaultItemRemoveEvent2, IDefaultItemSaveEvent2, ICloneable
    {
        private TimeSpan startTime;
        private CommonActionEvent commonActionEvent;
        private string id = string.Empty;
        private string description = string.Empty;
        /// <summary>
        /// As with presets, an empty MacrosItem is created up front so Load can assign its Id.
        /// </summary>
        private MacrosItem macrosItem = new MacrosItem();

        public MacrosAction()
        {
            commonActionEvent = new CommonActionEvent(this);
        }

        public MacrosAction(string id)
        {
            Id = id;
            commonActionEvent = new CommonActionEvent(this);
        }

        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public string ActionName
        {
            get
            {
                return Properties.Resources.Macro;
            }
        }

        public string UserName
        {
            get
            {
                return macrosItem == null ? "" : macrosItem.UserName;
            }
            set
            {
                throw new DigiAssException("Can`t set MacrosAction user name");
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        public TimeSpan StartTime
        {
            get
            {
                return startTime;
            }
            set
            {
                startTime = value;
            }
        }

        /// <summary>
        /// Макросы, который должен включиться
        /// </summary>
        public MacrosItem Macros
        {
            get
            {
                return macrosItem;
            }
            set
            {
                macrosItem = value;
            }
        }

        /// <summary>
        /// Reads the common fields, then MacrosId from the "macros_action" child. If that child is
        /// absent the macro is left unchanged.
        /// </summary>
        public void Load(IValueContainer container)
        {
            commonActionEvent.Load(container);

            IValueContainer macrosNode = container.FindNode("macros_action");
            if (macrosNode == null)
            {
                return;
            }
            macrosItem.Id = VCLoader.Load(macrosNode, "MacrosId", "");
        }

        public void Remove(IValueContainer container)
        {
            commonActionEvent.Remove(container);
        }

        /// <summary>
        /// Same layout as PresetAction.Save: parent &gt; action &gt; macros_action holding
        /// MacrosId. With a null macro the action node gets no type child, so the factory cannot
        /// recognise it on reload.
        /// </summary>
        public IValueContainer Save(IValueContainer container)
        {
            IValueContainer actionNode = commonActionEvent.Save(container);

            if (macrosItem == null)
            {
                return container;
            }
            actionNode.CreateNode("macros_action", "").SetValue("MacrosId", macrosItem.Id);
            return container;
        }

        /// <summary>
        /// Copies the action with a cloned macro item. A null macro in the source leaves the copy's
        /// default empty MacrosItem.
        /// </summary>
        public object Clone()
        {
            MacrosAction action = new MacrosAction();
            action.Id = id;
            action.Description = description;
            action.StartTime = startTime;

            if (macrosItem != null)
            {
                action.Macros = (MacrosItem)macrosItem.Clone();
            }
            return action;
        }
    }

    /// <summary>
    /// Фабрика, которая создаёт объекты типов производных от ITaskAction 
    /// </summary>
    public class TaskActionFactory          
    {
        /// <summary>
        /// Private constructor, so the factory is used only through its static method.
        /// </summary>
        private TaskActionFactory()
        {
        }
        
        /// <summary>
        /// Создаем объект производный от TaskAction, читая содержимое actionItem ноды
        /// </summary>
        public static ITaskAction CreateAction(IValueContainer actionItem)
        {
            // Задача на коммутацию
            if (actionItem.FindNode("commutation_action") != null)
            {
                // The kind is chosen by which child node exists, checked in the order commutation,
                // preset, macro, so a node holding several of them becomes a CommutationAction.
                // The returned object is empty, and the caller must call its Load on the same node
                // to fill it.
                return new CommutationAction();
            }
            // Задача на переключение пресета
            else if (actionItem.FindNode("preset_action") != null)
            {
                return new PresetAction();
            }
            // Задача на включение макроса
            else if (actionItem.FindNode("macros_action") != null)
            {
                return new MacrosAction();
            }
            // Тип Задачи неизвествен
            return null;
        }
    }

    /// <summary>
    /// Шаблон расписания
    /// </summary>
    public partial class ScheduleTemplate : IScheduleTemplate, ICustomItem, ICustomItemDeleted, IDefaultItemEvent, IDefaultItemLoadEvent, IDefaultItemRemoveEvent, IDefaultItemSaveEvent, ICustomItemState, ICloneable
    {
        /// <summary>
        /// Null means the template has no end date. Save writes it as 0, and Load turns 0 back into
        /// null.
        /// </summary>
        private DateTime? endDate;
        private TemplateType templateType;
        private bool isActive;
        private DayType activeWeekDays;
        private ItemState itemState;
        private bool deleted;
        private string id = string.Empty;
        private string userName = string.Empty;
        private string description = string.Empty;
        /// <summary>
        /// A new template starts at midnight of today's local date. Load falls back to the same
        /// value when the stored start is zero.
        /// </summary>
        private DateTime startDate = DateTime.Now.Date;
        /// <summary>
        /// List of the template's actions. Load appends to it and Clone clones each entry into the
        /// copy's own list.
        /// </summary>
        private List<ITaskAction> actions = new List<ITaskAction>();

        /// <summary>
        /// Создание объекта
        /// </summary>
        public ScheduleTemplate()
        {
        }

        /// <summary>
        /// Идентификатор объекта
        /// </summary>
        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        /// <summary>
        /// Идентификатор, понятный пользователю
        /// </summary>
        public string UserName
        {
            get
            {
                return userName;
            }
            set
            {
                userName = value;
            }
        }

        /// <summary>
        /// Описание объекта
        /// </summary>
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        /// <summary>
        /// Дата старта шаблона
        /// </summary>
        public DateTime StartDate
        {
            get
            {
                return startDate;
            }
            set
            {
                startDate = value;
            }
        }

        /// <summary>
        /// Дата конца шаблона
        /// </summary>
        public DateTime? EndDate
        {
            get
            {
                return endDate;
            }
            set
            {
                endDate = value;
            }
        }

        /// <summary>
        /// Тип шаблона Ежедневный|Всегда|Однократный
        /// </summary>
        public TemplateType TemplateType
        {
            get
            {
                return templateType;
            }
            set
            {
                templateType = value;
            }
        }

        /// <summary>
        /// Шаблон расписания активный
        /// </summary>
        public bool IsActive
        {
            get
            {
                return isActive;
            }
            set
            {
                isActive = value;
            }
        }

        /// <summary>
        /// Задачи на создание элементов управления расписания
        /// </summary>
        public List<ITaskAction> Actions
        {
            get
            {
                return actions;
            }
            set
            {
                actions = value;
            }
        }

        /// <summary>
        /// Дни недели активности расписания в неделю
        /// </summary>
        public DayType ActiveWeekDays
        {
            get
            {
                return activeWeekDays;
            }
            set
            {
                activeWeekDays = value;
            }
        }

        public ItemState State
        {
            get
            {
                return itemState;
            }
            set
            {
                itemState = value;
            }
        }

        /// <summary>
        /// Параметр удалён
        /// </summary>
        public bool Deleted
        {
            get
            {
                return deleted;
            }
            set
            {
                deleted = value;
            }
        }
    }

    /// <summary>
    /// Шаблон расписания
    /// </summary>
    public partial class ScheduleTemplate
    {
        /// <summary>
        /// Загрузка шаблона из контейнера
        /// </summary>
        public void Load(IValueContainer container)
        {
            // Идентификтор объекта
            id = VCLoader.Load(container, "Id", "");

            // Идентификтор, понятный пользователю 
            userName = VCLoader.Load(container, "UserName", "");

            // Описание объекта
            description = VCLoader.Load(container, "Description", "");

            // Параметр удалён
            deleted = VCLoader.Load(container, "Deleted", false);

            // Тип шаблона
            templateType = (TemplateType)VCLoader.Load(container, "TemplateType", 0);

            // Дата старта шаблона
            try
            {
                // Save writes the start through FromTicksToFileTimeTicks, and this reverses it
                // with FromFileTimeTicksToTicks. A zero tick value (nothing stored) gives today's
                // date instead.
                long fileTimeTicks = VCLoader.Load(container, "StartDate", new DateTime()).Ticks;
                this.startDate = fileTimeTicks != 0 ? new DateTime(Converter.FromFileTimeTicksToTicks(fileTimeTicks)) : DateTime.Now.Date;
            }
            catch (Exception e)
            {
                // On a read or conversion error the start keeps its previous value (today's date
                // for a new template), and loading continues with the other fields.
                DebugLog.DoDbgLog("RouterManualControlPlugin", "MSG", String.Format("Can`t read StartDate field for template id:{0}. Exception text:{1}", id, e.Message), EVT_LOG_TYPE.EVT_SYS_WORK);
            }

            // Дата окончания шаблона
            try
            {
                long fileTimeTicks = (VCLoader.Load(container, "EndDate", new DateTime())).Ticks;
                // Zero ticks, which Save writes for a null EndDate, become null; any other value
                // is converted back the same way as the start date.
                this.endDate = (fileTimeTicks != 0) ? new DateTime(Converter.FromFileTimeTicksToTicks(fileTimeTicks)) : new DateTime?();
            }
            catch (Exception e)
            {
                DebugLog.DoDbgLog("RouterManualControlPlugin", "MSG", String.Format("Can`t read EndDate field for template id:{0}. Exception text:{1}", id, e.Message), EVT_LOG_TYPE.EVT_SYS_WORK);
            }

            // Активность шаблона
            this.isActive = VCLoader.Load(container, "IsActive", false);

            // Активные дни недели
            activeWeekDays = (DayType)VCLoader.Load(container, "WeekDays", 0);

            // Загружаем задачи шаблона
            foreach (IValueContainer actionItem in container)
            {                
                // Every child of the template node is offered to the factory. Children without a
                // recognised type node yield null and are skipped.
                ITaskAction newAction = TaskActionFactory.CreateAction(actionItem);
                // Задача успешно создана
                if (newAction != null)
                {
                    ((IDefaultItemLoadEvent)newAction).Load(actionItem);
                    // Actions are appended without clearing the list first, so loading twice into
                    // one object leaves duplicate actions.
                    actions.Add(newAction);
                }
            }
        }                


        /// <summary>
        /// Удаление шаблона в контейнер
        /// </summary>
        public void Remove(IEvent evt)
        {
            // Only the Id is written under a "template" node, which is enough to identify the
            // template to delete.
            evt.CreateNode("template", "").
                SetValue("Id", id);
        }

        /// <summary>
        /// Сохранение объекта в контенейнер
        /// </summary>
        public void Save(IValueContainer container)
        {
            // A null container is ignored and nothing is written. Otherwise it writes a "template"
            // child with the fields and one "action" child per action, the layout that Load reads
            // back.
            if (container == null)
            {
                return;
            }

            // Создаем шаблон ррасписания
            IValueContainer templateNode = container.CreateNode("template", "");

            // Идентификтор объекта
            templateNode.SetValue("Id", id);

            // Идентификтор, понятный пользователю 
            templateNode.SetValue("UserName", userName);

            // Описание объекта
            templateNode.SetValue("Description", description);

            // Дата старта шаблона
            templateNode.SetValue("StartDate", Converter.FromTicksToFileTimeTicks(startDate.Ticks));

            // Дата окончания шаблона
            templateNode.SetValue("EndDate", endDate.HasValue ? Converter.FromTicksToFileTimeTicks(endDate.Value.Ticks) : 0L);

            // Активность шаблона
            templateNode.SetValue("IsActive", isActive);

            // Активные дни недели
            templateNode.SetValue("WeekDays", Convert.ToInt32(activeWeekDays));

            // Тип шаблона
            templateNode.SetValue("TemplateType", Convert.ToInt32(templateType));

            // Сохраняем задачи шаблона
            foreach (ITaskAction action in actions)
            {
                ((IDefaultItemSaveEvent2)action).Save(templateNode);
            }
        }

        /// <summary>
        /// Scalar fields and State are copied, and each action is replaced by its own clone, so the
        /// copy's list and action objects are separate from the original's. Every action must
        /// implement ICloneable, or the cast throws InvalidCastException.
        /// </summary>
        public object Clone()
        {
            ScheduleTemplate template = new ScheduleTemplate();
            template.Id = id;
            template.UserName = userName;
            template.Description = description;
            template.StartDate = startDate;
            template.EndDate = endDate;
            template.TemplateType = templateType;
            template.Deleted = deleted;
            template.IsActive = isActive;
            template.State = itemState;
            template.ActiveWeekDays = activeWeekDays;

            foreach (ITaskAction action in actions)
            {
                template.Actions.Add((ITaskAction)((ICloneable)action).Clone());
            }
            return template;
        }
    }

    /// <summary>
    /// Выполненная/невыполненная задача расписания 
    /// </summary>
    public partial class ScheduleItem : IScheduleItem, ICustomItem, ICustomItemDeleted, IDefaultItemLoadEvent, ICloneable
    {
        /// <summary>
        /// Absolute date and time of this entry, unlike task actions, whose StartTime is a
        /// TimeSpan.
        /// </summary>
        private DateTime startTime;
        private ExecResult execResult;
        private ITaskAction taskAction;
        /// <summary>
        /// Exposed only through a getter, so it is set only by Load.
        /// </summary>
        private ExecType execType;
        private bool deleted;
        private string id = string.Empty;
        private string userName = string.Empty;
        private string description = string.Empty;
        private string templateId = string.Empty;
        private string templateActionId = string.Empty;
        /// <summary>
        /// Id of the modifier linked to this item. ScheduleModifierItem(IScheduleItem) uses it as
        /// the modifier's own Id.
        /// </summary>
        private string modifierId = string.Empty;

        public ScheduleItem()
        {
        }

        /// <summary>
        /// Идентификатор объекта
        /// </summary>
        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        /// <summary>
        /// Идентификатор, понятный пользователю
        /// </summary>
        public string UserName
        {
            get
            {
                return userName;
            }
            set
            {
                userName = value;
            }
        }

        /// <summary>
        /// Описание объекта
        /// </summary>
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        /// <summary>
        /// Время старта (выполнения) объекта
        /// </summary>
        public DateTime StartTime
        {
            get
            {
                return startTime;
            }
            set
            {
                startTime = value;
            }
        }

        /// <summary>
        /// Результат выполнения задачи
        /// </summary>
        public ExecResult ExecResult
        {
            get
            {
                return execResult;
            }
            set
            {
                execResult = value;
            }
        }

        /// <summary>
        /// Идентификатор шаблона
        /// </summary>
        public string TemplateId
        {
            get
            {
                return templateId;
            }
            set
            {
                templateId = value;
            }
        }

        /// <summary>
        /// Идентификатор задачи в шаблоне
        /// </summary>
        public string TemplateActionId
        {
            get
            {
                return templateActionId;
            }
            set
            {
                templateActionId = value;
            }
        }

        /// <summary>
        /// Идентификатор модификатор
        /// </summary>
        public string ModifierId
        {
            get
            {
                return modifierId;
            }
            set
            {
                modifierId = value;
            }
        }

        /// <summary>
        /// Задача расписания
        /// </summary>
        public ITaskAction Action
        {
            get
            {
                return taskAction;
            }
            set
            {
                taskAction = value;
            }
        }

        /// <summary>
        /// Параметр удалён
        /// </summary>
        public bool Deleted
        {
            get
            {
                return deleted;
            }
            set
            {
                deleted = value;
            }
        }
    }

    /// <summary>
    /// Выполненная/невыполненная задача расписания 
    /// </summary>
    public partial class ScheduleItem
    {
        /// <summary>
        /// Загрузка объекта из контейнера
        /// </summary>
        public void Load(IValueContainer container)
        {
            // Идентификтор объекта
            id = VCLoader.Load(container, "Id", "");

            // Идентификтор, понятный пользователю 
            userName = VCLoader.Load(container, "UserName", "");

            // Описание объекта
            description = VCLoader.Load(container, "Description", "");
            // Результат выполнения задачи
            execResult = (ExecResult)VCLoader.Load(container, "ExecResult", 0);

            // Идентификатор шаблона
            templateId = VCLoader.Load(container, "TemplateId", "");

            // Идентификатор задачи в шаблоне
            templateActionId = VCLoader.Load(container, "TemplateActionId", "");

            // Идентификатор модификатора
            modifierId = VCLoader.Load(container, "ModifierId", "");

            // Тип объекта (выполненный, не выполненный)
            execType = (ExecType)VCLoader.Load(container, "ExecType", 0);
            // Параметр удалён
            deleted = VCLoader.Load(container, "Deleted", false);
            // Время старта (выполнения) объекта
            try
            {
                    // Same conversion as the template start date: file-time ticks go back to
                    // DateTime, and zero gives today's date. An error is logged and leaves
                    // startTime unchanged.
                    long fileTimeTicks = VCLoader.Load(container, "StartTime", new DateTime()).Ticks;
                    this.startTime = fileTimeTicks != 0 ? new DateTime(Converter.FromFileTimeTicksToTicks(fileTimeTicks)) : DateTime.Now.Date; 
            }
            catch (Exception e)
            {
                DebugLog.DoDbgLog("RouterManualControlPlugin", "MSG", String.Format("Can`t read StartDate field for template id:{0}. Exception text:{1}", id, e.Message), EVT_LOG_TYPE.EVT_SYS_WORK);
            }
            // Загрузка задач объекта
            foreach (IValueContainer actionItem in container)
            {
                // Задача объекта (действие выполняемое объектом)
                if (actionItem.ContainerName == "action")
                {
                    // Only children named "action" are tried, and each try overwrites taskAction.
                    // An unrecognised action leaves it null until a later one is recognised. The
                    // first recognised action is loaded and ends the loop, and any later actions
                    // are ignored. With no "action" children at all, taskAction keeps its prior
                    // value.
                    taskAction = TaskActionFactory.CreateAction(actionItem);
                    // Задача успешно создана
                    if (taskAction != null)
                    {
                        ((IDefaultItemLoadEvent)taskAction).Load(actionItem);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Тип объекта (выполненный, не выполненный)
        /// </summary>
        public ExecType ExecType
        {
            get
            {
                return execType;
            }
        }

        /// <summary>
        /// The copy shares the same Action object with the original rather than cloning it, so
        /// changes made to one item's action are seen by the other.
        /// </summary>
        public object Clone()
        {
            ScheduleItem item = new ScheduleItem();
            item.Id = id;
            item.UserName = userName;
            item.Description = description;
            item.StartTime = startTime;
            item.ExecResult = execResult;
            item.TemplateId = templateId;
            item.TemplateActionId = templateActionId;
            item.ModifierId = modifierId;
            item.Action = taskAction;
            item.Deleted = deleted;
            return item;
        }
    }

    /// <summary>
    /// Класс, который описывает объект модификатора расписания
    /// </summary>
    public partial class ScheduleModifierItem : ScheduleItem, ICustomItemState, IDefaultItemEvent, IDefaultItemLoadEvent, IDefaultItemRemoveEvent, IDefaultItemSaveEvent
    {
        /// <summary>
        /// Edit state of the modifier, kept apart from the inherited item fields and not written by
        /// Save.
        /// </summary>
        private ItemState itemState;

        /// <summary>
        /// Создание объекта модификатора
        /// </summary>
        public ScheduleModifierItem()
        {
        }

        /// <summary>
        /// Создание объекта модификатора - копия объекта IScheduleItem
        /// </summary>
        public ScheduleModifierItem(IScheduleItem schedItem)
        {
            // The modifier's own Id is the source item's ModifierId, so a source with an empty
            // ModifierId gives a modifier with an empty Id.
            Id = schedItem.ModifierId;
            UserName = schedItem.UserName;
            Description = schedItem.Description;
            StartTime = schedItem.StartTime;
            TemplateId = schedItem.TemplateId;
            TemplateActionId = schedItem.TemplateActionId;
            // The action is shared by reference with the source item, not cloned. ExecResult,
            // ExecType and Deleted are not copied.
            Action = schedItem.Action;
        }

        /// <summary>
        /// Состояние объекта модификатора
        /// </summary>
        public ItemState State
        {
            get
            {
                return itemState;
            }
            set
            {
                itemState = value;
            }
        }
    }

    /// <summary>
    /// Класс, который описывает объект модификатора расписания
    /// </summary>
    public partial class ScheduleModifierItem
    {
        /// <summary>
        /// Удаление объекта модификатора
        /// </summary>
        public void Remove(IEvent evt)
        {
            // A null event is ignored. Otherwise only the Id goes under a "schedule_modifier" node
            // to mark which modifier to delete.
            if (evt == null)
            {
                return;
            }
            evt.CreateNode("schedule_modifier", "").SetValue("Id", Id);
        }

        /// <summary>
        /// Сохранение объекта модификатора
        /// </summary>
        public void Save(IValueContainer container)
        {
            // Writes a "schedule_modifier" node with the keys that the inherited ScheduleItem.Load
            // reads back, and the action as its "action" child, which is where that Load looks for
            // it. StartTime uses file-time ticks as templates do. A null container writes nothing.
            if (container == null)
            {
                return;
            }

            // Создаем модификатор расписания
            IValueContainer scheduleModifierItemNode = container.CreateNode("schedule_modifier", "");

            // Идентификтор объекта
            scheduleModifierItemNode.SetValue("Id", Id);

            // Идентификтор, понятный пользователю 
            scheduleModifierItemNode.SetValue("UserName", UserName);

            // Описание объекта
            scheduleModifierItemNode.SetValue("Description", Description);

            // Дата обработки расписания
            scheduleModifierItemNode.SetValue("StartTime", Converter.FromTicksToFileTimeTicks(StartTime.Ticks));

            // Идентификтор родительсого шаблона 
            scheduleModifierItemNode.SetValue("TemplateId", TemplateId);

            // Идентификтор задачки в шаблоне
            scheduleModifierItemNode.SetValue("TemplateActionId", TemplateActionId);

            // Задача объекта (действие выполняемое объектом)
            if (this.Action != null)
            {
                ((IDefaultItemSaveEvent2)this.Action).Save(scheduleModifierItemNode);
            }            
        }
    }

    /// <summary>
    /// Менеджер, который управляет объектами
    /// </summary>
    public class ScheduleManager : IScheduleBase, IClippedManager, ICustomItemEntity, IReplyEvent
    {
        /// <summary>
        /// Event type taken from the last entity passed to ReplyItemsLoaded.
        /// </summary>
        private EventType eventType;
        private DateTime beginScheduleTime;
        private DateTime endScheduleTime;
        /// <summary>
        /// Current items. LoadItems clears this list, and ReplyItemsLoaded is the method that
        /// refills it.
        /// </summary>
        private ThreadSafeList<ICustomItem> items = new ThreadSafeList<ICustomItem>();
        private Dictionary<string, object> customParams = new Dictionary<string, object>();

        /// <summary>
        /// Raised by LoadItems with this manager as the argument; loaded results come back through
        /// ReplyItemsLoaded.
        /// </summary>
        public event CustomItemEvent OnTryLoadItems;
        public event UpdateCustomEvent OnTrySaveItem;
        public event ReplyEvent OnReplyValue;
        public event ReplyEvents OnReplyValues;
        public event ReplyEvent OnReplyTimeout;
        public event ReplyErrorEvent OnReplyError;
        public event CustomItemEvent OnReplyItemsLoaded;

        public ScheduleManager()
        {
        }

        #region --- IScheduleBase methods ---
        public DateTime Begin 
        {
            get 
            {
                return beginScheduleTime;
            }
            set 
            {
                beginScheduleTime = value;
            }
        }

        public DateTime End
        {
            get 
            {
                return endScheduleTime;
            }
            set 
            {
                endScheduleTime = value;
            }
        }

        public ThreadSafeList<ICustomItem> Items
        {
            get 
            {
                return items;
            }
            set 
            {
                items = value;
            }
        }

        public Dictionary<string, object> CustomParams
        {
            get 
            {
                return customParams;
            }
            set 
            {
                customParams = value;
            }
        }
        #endregion

        #region --- IClippedManager methods ---
        /// <summary>
        /// Returns the first item whose Id equals the given string, using C#'s ordinal string
        /// equality.
        /// </summary>
        public ICustomItem Find(string id)
        {
            return items.Find(item => item.Id == id);
        }

        public bool Exists(Predicate<ICustomItem> predicate)
        {
            return items.Exists(predicate);
        }
        #endregion

        /// <summary>
        /// Тип события, на котрое приходит ответ
        /// </summary>
        public EventType EventType 
        {
            get
            {
                return eventType;
            }
            set 
            {
                eventType = value;
            }
        }

        #region --- Core methods ---
        /// <summary>
        /// Clears the list before raising OnTryLoadItems, so the manager holds no items until a
        /// reply arrives. With no subscriber the list simply stays empty.
        /// </summary>
        public void LoadItems()
        {
            items.Clear();
            if (OnTryLoadItems != null)
            {
                OnTryLoadItems(this);
            }
        }
        /// <summary>
        /// Forwards the item to OnTrySaveItem. Like the Reply methods below, it does nothing when
        /// no handler is attached.
        /// </summary>
        public void TrySaveItem(ICustomItem item)
        {
            if (OnTrySaveItem != null)
            {
                OnTrySaveItem(item);
            }
        }
        public void ReplyValue(ICustomItem item)
        {
            if (OnReplyValue != null)
            {
                OnReplyValue(item);
            }
        }
        public void ReplyValues(List<ICustomItem> items)
        {
            if (OnReplyValues != null)
            {
                OnReplyValues(items);
            }
        }
        public void ReplyTimeout(ICustomItem item)
        {
            if (OnReplyTimeout != null)
            {
                OnReplyTimeout(item);
            }
        }
        public void ReplyError(ICustomItem item, IReplyError error)
        {
            if (OnReplyError != null)
            {
                OnReplyError(item, error);
            }
        }
        /// <summary>
        /// Takes over the reply entity's event type, parameters and items, then raises
        /// OnReplyItemsLoaded with this manager.
        /// </summary>
        public void ReplyItemsLoaded(ICustomItemEntity entity)
        {
            eventType = entity.EventType;
            // Keeps a reference to the entity's dictionary rather than a copy, so later changes to
            // it through either object are seen by both.
            customParams = entity.CustomParams;
            items.Clear();
            // The old items were cleared just before, so the list ends up holding only the
            // entity's items.
            items.AddRange(entity.Items.Collections());
            if (OnReplyItemsLoaded != null)
            {
                OnReplyItemsLoaded(this);
            }
        }
        #endregion
    }
}
