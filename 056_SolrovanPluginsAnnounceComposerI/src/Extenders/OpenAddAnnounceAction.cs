/*
 * Inserts a new announce element into a schedule block from the context menu. Do reads the block
 * and the clicked element from the target context. It numbers the new announce one past the
 * highest number among existing announces and lets the user edit its properties. It then finds the
 * block again in the schedule by file name and checks that the clicked element is still there
 * before inserting inside an edit session. Exceptions go to the debug log.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using D3API.Common.Action;
using Solrovan;
using Solrovan.Actions;
using Solrovan.AirSchedule;
using Solrovan.Plugins.AnnounceComposerIntegration.Properties;
using Solrovan.Sys;

namespace Solrovan.Plugins.AnnounceComposerIntegration.Extenders
{
	internal class OpenAddAnnounceAction : ActionWithDescription
	{
		/// <summary>
		/// Together with AnnounceMediaType, this marks an element as an announce; both are matched
		/// when numbering and set on the new element.
		/// </summary>
		private const PhonoTypes AnnouncePhonoType = (PhonoTypes)10;
		private const MediaType AnnounceMediaType = (MediaType)4;
		private const EVT_LOG_TYPE ErrorLogType = EVT_LOG_TYPE.DL_ERROR;

		public OpenAddAnnounceAction()
			: base("OpenAddAnnounceAction", Resources.AddAnnounce, Resources.DescAddAnnounce)
		{
		}

		public override bool CanDo(object target, object arguments)
		{
			IMediaScheduleContext imc = target as IMediaScheduleContext;
			return imc != null && imc.ContextSchedule != null && imc.ContextBlock != null;
		}

		public override void Do(object target, object arguments)
		{
			if (!CanDo(target, arguments))
				return;
			try
			{
				ISchedule schedule = this.GetSchedule(target);
				using (schedule)
				{
					IScheduleBlock schedule_block = this.GetBlock(target);
					if (schedule_block == null)
						return;

					string block_uid = schedule_block.FileName;
					IScheduleBlockEditable schedule_block_editable = (IScheduleBlockEditable)schedule_block;
					// Zero when the command was not invoked on an element, which also skips the
					// element check below.
					uint id_in_schedule_block = target is IMediaElem ? ((IMediaElem)target).IdInScheduleBlock : 0;

					// Null when EditMediaElemProp returns false, and then nothing is inserted.
					IMediaElem new_announce = OpenAddAnnounceAction.GetNewAnnounce(OpenAddAnnounceAction.GetSequenceNumber(schedule));
					if (new_announce == null)
						return;

					// The block is looked up again by file name, ignoring case, so the insert goes
					// to the block as the schedule holds it after the properties dialog; if no
					// block matches, a warning replaces the insert.
					schedule_block_editable = schedule.Blocks
						.Cast<IScheduleBlockEditable>()
						.FirstOrDefault(x => ((IScheduleBlock)x).FileName.Equals(block_uid, StringComparison.InvariantCultureIgnoreCase));
					if (schedule_block_editable == null)
					{
						MessageBox.Show(Resources.BlockDeleted, Resources.Alert, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
						return;
					}

					// The clicked element must still be in the block, matched by
					// IdInScheduleBlock, before the announce is inserted at its position.
					if (id_in_schedule_block != 0)
					{
						schedule_block = (IScheduleBlock)schedule_block_editable;
						if (!schedule_block.Elements.Cast<IMediaElem>().Any(x => x.IdInScheduleBlock == id_in_schedule_block))
						{
							MessageBox.Show(Resources.ElementDeleted, Resources.Alert, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
							return;
						}
					}

					OpenAddAnnounceAction.InsertAnnounce(new_announce, id_in_schedule_block, schedule_block_editable);
				}
			}
			catch (Exception e)
			{
				// Failures are only logged; the user sees no message from this path.
				DebugLog.DoDbgLog("MAIN", "OpenAddAnnounceAction", e.ToString(), ErrorLogType);
			}
		}

		/// <summary>
		/// Scans every announce in every block for names that split on whitespace into exactly two
		/// words, where the first word is the first word of AnnounceText or one of two fixed promo
		/// prefixes and the second parses as an integer; returns the largest such integer plus one,
		/// e.g. announces numbered 3 and 7 give 8, and no match gives 1.
		/// </summary>
		private static int GetSequenceNumber(ISchedule schedule)
		{
			int sequence_number = 0;
			foreach (IMediaElem element in from IScheduleBlock x in schedule.Blocks
										   from IMediaElem x2 in x.Elements
										   where x2.PhonoType == AnnouncePhonoType && x2.Type == AnnounceMediaType
										   select x2)
			{
				string[] name_splits = element.Name.Split(new char[0]);
				if (name_splits.Length == 2)
				{
					string[] announce_splits = Resources.AnnounceText.Split(new char[0]);
					if (name_splits[0] == announce_splits[0] || name_splits[0] == "Промо" || name_splits[0] == "Promo")
					{
						int number;
						if (int.TryParse(name_splits[1], out number))
							sequence_number = ((number > sequence_number) ? number : sequence_number);
					}
				}
			}
			return sequence_number + 1;
		}

		/// <summary>
		/// The name is AnnounceText formatted with the number; the element is returned only when
		/// EditMediaElemProp reports success.
		/// </summary>
		private static IMediaElem GetNewAnnounce(int sequence_number)
		{
			IMediaElem mediaElem = SolrovanEnvironment.MdbEngineImpl.CreateNewMediaElem();
			mediaElem.PhonoType = AnnouncePhonoType;
			mediaElem.Type = AnnounceMediaType;
			mediaElem.Name = string.Format(Resources.AnnounceText, sequence_number);
			if (SolrovanEnvironment.MdbEngineImpl.EditMediaElemProp(0, mediaElem))
			{
				return mediaElem;
			}
			return null;
		}

		/// <summary>
		/// The insert runs between BeginEdit and EndEdit; if BeginEdit returns false, a message is
		/// shown and nothing is inserted.
		/// </summary>
		private static void InsertAnnounce(IMediaElem new_announce, uint position, IScheduleBlockEditable schedule_block_editable)
		{
			if (!schedule_block_editable.BeginEdit(new FileEditInfo
			{
				Operation = "Add announce",
				Reason = "Manual"
			}))
			{
				MessageBox.Show("Произошла ошибка при добавлении анонса. Попробуйте еще раз.", "Сообщение", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
				return;
			}
			schedule_block_editable.InsertElement(new_announce, position, 0u);
			schedule_block_editable.EndEdit();
		}

		/// <summary>
		/// The as-cast is used here only after CanDo has confirmed the target is a schedule
		/// context.
		/// </summary>
		private ISchedule GetSchedule(object target)
		{
			return (target as IMediaScheduleContext).ContextSchedule;
		}

		private IScheduleBlock GetBlock(object target)
		{
			return (target as IMediaScheduleContext).ContextBlock;
		}
	}
}
