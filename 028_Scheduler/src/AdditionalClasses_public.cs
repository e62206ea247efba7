using D3API.Common;
using NetHelpers;
using NetHelpers.Localized;
using Solrovan;
using Solrovan.Sys;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Solrovan.Actions;
using Solrovan.Plugins;

namespace Scheduler
{
	/// <summary>
	/// Задает стратегию запуска задачи, когда время пришло, а задача еще не окончена
	/// </summary>
	public enum QueuePolicy
	{
		/// <summary>
		/// Не выполнять, дождаться окончания текущей задачи и перезапуска
		/// </summary>
		Reject = 1, 
		/// <summary>
		/// Выполнить задачу сразу после завершения предыдущей
		/// </summary>
		AppendToQueue = 0
	}

	/// <summary>
	/// Условие перехода к следующему шагу задачи
	/// </summary>
	public enum NextStepCondition
	{
		/// <summary>
		/// Перейти к следующему шагу независимо от результата предыдущего шага
		/// </summary>
		Any = 0,
		/// <summary>
		/// Перейти только если предыдущее действие выполнилось без ошибок
		/// </summary>
		OnSuccess = 1,
		/// <summary>
		/// Перейти только если предыдущее действие выполнилось с ошибкой
		/// </summary>
		OnError = 2,
		/// <summary>
		/// Если во время выполнения предыдущего шага были изменения - перейти к следующему шагу,
		/// иначе - закнчить выполнение задачи
		/// </summary>
		OnEffect = 3,
	}

    /// <summary>
    /// Описывает задачу, которая поставлена на выполнение
    /// </summary>
    public interface ITaskView:IUnique
    {
        /// <summary>
        /// Список шагов, необходимых для выполнения задачи
        /// </summary>
        List<ActionStep> Steps { get;}
    }

	/// <summary>
	/// Параметры задачи, кроме имени и списка действий
	/// </summary>
	[LocalizedDisplayNameAttribute("col_Settings", "Scheduler")]
	public class TaskSettings : IVCSerializable, IVCDeserializable, ICloneable
	{
        /// <summary>
        /// Создает новый объект с параметрами задачи по умолчанию
        /// </summary>
		public TaskSettings()
		{
			// Defaults: sequential, reject triggers while busy, and 3 parallel runs once parallel
			// is turned on.
			AllowParallel = false;
			MaxParallelCount = 3;
			OvertaskAction = QueuePolicy.Reject;
		}

		[LocalizedDisplayNameAttribute("col_Steps", "Scheduler")]
		/// <summary>
		/// Список действий, выполняемых шаг за шагом в порядке обавления
		/// </summary>
		public List<ActionStep> Steps = new List<ActionStep>();

		[LocalizedDisplayNameAttribute("col_Enabled", "Scheduler")]
		/// <summary>
		/// Разрешение или запрет к выполнению этой задачи
		/// </summary>
		public bool Enabled { get; set; }

		[LocalizedDisplayNameAttribute("col_AllowParallel", "Scheduler")]
		/// <summary>
		/// Разрешать одновременное выполнение этой задачи, с запуском в нескольких потоках
		/// </summary>
		public bool AllowParallel { get; set; }
		[LocalizedDisplayNameAttribute("col_MaxParallelCount", "Scheduler")]
		/// <summary>
		/// Максимальное количество одновременных выполнений задачи (учитывается только если AllowParallel = true)
		/// </summary>
		public int MaxParallelCount { get; set; }

		[LocalizedDisplayNameAttribute("col_OverTaskAction", "Scheduler")]
		/// <summary>
		/// Плановое задание времени запуска, но выполнение предыдущей задачи еще не закончилось
		/// </summary>
		public QueuePolicy OvertaskAction { get; set; }


        /// <summary>
        /// Создать новый инстанс задачи с теми же параметрами
        /// </summary>
        /// <returns></returns>
		public object Clone()
		{
			TaskSettings s = new TaskSettings();
			s.AllowParallel = AllowParallel;
			s.Enabled = Enabled;
			s.MaxParallelCount = MaxParallelCount;
			s.OvertaskAction = OvertaskAction;
			foreach (ActionStep st in Steps)
			{
				// Cloned steps share their action and argument objects with the source, and their
				// per-step mail flags are set from this object's task-level flags, which are
				// copied only after the loop.
				s.AddStep(null, st.Action, st.Arguments, st.Title, st.StepCondition);
			}

