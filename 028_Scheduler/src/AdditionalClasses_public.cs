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
		AppendToQueue = 0,
		Queue = AppendToQueue,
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

		Success = OnSuccess,
		Fail = OnError,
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
	/// Параметры задачи, кроме имени и списка действий: the saving and loading piece of
	/// TaskSettings (TaskSettings.cs holds its properties, steps and copying).
	/// </summary>
	internal partial class TaskSettings : IVCSerializable, IVCDeserializable
	{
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

			// The "Steps" node is made when it is missing; CreateNode alone would add a new, empty one.
			Steps.Clear();
			var ns = container.FindNode("Steps") ?? container.CreateNode("Steps", string.Empty);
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
				IVCDeserializable stepArgs = info.CreateArgObject() as IVCDeserializable;
				if (stepArgs != null)
				{
					var arg_node = cn.FindNode("Parameters");
					if (arg_node != null)
					{
						stepArgs.LoadFrom(arg_node);
					}
				}
				ActionStep new_step = AddStep(null, info, stepArgs, title, step_con);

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
