namespace Solrovan.Sys
{
	/// <summary>
	/// Access rights checked per user. Values are implicit ordinals, so new members go at the end
	/// of each group; inserting one in the middle shifts every later number and breaks stored
	/// rights.
	/// </summary>
	public enum RIGHTS {
		ACC_RESOURCE_ACCESS,
		ACC_SETUP,
		ACC_SPLIT,
		ACC_ACC_SETUP,
		ACC_SET_KBD,
		ACC_SET_PLAYER,
		ACC_BMK_ADD_DEL_BLOCKS,
		ACC_IMP_FMT,
		ACC_CLEAR_SND,
		ACC_SCH_ADD_DEL_BLOCKS,
		ACC_SCH_EDIT_BLOCKS,
		ACC_SCH_ADD_DEL_PH,
		ACC_DB_CREATE,
		ACC_DB_DELETE,
		ACC_DB_EDIT,
		ACC_DB_PREVIEW,
		/// <summary>
		/// One right covers saving presets in both editors, so checks for either editor use this
		/// value.
		/// </summary>
		ACC_EDITOR_SAVE_PRESETS, // used for both editors now
		ACC_SEND_SCHEDULE,
		ACC_EDIT_JM,
		ACC_SCH_MUSIC_BLOCK_ACCESS,
		ACC_SCH_PROGRAM_BLOCK_ACCESS,
		ACC_SCH_COMMERCIAL_BLOCK_ACCESS,
		ACC_SCH_NEWS_BLOCK_ACCESS,
		ACC_SCH_UNTYPED_BLOCK_ACCESS,
		ACC_BMK_EDIT_PH,
		ACC_BMK_ADD_DEL_PH,
		ACC_EDIT_FILE_PROP,
		ACC_SCH_EDIT_PH,
		ACC_BMK_EDIT_BLOCKS,
		ACC_SKL_ADD_DEL_BLOCKS,
		ACC_SKL_EDIT_BLOCKS,
		ACC_SKL_ADD_DEL_PH,
		ACC_SKL_EDIT_PH,
		ACC_SKL_MUSIC_BLOCK_ACCESS,
		ACC_SKL_PROGRAM_BLOCK_ACCESS,
		ACC_SKL_COMMERCIAL_BLOCK_ACCESS,
		ACC_SKL_NEWS_BLOCK_ACCESS,
		ACC_SKL_UNTYPED_BLOCK_ACCESS,
		ACC_DB_SUBCAT,
		ACC_SCH_LOADSKEL,
		ACC_SCH_LOADTEXT,
		ACC_SCH_LOADBIN,
		ACC_DDB_ADMIN,
		ACC_SCH_SEL_SCHEDULE,
		ACC_EDIT_PROFILES,
		ACC_DB_VISIBLE,
		ACC_PODCAST_EDIT_PRESET,
		ACC_PODCAST_PUBLICATION,
		ACC_SCHEDULE_GRIDS_VIEW,
		ACC_SCHEDULE_GRIDS_EDIT,
		ACC_VISA_SET,
		ACC_NETWORK_GRIDS_VIEW,
		ACC_NETWORK_GRIDS_EDIT,
		ACC_SCH_EDIT_CROSSFADES,
		ACC_SCH_UPDATE_REGIONAL,
		ACC_DDB_RUN,
		ACC_SETUP_GAP_FILLER,
		ACC_PLAYER_CONTROL,
		/// <summary>
		/// Variant of ACC_SCH_EDIT_PH whose name limits it to owned placeholders; kept separate so
		/// the two can be granted independently.
		/// </summary>
		ACC_SCH_EDIT_PH_OWNED,
		ACC_AUDIO_QUALITY_SETTINGS,
		ACC_AUDIO_QUALITY_MANUAL_START,
		ACC_SCH_EDIT_TIME_MARK,
		ACC_NEWS_CHECK_PO,
		ACC_NEWS_UNCHECK_PO,
		ACC_ENABLE_UNDO,

		/// <summary>
		/// Read access to a resource, as 045 and 064 spell it.
		/// </summary>
		READ = ACC_RESOURCE_ACCESS,

