/*
 * Holds a broadcast plan as a tree: days, then the output lines of each day keyed by UID, then
 * each line's intervals on every axis, sorted by start time. PlanFromXML reads day, line, axis and
 * interval elements. It asks IPlanInformation to create and validate the metadata objects for
 * lines and intervals, and reports skipped entries through the MessageHandler. PlanToXML writes
 * the same tree back in the same element layout. An interval stores only its start; IntervalData
 * derives its length from the next start on its axis or from the day's Duration. ExportToExcel
 * runs on a thread-pool thread, shows the save dialog on the UI thread through the passed control,
 * and writes one worksheet per day through PlanDayData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;

using System.Windows.Forms;
using System.Drawing;
using System.Threading;



namespace Solrovan.PlanGrid.RetranslationPlanGrid
{
    /// <summary>
    /// Describes one axis that a line type can have: its type string, its shown name, a background
    /// colour that stays light grey unless set, and the source kinds allowed for new intervals.
    /// </summary>
    public class AxisInfo
    {
        public string Type;
        public string UserTypeName; //Видимое на экране имя типа, которое ассоциируется с конкретным объектом
        public Color BackgroundColor = Color.LightGray;
        public List<ISourceInfo> Sources = new List<ISourceInfo>(); //Набор типов и интерфейсов входных источников, которые можно создать при добавлении нового интервала к оси
    }

    /// <summary>
    /// Pairs a line type string and its shown name with the axes that lines of that type offer.
    /// </summary>
    public class LineTypeInfo
    {
        public string Type;
        public string UserTypeName;
        public List<AxisInfo> AxisInfo = new List<AxisInfo>();//Описание доступных осей
    }
    
    /// <summary>
    /// Base for plan nodes that carry a metadata object. For lines, PlanFromXML stores the
    /// ILineObject built by IPlanInformation; for intervals, it stores the ISourceInfo built by the
    /// line object. PlanToXML calls SaveToXML on it, so it has to be set before saving.
    /// </summary>
    public class NodeMetadata
    {
        private IMetaData _Metadata;

        public NodeMetadata() { _Metadata = null; }

        public NodeMetadata(IMetaData metadata) { _Metadata = metadata; }

        public IMetaData MetaData
        {
            get { return _Metadata; }
            set { _Metadata = value; }
        }
    }

    /// <summary>
    /// One output line of a day. AxisData maps each axis type to that axis's intervals, sorted by
    /// start time, and IntervalData.GetInterval relies on that order to find the following
    /// interval.
    /// </summary>
    [System.Xml.Serialization.XmlRoot("line")]
    public class LineData : NodeMetadata
    {
        private Dictionary<string, SortedList<TimeSpan, IntervalData>> _AxisData;

        private string _UserName;
        private string _Type;

        /// <summary>
        /// Starts with an empty axis dictionary and with null type, name and metadata, which
        /// PlanFromXML then fills in.
        /// </summary>
        public LineData() : this(null, null, new Dictionary<string, SortedList<TimeSpan, IntervalData>>(), null) { }

        /// <summary>
        /// The dictionary is stored as passed, so later changes the caller makes to it show up in
        /// this line.
        /// </summary>
        public LineData(string type, string username, Dictionary<string, SortedList<TimeSpan, IntervalData>> axisdata, IMetaData metadata)
            : base(metadata)
        {
            _AxisData = axisdata;
            _Type = type;
            _UserName = username;
        }

        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }
        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        /// <summary>
        /// Хранит для каждой оси список интервалов, сгруппированный по просто полям _AxisData["axis_type"][TimeSpan] = IntervalData
        /// </summary>
        public Dictionary<string, SortedList<TimeSpan, IntervalData>> AxisData
        {
            get { return _AxisData; }
            set { _AxisData = value; }
        }
    }

    /// <summary>
    /// One interval on an axis; only its start is stored, and its length and end are derived from
    /// its neighbours in the axis list.
    /// </summary>
    [System.Xml.Serialization.XmlRoot("interval")]
    public class IntervalData : NodeMetadata
    {
        /// <summary>
        /// The shown name is read from the metadata here, so metadata must not be null; PlanFromXML
        /// sets UserName again from the same source right after.
        /// </summary>
        public IntervalData(IMetaData metadata) :base(metadata)
        {
            this.UserName = metadata.UserName;
        }

        public string UserName { get; set; }
        public TimeSpan Begin { get; set; }
        public string Comment { get; set; }

        /// <summary>
        /// Length of this interval: the gap to the next start on the same axis, or to duration for
        /// the last interval. Returns TimeSpan.MinValue when the list is null or when the entry at
        /// Begin is not this very object (a reference comparison). Example: starts at 06:00 and
        /// 09:30 with duration 23:59:59 give 03:30 for the first and 14:29:59 for the second.
        /// </summary>
        internal TimeSpan GetInterval(SortedList<TimeSpan, IntervalData> input_intervals, TimeSpan duration)
        {
            if (input_intervals == null)
            {
                return TimeSpan.MinValue;
            }
            // The list itself is the lock, so code that changes the same list needs that lock too
            // for the key check and the scan to see one state.
            lock (input_intervals)
            {
                if (!input_intervals.ContainsKey(this.Begin) || input_intervals[this.Begin] != this)
                {
                    return TimeSpan.MinValue;
                }
                // SortedList enumerates in ascending key order, so the first key greater than
                // Begin belongs to the next interval; the scan walks the list from the start.
                IntervalData id_next = (from i in input_intervals where i.Key > this.Begin select i.Value).FirstOrDefault();

                // No later start means this is the last interval, and it runs to the end of the
                // day.
                if (id_next == null)
                {
                    return duration - Begin;
                }
                return id_next.Begin - this.Begin;
            }
        }

        /// <summary>
        /// Start plus length, passing MinValue through unchanged; in the example above, the 09:30
        /// interval ends at 23:59:59.
        /// </summary>
        internal TimeSpan GetEnd(SortedList<TimeSpan, IntervalData> input_intervals, TimeSpan duration)
        {
            TimeSpan ts = this.GetInterval(input_intervals, duration);

            if (ts == TimeSpan.MinValue)
            {
                return TimeSpan.MinValue;
            }

            return Begin.Add(ts);
        }
    }

    /// <summary>
    /// One day entry of the plan: either a named kind of day or, for WD_MONTH_DAY, a calendar day
    /// and month held in Day and Month.
    /// </summary>
    [System.Xml.Serialization.XmlRoot("day")]
    public class PlanDayData 
    {
        private WeekDayEnum _Daytype;
        private byte _Day;
        private byte _Month;
        private Dictionary<string, LineData> _Lines = new Dictionary<string, LineData>();

        
        public WeekDayEnum DayType
        {
            get { return _Daytype; }
            set { _Daytype = value; }
        }
        
        public byte Day
        {
            get { return _Day; }
            set { _Day = value; }
        }
        
        public byte Month
        {
            get { return _Month; }
            set { _Month = value; }
        }
        /// <summary>
        /// Словарь полей интервалов, с UID в качестве ключа
        /// </summary>
        public Dictionary<string, LineData> Lines
        {
            get
            {
                return _Lines;
            }
            set
            {
                if (_Lines == value)
                {
                    return;
                }
                _Lines = value;
            }
        }
        /// <summary>
        /// Возвращает описание для дня, например, Четверг, Понедельник, 12 июля и тд...
        /// </summary>
        /// <returns></returns>
        public string GetPlanDayName()
        {
            // Named kinds of day use their enum description; WD_MONTH_DAY maps to DayType.Other
            // and is shown as a date instead.
            DayType dt = PlanData.WeekDayEnumToBlockType(_Daytype);
            string day = null;
            if (dt != Solrovan.PlanGrid.DayType.Other)
            {
                day = PlansByDay.GetEnumDayTypeDescription(dt);
            }
            else
            {
                try
                {
                    // Year 2000 is a leap year, so 29 February is accepted. An impossible day or
                    // month, such as the default 0, makes the constructor throw, and the method
                    // returns null. Day 12, month 7 gives "12, " followed by the month name in the
                    // current culture.
                    DateTime date = new DateTime(2000, Month, Day);
                    day = date.ToString("dd, MMMM");
                }
                catch
                {
                    return null;
                }
            }
            return day;
        }

        /// <summary>
        /// End point of each axis's last interval, used by GetInterval and GetEnd.
        /// </summary>
        public TimeSpan Duration = new TimeSpan(23,59,59); //Длительность суток для программы - постоянная 24 часа

        /// <summary>
        /// Hands this day to the Excel export for one worksheet; ExportToExcel calls it once per
        /// day, each time with its own sheet.
        /// </summary>
        internal bool ExportToExcelSheet(Microsoft.Office.Interop.Excel.Workbook book, Microsoft.Office.Interop.Excel.Worksheet sheet, Excel.frmToExcelProgress fToExcelProgress)
        {
            return Excel.Export.ToSheet(this, book, sheet, fToExcelProgress);
        }
    }

    /// <summary>
    /// Whole plan: name, active flag, optional date, and days keyed by an int that encodes the kind
    /// of day; built either empty or from an XML element.
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlRoot("plan")]
    public class PlanData
    {
        private bool _IsActive;
        private string _Name;
        /// <summary>
        /// DateTime.MinValue means no date; PlanToXML then leaves out the date attribute, and
        /// PlanFromXML turns a missing one back into MinValue.
        /// </summary>
        private DateTime _Date = DateTime.MinValue;
        /// <summary>
        /// Keys come from PlanFromXML: a packed day and month for WD_MONTH_DAY days, otherwise the
        /// DayType value. The SortedList keeps days in key order for saving and export.
        /// </summary>
        private SortedList<int, PlanDayData> _Days = new SortedList<int, PlanDayData>();

        public PlanData()
        {

        }

        /// <summary>
        /// Same as calling PlanFromXML on a new instance; a null plan or planinfo leaves the plan
        /// empty.
        /// </summary>
        public PlanData(XmlElement plan, IPlanInformation planinfo, MessageHandler onerror)
        {
            PlanFromXML(plan, planinfo, onerror);
        }

        /// <summary>
        /// Builds the XML first and deletes an existing file only after that succeeds, then writes
        /// the plan element indented by two spaces.
        /// </summary>
        public void SaveToFile(string filename)
        {
            XmlElement m = PlanToXML();
            if (m == null)
            {
                throw new Exception("Plan data is not saved to xml");
            }
            if (File.Exists(filename))
            {
                File.Delete(filename);
            }
            XmlWriterSettings set = new XmlWriterSettings();
            set.Indent = true;
            set.IndentChars = "  ";
            using (XmlWriter writer = XmlWriter.Create(filename, set))
            {
                m.WriteTo(writer);
            }
        }

        /// <summary>
        /// Same content as PlanToXML as one unindented string; only the element is written, so
        /// there is no XML declaration.
        /// </summary>
        public string PlanToXMLString()
        {
            XmlElement plan = this.PlanToXML();
            if (plan == null)
            {
                return null;
            }
            return plan.OuterXml;
        }
        
        /// <summary>
        /// Десериализация плана вещания из xml-документа
        /// </summary>
        /// <param name="plan">Узел плана вещания в документе xml.XmlElement</param>
        public void PlanFromXML(XmlElement plan, IPlanInformation planinfo, MessageHandler onerror)
        {
            // Returns without touching the current state when either argument is missing.
            if (plan == null || planinfo == null)
            {
                return;
            }
            
            _Name = plan.GetAttribute("name");
            // GetAttribute gives an empty string for a missing attribute, so a plan element
            // without a valid active value makes bool.Parse throw and stops the load. PlanToXML
            // writes True or False, which parse back.
            _IsActive = bool.Parse(plan.GetAttribute("active"));
            string date = plan.GetAttribute("date");

            if (string.IsNullOrEmpty(date))
            {
                _Date = DateTime.MinValue;
            }
            else
            {
                this._Date = DateTime.Parse(date);
            }

            // Days are replaced before parsing, so a load that throws part way leaves only the
            // days read so far.
            _Days = new SortedList<int, PlanDayData>();

            XmlNode dayNode = plan.FirstChild;
            if (dayNode == null)
            {
                return;
            }
            
            List<AxisInfo> axiss = planinfo.GetAxises();
            // Reading stops at the first child that is not a day element, and a comment or
            // whitespace node also counts as such a child; later day elements are then not read.
            while (dayNode != null && dayNode.Name == "day")
            {
                XmlElement day = (XmlElement)dayNode;
                PlanDayData planday = new PlanDayData();

                string wtype = day.GetAttribute("type");
                // A day without a type is skipped whole, lines included.
                if (string.IsNullOrEmpty(wtype))
                {
                    dayNode = dayNode.NextSibling;
                    continue;
                }
                // The type attribute holds the enum's integer value as PlanToXML writes it. Day
                // and month are read only for WD_MONTH_DAY, and byte.Parse throws on a value
                // outside 0 to 255.
                planday.DayType = (WeekDayEnum)int.Parse(wtype);
                if (planday.DayType == WeekDayEnum.WD_MONTH_DAY)
                {
                    string str = day.GetAttribute("day");
                    planday.Day = byte.Parse(str);
                    string mon = day.GetAttribute("month");
                    planday.Month = byte.Parse(mon);
                }
                XmlNode lineNode = dayNode.FirstChild;
                while (lineNode != null && lineNode.Name == "line")
                {
                    XmlElement line = (XmlElement)lineNode;
                    LineData line_data = new LineData();
                    line_data.Type = line.GetAttribute("type");

                    // IPlanInformation builds the line object for this type; the cast lets null
                    // through but throws if the object is not an ILineObject.
                    line_data.MetaData = planinfo.CreateLineObject(line_data.Type);
                    ILineObject line_object = (ILineObject)line_data.MetaData;
                    if (line_object != null)
                    {
                        line_object.LoadFromXML(line);
                    }
                    string message = null;

                    // A line without metadata, or one that fails validation, is skipped with all
                    // its axes. The handler gets the validation message if one was set; otherwise
                    // it gets the generic text, but only when no object was created. A failed
                    // validation without a message is skipped silently.
                    if (line_object == null || !planinfo.Validate(line_object, out message))
                    {
                        if (onerror != null)
                        {
                            if (message != null)
                            {
                                onerror(message);
                            }
                            else if (line_object == null)
                            {
                                onerror("When loading plan \"" + _Name + "\" do not loaded metadata for output line type \"" + line_data.Type + "\"");
                            }
                        }
                        lineNode = lineNode.NextSibling;
                        continue;
                    }

                    line_data.UserName = line_object.UserName;
                    // A freshly constructed LineData already has a dictionary, so this only guards
                    // against a null one.
                    if (line_data.AxisData == null)
                    {
                        line_data.AxisData = new Dictionary<string, SortedList<TimeSpan, IntervalData>>();
                    }
                    XmlNode axisNode = lineNode.FirstChild;
                    // Every pass ends in the finally block, so continue and swallowed exceptions
                    // still move on to the next sibling.
                    while (axisNode != null && axisNode.Name == "axis")
                    {
                        string axis_type = ((XmlElement)axisNode).GetAttribute("type");

                        try
                        {
                            // If an axis type repeats, the first one read is kept and the later
                            // element is ignored.
                            if (line_data.AxisData.ContainsKey(axis_type))
                            {
                                continue;
                            }
                            SortedList<TimeSpan, IntervalData> axis_intervals = new SortedList<TimeSpan, IntervalData>();
                            XmlNode interval_node = axisNode.FirstChild;
                            while (interval_node != null && interval_node.Name == "interval")
                            {
                                XmlElement interval = (XmlElement)interval_node;
                                try
                                {
                                    // The line object builds the interval metadata for this axis;
                                    // a null result drops the interval without a message.
                                    ISourceInfo metadata = (ISourceInfo)((ILineData)line_object).CreateInterval(axis_type);
                                    if (metadata == null)
                                    {
                                        continue;
                                    }

                                    if (metadata != null)
                                    {
                                        metadata.LoadFromXML(interval);
                                    }

                                    // Intervals are validated the same way as lines: an invalid
                                    // one is reported if a message exists, and then dropped.
                                    if (metadata == null || !planinfo.Validate(metadata, out message))
                                    {
                                        if (onerror != null)
                                        {
                                            if (message != null)
                                            {
                                                onerror(message);
                                            }
                                            else if (metadata == null)
                                            {
                                                 onerror("When loading plan \"" + _Name + "\" do not loaded metadata for input source to axis type \"" + axis_type + "\"");
                                            }
                                        }
                                        continue;
                                    }

                                    // Begin is parsed from text such as "09:30:00"; a bad value
                                    // throws, and the empty catch drops only this interval.
                                    string s_Begin = interval.GetAttribute("begin");
                                    IntervalData id = new IntervalData(metadata);
                                    id.UserName = metadata.UserName;
                                    id.Begin = TimeSpan.Parse(s_Begin);
                                    id.Comment = interval.GetAttribute("comment");
                                    // The start is the sort key, so when two intervals share a
                                    // start, the first one is kept.
                                    if (axis_intervals.ContainsKey(id.Begin))
                                    {
                                        continue;
                                    }
                                    axis_intervals.Add(id.Begin, id);
                                }
                                catch { }
                                finally
                                {
                                    interval_node = interval_node.NextSibling;
                                }
                            }
                            // An axis is added even when none of its intervals survived, giving an
                            // empty list; an exception before this line drops the whole axis.
                            line_data.AxisData.Add(axis_type, axis_intervals);
                        }
                        catch { }
                        finally
                        {
                            axisNode = axisNode.NextSibling;
                        }
                    }
                    // line_object.UID is the dictionary key, so two lines with the same UID on one day
                    // make Add throw and stop the whole load.
                    planday.Lines.Add(line_object.UID, line_data);
                    lineNode = lineNode.NextSibling;
                }

                int key = 0;

                if (planday.DayType == WeekDayEnum.WD_MONTH_DAY)
                {
                    // Packs the date into 16 bits, with Day as the low byte and Month as the high
                    // one on a little-endian machine: day 12, month 7 gives 7 * 256 + 12 = 1804.
                    // Other kinds of day use their DayType value.
                    key = BitConverter.ToInt16(new byte[] { planday.Day, planday.Month }, 0);
                }
                else
                {
                    key = (Int16)PlanData.WeekDayEnumToBlockType(planday.DayType);
                }
                // Add throws on a repeated key, so two days of the same kind or the same date end
                // the load here.
                _Days.Add(key, planday);

                dayNode = dayNode.NextSibling;
            }
        }
        /// <summary>
        /// Сериализация плана вещания - создание узла xml
        /// </summary>
        /// <returns>Готовый узел xml.XmlElement который содержит полную информацию о плане вещания</returns>
        public XmlElement PlanToXML()
        {
            // A new document is made on each call, so the returned element belongs to it and has
            // to be imported before use in another XmlDocument.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<?xml version='1.0' encoding='UTF-8'?><plan />");

            XmlElement plan_element = doc.DocumentElement;

            plan_element.SetAttribute("name", this._Name);
            // bool.ToString gives True or False, which bool.Parse in PlanFromXML accepts.
            plan_element.SetAttribute("active", this._IsActive.ToString());
            if (this._Date != DateTime.MinValue)
            {
                // Written as year, month and day separated by dots; only a set date is written.
                plan_element.SetAttribute("date", this._Date.ToString("yyyy.MM.dd"));
            }
            if (this._Days == null || this._Days.Count == 0)
            {
                return plan_element;
            }
            // Days come out in key order. Lines and axes are nested in the same day, line, axis,
            // interval layout that PlanFromXML reads.
            foreach (int key in this._Days.Keys)
            {
                PlanDayData day = this._Days[key];
                XmlElement day_element = doc.CreateElement("day");
                // The kind of day is stored as its integer value; day and month are written only
                // for WD_MONTH_DAY, matching the reader.
                day_element.SetAttribute("type", ((int)day.DayType).ToString());
                if (day.DayType == WeekDayEnum.WD_MONTH_DAY)
                {
                    day_element.SetAttribute("day", day.Day.ToString());
                    day_element.SetAttribute("month", day.Month.ToString());
                }
                foreach (string key_lines in day.Lines.Keys)
                {
                    LineData line = day.Lines[key_lines];
                    XmlElement line_element = doc.CreateElement("line");
                    line_element.SetAttribute("type", line.Type);
                    // The line object writes its own attributes onto the line element, and its
                    // LoadFromXML reads them back; each line needs MetaData and AxisData set here.
                    line.MetaData.SaveToXML(line_element);
                    foreach (string key_axis in line.AxisData.Keys)
                    {
                        SortedList<TimeSpan, IntervalData> axis = line.AxisData[key_axis];
                        XmlElement axis_element = doc.CreateElement("axis");
                        axis_element.SetAttribute("type", key_axis);
                        foreach (TimeSpan ts_axis in axis.Keys)
                        {
                            IntervalData id = axis[ts_axis];
                            XmlElement interval_element = doc.CreateElement("interval");
                            // The sorted-list key, not IntervalData.Begin, is written as the
                            // start, in TimeSpan's default text form such as 09:30:00, which
                            // TimeSpan.Parse reads back.
                            interval_element.SetAttribute("begin", ts_axis.ToString());
                            if (!string.IsNullOrEmpty(id.Comment))
                            {
                                // Comments are trimmed, and an empty or null one is left out; it
                                // then reads back as an empty string.
                                interval_element.SetAttribute("comment", id.Comment.Trim());
                            }
                            id.MetaData.SaveToXML(interval_element);
                            axis_element.AppendChild(interval_element);
                        }
                        line_element.AppendChild(axis_element);
                    }
                    day_element.AppendChild(line_element);
                }
                plan_element.AppendChild(day_element);
            }
            return plan_element;
        }

        /// <summary>
        /// Shows a progress form, then runs the export on a thread-pool thread, so the caller
        /// returns at once. invoke_control carries the save dialog and form updates over to its UI
        /// thread. A plan without days does nothing.
        /// </summary>
        public void ExportToExcel(UserControl invoke_control, string plan_name)
        {
            if (_Days.Count == 0)
            {
                return;
            }
            Excel.frmToExcelProgress fToExcelProgress = new Excel.frmToExcelProgress();
            fToExcelProgress.Info = "Exporting...";
            fToExcelProgress.Show();

            ThreadPool.QueueUserWorkItem(delegate
            {
                // The worker thread's culture is set to en-US for the Excel calls and restored in
                // the outer finally, because pool threads are reused by later work.
                System.Globalization.CultureInfo tempCultureInfo = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");

                try
                {
                    bool canceled = false;
                    Microsoft.Office.Interop.Excel.Application ExcelApplication = null;
                    Microsoft.Office.Interop.Excel.Workbook ExcelBook = null;
                    Microsoft.Office.Interop.Excel.Worksheet ExcelSheet;
                    object opt = Type.Missing;
                    string plan_filename;
                    try
                    {
                        ExcelApplication = new Microsoft.Office.Interop.Excel.Application();
                        ExcelBook = ExcelApplication.Workbooks.Add(Microsoft.Office.Interop.Excel.XlWBATemplate.xlWBATWorksheet);
                        plan_filename = plan_name + ".xls";
                        SaveFileDialog savePlanExcelDlg = new SaveFileDialog
                        {
                            Filter = "Excel 97/2003 (*.xls)|*.xls",
                            RestoreDirectory = true,
                            FileName = plan_filename
                        };
                        // Invoke waits for the dialog to close on the UI thread, so plan_filename
                        // is already null after a cancel when the next check reads it.
                        invoke_control.Invoke(
                            (MethodInvoker)(() =>
                            {
                                if (savePlanExcelDlg.ShowDialog() != DialogResult.OK)
                                {
                                    plan_filename = null;
                                }
                                fToExcelProgress.Focus();
                            })
                        );
                        if (plan_filename == null)
                        {
                            return;
                        }
                        plan_filename = savePlanExcelDlg.FileName;

                        try
                        {
                            // An existing file is removed first. If that fails, the progress form
                            // is closed and set to null so the finally does not close it again,
                            // and a warning names the file.
                            if (File.Exists(plan_filename))
                            {
                                File.Delete(plan_filename);
                            }
                        }
                        catch
                        {
                            invoke_control.Invoke(
                                (MethodInvoker)(() =>
                                {
                                    fToExcelProgress.Close();
                                    fToExcelProgress = null;
                                })
                            );
                            MessageBox.Show(
                                string.Format(Localization.Getting.EO("File {0} is blocked other process.", "Файл {0} занят другим приложением."), plan_filename),
                                Localization.Getting.EO("Warning", "Внимание"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                            return;
                        }

                        // Saves the empty workbook to the chosen path right away in XML
                        // spreadsheet format; ExcelBook.Save writes it again once the export
                        // completes.
                        ExcelBook.SaveAs(
                            plan_filename,
                            Microsoft.Office.Interop.Excel.XlFileFormat.xlXMLSpreadsheet,
                            opt, opt,
                            false, false,
                            Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange,
                            opt, opt, opt, opt, opt
                        );


                        int plansCount = _Days.Count;
                        fToExcelProgress.Invoke(
                            (MethodInvoker)(() =>
                            {
                                fToExcelProgress.MaxProgress1 = plansCount;
                            })
                        );

                        // Days are exported from the last key to the first. A sheet added without
                        // Before or After goes in front of the active sheet, so the finished
                        // workbook shows the days in key order.
                        int i = plansCount - 1;
                        ExcelSheet = (Microsoft.Office.Interop.Excel.Worksheet)ExcelBook.ActiveSheet;

                        while (true)
                        {
                            int key = _Days.Keys[i];
                            PlanDayData day = _Days[key];

                            fToExcelProgress.Invoke(
                                (MethodInvoker)(() =>
                                {
                                    // Progress counts finished days: with 3 days, i runs 2, 1, 0
                                    // and the bar shows 0, 1, 2 as each day starts.
                                    fToExcelProgress.Progress1 = (plansCount - (i + 1));
                                })
                            );

                            day.ExportToExcelSheet(ExcelBook, ExcelSheet, fToExcelProgress);
                            // Stops after the first day is written or as soon as the form reports
                            // canceling; a new sheet is added only when another day follows.
                            if (fToExcelProgress.IsCanceling || --i < 0)
                            {
                                break;
                            }
                            Application.DoEvents();
                            ExcelSheet = (Microsoft.Office.Interop.Excel.Worksheet)ExcelBook.Sheets.Add(System.Type.Missing, System.Type.Missing, 1, System.Type.Missing);
                        }
                        // canceled becomes true when the form is not canceling. In that case Excel
                        // is made visible, and the workbook is saved and left open for the user.
                        canceled = !fToExcelProgress.IsCanceling;
                        if (canceled)
                        {
                            ExcelApplication.Visible = true;
                            ExcelBook.Save();
                            ExcelBook.Activate();
                        }
                    }
                    finally
                    {
                        // canceled is still false when the user canceled, the dialog was dismissed
                        // or an exception left early. The workbook is then closed without saving,
                        // and Excel quits.
                        if (!canceled && ExcelApplication != null && ExcelBook != null)
                        {
                            if (ExcelApplication.Workbooks != null)
                            {
                                ExcelBook.Close(false, false, false);
                                ExcelApplication.Quit();
                            }
                        }
                        if (fToExcelProgress != null)
                        {
                            fToExcelProgress.Invoke(
                                (MethodInvoker)(() =>
                                {
                                    fToExcelProgress.Close();
                                })
                            );
                        }
                    }
                }
                catch (Exception)
                {
                    // Any exception from the export lands here, not only a failed Excel start, and
                    // shows the not-installed warning from the worker thread.
                    MessageBox.Show(
                        Localization.Getting.EO("The application MS Excel not installed on this computer.", "Приложение MS Excel не установлено на данном компьютере."),
                        Localization.Getting.EO("Warning", "Внимание"),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = tempCultureInfo;
                }
            });
        }

        public DateTime Date
        {
            get { return _Date; }
            set { _Date = value; }
        }
        public bool IsActive
        {
            get { return _IsActive; }
            set { _IsActive = value; }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public SortedList<int, PlanDayData> Days
        {
            get
            {
                return _Days;
            }
            set
            {
                if (_Days == value)
                {
                    return;
                }
                _Days = value;
            }
        }

        /// <summary>
        /// Maps each named WeekDayEnum to its DayType; WD_MONTH_DAY and any unlisted value give
        /// DayType.Other.
        /// </summary>
        public static DayType WeekDayEnumToBlockType(WeekDayEnum dayenum)
        {
            DayType result = DayType.Other;
            switch (dayenum)
            {
                case WeekDayEnum.WD_ANY_DAY:
                    return DayType.AllDays;
                case WeekDayEnum.WD_WEEKEND:
                    return DayType.Weekend;
                case WeekDayEnum.WD_WORK:
                    return DayType.Working;
                case WeekDayEnum.WD_TO_SAVING_TIME_25H:
                    return DayType.ToSavingTime25H;
                case WeekDayEnum.WD_TO_WINTER_TIME_23H:
                    return DayType.ToWinterTime23H;
                case WeekDayEnum.WD_MON:
                    return DayType.Monday;
                case WeekDayEnum.WD_TUES:
                    return DayType.Tuesday;
                case WeekDayEnum.WD_WEDNES:
                    return DayType.Wednesday;
                case WeekDayEnum.WD_THURS:
                    return DayType.Thursday;
                case WeekDayEnum.WD_FRI:
                    return DayType.Friday;
                case WeekDayEnum.WD_SATUR:
                    return DayType.Saturday;
                case WeekDayEnum.WD_SUN:
                    return DayType.Sunday;
                case WeekDayEnum.WD_MONTH_DAY:
                    return DayType.Other;
            }
            return result;
        }

        /// <summary>
        /// Each DayType listed here maps back to the WeekDayEnum that WeekDayEnumToBlockType turns
        /// into it, so the two round-trip. Other, and any unlisted value, gives WD_MONTH_DAY.
        /// </summary>
        public static WeekDayEnum BlockTypeToWeekDayEnum(DayType dayenum)
        {
            WeekDayEnum result = WeekDayEnum.WD_MONTH_DAY;
            switch (dayenum)
            {
                case DayType.AllDays:
                    return WeekDayEnum.WD_ANY_DAY;
                case DayType.Weekend:
                    return WeekDayEnum.WD_WEEKEND;
                case DayType.Working:
                    return WeekDayEnum.WD_WORK;
                case DayType.ToSavingTime25H:
                    return WeekDayEnum.WD_TO_SAVING_TIME_25H;
                case DayType.ToWinterTime23H:
                    return WeekDayEnum.WD_TO_WINTER_TIME_23H;
                case DayType.Monday:
                    return WeekDayEnum.WD_MON;
                case DayType.Tuesday:
                    return WeekDayEnum.WD_TUES;
                case DayType.Wednesday:
                    return WeekDayEnum.WD_WEDNES;
                case DayType.Thursday:
                    return WeekDayEnum.WD_THURS;
                case DayType.Friday:
                    return WeekDayEnum.WD_FRI;
                case DayType.Saturday:
                    return WeekDayEnum.WD_SATUR;
                case DayType.Sunday:
                    return WeekDayEnum.WD_SUN;
                case DayType.Other:
                    return WeekDayEnum.WD_MONTH_DAY;
            }
            return result;
        }
    }
}
