/*
 * Backs a WPF window for editing an API user: its name, network, type, key, config, schedule and
 * tariff-scale pairs, per-media-type phonogram categories and allowed play blocks. Child rows are
 * never taken out of their lists; they are flagged with SetModelState or
 * SetDeletedOrDetachedState, and queries skip them with NotDeletedNotDetached. The selected
 * NetworkId decides which schedules and tariff scales the dialogs offer and which play blocks can
 * be chosen. The nested ApiUserValidator is handed to the base class, and setters call
 * OnErrorsChanged so that validation errors are refreshed as values change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CommonUtils.Collections;
using CommonUtils.Helpers;
using D23API.Base;
using Solrovan;
using Sys = Solrovan.Sys;
using FluentValidation;
using MediaIntegration.BL;
using MediaIntegration.BL.Models;
using MediaIntegration.Utils;
using MediaIntegration.ViewModels.Dialogs;
using Newtonsoft.Json;
using WpfUtils.Notifiers;

namespace MediaIntegration.ViewModels.ApiUsers
{
  public sealed class ApiUserViewModel : BaseNotifyDataErrorInfoModel
  {
    #region Fields
    /// <summary>
    /// Passed as the first argument to GetPhCategory in EditPhCategoryClick, with the same value
    /// for every media type.
    /// </summary>
    private const int CATEGORY_ATTRIBUTE_ID = 1;

    private string _name;
    private ApiUserSchedule _selectedApiUserSchedule;
    private Covenantee _covenantee;
    private string _details;
    private ApiUserType _type;
    private string _apiKey;
    private readonly ModelRepository _modelRepository;
    private int? _networkId;
    private ApiUserConfigViewModel _config;
    /// <summary>
    /// Owner window for the schedule and allowed-block dialogs.
    /// </summary>
    private readonly Window _currentWindow;
    /// <summary>
    /// Native handle of the parent window, converted with ToInt32 for the category browser in
    /// EditPhCategoryClick.
    /// </summary>
    private readonly IntPtr _parentWindow;
    #endregion

    #region Properties

    /// <summary>
    /// Rows flagged as deleted or detached stay in this collection, so every consumer filters with
    /// NotDeletedNotDetached or by ModelState.
    /// </summary>
    public TrulyObservableCollection<ApiUserSchedule> ApiUserSchedules { get; set; }
    public TrulyObservableCollection<ApiUserCategory> ApiUserCategories { get; set; }
    /// <summary>
    /// Plain List, so adding rows in SelectAllowedBlocksClick raises no change notification.
    /// </summary>
    public List<ApiUserPlayBlock> ApiUserPlayBlocks { get; set; }
    public List<Network> Networks { get; }
    public List<User> Users { get; }
    public List<ApiUserType> Types { get; }
    public List<AllowedBlocks> AllowedBlocksTypes { get; }
    public ICommand AddScheduleClickCommand { get; }
    public ICommand EditScheduleClickCommand { get; }
    public ICommand DeleteScheduleClickCommand { get; }
    public ICommand EditPhCategoryClickCommand { get; }
    public ICommand ChangeApiKeyClickCommand { get; }
    public ICommand SelectAllowedBlocksCommand { get; }

    public ApiUserViewModel(
      ModelRepository model_repository,
      Window current_window,
      IntPtr parent_window,
      List<Network> networks,
      List<User> users)
      : base(new ApiUserValidator())
    {
      _modelRepository = model_repository;
      _currentWindow = current_window;
      _parentWindow = parent_window;

      Networks = networks;
      Users = users;

      // Unknown is left out so it cannot be picked; the validator rejects it anyway.
      Types = Enum.GetValues(typeof(ApiUserType)).Cast<ApiUserType>().Where(t => t != ApiUserType.Unknown).ToList();
      // Goes through the setter, which raises notifications and calls SetModelState(Modified)
      // unless the value equals the field's current value.
      Type = Types.FirstOrDefault();

      AllowedBlocksTypes = Enum.GetValues(typeof(AllowedBlocks)).Cast<AllowedBlocks>().ToList();

      ApiUserSchedules = new TrulyObservableCollection<ApiUserSchedule>();
      // Re-raises the collection change as a change of the property itself, so bindings on
      // ApiUserSchedules re-evaluate.
      ApiUserSchedules.CollectionChanged += (s, a) => { OnPropertyChanged("ApiUserSchedules"); };

      ApiUserCategories = new TrulyObservableCollection<ApiUserCategory>();
      // The five category properties are computed from this collection, so each of them is
      // notified whenever it changes.
      ApiUserCategories.CollectionChanged += (s, a) =>
        {
          OnPropertyChanged("ApiUserCategories");
          OnPropertyChanged("CommercialsCategory");
          OnPropertyChanged("JinglesCategory");
          OnPropertyChanged("MusicCategory");
          OnPropertyChanged("ProgramCategory");
          OnPropertyChanged("NewsCategory");
        };

      ApiUserPlayBlocks = new List<ApiUserPlayBlock>();

      AddScheduleClickCommand = new RelayCommand(AddScheduleClick, CanAddScheduleClick);
      EditScheduleClickCommand = new RelayCommand(EditScheduleClick, CanEditScheduleClick);
      DeleteScheduleClickCommand = new RelayCommand(DeleteScheduleClick, () => SelectedApiUserSchedule != null);
      // The command parameter must be a MediaType; the cast throws for any other value.
      EditPhCategoryClickCommand = new RelayCommand(o => EditPhCategoryClick((MediaType)o));
      ChangeApiKeyClickCommand = new RelayCommand(ChangeApiKeyClick);
      SelectAllowedBlocksCommand = new RelayCommand(SelectAllowedBlocksClick, CanSelectAllowedBlocksClick);
    }

    /// <summary>
    /// Opens the block picker with the ids of the active play blocks and applies the difference.
    /// For example, if the active ids are {1,2,3} and the dialog returns {2,3,5}, block 1 is
    /// flagged deleted or detached, and a new Added row with ApiUserId = Id is appended for block
    /// 5.
    /// </summary>
    private void SelectAllowedBlocksClick()
    {
      if (NetworkId == null)
        return;

      // The dialog reads the blocks of the network through this writer connection string.
      var db_connecion_string = SolrovanEnvironment.MdbEngineImpl.GetDbConnectionString(Sys.DB_STR_TYPE.DDBWriter);

      var selected_blocks_ids = ApiUserPlayBlocks.Where(x => x.NotDeletedNotDetached()).Select(x => x.PlayBlockId).ToList();

      var dialog_vm = new SelectAllowedBlocksDialogViewModel(
        db_connecion_string,
        NetworkId.Value,
        selected_blocks_ids);

      if (MediaIntegrationDialogManager.ShowDialog(dialog_vm, _currentWindow) != true)
        return;

      // Leaves the rows untouched when the dialog was confirmed without changes.
      if (!dialog_vm.HasChanged)
        return;

      var allowed_block_ids = dialog_vm.AllowedBlockIds;

      foreach (var block_id in selected_blocks_ids.Except(allowed_block_ids))
      {
        // Searches only active rows, so an earlier flagged row for the same block is not flagged
        // again.
        var selected_playblock = ApiUserPlayBlocks.Find(x => x.PlayBlockId == block_id && x.NotDeletedNotDetached());

        if (selected_playblock == null)
          continue;

        selected_playblock.SetDeletedOrDetachedState();
      }

      // Except yields distinct ids, so duplicates returned by the dialog add only one row each.
      ApiUserPlayBlocks.AddRange(allowed_block_ids.Except(selected_blocks_ids).Select(x => new ApiUserPlayBlock
      {
        ModelState = ModelStateEnum.Added,
        ApiUserId = Id,
        PlayBlockId = x
      }));
    }

    /// <summary>
    /// Reads Config directly, so Config must be assigned before the command's CanExecute is
    /// queried.
    /// </summary>
    private bool CanSelectAllowedBlocksClick() => Config.AllowedBlocks == AllowedBlocks.OnlyLinked;
    #endregion

    #region Waiting new features
    public bool IsAdded => ModelState == ModelStateEnum.Added;
    #endregion

    #region Custom setters

    public bool CovenanteeNotNull => Covenantee != null;

    [JsonProperty(PropertyName = "name")]
    public string Name
    {
      get { return _name; }
      set
      {
        if (value == _name)
          return;

        _name = value;
        // Errors are refreshed before listeners are told that the value changed.
        OnErrorsChanged(nameof(Name));

        // Keeps the covenantee's name in step with the user's name when a covenantee exists. For
        // example, Name "Radio1" gives "ExtApiUser__Radio1".
        if (CovenanteeNotNull)
          Covenantee.Name = "ExtApiUser__" + value;

        SetModelState(ModelStateEnum.Modified);
        OnPropertyChanged();
      }
    }

    public int? NetworkId
    {
      get { return _networkId; }
      set
      {
        if (value == _networkId)
          return;

        // Schedules and play blocks belong to one network, so switching networks needs the user's
        // consent whenever any active row exists. If the answer is not Yes, the old value is kept.
        if (ApiUserSchedules.Any(x => x.NotDeletedNotDetached()) || ApiUserPlayBlocks.Any(x => x.NotDeletedNotDetached()))
        {
          if (MessageBox.Show(Properties.Resources.MessageChangeNetworkAndEmptySchedulesAndAllowedBlocks,
                              Properties.Resources.Warning,
                              MessageBoxButton.YesNo,
                              MessageBoxImage.Warning)
              != MessageBoxResult.Yes)
          {
            return;
          }

          // Flags every row, including rows already flagged, so none of them stays bound to the
          // old network.
          foreach (var apiUserSchedule in ApiUserSchedules)
            apiUserSchedule.SetDeletedOrDetachedState();

          foreach (var playBlock in ApiUserPlayBlocks)
            playBlock.SetDeletedOrDetachedState();
        }
        
        _networkId = value;
        OnErrorsChanged(nameof(NetworkId));
        SetModelState(ModelStateEnum.Modified);
        OnPropertyChanged();
      }
    }

    public ApiUserSchedule SelectedApiUserSchedule
    {
      get { return _selectedApiUserSchedule; }
      set
      {
        if (Equals(value, _selectedApiUserSchedule))
          return;

        _selectedApiUserSchedule = value;
        OnPropertyChanged();
      }
    }

    public Covenantee Covenantee
    {
      get { return _covenantee; }
      set
      {
        if (Equals(value, _covenantee))
          return;

        _covenantee = value;
        OnPropertyChanged();
      }
    }

    public string Details
    {
      get { return _details; }
      set
      {
        if (value == _details)
          return;

        _details = value;
        OnErrorsChanged(nameof(Details));
        SetModelState(ModelStateEnum.Modified);
        OnPropertyChanged();
      }
    }

    public ApiUserType Type
    {
      get { return _type; }
      set
      {
        if (value == _type)
          return;

        _type = value;
        OnErrorsChanged(nameof(Type));
        SetModelState(ModelStateEnum.Modified);
        OnPropertyChanged();

        // IsMediaBox is derived from Type and drives the validator's MediaBox rule, so its binding
        // is refreshed as well.
        OnPropertyChanged(nameof(IsMediaBox));
      }
    }

    public bool IsMediaBox => Type == ApiUserType.MediaBox;

    /// <summary>
    /// No OnErrorsChanged here, because the validator has no rule for ApiKey.
    /// </summary>
    public string ApiKey
    {
      get { return _apiKey; }
      set
      {
        if (value == _apiKey)
          return;

        _apiKey = value;
        SetModelState(ModelStateEnum.Modified);
        OnPropertyChanged();
      }
    }

    public ApiUserConfigViewModel Config
    {
      get { return _config; }
      set
      {
        if (Equals(value, _config))
          return;

        // Unsubscribes from the old config so that its later changes no longer mark this model
        // modified.
        if (_config != null)
          _config.PropertyChanged -= ConfigPropertyChanged;

        _config = value;

        if (_config != null)
          _config.PropertyChanged += ConfigPropertyChanged;

        OnErrorsChanged(nameof(Config));
        SetModelState(ModelStateEnum.Modified);
        OnPropertyChanged();
      }
    }

    /// <summary>
    /// Any property change inside the config re-runs validation for Config and marks the user
    /// modified.
    /// </summary>
    private void ConfigPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      OnErrorsChanged(nameof(Config));
      SetModelState(ModelStateEnum.Modified);
      OnPropertyChanged(nameof(Config));
    }


    /// <summary>
    /// Each category property yields the Category of the first row whose category type matches, or
    /// null when no row matches.
    /// </summary>
    public PhCategory CommercialsCategory => ApiUserCategoryByType(MediaType.Commercial)?.Category;
    public PhCategory JinglesCategory => ApiUserCategoryByType(MediaType.Jingle)?.Category;
    public PhCategory MusicCategory => ApiUserCategoryByType(MediaType.Music)?.Category;
    public PhCategory ProgramCategory => ApiUserCategoryByType(MediaType.Program)?.Category;
    public PhCategory NewsCategory => ApiUserCategoryByType(MediaType.News)?.Category;
    #endregion

    #region AddScheduleClick

    /// <summary>
    /// Adding needs at least one schedule of the selected network that is not yet bound and at
    /// least one tariff scale.
    /// </summary>
    private bool CanAddScheduleClick()
    {
      return ItemNoBindSchedules.Any() && ItemTariffScales.Any();
    }



    private void AddScheduleClick()
    {
      // The dialog offers only the unbound schedules and preselects the first schedule and the
      // first tariff scale.
      var vm = new ApiUserScheduleEditorDialogViewModel
      {
        TariffScales = ItemTariffScales,
        SelectedTariffScale = ItemTariffScales.FirstOrDefault(),
        Schedules = ItemNoBindSchedules,
        SelectedSchedule = ItemNoBindSchedules.FirstOrDefault()
      };

      if (MediaIntegrationDialogManager.ShowDialog(vm, _currentWindow) != true)
      {
        return;
      }

      var newApiUserSchedule = new ApiUserSchedule
      {
        ApiUserId = Id,
        ModelState = ModelStateEnum.Added,
        Schedule = vm.SelectedSchedule,
        TariffScale = vm.SelectedTariffScale
      };

      ApiUserSchedules.Add(newApiUserSchedule);
      // Selecting the new row enables the edit and delete commands for it.
      SelectedApiUserSchedule = newApiUserSchedule;
    }

    #endregion

    #region EditScheduleClick

    private bool CanEditScheduleClick()
    {
      return SelectedApiUserSchedule != null && ItemTariffScales.Any();
    }

    private void EditScheduleClick()
    {
      var tarif_scale = SelectedApiUserSchedule.TariffScale;

      var vm = new ApiUserScheduleEditorDialogViewModel
      {
        TariffScales = ItemTariffScales,
        SelectedTariffScale = ItemTariffScales.FirstOrDefault(t => t.Id == tarif_scale.Id),
        Schedules = new List<Schedule> { SelectedApiUserSchedule.Schedule },
        SelectedSchedule = SelectedApiUserSchedule.Schedule
      };

      if (MediaIntegrationDialogManager.ShowDialog(vm, _currentWindow) != true)
        return;

      SelectedApiUserSchedule.TariffScale = vm.SelectedTariffScale;
      SelectedApiUserSchedule.SetModelState(ModelStateEnum.Modified);
    }

    #endregion

    #region DeleteScheduleClick

    private void DeleteScheduleClick()
    {
      if (MessageBox.Show(Properties.Resources.MessageDeleteSchedule,
                          Properties.Resources.Warning,
                          MessageBoxButton.YesNo,
                          MessageBoxImage.Warning) != MessageBoxResult.Yes)
      {
        return;
      }

      // The row is flagged, not removed. Selection then moves to the first active row, or to null,
      // which disables edit and delete.
      SelectedApiUserSchedule.SetDeletedOrDetachedState();
      SelectedApiUserSchedule = ApiUserSchedules.FirstOrDefault(ModelStateExtensions.NotDeletedNotDetached);
    }

    #endregion

    #region Model filters

    /// <summary>
    /// Schedules of rows that are neither Deleted nor Detached.
    /// </summary>
    private IEnumerable<Schedule> ItemBindSchedules => ApiUserSchedules
      .Where(model =>
               model.ModelState != ModelStateEnum.Deleted &&
               model.ModelState != ModelStateEnum.Detached)
      .Select(st => st.Schedule);

    /// <summary>
    /// Schedules of the selected network minus those already bound, compared by Id. For example,
    /// network schedules {10,11,12} with {11} bound give {10,12}. Empty when no network is
    /// selected.
    /// </summary>
    private IEnumerable<Schedule> ItemNoBindSchedules => NetworkId == null
                                                           ? Enumerable.Empty<Schedule>()
                                                           : Networks.Where(n => n.Id == NetworkId.Value)
                                                                     .SelectMany(n => n.Schedules)
                                                                     .Except(ItemBindSchedules, a => a.Id, b => b.Id);

    #endregion


    #region Phonogram Category

    /// <summary>
    /// Lets the user pick a database category through Sys.MdbEngine, checks that its type matches
    /// the requested one, loads the matching PhCategory, and stores it in the existing row for that
    /// type or in a new Added row.
    /// </summary>
    private void EditPhCategoryClick(MediaType type)
    {
      string[] tapeCategories = null;
      var resultCategoryType = MediaType.Unknown;

      var result = Sys.MdbEngine.BrowseForDbCategories(_parentWindow.ToInt32(),
                                                       type,
                                                       ref resultCategoryType,
                                                       ref tapeCategories);
      if (!result)
      {
        return; // Canceled
      }

      var categoryType = EnumHelper.GetDescription(type);

      // The browser can return a category of another type, and such a pick is refused with a
      // warning that names the expected type.
      if (resultCategoryType != type)
      {
        MessageBox.Show(Properties.Resources.PhonogramCategoryMustBeOfTypeDD + " " + categoryType,
                        Properties.Resources.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
        return;
      }

      // Only the first returned category is used; a null array or an empty name counts as cancel.
      var tapeCategory = tapeCategories?.FirstOrDefault();
      if (string.IsNullOrEmpty(tapeCategory))
      {
        return; // Canceled
      }

      try
      {
        var phCategory = _modelRepository.GetPhCategory(CATEGORY_ATTRIBUTE_ID, type, tapeCategory);

        // The existing row is found by its Category's type, so a row whose Category is null is
        // never reused.
        var apiUserCategory = ApiUserCategoryByType(type);

        if (apiUserCategory == null)
        {
          apiUserCategory = new ApiUserCategory
          {
            ModelState = ModelStateEnum.Added,
            ApiUserId = Id
          };
          ApiUserCategories.Add(apiUserCategory);
        }

        apiUserCategory.Category = phCategory;
        apiUserCategory.SetModelState(ModelStateEnum.Modified);

        // Only a commercial category also marks the user itself modified; the other types rely on
        // the category row's own state.
        if (type == MediaType.Commercial)
          SetModelState(ModelStateEnum.Modified);
      }
      catch (Exception ex)
      {
        // The full exception text goes to the debug log, while the user sees only the generic
        // message.
        Logger.DoDbgLog(Properties.Resources.MessageErrorLoadCategoryData + ": " + CommonUtils.Log.Helpers.ExceptionExpander.Expand(ex));
        MessageBox.Show(Properties.Resources.MessageErrorLoadCategoryData, Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Error);
      }
    }

    /// <summary>
    /// Returns the first row whose non-null Category has the given type, or null.
    /// </summary>
    private ApiUserCategory ApiUserCategoryByType(MediaType type)
    {
      return ApiUserCategories.FirstOrDefault(x => x.Category != null 
      && x.Category.Type == type);
    }

    #endregion

    #region Change Api Key

    private void ChangeApiKeyClick()
    {
      if (MessageBox.Show(Properties.Resources.MessageChangeApiKey,
                          Properties.Resources.Warning,
                          MessageBoxButton.YesNo,
                          MessageBoxImage.Warning) != MessageBoxResult.Yes)
        return;

      // Assigning through the setter marks the user modified and refreshes bindings.
      ApiKey = ApiKeyGenerator.Generate();
    }
    #endregion

    #region Model filters

    /// <summary>
    /// Tariff scales of the selected network; empty when no network is selected.
    /// </summary>
    private IEnumerable<TariffScale> ItemTariffScales => NetworkId == null
                                                           ? Enumerable.Empty<TariffScale>()
                                                           : Networks.Where(n => n.Id == NetworkId.Value)
                                                                     .SelectMany(n => n.TariffScales);

    #endregion


    /// <summary>
    /// Rules for the view model. Covenantee and Config use their own validators; Name is required
    /// and at most 128 characters; NetworkId must be chosen; Type must not be Unknown.
    /// </summary>
    public sealed class ApiUserValidator : BaseDataErrorInfoNotifierValidator<ApiUserViewModel>
    {
      public ApiUserValidator()
      {
        RuleFor(x => x.Covenantee).SetValidator(new CovenanteeValidator());

        RuleFor(x => x.Config).SetValidator(new ApiUserConfigValidator());

        RuleFor(x => x.Name)
          .NotEmpty()
          .MaximumLength(128)
          .WithName(Properties.Resources.Name);

        // Details is optional and its length is checked only when it is non-null.
        When(x => x.Details != null, () =>
        {
          RuleFor(x => x.Details)
            .MaximumLength(1024)
            .WithName(Properties.Resources.Details);
        });

        RuleFor(x => x.NetworkId)
          .NotNull()
          .WithMessage(Properties.Resources.NextValueMustBeSelectedDD + " '" + Properties.Resources.Network + "'");

        RuleFor(x => x.Type)
          .Must(x => x != ApiUserType.Unknown)
          .WithMessage(Properties.Resources.NextValueMustBeSelectedDD + " '" + Properties.Resources.Type + "'");

        // A MediaBox user may have at most one active schedule, counting only rows that are
        // neither deleted nor detached.
        When(x => x.IsMediaBox, () =>
        {
          RuleFor(x => x.ApiUserSchedules.Count(e => e.NotDeletedNotDetached()))
            .LessThanOrEqualTo(1)
            .WithName(Properties.Resources.SchedulesDD);
        });
      }
    }
  }
}
