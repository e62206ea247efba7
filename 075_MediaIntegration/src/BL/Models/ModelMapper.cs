/*
 * Extension methods named Map convert between stored rows, business models and edit view models of
 * API users and their related items. On load, ApiUsers becomes ApiUser and is then copied into an
 * ApiUserViewModel; link rows become child models reset to Unchanged, and the config JSON becomes
 * a view config with defaults. On save, the view model becomes ApiUser, then ApiUsers plus
 * per-item link rows, and PermissionsFactory rebuilds the permissions. Most row-side overloads
 * read navigation properties directly, so those must be loaded before mapping.
 */
using System.Linq;
using D23API.Base;
using Solrovan;
using MediaIntegration.BL.DataModels;
using MediaIntegration.BL.Models.Configs;
using MediaIntegration.BL.Models.Permissions;
using MediaIntegration.ViewModels.Permissions;

namespace MediaIntegration.BL.Models
{
    public static class ModelMapper
    {
        /// <summary>
        /// Copies the scalar fields, the covenantee and the serialized config, but does not write
        /// link collections; those go through the per-item overloads. phCategoryId takes the id of
        /// the first category whose Type is Location. When no category matches, FirstOrDefault on
        /// int gives 0, not null. A null Covenantee leaves both covenantee and covenanteeId null.
        /// </summary>
        public static MediaIntegration.BL.DataModels.ApiUsers Map(this ApiUser api_user) =>
            new ApiUsers
            {
                id = api_user.Id,
                name = api_user.Name,
                type = api_user.Type,
                details = api_user.Details,
                apiKey = api_user.ApiKey,
                networkId = api_user.NetworkId,
                covenantee = api_user.Covenantee?.Map(),
                covenanteeId = api_user.Covenantee?.Id,
                phCategoryId = api_user.ApiUserCategories
                    .Select(x => x.Category)
                    .Where(x => x.Type == MediaType.Location)
                    .Select(x => x.Id)
                    .FirstOrDefault(),
                configJson = ApiUserConfigHelper.Serialize(api_user.Config)
            };

        /// <summary>
        /// The row's collections and navigations must be loaded, since this method iterates and
        /// reads them directly. Config can end up null, because Deserialize returns null on empty
        /// or bad JSON, and the initializer then replaces the blank config set by the ApiUser
        /// constructor.
        /// </summary>
        public static ApiUser Map(this MediaIntegration.BL.DataModels.ApiUsers api_user_data)
        {
            // The mp_covenantees overload returns null for a null row, so a row without a
            // covenantee gives a null Covenantee.
            var covenantee = api_user_data.covenantee.Map();
            var api_user = new ApiUser
            {
                Id = api_user_data.id,
                Covenantee = covenantee,
                Name = api_user_data.name,
                ApiKey = api_user_data.apiKey,
                Config = ApiUserConfigHelper.Deserialize(api_user_data.configJson),
                Details = api_user_data.details,
                NetworkId = api_user_data.networkId,
                Type = api_user_data.type
            };

            // Link rows take precedence: when any exist, the single ATTRIB_VALS navigation is
            // ignored.
            if (api_user_data.ApiUser_AttribVals.Any())
            {
                foreach (var api_user_attrib_vals in api_user_data.ApiUser_AttribVals)
                {
                    var api_user_category = api_user_attrib_vals.Map();
                    api_user.ApiUserCategories.Add(api_user_category);
                    // The state is reset only after the category has been built and added, so each
                    // loaded category starts as Unchanged.
                    api_user_category.SetModelState(ModelStateEnum.Unchanged, false);
                }
            }
            else if (api_user_data.ATTRIB_VALS != null)
            {
                // Fallback for a row that has no link rows but has a direct ATTRIB_VALS. The
                // category is marked New, unlike the loaded link rows, because no
                // ApiUser_AttribVals row exists for it yet.
                api_user.ApiUserCategories.Add(new ApiUserCategory
                {
                    ModelState = ModelStateEnum.New,
                    ApiUserId = api_user_data.id,
                    Category = api_user_data.ATTRIB_VALS.Map()
                });
            }

            foreach (var api_user_schedule_data in api_user_data.ApiUser_Schedules)
            {
                var api_user_schedule = api_user_schedule_data.Map();
                api_user.ApiUserSchedules.Add(api_user_schedule);
                // As with categories, each loaded schedule is reset to Unchanged after it is
                // built.
                api_user_schedule.SetModelState(ModelStateEnum.Unchanged, false);
            }

            // Play blocks follow the same pattern; ApiUsers_PlayBlocks carries only ids, so no
            // navigation needs loading.
            foreach (var api_user_play_block_data in api_user_data.ApiUsers_PlayBlocks)
            {
                var api_user_play_block = api_user_play_block_data.Map();
                api_user.ApiUserPlayBlocks.Add(api_user_play_block);
                api_user_play_block.SetModelState(ModelStateEnum.Unchanged, false);
            }

            return api_user;
        }