			s.MailSendOnSuccess = MailSendOnSuccess;
            s.MailSendOnWithoutEffect = MailSendOnWithoutEffect;
            s.MailSendOnFail = MailSendOnFail;
            s.MailAddressOnSuccess = MailAddressOnSuccess;
            s.MailAddressOnWithoutEffect = MailAddressOnWithoutEffect;
            s.MailAddressOnFail = MailAddressOnFail;
            s.MailSubject = MailSubject;
            s.MailBody = MailBody;
			return s;
		}

        /// <summary>
        /// Добавляет новый шаг в существующий список шагов, с сохранением порядка выполнения
        /// </summary>
        /// <param name="after_step">Добавить после этого шага, или можно задавать <c>null</c> - для добавления в начало</param>
        /// <param name="act_info">Действие, выполняемое на этом шаге</param>
        /// <param name="args">Аргумент, передаваемый в действие</param>
        /// <param name="title">Наименование действия</param>
        /// <param name="step_con">Условие перехода к следующему действию</param>
        /// <returns></returns>
		public ActionStep AddStep(ActionStep after_step, ActionInfo act_info, object args, string title, NextStepCondition step_con)
		{
			ActionStep step = new ActionStep(act_info.UID);
			step.AfterStep = after_step;
			step.Title = title;
			step.StepCondition = step_con;

			step.MailSendOnSuccess = MailSendOnSuccess;
			step.MailSendOnWithoutEffect = MailSendOnWithoutEffect;
			step.MailSendOnFail = MailSendOnFail;

			step.Action = new ActionWithArgs(act_info, args);
			if (after_step == null)
			{
				Steps.Insert(0, step);
			}
			else
			{
				int idx = Steps.IndexOf(after_step);
				// An after_step that is not in the list is logged, and the step goes to the end
				// instead.
				if (idx < 0)
				{
					DigiException.AssertAndLog("Can't insert after step, because after_step not found");
					Steps.Add(step);
				}
				else
				{
					Steps.Insert(idx + 1, step);
				}
			}
			return step;
		}

        /// <summary>
        /// Добавляет действие в самый конец списка
        /// </summary>
        /// <param name="act_info">Действие, выполняемое на этом шаге</param>
        /// <param name="args">Аргумент, передаваемый в действие</param>
        /// <param name="title">Наименование действия</param>
        /// <param name="step_con">Условие перехода к следующему действию</param>
        /// <returns></returns>
		public ActionStep AddStep(ActionInfo act_info, object args, string title, NextStepCondition step_con)
		{
            string uid = null;
			if (act_info != null)
			{
                uid = act_info.UID;
			}
			ActionStep step = new ActionStep(uid);
			step.Title = title;
			step.StepCondition = step_con;

			step.MailSendOnSuccess = MailSendOnSuccess;
			step.MailSendOnWithoutEffect = MailSendOnWithoutEffect;
			step.MailSendOnFail = MailSendOnFail;

            step.Action = new ActionWithArgs(act_info, args);
			Steps.Add(step);
			
			return step;
		}

