/*
 * Base class for grid views over a schedule. It holds a two-dimensional array of grid blocks, the
 * closed days and two sets of spot attribute ids, and it implements the checks and edits used when
 * spots are placed in blocks. Derived views fill cells and mediaGrid and override the time
 * calculations, which return 0 or null here. Bonus, placement and release edits go either to a
 * spot's public parameters or to private parameters for each schedule, depending on the plan type.
 * Each successful edit writes a log line through the component.
 */
using System;
using System.Collections.Generic;
using MediaPlanner.ObjectModel;
using MediaPlanner.Utilities;
using MediaPlanner.Properties;
using System.Text;
using Utils;

namespace MediaPlanner
{
    public abstract class GridViewBase : IGridView
    {
        public abstract Schedule Schedule {get;}
        private int currentVersion;

        protected GridViewBase()
        {}

        public int CurrentVersion
        {
            get { return currentVersion; }
            set { currentVersion = value; }
        }

        /// <summary>
        /// Indexed as cells[x, y]: the first dimension is the column and the second is the row.
        /// </summary>
        protected GridBlock[,] cells;

        protected MediaGrid mediaGrid;
        public MediaGrid MediaGrid
        {
            get { return mediaGrid; }
        }

        public GridBlock GetBlock(int x, int y)
        {
            try
            {
                // Any coordinate outside the array gives null instead of an exception. For a 7 by
                // 24 array, GetBlock(7, 0) and GetBlock(0, 24) both return null. The catch also
                // returns null when cells is not yet assigned.
                if (x < 0 || y < 0)
                    return null;

                int cols = cells.GetLength(0);
                if (cols <= x)
                    return null;

                int rows = cells.GetLength(1);
                if (rows <= y)
                    return null;

                return cells[x, y];
            }
            catch
            {
                return null;
            }
        }

        List<ClosedDay> closedDays = new List<ClosedDay>();
        
        public List<ClosedDay> ClosedDays
        {
            get { return closedDays; }
            set { closedDays = value; }
        }

        /// <summary>
        /// Used as a set: only the keys matter, and adding the same id twice keeps one entry.
        /// </summary>
        Dictionary<int, bool> checkedAttributesIds = new Dictionary<int, bool>();
        public ICollection<int> CheckedAttributesIds
        {
            get { return checkedAttributesIds.Keys; }
        }

        /**
         * Метод для добавления в вид grid-блоков информации
         * о спотах для операций типа копирования видов
         * @param ids коллекция идентификаторов
         */
        public void AddCheckedAttributesIds(IEnumerable<int> ids)
        {
            foreach(int id in ids)
                checkedAttributesIds[id] = true;
        }

        /// <summary>
        /// Clears the disallow-duplicate id set; ClearCheckedAttributes clears the other set.
        /// </summary>
        public void ClearCheckedDisallowDuplicateAttributes()
        {
            checkedDisallowDuplicateAttributesIds.Clear();
        }

        /**
         * Спот не может входить в один и тот же блок одного расписания
         * несколько раз. Однако, если выполняется копирование сетки
         * (перенос или формирование), то можно создавать копию, содержащую
         * несколько вхождений спота в размещение
         */
        Dictionary<int, bool> checkedDisallowDuplicateAttributesIds = new Dictionary<int, bool>();
        public ICollection<int> CheckedDisallowDuplicateAttributesIds
        {
            get { return checkedDisallowDuplicateAttributesIds.Keys; }
        }
        /**
         * Метод для добавления в вид grid-блоков информации
         * о спотах для операций типа копирования видов
         * @param ids коллекция идентификаторов
         */
        public void AddCheckedDisallowDuplicateAttributesIds(IEnumerable<int> ids)
        {
            foreach(int id in ids)
                checkedDisallowDuplicateAttributesIds[id] = true;
        }

        public void ClearCheckedAttributes()
        {
            checkedAttributesIds.Clear();
        }

        /**
         * Получить время блока, за вычетом записанного времени
         * @param block блок
         * @param excludeTime время для вычета
         * @return свободное время
         */
        protected virtual int GetFreeTime(GridBlock block, int excludeTime = 0)
        {
            // The base view reports no free time, so overflow checks treat every block as full
            // unless a derived view overrides this method.
            return 0;
        }

        /**
         * Рассчитать продолжительность заказа
         * @param phonograms коллекция фонограмм
         * @param checkForTariffication проверять тарификацию
         * @return суммарное время
         */
        public virtual int GetPhonogramsDuration(IEnumerable<Phonogram> phonograms, bool checkForTariffication = false)
        {
            return 0;
        }
        
        /**
         * Найти фонограмму
         * @param number позиция
         * @return фонограмма или пустое значение
         */
        public virtual Phonogram GetPhonogram(int number)
        {
            return null;
        }

