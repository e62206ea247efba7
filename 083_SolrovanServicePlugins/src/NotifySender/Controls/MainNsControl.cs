using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Solrovan.Events;

namespace Solrovan.ServicePlugins.NotifySender.Controls
{
	/// <summary>
	/// The Notify Sender's window: the list of named events on the left, the selected event's
	/// type, sender, receiver and XML parameters on the right, and a button that fires it. The
	/// list is read by SetSettings and written by SaveSettings (NsSettingsHelper).
	/// </summary>
	internal class MainNsControl : UserControl
	{
		private string PluginUID = "";
		private List<NsEvent> Events = new List<NsEvent>();
		/// <summary>
		/// True while the fields are filled from the selected event, so their TextChanged handlers
		/// do not write back.
		/// </summary>
		private bool IsFilling;

		private readonly ListBox EventsLb = new ListBox();
		private readonly Button AddBtn = new Button();
		private readonly Button DeleteBtn = new Button();
		private readonly TextBox NameTb = new TextBox();
		private readonly TextBox TypeTb = new TextBox();
		private readonly TextBox SenderTb = new TextBox();
		private readonly TextBox ReceiverTb = new TextBox();
		private readonly TextBox ParametersTb = new TextBox();
		private readonly Label InfoLbl = new Label();
		private readonly Button SendBtn = new Button();

		public MainNsControl()
		{
			// Sized before the anchored controls are added, so their anchors keep these margins.
			Size = new Size(606, 336);
			EventsLb.Name = "EventsLb";
			EventsLb.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			EventsLb.Location = new Point(3, 3);
			EventsLb.Size = new Size(180, 300);
			EventsLb.IntegralHeight = false;
			EventsLb.FormattingEnabled = true;
			// An event that can't be sent yet is marked.
			EventsLb.Format += (s, e) => { var ev = (NsEvent)e.ListItem; e.Value = ev.IsChecked ? ev.Name : ev.Name + " (!)"; };
			EventsLb.SelectedIndexChanged += (s, e) => { if (!IsFilling) FillFields(); };

			AddBtn.Name = "AddBtn";
			AddBtn.Text = "Add";
			AddBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			AddBtn.Location = new Point(3, 309);
			AddBtn.Size = new Size(87, 23);
			AddBtn.Click += (s, e) => AddEvent();
			DeleteBtn.Name = "DeleteBtn";
			DeleteBtn.Text = "Delete";
			DeleteBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			DeleteBtn.Location = new Point(96, 309);
			DeleteBtn.Size = new Size(87, 23);
			DeleteBtn.Click += (s, e) => DeleteEvent();
			Controls.AddRange(new Control[] { EventsLb, AddBtn, DeleteBtn });

			int y = 3;
			foreach (var field in new[] { Tuple.Create("Name", NameTb), Tuple.Create("Type", TypeTb), Tuple.Create("Sender", SenderTb), Tuple.Create("Receiver", ReceiverTb) })
			{
				Controls.Add(new Label { Text = field.Item1, Location = new Point(190, y + 3), Size = new Size(60, 20) });
				field.Item2.Name = field.Item1 + "Tb";
				field.Item2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				field.Item2.Location = new Point(255, y);
				field.Item2.Size = new Size(346, 20);
				field.Item2.TextChanged += (s, e) => FieldChanged();
				Controls.Add(field.Item2);
				y += 26;
			}
			Controls.Add(new Label { Text = "Parameters (XML)", Location = new Point(190, y + 3), Size = new Size(200, 20) });
			y += 24;
			ParametersTb.Name = "ParametersTb";
			ParametersTb.Multiline = true;
			ParametersTb.ScrollBars = ScrollBars.Both;
			ParametersTb.WordWrap = false;
			ParametersTb.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			ParametersTb.Location = new Point(190, y);
			ParametersTb.Size = new Size(411, 303 - y);
			ParametersTb.TextChanged += (s, e) => FieldChanged();
			InfoLbl.Name = "InfoLbl";
			InfoLbl.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			InfoLbl.Location = new Point(190, 313);
			InfoLbl.Size = new Size(320, 20);
			SendBtn.Name = "SendBtn";
			SendBtn.Text = "Send";
			SendBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			SendBtn.Location = new Point(516, 309);
			SendBtn.Size = new Size(85, 23);
			SendBtn.Click += (s, e) => SendSelected();
			Controls.AddRange(new Control[] { ParametersTb, InfoLbl, SendBtn });
			FillFields();
		}

		private NsEvent Selected
		{
			get { return EventsLb.SelectedItem as NsEvent; }
		}

		public void SetSettings(string pluginUID)
		{
			PluginUID = pluginUID;
			Events = NsSettingsHelper.LoadSettings(pluginUID);
			EventsLb.Items.Clear();
			Events.ForEach(x => EventsLb.Items.Add(x));
			if (EventsLb.Items.Count > 0)
				EventsLb.SelectedIndex = 0;
		}

		public void SaveSettings()
		{
			NsSettingsHelper.SaveSettings(Events, PluginUID);
		}

		private void FillFields()
		{
			IsFilling = true;
			var ev = Selected;
			foreach (var tb in new[] { NameTb, TypeTb, SenderTb, ReceiverTb, ParametersTb })
				tb.Enabled = ev != null;
			SendBtn.Enabled = DeleteBtn.Enabled = ev != null;
			NameTb.Text = ev == null ? "" : ev.Name;
			TypeTb.Text = ev == null ? "" : ev.Type;
			SenderTb.Text = ev == null ? "" : ev.Sender;
			ReceiverTb.Text = ev == null ? "" : ev.Receiver;
			ParametersTb.Text = ev == null ? "" : ev.Parameters;
			ShowState();
			IsFilling = false;
		}

		private void FieldChanged()
		{
			var ev = Selected;
			if (IsFilling || ev == null)
				return;
			ev.Name = NameTb.Text;
			ev.Type = TypeTb.Text;
			ev.Sender = SenderTb.Text;
			ev.Receiver = ReceiverTb.Text;
			if (ev.Parameters != ParametersTb.Text)
				ev.Parameters = ParametersTb.Text;
			IsFilling = true;
			// Setting the item again shows its new name and mark.
			EventsLb.Items[EventsLb.SelectedIndex] = ev;
			IsFilling = false;
			ShowState();
		}

		private void ShowState()
		{
			var ev = Selected;
			ParametersTb.BackColor = ev == null || ev.ParametersIsChecked ? SystemColors.Window : Color.LightPink;
			InfoLbl.Text = ev == null ? "" : ev.InfoStr;
		}

		/// <summary>
		/// A new event is sent by this plug-in and carries an empty event body as its parameters.
		/// </summary>
		private void AddEvent()
		{
			var ev = new NsEvent { Name = "Event " + (Events.Count + 1), Sender = PluginUID, Parameters = EventManager.CreateDigiEvent().SaveToXmlStr() };
			Events.Add(ev);
			EventsLb.Items.Add(ev);
			EventsLb.SelectedItem = ev;
		}

		private void DeleteEvent()
		{
			var ev = Selected;
			if (ev == null)
				return;
			Events.Remove(ev);
			EventsLb.Items.Remove(ev);
			FillFields();
		}

		private void SendSelected()
		{
			var ev = Selected;
			if (ev == null)
				return;
			try
			{
				ev.SendEvent();
				InfoLbl.Text = "Sent. " + ev.InfoStr;
			}
			catch (Exception ex)
			{
				NsCommon.Error(PluginUID, "SendEvent is failed.", ex);
				InfoLbl.Text = ex.Message;
			}
		}
	}
}