		/// <summary>
		/// Загрузка настроек задачи из контейнера ValueContainer
		/// </summary>
		/// <param name="container"></param>
		public void LoadFrom(IValueContainer container)
		{
			Enabled = D3API.Common.ValueContainer.VCLoader.Load(container, "Enabled", Enabled);
			MaxParallelCount = D3API.Common.ValueContainer.VCLoader.Load(container, "MaxParallelCount", MaxParallelCount);
			AllowParallel = D3API.Common.ValueContainer.VCLoader.Load(container, "AllowParallel", AllowParallel);
			OvertaskAction = (QueuePolicy)D3API.Common.ValueContainer.VCLoader.Load(container, "OvertaskAction", (int)OvertaskAction);

			MailSendOnSuccess = D3API.Common.ValueContainer.VCLoader.Load(container, "MailSendOnSuccess", MailSendOnSuccess);
			MailSendOnWithoutEffect = D3API.Common.ValueContainer.VCLoader.Load(container, "MailSendOnWithoutEffect", MailSendOnWithoutEffect);
			MailSendOnFail = D3API.Common.ValueContainer.VCLoader.Load(container, "MailSendOnFail", MailSendOnFail);

			MailAddressOnSuccess = D3API.Common.ValueContainer.VCLoader.Load(container, "MailAddressOnSuccess", MailAddressOnSuccess);
            MailAddressOnWithoutEffect = D3API.Common.ValueContainer.VCLoader.Load(container, "MailAddressOnWithoutEffect", MailAddressOnWithoutEffect);
            MailAddressOnFail = D3API.Common.ValueContainer.VCLoader.Load(container, "MailAddressOnFail", MailAddressOnFail);

			MailSubject = D3API.Common.ValueContainer.VCLoader.Load(container, "MailSubject", MailSubject);
			MailBody = D3API.Common.ValueContainer.VCLoader.Load(container, "MailBody", MailBody);

			// CreateNode is used here instead of FindNode, so the "Steps" node is made when it is
			// missing; an existing node is assumed to be returned.
			Steps.Clear();
			var ns = container.CreateNode("Steps", string.Empty);
			foreach(IValueContainer cn in ns)
			{
				if (!cn.ContainerName.StartsWith("Step")) continue;

				string action_uid = D3API.Common.ValueContainer.VCLoader.Load(cn, "ActionUID", "");
				string title = D3API.Common.ValueContainer.VCLoader.Load(cn, "StepTitle", "");

				bool MailSendOnSuccess = D3API.Common.ValueContainer.VCLoader.Load(cn, "MailSendOnSuccess", false);
				bool MailSendOnWithoutEffect = D3API.Common.ValueContainer.VCLoader.Load(cn, "MailSendOnWithoutEffect", false);
				bool MailSendOnFail = D3API.Common.ValueContainer.VCLoader.Load(cn, "MailSendOnFail", false);

				// Enum.Parse throws on an unknown condition name, which stops the whole load.
				NextStepCondition step_con = (NextStepCondition)Enum.Parse(typeof(NextStepCondition), D3API.Common.ValueContainer.VCLoader.Load(cn, "NextStepCondition", NextStepCondition.Any.ToString()));
				ActionInfo info = TaskSchedulerManager.Manager.GetActionByUid(action_uid);
				if (info == null) // не найден плагин  - это произойдет, например, если плагин загружается из внешней сборки
				{
					DigiException.AssertAndLog("Can't create object for task:" + action_uid);
					continue;
				}
				if (string.IsNullOrEmpty(title))
				{
					title = info.Action.Info.Title;
				}
				IVCDeserializable obj = info.CreateArgObject() as IVCDeserializable;
				if (obj != null)
				{
					var arg_node = cn.FindNode("Parameters");
					if (arg_node != null)
					{
						obj.LoadFrom(arg_node);
					}
				}
				// Each step is inserted at the front, so steps come back in the reverse of their
				// saved order.
				ActionStep new_step = AddStep(null, info, obj, title, step_con);

				new_step.MailSendOnSuccess = MailSendOnSuccess;
				new_step.MailSendOnWithoutEffect = MailSendOnWithoutEffect;
				new_step.MailSendOnFail = MailSendOnFail;
			}
		}