        // MEDIA PLAN
        ACC_MP_MEDIAPLAN_BASE       = 10000,
        /// <summary>
        /// The media plan rights start after the fixed base 10000, so this member is 10001 and the
        /// rest follow in order. This keeps them clear of the general rights above, whatever their
        /// number.
        /// </summary>
        ACC_MP_EDIT_OWN_COVENANTEE      , // Редактирование своих заказчиков
        ACC_MP_EDIT_OTHER_COVENANTEE    , // // Редактирование чужих заказчиков
        ACC_MP_LOOK_OTHER_COVENANTEE    ,  // Просмотр чужих заказчиков
        ACC_MP_EDIT_MANAGER_LIST        , // Редактирование списка менеджеров
        ACC_MP_EDIT_OWN_MP              , // Редактирование собственного плана
        ACC_MP_LOOK_OTHER_MP            , // Просмотр чужого плана
        ACC_MP_EDIT_OTHER_MP            , // Редактирование чужого плана
        /// <summary>
        /// A view-only right: it approves the layout without letting the user fill it.
        /// </summary>
        ACC_MP_EDIT_TRAFMAN_LAYOUT      , // Редактирование растановки трафмена. View Only (без прав наполнения, просто одобрять)
        ACC_MP_GRID_MODE                , // Разрешить грид
        ACC_MP_EDIT_MP_STATUS           , // Редактирование статуса плана (кнопка одобрить)
        ACC_MP_CLOSE_DAY                , // Закрыть день
        ACC_MP_EDIT_COVENANTEE_OWNER    , // Редактирование параметра заказчик
        ACC_MP_LINK_MP_2_FREQ           , // Разрешить привязку плана к Freq
        ACC_MP_EDIT_TARIF_GRID          , // Разрешить создание тарифной сетки
        /// <summary>
        /// Despite the edit name, the comment describes making the properties tab read-only, so
        /// check how callers test this flag before relying on it.
        /// </summary>
        ACC_MP_EDIT_PROPERTIES          , // Сделать закладку свойства только для чтения
        ACC_MP_GENERATE_BILL_FORM       , // Формирование счет-фактуры
        ACC_MP_EDIT_PAYMENTS_LIST       , // Редактирование списка платежей
        ACC_MP_GENERATE_AIR_REPORT      , // Формирование отчета об эфире
        ACC_MP_GENERATE_REPORT          , // Формирование отчета
        ACC_MP_VIEW_USER_LOG            , // Просмотр лога пользователя
        ACC_MP_OPEN_DAY                 , // Открытие дня
        /// <summary>
        /// The status rights from here on each gate one target status, so granting one does not
        /// grant the others.
        /// </summary>
        ACC_MP_STATUS_NEW               , // Смена статуса на - новый
        ACC_MP_STATUS_AGREED            , // Смена статуса на - согласован
        ACC_MP_STATUS_RESERVED          , // Смена статуса на - зарезервирован
        ACC_MP_STATUS_APPROVED          , // Смена статуса на - одобрен
        ACC_MP_STATUS_ON_AIR            , // Смена статуса на - выход в эфир
        ACC_MP_STATUS_CLOSED            , // Смена статуса на - закрыт
        ACC_MP_STATUS_BLOCKED           , // Смена статуса на - заблокирован
        /// <summary>
        /// Lifts the discount limit entirely, so discount decisions of any size are allowed.
        /// </summary>
        ACC_MP_DISCOUNT_LIMIT_PERMISSION    , // Разрешено принимать решения по скидкам в любых размерах (статус неограничено)
        /// <summary>
        /// Together with ACC_MP_BONUS_SPOT_PERMISSION, this limits bonus spots: this one by count,
        /// the other by the price of one spot.
        /// </summary>
        ACC_MP_MAX_BONUS_SPOT_LIMIT_PERMISSION  , // Указания ограничение на количество бонусных спотов 
        ACC_MP_BONUS_SPOT_PERMISSION            , // Указание ограничение на стоимость одного бонусного спота (цена не больше или больше)
        ACC_MP_LINK_PLAYERS_PERMISSION      , // Указание на то, что указание плееров обязательно для одобрения плана
        /// <summary>
        /// Despite the ACC_ prefix without MP_, this is the last media plan right, so it is 10000
        /// plus 33, which is 10033.
        /// </summary>
        ACC_GLOBAL_SETTINGS                 , // Доступ к глобальным настройкам для медиа-плана 