        public static ApiUserPlayBlock Map(this MediaIntegration.BL.DataModels.ApiUsers_PlayBlocks api_user_play_block) =>
            new ApiUserPlayBlock
            {
                Id = api_user_play_block.id,
                ApiUserId = api_user_play_block.api_user_id,
                PlayBlockId = api_user_play_block.play_block_id
            };

        /// <summary>
        /// attribVals is mapped through the null-safe ATTRIB_VALS overload, so a missing navigation
        /// yields a null Category instead of an exception here.
        /// </summary>
        public static ApiUserCategory Map(this MediaIntegration.BL.DataModels.ApiUser_AttribVals api_user_attrib_vals) =>
            new ApiUserCategory
            {
                Id = api_user_attrib_vals.id,
                ApiUserId = api_user_attrib_vals.apiUserId,
                Category = api_user_attrib_vals.attribVals.Map()
            };

        /// <summary>
        /// Builds new Schedule and TariffScale models from the navigation properties, carrying only
        /// id and name; both navigations must be non-null.
        /// </summary>
        public static ApiUserSchedule Map(this MediaIntegration.BL.DataModels.ApiUser_Schedules api_user_schedule) =>
            new ApiUserSchedule
            {
                Id = api_user_schedule.id,
                ApiUserId = api_user_schedule.apiUserId,
                Schedule = new Schedule
                {
                    Id = api_user_schedule.SCHEDULES.id,
                    Name = api_user_schedule.SCHEDULES.name,
                },
                TariffScale = new TariffScale
                {
                    Id = api_user_schedule.mp_tariff_scales.id,
                    Name = api_user_schedule.mp_tariff_scales.name
                }
            };

        /// <summary>
        /// Reverse of the overload above, keeping only the ids; Schedule and TariffScale must be
        /// set.
        /// </summary>
        public static ApiUser_Schedules Map(this ApiUserSchedule api_user_schedule) =>
            new ApiUser_Schedules
            {
                id = api_user_schedule.Id,
                apiUserId = api_user_schedule.ApiUserId,
                scheduleId = api_user_schedule.Schedule.Id,
                tariffScaleId = api_user_schedule.TariffScale.Id
            };

        /// <summary>
        /// Writes only the category id as attribValsId, so Category must be non-null.
        /// </summary>
        public static ApiUser_AttribVals Map(this ApiUserCategory api_user_category) =>
            new ApiUser_AttribVals
            {
                id = api_user_category.Id,
                apiUserId = api_user_category.ApiUserId,
                attribValsId = api_user_category.Category.Id
            };

        public static ApiUsers_PlayBlocks Map(this ApiUserPlayBlock api_user_play_block) =>
            new ApiUsers_PlayBlocks
            {
                id = api_user_play_block.Id,
                api_user_id = api_user_play_block.ApiUserId,
                play_block_id = api_user_play_block.PlayBlockId
            };

        /// <summary>
        /// Both collections are replaced with Lists mapped item by item, in place of the empty
        /// HashSets made by the Network constructor.
        /// </summary>
        public static Network Map(this MediaIntegration.BL.DataModels.NETWORKS network) =>
            new Network
            {
                Id = network.id,
                Name = network.name,
                Schedules = network.SCHEDULES.Select(x => x.Map()).ToList(),
                TariffScales = network.mp_tariff_scales.Select(x => x.Map()).ToList()
            };

        public static Schedule Map(this MediaIntegration.BL.DataModels.SCHEDULES schedule) =>
            new Schedule { Id = schedule.id, Name = schedule.name };

