using System.Drawing.Design;
using System.Windows.Forms;
using D3API.Generic;
using D3API.Common.Generic;
using Mdb.ADO;
using Solrovan.GenericCmn;
using Solrovan.Xml;
using Solrovan.Helpers;
using TaskProgress;
using Solrovan.Logics.Schedule;
using Solrovan.Msm.Data;
using Solrovan.Sys;
using Solrovan.Logics.Content;
using System.Xml.Serialization;
using System.ServiceModel;
using Solrovan.Logics.EnhancedContent;
using System.Data.Common;
using D3API.Common.Plugin;
using Solrovan.Actions;
using Reports;
using TestExecutor.Models;
using MusicCalc.CSource;
using System.Web.UI.WebControls.WebParts;
using CommonForms.TaskProgress;
using Solrovan.Integration.Controller;
using SinusGeneratorModels.Models;

/// <summary>
/// Thread-safe observable list of task progress entries that adds no members of its own.
/// </summary>
internal class TaskBatchImpl : ThreadSafeObservableCollection<TaskProgress.ITaskProgress>, TaskProgress.ITaskBatch
{
}
