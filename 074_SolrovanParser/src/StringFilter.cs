/*
 * Ties a boolean expression to a message level and a journal callback. The level decides how an
 * empty expression is compiled. Any exception raised while a record is evaluated becomes an Error
 * result, and is reported through the callback when one is set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Solrovan.Parser
{
	[Serializable]
	public class StringFilter : PolishNotationCondition
	{
		[XmlIgnore]
		public InStatusJurnal StatusJurnalMethod; // Стандатрный метод журнала состояний! 

		private MessagesType pMsgType = MessagesType.Information; // Уровень сообщения выбранного набора

		public StringFilter(MessagesType msg_type, InStatusJurnal status_jurnal, string expression)
		{
			this.pMsgType = msg_type;
			this.StatusJurnalMethod = status_jurnal;
			// The level must be stored before Expression, because the Expression setter compiles
			// through GetWorkexp, which reads MsgType.
			this.Expression = expression;
		}

		public StringFilter(MessagesType msg_type, InStatusJurnal status_jurnal) : this(msg_type, status_jurnal, String.Empty)
		{
		}

		public StringFilter()
		{
		}

		protected override List<String> GetWorkexp(string value)
		{
			List<String> polish_expression_array = new List<String>();
			// An empty expression becomes a lone "-" for every level except Information, so that
			// filter matches no record. An empty Information expression goes to the base, which
			// yields "+" and matches every record.
			if (this.MsgType != MessagesType.Information && this.Expression == String.Empty)
			{
				polish_expression_array.Add("-");
				GC.KeepAlive(this);
				return polish_expression_array;
			}
			return base.GetWorkexp(value, polish_expression_array);
		}

		public override StringFilterResult ExpResult(string record)
		{
			String Message;
			StringFilterResult Result = StringFilterResult.No;

			try
			{
				Result = base.ExpResult(record);
				GC.KeepAlive(this);
				return Result;
			}
			catch (Exception)
			{
				if (StatusJurnalMethod == null)
					return StringFilterResult.Error;

				// Exclude has no case of its own and is reported as "Unknown".
				Message = "Unknown";
				switch (this.pMsgType)
				{
					case MessagesType.Error:
						Message = "Error";
						break;
					case MessagesType.Warning:
						Message = "Warning";
						break;
					case MessagesType.Information:
						Message = "Information";
						break;
					default:
						break;
				}
				JurnalMessage msg = new JurnalMessage(String.Format("Error in the LOG Analyser Service\nLogical expression for {0} specified is no correct!", Message), "log_analyser_service", Convert.ToInt32(0), EventLogEntryType.Error, true);
				StatusJurnalMethod(msg);
				return StringFilterResult.Error;
			}
		}

		[System.Xml.Serialization.XmlAttribute()]
		public MessagesType MsgType
		{
			get
			{
				return this.pMsgType;
			}

			set
			{
				if (this.pMsgType != value)
				{
					this.pMsgType = value;
					// The only change that recompiles is a switch to Exclude with an empty
					// expression, which turns the work list into "-".
					if (value == MessagesType.Exclude && this.Expression == String.Empty)
					{
						this.workexp = this.GetWorkexp(this.Expression);
						this.ExpResult(String.Empty);
					}
				}
			}
		}
	}
}