        // Media plan rights that 045 checks and that have no ACC_MP_ right above (10034 on).
        EditMediaPlanOwners,
        EditMediaPlanOwners_Set,
        EditMediaPlanOwners_Remove,
        RIGHT_MEDIAPLAN_PLAYERS_PROFILES_LINKS_READ,
        EDITCONTRACTCOSTS,
        MP_READ,
        MP_CREATE,
        СauseCodeChangeSet,

        // The names 045 checks the ACC_MP_ rights under.
        RULE_II1C3 = ACC_MP_EDIT_OWN_COVENANTEE,
        RULE_II1C4 = ACC_MP_EDIT_OTHER_COVENANTEE,
        RULE_II1C7 = ACC_MP_LOOK_OTHER_COVENANTEE,
        MEDIAPLANNER_EDIT_OWN_MEDIAPLANS = ACC_MP_EDIT_OWN_MP,
        MEDIAPLAN_CHANGEOWNED = ACC_MP_EDIT_OWN_MP,
        MP_CHANGE = ACC_MP_EDIT_OWN_MP,
        MEDIAPLANNER_EDIT_FOREIGN_MEDIAPLANS = ACC_MP_EDIT_OTHER_MP,
        MEDIAPLAN_CHANGENOTOWNED = ACC_MP_EDIT_OTHER_MP,
        MEDIAPLANNER_VIEW_ALL_MEDIAPLANS = ACC_MP_LOOK_OTHER_MP,
        TMP_MEDIAPLANNER_MEDIAPLAN_MANAGER_ACCESS = ACC_MP_LOOK_OTHER_MP,
        MEDIAPLAN_CHANGEOTHER = ACC_MP_EDIT_TRAFMAN_LAYOUT,
        EditMediaPlanVersion = ACC_MP_EDIT_TRAFMAN_LAYOUT,
        ViewingGrid_View = ACC_MP_GRID_MODE,
        MEDIAPLAN_CHANGESTATUS = ACC_MP_EDIT_MP_STATUS,
        EDITSETTLEMENTS = ACC_MP_GENERATE_BILL_FORM,
        CanGenerateAdvRequest = ACC_MP_GENERATE_BILL_FORM,
        MEDIAPLANNER_ADD_PAYMENT = ACC_MP_EDIT_PAYMENTS_LIST,
        TMP_MEDIAPLANNER_FINANCE_ACCOUNTS_PAYMENTS = ACC_MP_EDIT_PAYMENTS_LIST,
        CanGenerateMediaPlan = ACC_MP_GENERATE_REPORT,
        CanGenerateReports = ACC_MP_GENERATE_REPORT,
        MEDIAPLAN_CHANGERESERVED = ACC_MP_STATUS_RESERVED,
        MEDIAPLAN_CHANGEAPPROVED = ACC_MP_STATUS_APPROVED,
        MEDIAPLAN_CHANGETOAIR = ACC_MP_STATUS_ON_AIR,
        MEDIAPLAN_CHANGECLOSED = ACC_MP_STATUS_CLOSED,
        MEDIAPLAN_CHANGEBLOCKED = ACC_MP_STATUS_BLOCKED,
        MEDIAPLAN_EDIT_ADDITIONAL_DISCOUNT_ON_SPOT = ACC_MP_DISCOUNT_LIMIT_PERMISSION,
        MEDIAPLAN_EDIT_VOLUME_DISCOUNT = ACC_MP_DISCOUNT_LIMIT_PERMISSION,
        MP_ADD_OVER_BONUS = ACC_MP_MAX_BONUS_SPOT_LIMIT_PERMISSION,
        MP_ADD_SPOT_BONUS = ACC_MP_BONUS_SPOT_PERMISSION,
        SW_MPLN_EDT_BNS_CST = ACC_MP_BONUS_SPOT_PERMISSION,
        FORM5_MEDIAPLAN_OPTIONS_CONFIRM = ACC_GLOBAL_SETTINGS,
        Right_Handbooks_Common = ACC_GLOBAL_SETTINGS,
        RIGHT_MEDIAPLAN_USER_EDIT = EditMediaPlanOwners,
    }
}