		/// <summary>
		/// Сохранение всех настроек задачи в контейнер данных ValueContainer
		/// </summary>
		/// <param name="container"></param>
		/// <param name="options"></param>
		public void SaveTo(IValueContainer container, ISerializeOptions options)
		{
			container.SetValue("Enabled", Enabled);
			container.SetValue("MaxParallelCount", MaxParallelCount);
			container.SetValue("AllowParallel", AllowParallel);
			container.SetValue("OvertaskAction", (int)OvertaskAction);

			container.SetValue("MailSendOnSuccess", MailSendOnSuccess);
			container.SetValue("MailSendOnWithoutEffect", MailSendOnWithoutEffect);
			container.SetValue("MailSendOnFail", MailSendOnFail);

			if (!string.IsNullOrEmpty(MailAddressOnSuccess)) container.SetValue("MailAddressOnSuccess", MailAddressOnSuccess);
            if (!string.IsNullOrEmpty(MailAddressOnWithoutEffect)) container.SetValue("MailAddressOnWithoutEffect", MailAddressOnWithoutEffect);
            if (!string.IsNullOrEmpty(MailAddressOnFail)) container.SetValue("MailAddressOnFail", MailAddressOnFail);

			if (!string.IsNullOrEmpty(MailSubject)) container.SetValue("MailSubject", MailSubject);
			if (!string.IsNullOrEmpty(MailBody)) container.SetValue("MailBody", MailBody);

			int cnt = 0;
			var ns = container.CreateNode("Steps", string.Empty);
			foreach (ActionStep st in Steps)
			{
				IValueContainer cn = ns.CreateNode("Step" + cnt, string.Empty);
				cnt++;
				cn.SetValue("ActionUID", st.ActionUID);
				cn.SetValue("StepTitle", st.Title);
				cn.SetValue("NextStepCondition", st.StepCondition.ToString());

				cn.SetValue("MailSendOnSuccess", st.MailSendOnSuccess.ToString());
				cn.SetValue("MailSendOnWithoutEffect", st.MailSendOnWithoutEffect.ToString());
				cn.SetValue("MailSendOnFail", st.MailSendOnFail.ToString());

				if (st.Action.Arguments != null)
				{
					IVCSerializable seria = st.Action.Arguments as IVCSerializable;
					if (seria != null)
					{
						seria.SaveTo(cn.CreateNode("Parameters", string.Empty), null);
					}
					else
					{
						DigiException.AssertAndLog("Can not serialize step action arguments:" + st.Action.Arguments.GetType());
					}
				}
			}
		}


		[LocalizedDisplayNameAttribute("col_MailSendOnSuccess", "Scheduler")]
		/// <summary>
		/// Отправить уведомление по e-mail после успешного выполнения задачи
		/// </summary>
		public bool MailSendOnSuccess { get; set; }
		[LocalizedDisplayNameAttribute("col_MailSendOnWithoutEffect", "Scheduler")]
		/// <summary>
		/// Отправить уведомление по e-mail после выполнения задачи, но без действий
		/// </summary>
		public bool MailSendOnWithoutEffect { get; set; }
		[LocalizedDisplayNameAttribute("col_MailSendOnFail", "Scheduler")]
		/// <summary>
		/// Отправить уведомление по e-mail после выполнения задачи c ошибкой
		/// </summary>
        public bool MailSendOnFail { get; set; }
		

        [LocalizedDisplayNameAttribute("col_MailAddressOnSuccess", "Scheduler")]
        /// <summary>
        /// Адрес, по которому отправлялось уведомление после успешного выполнения задачи
        /// </summary>
		public string MailAddressOnSuccess { get; set; }
        [LocalizedDisplayNameAttribute("col_MailAddressOnWithoutEffect", "Scheduler")]
        /// <summary>
        /// Адрес, по которому отправлялось уведомление после выполнения задачи, но без действий
        /// </summary>
        public string MailAddressOnWithoutEffect { get; set; }
        [LocalizedDisplayNameAttribute("col_MailAddressOnFail", "Scheduler")]
        /// <summary>
        /// Адрес, по которому отправлялось уведомление после выполнения задачи c ошибкой
        /// </summary>
        public string MailAddressOnFail { get; set; }


		[LocalizedDisplayNameAttribute("col_MailSubject", "Scheduler")]
		/// <summary>
		/// Строка в теме писма
		/// </summary>
		public string MailSubject { get; set; }
		/// <summary>
		/// Строка в теле письма
		/// </summary>
		[LocalizedDisplayNameAttribute("col_MailBody", "Scheduler")]
		public string MailBody { get; set; }
	}


    /// <summary>
    /// Предназначен для отображения и настройки параметров запускателя
    /// </summary>
	[Title("Title", "Service")]
	[Description("Description", "Service")]
	[BrowsableAttribute(false)]
    public interface ILicense
    { 
        string Title { get; }
        string Description { get; }
    }

    /// <summary>
    /// Предназначен для отображения и настройки параметров запускателя
    /// </summary>
	[Title("Title", "Service")]
	[Description("Description", "Service")]
    [BrowsableAttribute(false)]
    public interface ITaskExecutor
    {
        string Title { get; }
        string Description { get; }
    }
}