        public static TariffScale Map(this MediaIntegration.BL.DataModels.mp_tariff_scales tariff_scale) =>
            new TariffScale { Id = tariff_scale.id, Name = tariff_scale.name };

        /// <summary>
        /// Returns null for a null row, which lets callers map an optional ATTRIB_VALS navigation
        /// without checking it first.
        /// </summary>
        public static PhCategory Map(this MediaIntegration.BL.DataModels.ATTRIB_VALS value) =>
            value == null
                ? null
                : new PhCategory
                {
                    Id = value.id,
                    Name = value.Name,
                    Type = value.Type
                };

        /// <summary>
        /// Null-safe like the ATTRIB_VALS overload; users_id becomes UserId, which the covenantee
        /// validator requires to be non-zero.
        /// </summary>
        public static Covenantee Map(this MediaIntegration.BL.DataModels.mp_covenantees covenantee) =>
            covenantee == null
                ? null
                : new Covenantee
                {
                    Id = covenantee.id,
                    Name = covenantee.name,
                    UserId = covenantee.users_id
                };

        /// <summary>
        /// This overload is not null-safe; the ApiUser mapping guards it with the null-conditional
        /// operator.
        /// </summary>
        public static MediaIntegration.BL.DataModels.mp_covenantees Map(this Covenantee covenantee) =>
            new MediaIntegration.BL.DataModels.mp_covenantees
            {
                id = covenantee.Id,
                name = covenantee.Name,
                users_id = covenantee.UserId
            };

        /// <summary>
        /// The model's Name comes from the row's FullName.
        /// </summary>
        public static User Map(this MediaIntegration.BL.DataModels.USERS user) =>
            new User { Id = user.id, Name = user.FullName, Login = user.Login };

        public static MediaIntegration.ViewModels.ApiUsers.ApiUserConfigViewModel Map(this MediaIntegration.BL.Models.Configs.ApiUserConfig config)
        {
            // A null config, or one without ApiConfig, gets the view model's DefaultConfig rather
            // than a partly filled one. For example, empty configJson makes Deserialize return
            // null, and the view then shows the defaults.
            if (config?.ApiConfig == null)
                return ViewModels.ApiUsers.ApiUserConfigViewModel.DefaultConfig;

            return new ViewModels.ApiUsers.ApiUserConfigViewModel
            {
                AllowedBlocks = config.AllowedBlocks,
                ApiConfig = new ViewModels.ApiUsers.IntegrationApiConfigViewModel
                {
                    DaysLimit = config.ApiConfig.DaysLimit,
                    ReserveIntervalLimit = config.ApiConfig.ReserveIntervalLimit,
                    Permissions = config.ApiConfig.Permissions.Map()
                }
            };
        }

        /// <summary>
        /// Always creates an ApiConfig, so a config mapped from the view always has one;
        /// config.ApiConfig must be non-null.
        /// </summary>
        public static MediaIntegration.BL.Models.Configs.ApiUserConfig Map(this MediaIntegration.ViewModels.ApiUsers.ApiUserConfigViewModel config) =>
            new ApiUserConfig
            {
                AllowedBlocks = config.AllowedBlocks,
                ApiConfig = new IntegrationApiConfig
                {
                    DaysLimit = config.ApiConfig.DaysLimit,
                    ReserveIntervalLimit = config.ApiConfig.ReserveIntervalLimit,
                    Permissions = config.ApiConfig.Permissions.Map()
                }
            };

        /// <summary>
        /// Drops schedules and play blocks whose ModelState is None but copies every category. It
        /// does not set ApiUserHooks, which stays null. The view model's ModelState is carried over
        /// unchanged.
        /// </summary>
        public static ApiUser Map(this ViewModels.ApiUsers.ApiUserViewModel api_user) =>
            new ApiUser
            {
                Id = api_user.Id,
                ApiUserSchedules = api_user.ApiUserSchedules.Where(x => x.ModelState != ModelStateEnum.None).ToList(),
                ApiUserCategories = api_user.ApiUserCategories.ToList(),
                ApiUserPlayBlocks = api_user.ApiUserPlayBlocks.Where(x => x.ModelState != ModelStateEnum.None).ToList(),
                Covenantee = api_user.Covenantee,
                Name = api_user.Name,
                Details = api_user.Details,
                Type = api_user.Type,
                NetworkId = api_user.NetworkId,
                ApiKey = api_user.ApiKey,
                Config = api_user.Config.Map(),
                ModelState = api_user.ModelState
            };

