/*
 * Collects the settings for a new media plan, or edits an existing one, and hands them back
 * through public properties that the caller reads after the dialog closes with OK. The creation
 * constructor reserves the next name counter. The edit constructor fills the controls from a
 * MediaPlan and locks the fields that may not change. Changing the network reloads its tariff
 * scales, clears the schedules and may pick a sole schedule automatically. Changes to user text,
 * dates, network or scale rebuild the templated name. Schedules appear in the grid as ScheduleView
 * rows, and the player/profile tab is loaded from the first schedule and read back on Apply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;
using MediaPlanner.Properties;

namespace MediaPlanner.Forms
{
  public partial class MediaPlanPrepareForm : Form
  {
    /// <summary>
    /// Owner control that supplies the settings, data access and permission checks used for every
    /// lookup.
    /// </summary>
    readonly MediaPlannerControl _component;
    readonly string _covenanteeName;
    /// <summary>
    /// Lazily filled caches behind the ScheduleTariffScales and TariffScales properties; null means
    /// not loaded yet.
    /// </summary>
    private List<MediaPlanner.ObjectModel.ScheduleTariffScale> _scheduleTariffScales = null;
    private List<MediaPlanner.ObjectModel.TariffScale> _tariffScales = null;
    /// <summary>
    /// Number placed into the &lt;COUNTER&gt; tokens: the stored counter plus one. It is recomputed
    /// and saved only on Apply; for example, a stored 41 previews as 42, and &lt;COUNTER3&gt;
    /// renders it as "042".
    /// </summary>
    int _newCounterValue;
    /// <summary>
    /// Set only by the edit constructor; it stops template renaming and counter saving and keeps
    /// the schedule add, edit and remove buttons disabled.
    /// </summary>
    readonly bool _isMediaplanCardEdit = false;
    List<Schedule> _schedules = new List<Schedule>();
    List<User> _owners = new List<User>();
    /// <summary>
    /// Stays -1 for a new plan; passed to the name-exists check and to the plan's player and
    /// profile link lookups.
    /// </summary>
    readonly int _mediaplanId = -1;

    public MediaPlanPrepareForm(MediaPlannerControl component, string covenantee_name)
    {
      InitializeComponent();
      _component = component;

      // Whitespace-only names become empty text, so <COV_NAME> inserts nothing for them.
      _covenanteeName = string.IsNullOrWhiteSpace(covenantee_name) ? string.Empty : covenantee_name;
      // Must be read before SetParams, because SetParams can set MediaPlanName, which rebuilds the
      // name from this counter.
      _newCounterValue = _component.Settings.GetMediaPlanNameTemplateCounter(_component.DataAccessor) + 1;
      SetParams();

      // The player links tab stays only when both the license flag and the read permission are
      // present.
      if (!MediaPlannerPluginLicenseChecker.HasLinuxPlayersVsProfilesLicense || !component.CheckPermission(Solrovan.Sys.RIGHTS.RIGHT_MEDIAPLAN_PLAYERS_PROFILES_LINKS_READ, true))
      {
        PrepareTabControl.TabPages.Remove(PlayerLinksPage);
      }
    }

    public MediaPlanPrepareForm(MediaPlannerControl component, MediaPlan mediaPlan)
    {
      InitializeComponent();
      Text = Resources.Str_MediaplanPropertiesEdit;
      _component = component;
      _mediaplanId = mediaPlan.Id;
      // Set before SetParams so template rebuilding is skipped and the stored name loaded below is
      // not overwritten.
      _isMediaplanCardEdit = true;
      _covenanteeName = mediaPlan.Covenantee.Name;
      SetParams();
      MediaplanNameTextBox.Text = mediaPlan.Name;
      MediaplanNameTextBox.ReadOnly = false;
      CustonTextTextBox.ReadOnly = true;
      Comment = mediaPlan.Description;
      MediaPlanNameDetailed = mediaPlan.NameDetailed;
      PeriodFrom = mediaPlan.BeginDate;
      PeriodTo = mediaPlan.EndDate;
      NetworksComboBox.Enabled = false;
      // Selecting the network can fire OnNetworkIndexChanged, which reloads scales and clears
      // _schedules, so schedules are assigned only further down.
      NetworksComboBox.SelectedItem = mediaPlan.Network;
      MediaplanTypes.Enabled = false;
      // Setting the index fires MediaplanTypes_SelectedIndexChanged, which also clears schedules
      // and adds or removes the links tab.
      MediaplanTypes.SelectedIndex = (int)mediaPlan.PlanType;

      if (mediaPlan.PlanType == MediaPlanner.ObjectModel.MediaPlanType.Local)
      {
        // Set after the network so the scale list for that network is already bound.
        DefaultTariffScale = mediaPlan.TariffScale;
        _schedules = new List<Schedule>(new Schedule[] { mediaPlan.Schedule });

        if (!MediaPlannerPluginLicenseChecker.HasLinuxPlayersVsProfilesLicense || !component.CheckPermission(Solrovan.Sys.RIGHTS.RIGHT_MEDIAPLAN_PLAYERS_PROFILES_LINKS_READ, true))
        {
          PrepareTabControl.TabPages.Remove(PlayerLinksPage);
        }
      }
      else
      {
        // Multi-local plans list only their non-federal schedules.
        _schedules = mediaPlan.ScheduleItems.FindAll(x => !x.IsFederalSchedule);
        PrepareTabControl.TabPages.Remove(PlayerLinksPage);
      }
      TariffScalesComboBox.Enabled = false;
      _owners = new List<User>(mediaPlan.GetOwners());
      OwnersTextBox.Text = MediaPlannerEntityHelper.MediaplanOwnersToString(_owners);
      UpdateSchedulesTable();
      UpdateMediaplanLinksView();
      // In edit mode the schedules group is hidden, although its table is still filled.
      SchedulesScalesGroupBox.Hide();
    }

    private void SetParams()
    {
      // Items are added in the order Local, MultiLocal, matching the index mapping in the
      // MediaPlanType property.
      MediaplanTypes.Items.Add(MediaPlannerUtils.MediaplanTypeToString(MediaPlanType.Local));
      MediaplanTypes.Items.Add(MediaPlannerUtils.MediaplanTypeToString(MediaPlanType.MultiLocal));
      MediaplanTypes.SelectedIndex = 0;
      NetworksComboBox.DataSource = _component.DataAccessor.GetNetworks();
      NetworksComboBox.ValueMember = "Id";
      NetworksComboBox.DisplayMember = "Name";

      if (_component.Settings.MediaplanNameAutoGenerate)
      {
        MediaPlanName = _component.DataAccessor.GetNextMediaplanName();
      }
      // Default period is one week from the picker's initial value.
      PeriodTo = PeriodFrom.AddDays(7.0);
      OwnersButton.Enabled = _component.CheckPermission(Solrovan.Sys.RIGHTS.RIGHT_MEDIAPLAN_USER_EDIT, true);
      CheckScheduleEditButtonState();
      TrySetDefaultSchedule();
      // User text can be typed only when the name template contains the <USER_TEXT> token.
      CustonTextTextBox.Enabled = _component.Settings.MpNameTemplate != null &&
        _component.Settings.MpNameTemplate.Contains("<USER_TEXT>");
    }

    /// <summary>
    /// Fills the schedule list only for a Local plan with a selected scale and network, and only
    /// when that network has exactly one schedule; otherwise the list is left as it is.
    /// </summary>
    void TrySetDefaultSchedule()
    {
      if (MediaPlanType != MediaPlanType.Local)
      {
        return;
      }
      if (TariffScalesComboBox.SelectedIndex == -1)
      {
        return;
      }
      var network = NetworksComboBox.SelectedItem as Network;
      if (network == null)
      {
        return;
      }
      var schedules = _component.DataAccessor.GetSchedulesByNetwork(network);
      if (schedules == null || schedules.Count != 1)
      {
        return;
      }
      _schedules.Clear();
      _schedules.Add(schedules.First());
      UpdateSchedulesTable();
    }

    /// <summary>
    /// Loaded on first use and then kept for the life of the form.
    /// </summary>
    List<ScheduleTariffScale> ScheduleTariffScales
    {
      get { return _scheduleTariffScales ?? (_scheduleTariffScales = _component.DataAccessor.GetScheduleTariffScale()); }
    }

    List<TariffScale> TariffScales
    {
      // Keeps active scales only; unlike the per-network list, hidden scales stay in, so a
      // schedule's stored scale id can still be resolved.
      get { return _tariffScales ?? (_tariffScales = _component.DataAccessor.GetTariffScales(false).Where(x => x.IsActive).ToList()); }
    }

    #region Properties

    public string MediaPlanName
    {
      get
      {
        // The name is rebuilt before reading so it reflects the current inputs.
        UpdateMediaplanTemplateName();
        return MediaplanNameTextBox.Text.Trim();
      }
      set
      {
        // Writes the user text box, not the name box: with a template the value becomes the
        // <USER_TEXT> part, and without one it is copied into the name box.
        CustonTextTextBox.Text = value;
        UpdateMediaplanTemplateName();
      }
    }
    public string MediaPlanNameDetailed
    {
      get
      {
        return NameDetailedTextBox.Text;
      }
      private set
      {
        NameDetailedTextBox.Text = value;
      }
    }

    public DateTime PeriodFrom
    {
      get { return PeriodFromDateTimePicker.Value; }
      private set { PeriodFromDateTimePicker.Value = value; }
    }

    public DateTime PeriodTo
    {
      get { return PeriodToDateTimePicker.Value; }
      private set { PeriodToDateTimePicker.Value = value; }
    }

    public IEnumerable<User> Owners
    {
      get { return _owners; }
    }

    public MediaPlanType MediaPlanType
    {
      get
      {
        // Index 1 gives MultiLocal; any other index, including -1 for no selection, gives Local.
        switch (MediaplanTypes.SelectedIndex)
        {
          case 0:
            return MediaPlanType.Local;
          case 1:
            return MediaPlanType.MultiLocal;
          default:
            return MediaPlanType.Local;
        }
      }
    }

    public Network MediaNetwork
    {
      get { return NetworksComboBox.SelectedItem as Network; }
    }

    public TariffScale DefaultTariffScale
    {
      get { return TariffScalesComboBox.SelectedItem as TariffScale; }
      private set { TariffScalesComboBox.SelectedItem = value; }
    }

    public List<Schedule> Schedules
    {
      get { return _schedules; }
    }

    public string Comment
    {
      get { return CommentTextBox.Text; }
      private set { CommentTextBox.Text = value; }
    }

    public List<Player> Players { get; private set; }
    public List<PlayerProfile> Profiles { get; private set; }
    #endregion

    #region Event handlers
    private void EditOwnersButton_Click(object sender, EventArgs e)
    {
      // Replaces the owner list with the result of the owners dialog.
      _owners = MediaPlanner.ObjectModel.MediaPlannerEntityHelper.EditMediaplanOwners(_component.DataAccessor.GetUsers(), _owners, this).ToList();
      OwnersTextBox.Text = MediaPlannerEntityHelper.MediaplanOwnersToString(_owners);
    }

    private void ApplyBtn_Click(object sender, EventArgs e)
    {
      // Checks run in this order; the first failure shows its message and keeps the dialog open.
      if (string.IsNullOrWhiteSpace(MediaPlanName))
      {
        MessageBox.Show(Resources.Str_MediaplanNameRequired, Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      // The name lookup runs only when this setting is true, and it receives _mediaplanId, which
      // is -1 for a new plan.
      if (_component.Settings.DisableEqualsMediaPlanNameCheck && _component.DataAccessor.MediaplanNameExists(_mediaplanId, MediaPlanName))
      {
        MessageBox.Show(Resources.Str_EqualsMediaPlanName, Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      if (PeriodFrom > PeriodTo)
      {
        MessageBox.Show(Resources.Str_BadMediaplanPeriod, Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      if (MediaNetwork == null)
      {
        MessageBox.Show(Resources.Str_NetworkRequired, Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      if (DefaultTariffScale == null)
      {
        MessageBox.Show(Resources.Str_TariffScaleRequired, Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      if (Schedules.Count == 0)
      {
        MessageBox.Show(Resources.Str_NotSchedules, Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      // Runs only after every check passes; the counter is saved before DialogResult closes the
      // dialog, and the player and profile choices are captured at the same point.
      ApplyNewCounterValueToSettings();
      UpdateMediaplanLinksDb();
      DialogResult = DialogResult.OK;
    }

    private void AddScheduleButton_Click(object sender, EventArgs e)
    {
      // Local plans pick one schedule that replaces the list; multi-local plans take the full
      // selection from the preset dialog. Cancelling either dialog leaves the list unchanged.
      switch (MediaPlanType)
      {
        case MediaPlanType.Local:
          {
            var selector = new AdvancedScheduleSelector(
              _component, (List<Network>)NetworksComboBox.DataSource, MediaNetwork, _schedules.FirstOrDefault());

            if (DialogResult.OK != selector.ShowDialog())
            {
              return;
            }
            _schedules.Clear();
            _schedules.Add(selector.Schedule);
          } break;
        case MediaPlanType.MultiLocal:
          {
            var prepare = new SchedulesPreset(_component, MediaNetwork, (List<Network>)NetworksComboBox.DataSource, _schedules, isNetworkFieldEditable: true);
            if (DialogResult.OK != prepare.ShowDialog())
            {
              return;
            }
            _schedules.Clear();
            _schedules = prepare.GetSelectedItems();
          }
          break;
      }

      UpdateSchedulesTable();
      UpdateMediaplanLinksView();
    }

    private void EditScheduleButton_Click(object sender, EventArgs e)
    {
      // The dialog opens on the first selected row's scale, or on the default scale when no row is
      // selected.
      if (DefaultTariffScale == null)
      {
        MessageBox.Show(Resources.Str_TariffScaleRequired, Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      var scheduleViews = GetSelectedSchedulesView();
      var change = new ChangeTariffScale((List<TariffScale>)TariffScalesComboBox.DataSource,
        scheduleViews.Any() ? scheduleViews.First().TariffScale : DefaultTariffScale);
      if (DialogResult.OK != change.ShowDialog())
      {
        return;
      }
      var tariff_scale = change.GetSelectedScale();
      foreach (var item in scheduleViews)
      {
        // The ScheduleView setter also writes the scale id into the wrapped Schedule, so the
        // change reaches _schedules.
        item.TariffScale = tariff_scale;
      }
      // The grid is repainted instead of rebound, because the bound row objects were changed in
      // place.
      SchedulesDataGridView.Invalidate();
      UpdateMediaplanLinksView();
    }

    private void RemoveScheduleButton_Click(object sender, EventArgs e)
    {
      var selected = GetSelectedSchedulesView();
      var schedules = selected.Select(x => x.Schedule).ToList();

      if (!schedules.Any())
      {
        return;
      }
      // Removes every schedule whose row was selected, matched through Contains.
      _schedules.RemoveAll(x => schedules.Contains(x));
      UpdateSchedulesTable();
      UpdateMediaplanLinksView();
    }

    private void OnSelectionChanged(object sender, EventArgs e)
    {
      CheckScheduleEditButtonState();
    }

    private void CheckScheduleAddButtonState()
    {
      // Adding needs a selected tariff scale and is never allowed in edit mode.
      AddScheduleButton.Enabled = TariffScalesComboBox.SelectedIndex != -1 && !_isMediaplanCardEdit;
    }

    private void CheckScheduleEditButtonState()
    {
      var selected = GetFirstSelectedSchedule() != null;
      EditScheduleButton.Enabled = selected && !_isMediaplanCardEdit;
      RemoveScheduleButton.Enabled = selected && !_isMediaplanCardEdit;
    }

    private void UpdateSchedulesTable()
    {
      var res = new List<ScheduleView>();

      foreach (var item in _schedules)
      {
        // In edit mode the scale comes from the schedule's own TariffScaleId; otherwise it comes
        // from the schedule-scale relation.
        var scale = _isMediaplanCardEdit ? GetTariffScale(item.TariffScaleId) : GetDefaultTariffScale(item.Id);
        res.Add(new ScheduleView(item, scale));
      }

      SchedulesDataGridView.AutoGenerateColumns = false;
      // Rebinding a new list replaces all rows; the grid uses only its designer columns because
      // auto-generation is off.
      SchedulesDataGridView.DataSource = res;
      CheckScheduleEditButtonState();
      UpdateMediaplanTemplateName();
    }

    /// <summary>
    /// Example: when no relation exists for schedule 7, the currently selected DefaultTariffScale
    /// is used.
    /// </summary>
    private TariffScale GetDefaultTariffScale(int schedule_id)
    {
      var relation = ScheduleTariffScales.FirstOrDefault(x => x.ScheduleId == schedule_id);

      if (relation == null)
      {
        return DefaultTariffScale;
      }
      return GetTariffScale(relation.TariffScaleId);
    }

    private TariffScale GetTariffScale(int tariff_scale_id)
    {
      var tariff_scale = TariffScales.FirstOrDefault(x => x.Id == tariff_scale_id);

      // An id missing from the active scales falls back to the selected default scale, which can
      // be null.
      return tariff_scale ?? DefaultTariffScale;
    }

    private Schedule GetFirstSelectedSchedule()
    {
      if (SchedulesDataGridView.SelectedRows.Count == 0)
      {
        return null;
      }

      // Rows not bound to a ScheduleView count as no selection.
      var item = SchedulesDataGridView.SelectedRows[0].DataBoundItem as ScheduleView;

      if (item == null)
      {
        return null;
      }
      return item.Schedule;
    }

    private List<ScheduleView> GetSelectedSchedulesView()
    {
      var res = new List<ScheduleView>();

      if (SchedulesDataGridView.SelectedRows.Count == 0)
      {
        return res;
      }
      for (var i = 0; i < SchedulesDataGridView.SelectedRows.Count; i++)
      {
        var item = SchedulesDataGridView.SelectedRows[i].DataBoundItem as ScheduleView;

        if (item != null)
        {
          res.Add(item);
        }
      }
      return res;
    }

    /// <summary>
    /// Rebuilds the name, binds the network's active, non-hidden scales, selects the one flagged as
    /// default if present, clears the schedules, then may auto-pick a sole schedule.
    /// </summary>
    private void OnNetworkIndexChanged(object sender, EventArgs e)
    {
      UpdateMediaplanTemplateName();
      if (MediaNetwork == null)
      {
        return;
      }
      var scales = _component.DataAccessor.GetTariffScales(MediaNetwork, false);
      scales.RemoveAll(x => !x.IsActive || x.Hidden);
      // Binding a new list changes the scale selection, which fires OnTariffScalesIndexChanged.
      TariffScalesComboBox.DataSource = scales;
      TariffScalesComboBox.ValueMember = "Id";
      TariffScalesComboBox.DisplayMember = "Name";

      var default_scale = scales.FirstOrDefault(x => x.DefaultScale);

      if (default_scale != null)
      {
        DefaultTariffScale = default_scale;
      }
      ClearSchedules();
      CheckScheduleAddButtonState();
      TrySetDefaultSchedule();
    }

    private void OnTariffScalesIndexChanged(object sender, EventArgs e)
    {
      UpdateMediaplanTemplateName();
    }

    private void OnUserNameTextChanged(object sender, EventArgs e)
    {
      UpdateMediaplanTemplateName();
    }

    private void MediaplanTypes_SelectedIndexChanged(object sender, EventArgs e)
    {
      // A type change discards the chosen schedules; for Local, a sole network schedule may be
      // picked again.
      ClearSchedules();
      TrySetDefaultSchedule();

      switch ((MediaPlanType)MediaplanTypes.SelectedIndex)
      {
        case MediaPlanType.Local:
          // The tab is added back only when missing and only with the license and permission; for
          // multi-local plans it is always removed.
          if (MediaPlannerPluginLicenseChecker.HasLinuxPlayersVsProfilesLicense && _component.CheckPermission(Solrovan.Sys.RIGHTS.RIGHT_MEDIAPLAN_PLAYERS_PROFILES_LINKS_READ, true)
            && !PrepareTabControl.TabPages.Contains(PlayerLinksPage))
          {
            PrepareTabControl.TabPages.Add(PlayerLinksPage);
          }
          break;

        case MediaPlanType.MultiLocal:
          PrepareTabControl.TabPages.Remove(PlayerLinksPage);
          break;
      }
      UpdateMediaplanLinksView();
    }

    private void ClearSchedules()
    {
      _schedules.Clear();
      UpdateSchedulesTable();
    }

    private void UpdateMediaplanTemplateName()
    {
      // In edit mode the stored name is kept as typed.
      if (_isMediaplanCardEdit)
        return;

      var tmpl_str = _component.Settings.MpNameTemplate;
      if (string.IsNullOrEmpty(tmpl_str))
      {
        // With no template, the name is just the user text.
        MediaplanNameTextBox.Text = CustonTextTextBox.Text;
        return;
      }
      var user_text = (CustonTextTextBox.Text ?? string.Empty).Trim();
      var ts_name = (DefaultTariffScale == null) ? string.Empty : DefaultTariffScale.Name;
      var hyperlocal = (MediaNetwork == null) ? string.Empty : MediaNetwork.Name;

      // Each token is replaced wherever it occurs. Example: the template "<COV_NAME>-<COUNTER3>"
      // with covenantee "Shop" and counter 5 gives "Shop-005". The date tokens use today's date,
      // not the plan period, and <MM_NAME> uses the current culture's month name.
      MediaplanNameTextBox.Text = new StringBuilder(tmpl_str)
        .Replace("<USER_TEXT>", user_text)
        .Replace("<COUNTER>", _newCounterValue.ToString())
        .Replace("<COUNTER2>", _newCounterValue.ToString("00"))
        .Replace("<COUNTER3>", _newCounterValue.ToString("000"))
        .Replace("<COUNTER4>", _newCounterValue.ToString("0000"))
        .Replace("<COV_NAME>", _covenanteeName)
        .Replace("<TS_NAME>", ts_name)
        .Replace("<NETWORK>", hyperlocal)
        .Replace("<DD>", DateTime.Now.Day.ToString("00"))
        .Replace("<MM>", DateTime.Now.Month.ToString("00"))
        .Replace("<MM_NAME>", DateTime.Now.ToString("MMMM"))
        .Replace("<YY>", DateTime.Now.ToString("yy"))
        .Replace("<YYYY>", DateTime.Now.Year.ToString("0000"))
        .Replace("<PERIOD>", string.Format("{0} - {1}", PeriodFrom.ToShortDateString(), PeriodTo.ToShortDateString()))
        .ToString();
    }

    private void ApplyNewCounterValueToSettings()
    {
      if (_isMediaplanCardEdit)
        return;
      // The stored counter is re-read, so a counter saved elsewhere since the form opened is
      // respected; for example, a stored 42 becomes 43, and the name is rebuilt with 43.
      _newCounterValue = _component.Settings.GetMediaPlanNameTemplateCounter(_component.DataAccessor) + 1;
      _component.Settings.SaveMediaPlanNameTemplateCounter(_component.DataAccessor, _newCounterValue);
      UpdateMediaplanTemplateName();
    }
    #endregion

    private void CommentButton_Click(object sender, EventArgs e)
    {
      var comment_form = new EditCommentForm();
      comment_form.CommentText = Comment;
      // Only Cancel discards the edit; any other result takes the new text.
      if (DialogResult.Cancel == comment_form.ShowDialog())
      {
        return;
      }
      Comment = comment_form.CommentText;
    }

    private void UpdateMediaplanLinksView()
    {
      PlayersListView.Items.Clear();
      ProfilesListView.Items.Clear();

      // Both lists were cleared first, so a hidden tab or an empty schedule list leaves them
      // empty.
      if (!PrepareTabControl.TabPages.Contains(PlayerLinksPage) || _schedules.Count == 0)
        return;

      var players = new List<Player>();
      var used_players = new List<Player>();
      var profiles = new List<PlayerProfile>();
      var used_profiles = new List<PlayerProfile>();

      // The four lookups run in parallel; players come from the first schedule only.
      var players_task = Task.Run(() =>
      {
        players = _component.DataAccessor.GetPlayersBySchedule(_schedules[0].Id);
        return true;
      });

      var used_players_task = Task.Run(() =>
      {
        used_players = _component.DataAccessor.GetPlayersByMediaplan(_mediaplanId);
        return true;
      });

      var profiles_task = Task.Run(() =>
      {
        profiles = _component.DataAccessor.GetPlayerProfiles();
        return true;
      });

      var used_profiles_task = Task.Run(() =>
      {
        used_profiles = _component.DataAccessor.GetPlayerProfiles(_mediaplanId);
        return true;
      });

      // If the lookups do not all finish within 5000 ms, the lists stay empty.
      if (!Task.WaitAll(new[] { players_task, used_players_task, profiles_task, used_profiles_task }, 5000))
      {
        return;
      }

      foreach (var player in players)
      {
        ListViewItem item = new ListViewItem();
        // A player is checked when its Id appears among the plan's linked players; for a new plan
        // these are looked up with id -1.
        item.Checked = used_players.Exists(x => x.Id == player.Id);
        
        // The display text falls back from Name to NameExt to RemoteName and stays empty when all
        // three are empty.
        if (!string.IsNullOrEmpty(player.Name))
        {
          item.Text = player.Name;
        }
        else if (!string.IsNullOrEmpty(player.NameExt))
        {
          item.Text = player.NameExt;
        }
        else if (!string.IsNullOrEmpty(player.RemoteName))
        {
          item.Text = player.RemoteName;
        }
        item.Tag = player;
        PlayersListView.Items.Add(item);
      }

      foreach (var profile in profiles)
      {
        ListViewItem item = new ListViewItem();
        item.Checked = used_profiles.Exists(x => x.Id == profile.Id);
        item.Text = profile.Name;
        item.Tag = profile;
        ProfilesListView.Items.Add(item);
      }
    }

    private void UpdateMediaplanLinksDb()
    {
      // When the tab is not shown, Players and Profiles keep their earlier values, which are null
      // unless set before.
      if (!PrepareTabControl.TabPages.Contains(PlayerLinksPage))
        return;
      Players = ListViewHelper<Player>.GetSelectedItems(PlayersListView.Items);
      Profiles = ListViewHelper<PlayerProfile>.GetSelectedItems(ProfilesListView.Items);
    }

    private void OnDateChanged(object sender, EventArgs e)
    {
      // Pulls the end date forward to the start date; that assignment raises this handler again,
      // which then finds no conflict.
      if (PeriodFrom > PeriodTo)
        PeriodTo = PeriodFrom;
      UpdateMediaplanTemplateName();
    }

    #region Inner classes
    /// <summary>
    /// Row adapter for the schedules grid; its Name and TariffScaleName properties feed the columns
    /// with those DataPropertyName values.
    /// </summary>
    private class ScheduleView
    {
      Schedule _schedule;
      TariffScale _tariffScale;

      public ScheduleView(Schedule schedule, TariffScale tariff_scale)
      {
        Schedule = schedule;
        TariffScale = tariff_scale;
      }

      public string Name { get { return _schedule.Name; } }
      public string TariffScaleName { get { return _tariffScale.Name; } }
      public Schedule Schedule { get { return _schedule; } private set { _schedule = value; } }
      public TariffScale TariffScale
      {
        get { return _tariffScale; }
        set
        {
          _tariffScale = value;
          // Keeps the wrapped Schedule's TariffScaleId in step with the scale shown in the row.
          _schedule.TariffScaleId = _tariffScale.Id;
        }
      }
    }
    #endregion
  }
}
