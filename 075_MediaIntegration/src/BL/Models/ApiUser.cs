/*
 * Business model of an integration API user. ModelMapper fills it from ApiUsers or from the edit
 * view model and maps it back for storage. The constructor creates the schedule, category and
 * play-block lists and a blank ApiUserConfig; it does not create ApiUserHooks, which stays null
 * until assigned.
 */
using System.Collections.Generic;
using CommonUtils.ModelProviders;
using Solrovan;
using MediaIntegration.BL.Models.Configs;

namespace MediaIntegration.BL.Models
{
    public sealed class ApiUser : BaseNamedModel
    {
        public ApiUser()
        {
            ApiUserSchedules = new List<ApiUserSchedule>();
            ApiUserCategories = new List<ApiUserCategory>();
            ApiUserPlayBlocks = new List<ApiUserPlayBlock>();
            Config = new ApiUserConfig();
        }

        public int? NetworkId { get; set; }
        public Covenantee Covenantee { get; set; }
        public string Details { get; set; }
        public ApiUserType Type { get; set; }
        public List<ApiUserSchedule> ApiUserSchedules { get; set; }
        public List<ApiUserCategory> ApiUserCategories { get; set; }
        public List<ApiUserHook> ApiUserHooks { get; set; }
        public List<ApiUserPlayBlock> ApiUserPlayBlocks { get; set; }
        public string ApiKey { get; set; }
        public ApiUserConfig Config { get; set; }
    }
}