        /// <summary>
        /// Fills an existing view model from the model. Collection items are appended to what the
        /// view model already holds rather than replacing it, and the same instances are shared
        /// with the model, not copied.
        /// </summary>
        public static void Map(this ApiUser model, ViewModels.ApiUsers.ApiUserViewModel view_model)
        {
            view_model.Id = model.Id;
            view_model.Name = model.Name;
            view_model.Details = model.Details;
            view_model.NetworkId = model.NetworkId;
            view_model.Type = model.Type;
            view_model.Covenantee = model.Covenantee;
            view_model.ApiKey = model.ApiKey;

            // Covenantee setters mark it Modified while the mapper builds it, so it is reset to
            // Unchanged here.
            view_model.Covenantee?.SetModelState(ModelStateEnum.Unchanged, false);

            if (model.ApiUserSchedules != null)
            {
                foreach (var api_user_schedule in model.ApiUserSchedules)
                {
                    view_model.ApiUserSchedules.Add(api_user_schedule);
                }

                // Selects the first schedule, or null when the list is empty.
                view_model.SelectedApiUserSchedule = view_model.ApiUserSchedules.FirstOrDefault();
            }
            if (model.ApiUserCategories != null)
            {
                foreach (var api_user_category in model.ApiUserCategories)
                {
                    view_model.ApiUserCategories.Add(api_user_category);
                }
            }
            // Unlike the lists above, ApiUserPlayBlocks is used without a null check, so it must
            // be non-null.
            view_model.ApiUserPlayBlocks.AddRange(model.ApiUserPlayBlocks);

            // A missing config maps through a blank ApiUserConfig whose ApiConfig is null, so the
            // view receives DefaultConfig.
            view_model.Config = (model.Config ?? new ApiUserConfig()).Map();
            // A user loaded without a usable config is marked Modified, since its view now holds
            // defaults instead of what is stored; otherwise it is Unchanged.
            view_model.SetModelState(model.Config == null ? ModelStateEnum.Modified : ModelStateEnum.Unchanged, false);
        }

        /// <summary>
        /// Each of the three single permissions becomes one PermissionsFactory row tagged with its
        /// action, and the status map becomes a grid; permissions must be non-null.
        /// </summary>
        public static PermissionsViewModel Map(this Permissions.Permissions permissions) =>
            new PermissionsViewModel
            {
                CreateMediaPlanPermissionsRow = PermissionsFactory.BuildMediaPlanPermissionsRow(
                    PermissionsAction.CreateMediaPlan, permissions.CreateMediaPlan),
                ModifyMediaPlanPermissionsRow = PermissionsFactory.BuildMediaPlanPermissionsRow(
                    PermissionsAction.ModifyMediaPlan, permissions.ModifyMediaPlan),
                ModifyMediaPlanSpotsPermissionsRow = PermissionsFactory.BuildMediaPlanPermissionsRow(
                    PermissionsAction.ModifyMediaPlanSpots, permissions.ModifyMediaPlanSpots),
                ChangeMediaPlanStatusPermissionsGrid =
                    PermissionsFactory.BuildMediaPlanChangeStatusPermissionsGrid(
                        permissions.ChangeMediaPlanStatusMap)
            };

        /// <summary>
        /// Inverse of the overload above: PermissionsFactory turns each row and the grid back into
        /// permission values.
        /// </summary>
        public static Permissions.Permissions Map(this PermissionsViewModel permissions) =>
            new Permissions.Permissions
            {
                CreateMediaPlan = PermissionsFactory.BuildMediaPlanPermissions(permissions.CreateMediaPlanPermissionsRow),
                ModifyMediaPlan = PermissionsFactory.BuildMediaPlanPermissions(permissions.ModifyMediaPlanPermissionsRow),
                ModifyMediaPlanSpots = PermissionsFactory.BuildMediaPlanPermissions(permissions.ModifyMediaPlanSpotsPermissionsRow),
                ChangeMediaPlanStatusMap = PermissionsFactory.BuildChangeMediaPlanStatusMap(permissions.ChangeMediaPlanStatusPermissionsGrid)
            };
    }
}
