/*
 * Describes a phonogram in the repertoire by its file and sample data, and derives its playing
 * length from those fields. Duration prefers the sample figures and falls back to the planned
 * length when they are missing. GetParameters exports the base-class Id and the planned length,
 * not the derived Duration. The remaining members are plain field-backed properties.
 */
using System;
using System.Collections.Generic;
using MediaPlanner.Properties;
namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Класс для представления идентификации фонограммы в репертуаре
    /// </summary>
    public class ExternalPhonogram: BusinessEntity, IPhonogramItem
    {
        /// <summary>
        /// Name is shown in ToString after a localized label, and returned by the Name property.
        /// </summary>
        private string name;
        private string fileName;
        private int plannedDuration;
        private int sampleSize;
        private int frequency;
        private int phStart;
        private int phStop;
        private int phStartThis;
        private int phStartNext;

        /// <summary>
        /// Id of the phonogram in the DDB store, kept apart from the BusinessEntity Id that
        /// GetParameters exports.
        /// </summary>
        private int ddb_id;

        /// <summary>
        /// Has no initializer, so ID_Number returns null until it is assigned.
        /// </summary>
        string id_number;

        private bool removedFlag;
        /// <summary>
        /// Category, cast, voice and activity start as empty strings, so their getters return an
        /// empty string rather than null until set.
        /// </summary>
        private string category = string.Empty;
        private string cast = string.Empty;
        private string voice = string.Empty;
        private string activity = string.Empty;

        /// <summary>
        /// Инициализирует экземпляр класса с указанным идентификатором
        /// </summary>
        /// <param name="id">Идентификатор</param>
        public ExternalPhonogram(int id): base(id){}

        #region IPhonogramItem Members
        /// <summary>
        /// Название
        /// </summary>
        public string Name
        {
            get { return name; }
            set{ name = value; }
        }
        /// <summary>
        /// Тип
        /// </summary>
        public Solrovan.MediaType Type { get; set; }
        public bool RemovedFlag
        {
            get{ return removedFlag; }
            set{ removedFlag = value; }
        }
        #endregion

        /// <summary>
        /// Имя файла
        /// </summary>
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }
        /// <summary>
        /// Длительность
        /// </summary>
        public int PlannedDuration
        {
            get { return plannedDuration; }
            set { plannedDuration = value; }
        }
        /// <summary>
        /// Количество сэмплов
        /// </summary>
        public int SampleSize
        {
            get { return sampleSize; }
            set { sampleSize = value; }
        }
        /// <summary>
        /// Частота
        /// </summary>
        public int Frequency
        {
            get { return frequency; }
            set { frequency = value; }
        }
        /// <summary>
        /// Фонотечное начало
        /// </summary>
        public int PhStart
        {
            get { return phStart; }
            set{ phStart = value; }
        }
        /// <summary>
        /// Фонотечный конец
        /// </summary>
        public int PhStop
        {
            get{ return phStop; }
            set{ phStop = value; }
        }
        /// <summary>
        /// Фонотечное начало этого
        /// </summary>
        public int PhStartThis
        {
            get { return phStartThis; }
            set { phStartThis = value; }
        }
        /// <summary>
        /// Фонотечное начало следующего
        /// </summary>
        public int PhStartNext
        {
            get { return phStartNext; }
            set { phStartNext = value; }
        }
        /// <summary>
        /// Длительность
        /// </summary>
        public virtual int Duration
        {
            get
            {
                // A zero frequency would divide by zero and a zero sample size means the sample
                // data is absent, so either case returns the planned length instead.
                if (this.frequency == 0 || this.sampleSize == 0) return plannedDuration;
                // Subtracts all four offsets from the sample count and divides by frequency,
                // rounding with Math.Round's default to-even rule. For example, 441000 samples at
                // 44100 with a 22050 start offset gives 418950 / 44100 = 9.5, which rounds to 10.
                return (int)Math.Round((double)(this.sampleSize - this.phStart - this.phStop - this.PhStartThis - this.PhStartNext) / this.frequency);
            }
            // Assignments are discarded, so Duration always reflects the sample fields or
            // PlannedDuration.
            set { }
        }

        /// <summary>
        /// Идентификатор фонограммы в DDB
        /// </summary>
        public int DDB_ID
        {
            get
            {
                return this.ddb_id;
            }
            set
            {
                this.ddb_id = value;
            }
        }
        /// <summary>
        /// Регистрационный номер
        /// </summary>
        public string ID_Number
        {
            get
            {
                return this.id_number;
            }
            set
            {
                this.id_number = value;
            }
        }
        /// <summary>
        /// Категория
        /// </summary>
        public string Category
        {
            get { return category; }
            set { category = value; }
        }
        /// <summary>
        /// Исполнитель
        /// </summary>
        public string Cast
        {
            get { return cast; }
            set { cast = value; }
        }
        /// <summary>
        /// Озвучание
        /// </summary>
        public string Voice
        {
            get { return voice; }
            set { voice = value; }
        }
        /// <summary>
        /// Активность
        /// </summary>
        public string Activity
        {
            get { return activity; }
            set { activity = value; }
        }
        #region IPhonogramItem Members
        /// <summary>
        /// Получить параметры
        /// </summary>
        /// <returns>Параметры фонограммы</returns>
        public virtual Dictionary<string, object> GetParameters()
        {
            var dict = new Dictionary<string, object>();
            // Uses base.Id, so a new, unsaved phonogram sends its negative id.
            dict.Add("ph_id", base.Id);
            // Sends PlannedDuration, not the computed Duration, so the two may differ when sample
            // data is set.
            dict.Add("duration", this.PlannedDuration);

            return dict;
        }

        #endregion

        /// <summary>
        /// Описание в виде строки
        /// </summary>
        /// <returns>Описание фонограммы в виде строки</returns>
        public override string ToString()
        {
            return string.Format("[{0}] {1}", Resources.Str_PhItemName, name);
        }

        #region IPhonogramItem Membe3rs


        public virtual string Text
        {
            // Always returns an empty string, and the setter keeps nothing.
            get { return ""; }
            set { }
        }

        #endregion
    }
}
