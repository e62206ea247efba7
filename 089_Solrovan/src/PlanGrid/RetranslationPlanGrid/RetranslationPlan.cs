using System;
using System.Windows.Forms;
using Solrovan.Localization;

namespace Solrovan.PlanGrid.RetranslationPlanGrid
{
    /// <summary>
    /// The plan grid control that a plans editor derives from (090's PlansEditor): it keeps the
    /// view settings the editor saves (time step, zoom, row height, splitters, which editors are
    /// shown), the plan information it is set to, and the objects that draw and edit intervals.
    /// The grid's own drawing and editing are not in the tree.
    /// </summary>
    public class RetranslationPlan : UserControl
    {
        public RetranslationPlan()
            : this(Getting.CurrentCultureName)
        {
        }

        /// <summary>
        /// culture: the host's culture code (1033 shows English texts).
        /// </summary>
        public RetranslationPlan(int culture)
        {
            Getting.CurrentCultureName = culture;
        }

        public event MessageHandler Error;

        public TimeSpan Step { get; set; } = TimeSpan.FromMinutes(15);
        public int Zoom { get; set; } = 100;
        public int RowHeigth { get; set; } = 34;
        public int Splitter { get; set; }
        public int EditorsSplitter { get; set; }
        public bool ViewTreeEditor { get; set; } = true;
        public bool ViewVisualEditor { get; set; } = true;

        public IPlanInformation PlanInformation { get; private set; }
        public IDrawInterval DrawIntervalObject { get; private set; }
        public IEditionData EditionDataObject { get; private set; }

        public void Set(IPlanInformation plan_information)
        {
            PlanInformation = plan_information;
        }

        public void SetDrawIntervalObject(IDrawInterval draw_interval)
        {
            DrawIntervalObject = draw_interval;
        }

        public void SetEditionDataObject(IEditionData edition_data)
        {
            EditionDataObject = edition_data;
        }

        /// <summary>
        /// Closes the open plan; cancel is set when closing is refused. No plan is open here.
        /// </summary>
        public void ClosePlan(bool ask, ref bool cancel)
        {
        }

        /// <summary>
        /// After the colour scheme is saved.
        /// </summary>
        protected virtual void OnSaveColorScheme()
        {
        }

        /// <summary>
        /// After the colour scheme is loaded.
        /// </summary>
        protected virtual void OnUploadColorScheme()
        {
        }

        protected virtual void OnError(string message)
        {
            Error?.Invoke(message);
        }
    }
}