        /** Проверяет разрешена ли вставка в переполняемый блок
         * @param block переполненный блок 
         * @param spot вставляемый спот
         * @param excludeTime время для вычета из свободного (чтобы учесть время, точно записанное)
         */
        public virtual bool AllowAddToOverflowBlock(GridBlock block, Phonogram spot, int excludeTime)
        {
            // A null block never accepts an insertion.
            if (block == null)
                return false;

            MediaPlannerComponentSettings settings = MediaGrid.Component.Settings;

            int freeTime = GetFreeTime(block, excludeTime);

            // When no free time is left, insertion is refused only if the settings forbid adding
            // to an overflowing block.
            if (freeTime <= 0 && settings.DisallowAddSpotToOverflowBlock)
            {
                return false;
            }

            // When the length check is on, a spot may run past the free time by at most the
            // configured value. Example: with 10 free and an allowance of 5, a spot of 20 is
            // refused because 15 < 20, while a spot of 15 passes.
            if (settings.NotEmptyBlockOverflowLenghtCheck.Enabled && (freeTime + settings.NotEmptyBlockOverflowLenghtCheck.Value) < spot.Duration)
            {
                return false;
            }

            return true;
        }

        /**
         * Проверка возможности добавить ролик в блок
         * @param dest место вставки
         * @param newPhonogram вставляемый ролик
         * @return вставка разрешена
         */
        public virtual bool CanAddSpot(GridBlock dest, ReferenceSet<Phonogram>.ReferenceItem newPhonogram)
        {
            if (dest == null)
                return false;
            
            // A block with a negative id is refused without an alert; a closed day is refused with
            // an alert.
            if(IsBlockFail(dest))
                return false;

            if (IsDayClosed(dest))
            {
                mediaGrid.Component.SendAlert(string.Format(Properties.Resources.AlertAddingBlockIsClosed));
                return false;
            }

            return true;
        }

        /**
     * Проверить, что можно поставить свойства размещения отмеченному spot-у
     * @param dest целевой блок
     * @param spot рассматриваемый спот
     * @param schedule_id идентификатор досматриваемого расписания
     * @return true, если доступ разрешен и вызывать спросы пользователю не нужно
     */
        public virtual bool CanChangeSpotAttributes(GridBlock dest, 
                                                   ReferenceSet<Phonogram>.ReferenceItem spot,
                                                   int schedule_id)
        {
            MediaPlannerComponentSettings settings = MediaGrid.Component.Settings;

            string error;
            // The block makes the decision. A false result raises an alert with its error text,
            // and a true result still raises an alert when a non-empty warning was returned.
            if (!dest.CanChangeSpotAttributes(spot,
                                              settings,
                                              schedule_id,
                                              out error)
                )
            {
                MediaGrid.Component.SendAlert(error);
                return false;
            }
            if (!string.IsNullOrEmpty(error))
                MediaGrid.Component.SendAlert(error);

            return true;
        }

        public virtual bool IsBlockFail(GridBlock block)
        {
            if (block == null)
                return false;

            return block.Id < 0; //отрицательные идентификаторы - фиктивные блоки
        }

        public virtual bool IsDayClosed(GridBlock block)
        {
            if (block == null)
                return false;

            // Compares only the date part of the block's time, so every block on a closed day
            // counts as closed.
            foreach (ClosedDay day in ClosedDays)
                if (day.Day == block.DateTime.Date)
                {
                    return true;
                }

            return false;
        }

        /** Скопировать вставку */        
        public ReferenceSet<Phonogram>.ReferenceItem CloneSpot(ReferenceSet<Phonogram>.ReferenceItem spot)
        {
            // The phonogram is deep cloned and each private schedule attribute is rebuilt as a new
            // PositionAttribute. PublicParams is assigned directly, not rebuilt.
            ReferenceSet<Phonogram>.ReferenceItem spot_ = new ReferenceSet<Phonogram>.ReferenceItem(
                spot.Value.DeepClone(), spot.BlockId, spot.BlockTime, spot.Number);
            spot_.Version = spot.Version;
            spot_.PublicParams = spot.PublicParams;
            foreach (int schedule in spot.PrivateParameters)
                spot_.AddPrivateParam(schedule, new PositionAttribute(spot[schedule]));
            return spot_;
        }

        public void SetBonusState(GridBlock block, ReferenceSet<Phonogram>.ReferenceItem phRef, bool state)
        {
            if (block == null || phRef == null)
                return;

            // Local plans, and federal schedules of multi-local plans, keep the flag in public
            // parameters. In every other case it is stored under the current schedule id, and the
            // entry is created when missing.
            if (phRef.Value.MediaPlan.PlanType == MediaPlanType.Local ||
                ( phRef.Value.MediaPlan.PlanType == MediaPlanType.MultiLocal &&
                 phRef.Value.CurrentSchedule.IsFederalSchedule) )
            {
                phRef.PublicParams.Bonus = state;
            }
            else
            {
                if (!phRef.ContainsPrivateParam(phRef.Value.CurrentSchedule.Id))
                    phRef.AddPrivateParam(phRef.Value.CurrentSchedule.Id, new PositionAttribute());
              phRef[phRef.Value.CurrentSchedule.Id].Bonus = state;
            }

            WriteSpotPropertiesChangedToLog(block, phRef);
        }

