/*
 * Holds a serializable schedule entity with name, path, user name, a nullable disabled value and a
 * tariff scale id. Clone copies all five values plus the id; the copy constructor copies
 * everything except TariffScaleId, which stays 0. An Id of -1 marks the federal schedule.
 */
using System;
using MediaPlanner.DataAccess;

namespace MediaPlanner.ObjectModel
{
    [global::System.Serializable]
    public class Schedule : BusinessEntity, ICloneable
    {
        /// <summary>
        /// String fields start empty rather than null, so ToString returns "" for a new instance.
        /// </summary>
        private string name = string.Empty;
        private string path = string.Empty;
        private string userName = string.Empty;
        private int? disabled = null;
        private int tariffScaleId = 0;

        public Schedule()
        { }

        public Schedule(int id)
            : base(id)
        { }

        /// <summary>
        /// Copies id, name, user name, path and Disabled; TariffScaleId keeps its default 0.
        /// </summary>
        public Schedule(Schedule schedule)
            : this(schedule.Id)
        {
            Name = schedule.Name;
            UserName = schedule.UserName;
            Path = schedule.Path;
            Disabled = schedule.Disabled;
        }

        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                name = value;
            }
        }

        public string Path
        {
            get
            {
                return path;
            }

            set
            {
                path = value;
            }
        }

        public string UserName
        {
            get
            {
                return userName;
            }

            set
            {
                userName = value;
            }
        }

        public int? Disabled
        {
            get
            {
                return disabled;
            }
            set
            {
                disabled = value;
            }
        }

        public int TariffScaleId
        {
            get
            {
                return tariffScaleId;
            }
            set
            {
                tariffScaleId = value;
            }
        }

        public override string ToString()
        {
            return name;
        }

        /// <summary>
        /// True only for Id -1.
        /// </summary>
        public bool IsFederalSchedule
        {
            get { return (Id == -1); }
        }

        #region ICloneable Members

        /// <summary>
        /// Unlike the copy constructor, also carries over TariffScaleId.
        /// </summary>
        public object Clone()
        {
            Schedule scd = new Schedule(this.Id);
            scd.Name = this.Name;
            scd.UserName = this.UserName;
            scd.Path = this.Path;
            scd.Disabled = this.Disabled;
            scd.TariffScaleId = this.TariffScaleId;
            return scd;
        }

        #endregion
    }
}