        public bool SetPlacement(GridBlock block, ReferenceSet<Phonogram>.ReferenceItem phRef, TrailerPlacementMethod placement)
        {
            if (phRef == null || block == null)
                return false;

            if (phRef.Value.MediaPlan.PlanType == MediaPlanType.Local ||
                (phRef.Value.MediaPlan.PlanType == MediaPlanType.MultiLocal &&
                 phRef.Value.CurrentSchedule.IsFederalSchedule))
            {
                // The old value is kept so it can be restored if the block rejects the new one.
                // The check runs after the assignment because it validates the spot as it now
                // stands. This path checks against the plan's schedule id, while the private path
                // checks against the current schedule id.
                TrailerPlacementMethod pr_tmp = phRef.PublicParams.Placement;
                phRef.PublicParams.Placement = placement;

                if (!CanChangeSpotAttributes(block, phRef, phRef.Value.MediaPlan.Schedule.Id))
                {
                    phRef.PublicParams.Placement = pr_tmp;
                    return false;
                }
            }
            else
            {
                if (!phRef.ContainsPrivateParam(phRef.Value.CurrentSchedule.Id))
                    phRef.AddPrivateParam(phRef.Value.CurrentSchedule.Id, new PositionAttribute());
                TrailerPlacementMethod pr_tmp = phRef[phRef.Value.CurrentSchedule.Id].Placement;
                phRef[phRef.Value.CurrentSchedule.Id].Placement = placement;

                if (!CanChangeSpotAttributes(
                    block, phRef, phRef.Value.CurrentSchedule.Id))
                {
                    phRef[phRef.Value.CurrentSchedule.Id].Placement = pr_tmp;
                    return false;
                }
            }
            WriteSpotPropertiesChangedToLog(block, phRef);
            return true;
        }

        public bool SetReleased(GridBlock block, ReferenceSet<Phonogram>.ReferenceItem phRef, bool? value)
        {
            if (phRef == null || block == null)
                return false;

            if (phRef.Value.MediaPlan.PlanType == MediaPlanType.Local ||
                (phRef.Value.MediaPlan.PlanType == MediaPlanType.MultiLocal &&
                 phRef.Value.CurrentSchedule.IsFederalSchedule))
            {
                phRef.PublicParams.Released = value;

                // Only a true value records a release date, taken from the block's time; false or
                // null clears the date.
                if (value.HasValue && value.Value)
                {
                    phRef.PublicParams.ReleaseDate = block.DateTime;
                }
                else
                {
                    phRef.PublicParams.ReleaseDate = null;
                }
            }
            else
            {
                if (!phRef.ContainsPrivateParam(phRef.Value.CurrentSchedule.Id))
                    phRef.AddPrivateParam(phRef.Value.CurrentSchedule.Id, new PositionAttribute());
                PositionAttribute att = phRef[phRef.Value.CurrentSchedule.Id];

                att.Released = value;

                if (value.HasValue && value.Value)
                {
                    att.ReleaseDate = block.DateTime;
                }
                else
                {
                    att.ReleaseDate = null;
                }
            }
            WriteSpotPropertiesChangedToLog(block, phRef);
            return true;
        }

        protected void WriteSpotPropertiesChangedToLog(GridBlock block, ReferenceSet<Phonogram>.ReferenceItem phRef)
        {
            Phonogram phonogram = phRef.Value;
            PositionAttribute att = phRef.PublicParams;
            // Private attributes for the current schedule take precedence over the public ones in
            // the log line.
            if (phRef.ContainsPrivateParam(phonogram.CurrentSchedule.Id))
                att = phRef[phonogram.CurrentSchedule.Id];

            MediaPlan plan = phonogram.MediaPlan;
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("@ Change spot properties @ Mediaplan={0}({1}), ", plan.Id, plan.Name);
            sb.AppendFormat("Contractor={0}({1}), ", plan.Covenantee.Id, plan.Covenantee.Name);
            sb.AppendFormat("Schedule={0}({1}), ", phonogram.CurrentSchedule.Id, phonogram.CurrentSchedule.Name);
            sb.AppendFormat("Spot={0}({1}), ", phonogram.Id, phonogram.Text);
            sb.AppendFormat("Position={0}({1}), ", phRef.Id, block.DateTime.ToString());
            // Nullable flags are printed as true, false or a placeholder word, so every field
            // appears in the log.
            sb.AppendFormat("Release={0}, ", att.Released.HasValue ? (att.Released.Value ? "true" : "false") : "undefined");
            sb.AppendFormat("ReleaseDate={0}, ", att.ReleaseDate.HasValue ? att.ReleaseDate.Value.ToString() : "none");
            sb.AppendFormat("Bonus={0}, ", att.Bonus.HasValue ? (att.Bonus.Value ? "true" : "false") : "none");
            sb.AppendFormat("Placement={0}", att.Placement.ToString() );

            // Logged as MoveSpotOnGrid whichever property was changed.
            mediaGrid.Component.WriteLog(sb.ToString(), Actions.MoveSpotOnGrid);
        }
    }
}
