using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Solrovan.Localization;

namespace Solrovan.PlanGrid.RetranslationPlanGrid
{
    /// <summary>
    /// The plan grid control that a plans editor derives from (090's PlansEditor). It opens the
    /// plans ("name.xml") of the plan information's store folder and shows a day of the open plan,
    /// chosen by kind of day, as a grid on a time axis of Step and Zoom: a row of RowHeigth for each
    /// axis of each line, the intervals drawn through the draw-interval object. Below the grid
    /// (Splitter), side by side (EditorsSplitter), the tree editor lists the day's lines, axes and
    /// intervals, and the visual editor edits the interval chosen in the grid or the tree (a click
    /// on an interval, a double click for a new one) through the control the edition-data object
    /// gives, with its begin and comment; Apply puts it on the plan. The plan is saved to its file
    /// and exported to Excel; the Colours menu chooses the axes' and sources' colours, the colour
    /// scheme that a derived class saves and loads.
    /// </summary>
    public class RetranslationPlan : UserControl
    {
        private const int NameWidth = 150;
        private const int HeaderHeight = 20;

        private readonly ToolStrip _tools = new ToolStrip { Name = "Tools", LayoutStyle = ToolStripLayoutStyle.Flow };
        private readonly ToolStripComboBox _plans = new ToolStripComboBox { Name = "Plans", DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ToolStripComboBox _days = new ToolStripComboBox { Name = "Days", DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ToolStripDropDownButton _colours = new ToolStripDropDownButton { Name = "Colours" };
        private readonly ToolStripLabel _status = new ToolStripLabel { Name = "Status", ForeColor = Color.DarkRed };
        private readonly ToolStripComboBox _step, _zoom, _rowHeight;
        private readonly ToolStripMenuItem _viewTree, _viewVisual;
        private readonly SplitContainer _split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
        private readonly SplitContainer _editors = new SplitContainer { Dock = DockStyle.Fill };
        private readonly Grid _grid = new Grid { Name = "Grid", Dock = DockStyle.Fill, AutoScroll = true, BackColor = Color.White };
        private readonly TreeView _tree = new TreeView { Name = "TreeEditor", Dock = DockStyle.Fill, HideSelection = false };
        private readonly TextBox _begin = new TextBox { Name = "Begin", Width = 70 };
        private readonly TextBox _comment = new TextBox { Name = "Comment", Width = 200 };
        private readonly Button _delete = new Button { Name = "Delete", AutoSize = true };
        private readonly Panel _metadataHost = new Panel { Dock = DockStyle.Fill };

        private TimeSpan _stepValue = TimeSpan.FromMinutes(15);
        private int _zoomValue = 100;
        private int _rowHeigth = 34;
        private int _splitter;
        private int _editorsSplitter;
        private bool _viewTreeEditor = true;
        private bool _viewVisualEditor = true;

        private PlanData _plan;
        private string _planFile;
        private string _savedXml;
        private PlanDayData _day;
        private int _dayKey;
        private LineData _editLine;
        private string _editAxis;
        private IntervalData _editOld;
        private IMetadataControl _editControl;
        private readonly Font _bold = new Font(FontFamily.GenericSansSerif, 8.25f, FontStyle.Bold);
        private readonly Pen _selected = new Pen(Color.Red, 3);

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

            _colours.Text = Getting.EO("Colours", "Цвета");
            var save = new ToolStripButton(Getting.EO("Save", "Сохранить"), null, (s, e) => SavePlan()) { Name = "Save" };
            var export = new ToolStripButton(Getting.EO("Export to Excel", "Экспорт в Excel"), null, (s, e) => _plan?.ExportToExcel(this, _plan.Name)) { Name = "Export" };
            _tools.Items.AddRange(new ToolStripItem[] { new ToolStripLabel(Getting.EO("Plan", "План")), _plans, save, export, new ToolStripLabel(Getting.EO("Day", "День")), _days });
            _step = Choice(Getting.EO("Step, min", "Шаг, мин"), new[] { 5, 10, 15, 30, 60 }, v => Step = TimeSpan.FromMinutes(v));
            _zoom = Choice(Getting.EO("Zoom, %", "Масштаб, %"), new[] { 50, 100, 200, 400 }, v => Zoom = v);
            _rowHeight = Choice(Getting.EO("Row", "Строка"), new[] { 16, 24, 34, 48 }, v => RowHeigth = v);
            var view = new ToolStripDropDownButton(Getting.EO("View", "Вид"));
            _viewTree = new ToolStripMenuItem(Getting.EO("Tree editor", "Редактор дерева")) { CheckOnClick = true };
            _viewVisual = new ToolStripMenuItem(Getting.EO("Visual editor", "Визуальный редактор")) { CheckOnClick = true };
            _viewTree.Click += (s, e) => ViewTreeEditor = _viewTree.Checked;
            _viewVisual.Click += (s, e) => ViewVisualEditor = _viewVisual.Checked;
            view.DropDownItems.AddRange(new ToolStripItem[] { _viewTree, _viewVisual });
            _tools.Items.AddRange(new ToolStripItem[] { view, _colours, _status });
            _plans.SelectedIndexChanged += (s, e) => PlanChosen();
            _days.SelectedIndexChanged += (s, e) => DayChosen();

            _grid.Paint += PaintGrid;
            _grid.MouseDown += (s, e) => GridClick(e, false);
            _grid.MouseDoubleClick += (s, e) => GridClick(e, true);
            _tree.AfterSelect += (s, e) =>
            {
                var place = e.Node.Tag as Tuple<LineData, AxisInfo, IntervalData>;
                if (place != null)
                {
                    Edit(place.Item1, place.Item2.Type, place.Item3, place.Item3 != null ? place.Item3.Begin : TimeSpan.Zero);
                }
            };

            var apply = new Button { Name = "Apply", AutoSize = true, Text = Getting.EO("Apply", "Применить") };
            apply.Click += (s, e) => ApplyInterval();
            _delete.Text = Getting.EO("Delete", "Удалить");
            _delete.Click += (s, e) => DeleteInterval();
            var fields = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            fields.Controls.AddRange(new Control[]
            {
                new Label { Text = Getting.EO("Begin", "Начало"), AutoSize = true, Anchor = AnchorStyles.Left }, _begin,
                new Label { Text = Getting.EO("Comment", "Комментарий"), AutoSize = true, Anchor = AnchorStyles.Left }, _comment, apply, _delete,
            });
            _editors.Panel1.Controls.Add(_tree);
            _editors.Panel2.Controls.Add(_metadataHost);
            _editors.Panel2.Controls.Add(fields);
            _split.Panel1.Controls.Add(_grid);
            _split.Panel2.Controls.Add(_editors);
            Controls.Add(_split);
            Controls.Add(_tools);
            ClearEditor();
            UpdateView();
        }

        public event MessageHandler Error;

        public TimeSpan Step
        {
            get { return _stepValue; }
            set { _stepValue = value; UpdateView(); }
        }

        /// <summary>
        /// Per cent of a pixel a minute.
        /// </summary>
        public int Zoom
        {
            get { return _zoomValue; }
            set { _zoomValue = value; UpdateView(); }
        }

        public int RowHeigth
        {
            get { return _rowHeigth; }
            set { _rowHeigth = value; UpdateView(); }
        }

        /// <summary>
        /// The height of the grid above the editors; a value set before the control has its size
        /// is kept until it fits.
        /// </summary>
        public int Splitter
        {
            get { return _splitter > 0 ? _splitter : _split.SplitterDistance; }
            set { _splitter = value; PerformLayout(); }
        }

        /// <summary>
        /// The width of the tree editor beside the visual editor.
        /// </summary>
        public int EditorsSplitter
        {
            get { return _editorsSplitter > 0 ? _editorsSplitter : _editors.SplitterDistance; }
            set { _editorsSplitter = value; PerformLayout(); }
        }

        public bool ViewTreeEditor
        {
            get { return _viewTreeEditor; }
            set { _viewTreeEditor = value; UpdateView(); }
        }

        public bool ViewVisualEditor
        {
            get { return _viewVisualEditor; }
            set { _viewVisualEditor = value; UpdateView(); }
        }

        public IPlanInformation PlanInformation { get; private set; }
        public IDrawInterval DrawIntervalObject { get; private set; }
        public IEditionData EditionDataObject { get; private set; }

        /// <summary>
        /// Takes what plans are made of (it may come on another thread than the control's): the
        /// open plan is closed, asking to save it, and the first plan of the store folder opens.
        /// </summary>
        public void Set(IPlanInformation plan_information)
        {
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)(() => Set(plan_information)));
                return;
            }
            bool cancel = false;
            ClosePlan(true, ref cancel);
            PlanInformation = plan_information;
            _colours.DropDownItems.Clear();
            foreach (AxisInfo axis in plan_information.GetAxises())
            {
                var item = new ToolStripMenuItem(axis.UserTypeName);
                item.DropDownItems.Add(Getting.EO("Background...", "Фон..."), null, (s, e) => ChooseColour(axis.BackgroundColor, c => axis.BackgroundColor = c));
                foreach (ISourceInfo source in axis.Sources)
                {
                    item.DropDownItems.Add(source.UserName + "...", null, (s, e) => ChooseColour(source.BackgroundColor, c => source.BackgroundColor = c));
                }
                _colours.DropDownItems.Add(item);
            }
            _colours.DropDownItems.Add(Getting.EO("Load the saved colours", "Загрузить сохранённые цвета"), null, (s, e) =>
            {
                OnUploadColorScheme();
                ApplyColours();
            });
            if (cancel)
            {
                return;
            }
            _plans.Items.Clear();
            try
            {
                _plans.Items.AddRange(Directory.GetFiles(plan_information.PlanStoreFolder, "*.xml").OrderBy(f => f).Select(Path.GetFileNameWithoutExtension).ToArray());
            }
            catch (Exception ex)
            {
                OnError(ex.Message);
            }
            if (_plans.Items.Count > 0)
            {
                _plans.SelectedIndex = 0;
            }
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
        /// Closes the open plan. When ask is set and the plan has changed since it was opened or
        /// saved, the user is asked to save it; cancel is set when the user cancels, or when the
        /// plan could not be saved.
        /// </summary>
        public void ClosePlan(bool ask, ref bool cancel)
        {
            if (_plan == null)
            {
                return;
            }
            if (ask && _plan.PlanToXMLString() != _savedXml)
            {
                switch (MessageBox.Show(string.Format(Getting.EO("Save the changes of the plan \"{0}\"?", "Сохранить изменения плана \"{0}\"?"), _plan.Name),
                    Getting.EO("Plan", "План"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                {
                    case DialogResult.Cancel:
                        cancel = true;
                        return;
                    case DialogResult.Yes:
                        if (!SavePlan())
                        {
                            cancel = true;
                            return;
                        }
                        break;
                }
            }
            _plan = null;
            _planFile = null;
            _day = null;
            _days.Items.Clear();
            ClearEditor();
            ShowDay();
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
            _status.Text = message;
            Error?.Invoke(message);
        }

        /// <summary>
        /// Puts the splitters where they were kept, once the control is big enough for them.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (_splitter > 0 && _splitter < _split.Height - 50)
            {
                _split.SplitterDistance = _splitter;
                _splitter = 0;
            }
            if (_editorsSplitter > 0 && _editorsSplitter < _editors.Width - 50)
            {
                _editors.SplitterDistance = _editorsSplitter;
                _editorsSplitter = 0;
            }
        }

        private ToolStripComboBox Choice(string text, int[] values, Action<int> set)
        {
            var box = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, AutoSize = false, Width = 50 };
            box.Items.AddRange(values.Cast<object>().ToArray());
            box.SelectedIndexChanged += (s, e) => set((int)box.SelectedItem);
            _tools.Items.Add(new ToolStripLabel(text));
            _tools.Items.Add(box);
            return box;
        }

        private void UpdateView()
        {
            _step.SelectedItem = (int)_stepValue.TotalMinutes;
            _zoom.SelectedItem = _zoomValue;
            _rowHeight.SelectedItem = _rowHeigth;
            _viewTree.Checked = _viewTreeEditor;
            _viewVisual.Checked = _viewVisualEditor;
            _split.Panel2Collapsed = !_viewTreeEditor && !_viewVisualEditor;
            if (_viewTreeEditor || _viewVisualEditor)
            {
                _editors.Panel1Collapsed = !_viewTreeEditor;
                _editors.Panel2Collapsed = !_viewVisualEditor;
            }
            int rows = Rows().Count();
            _grid.AutoScrollMinSize = new Size(X(TimeSpan.FromDays(1)) + 1, HeaderHeight + rows * _rowHeigth + 1);
            _grid.Invalidate();
        }

        private int X(TimeSpan time)
        {
            return NameWidth + (int)(time.TotalMinutes * _zoomValue / 100);
        }

        private void PlanChosen()
        {
            if (_plans.SelectedItem == null)
            {
                return;
            }
            string file = Path.Combine(PlanInformation.PlanStoreFolder, _plans.SelectedItem + ".xml");
            if (file == _planFile)
            {
                return;
            }
            bool cancel = false;
            ClosePlan(true, ref cancel);
            if (cancel)
            {
                _plans.SelectedItem = Path.GetFileNameWithoutExtension(_planFile);
                return;
            }
            var doc = new XmlDocument();
            try
            {
                doc.Load(file);
                _plan = new PlanData(doc.DocumentElement, PlanInformation, OnError);
            }
            catch (Exception ex)
            {
                OnError(ex.Message);
                return;
            }
            _planFile = file;
            _savedXml = _plan.PlanToXMLString();

            // The plan's days, then the kinds of day it has no plan for yet: such a day gets the
            // plan's lines and joins the plan when an interval is put on it.
            var lines = _plan.Days.Values.SelectMany(d => d.Lines.Values).GroupBy(l => ((ILineObject)l.MetaData).UID).Select(g => g.First()).ToList();
            foreach (var day in _plan.Days)
            {
                _days.Items.Add(new DayItem(day.Key, day.Value));
            }
            foreach (DayType day_type in Enum.GetValues(typeof(DayType)))
            {
                if (day_type != DayType.Other && !_plan.Days.ContainsKey((int)day_type))
                {
                    var day = new PlanDayData { DayType = PlanData.BlockTypeToWeekDayEnum(day_type) };
                    foreach (LineData line in lines)
                    {
                        var line_object = (ILineObject)((ILineObject)line.MetaData).Clone();
                        day.Lines.Add(line_object.UID, new LineData(line.Type, line.UserName, new Dictionary<string, SortedList<TimeSpan, IntervalData>>(), line_object));
                    }
                    _days.Items.Add(new DayItem((int)day_type, day));
                }
            }
            _days.SelectedIndex = 0;
        }

        private void DayChosen()
        {
            var item = (DayItem)_days.SelectedItem;
            if (item == null)
            {
                return;
            }
            _dayKey = item.Key;
            _day = item.Day;
            ClearEditor();
            ShowDay();
        }

        private bool SavePlan()
        {
            if (_plan == null)
            {
                return true;
            }
            try
            {
                _plan.SaveToFile(_planFile);
                _savedXml = _plan.PlanToXMLString();
                return true;
            }
            catch (Exception ex)
            {
                OnError(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// The day in the tree editor and the grid.
        /// </summary>
        private void ShowDay()
        {
            _tree.BeginUpdate();
            _tree.Nodes.Clear();
            if (_day != null)
            {
                foreach (LineData line in _day.Lines.Values)
                {
                    TreeNode line_node = _tree.Nodes.Add(line.UserName);
                    foreach (AxisInfo axis in PlanInformation.GetAxises())
                    {
                        TreeNode axis_node = line_node.Nodes.Add(axis.UserTypeName);
                        axis_node.Tag = Tuple.Create(line, axis, (IntervalData)null);
                        SortedList<TimeSpan, IntervalData> intervals;
                        if (line.AxisData.TryGetValue(axis.Type, out intervals))
                        {
                            foreach (IntervalData interval in intervals.Values)
                            {
                                axis_node.Nodes.Add(interval.Begin + " " + interval.UserName).Tag = Tuple.Create(line, axis, interval);
                            }
                        }
                    }
                }
                _tree.ExpandAll();
            }
            _tree.EndUpdate();
            UpdateView();
        }

        private void ClearEditor()
        {
            ((Control)_editControl)?.Dispose();
            _editLine = null;
            _editOld = null;
            _editControl = null;
            _begin.Text = "";
            _comment.Text = "";
            _editors.Panel2.Enabled = false;
        }

        /// <summary>
        /// Puts a copy of the interval, or a new interval of the axis at begin, in the visual
        /// editor.
        /// </summary>
        private void Edit(LineData line, string axis_type, IntervalData interval, TimeSpan begin)
        {
            var line_metadata = (ILineData)line.MetaData;
            var copy = new IntervalData(interval != null ? line_metadata.CreateInterval(interval.MetaData) : line_metadata.CreateInterval(axis_type))
            {
                Begin = begin,
                Comment = interval != null ? interval.Comment : null,
            };
            _editLine = line;
            _editAxis = axis_type;
            _editOld = interval;
            ((Control)_editControl)?.Dispose();
            _editControl = EditionDataObject.GetControl(copy);
            var control = (Control)_editControl;
            control.Dock = DockStyle.Fill;
            _metadataHost.Controls.Add(control);
            _begin.Text = begin.ToString();
            _comment.Text = copy.Comment;
            _delete.Enabled = interval != null;
            _editors.Panel2.Enabled = true;
            _grid.Invalidate();
        }

        /// <summary>
        /// Puts the visual editor's interval on the plan in place of the one it was copied from;
        /// an interval at the same begin is replaced.
        /// </summary>
        private void ApplyInterval()
        {
            IntervalData interval = _editControl.Interval;
            TimeSpan begin;
            string message;
            if (!TimeSpan.TryParse(_begin.Text, out begin) || begin < TimeSpan.Zero || begin > _day.Duration)
            {
                OnError(Getting.EO("The begin is a time of the day, e.g. 06:30:00", "Начало - время суток, например 06:30:00"));
                return;
            }
            if (!PlanInformation.Validate(interval.MetaData, out message))
            {
                OnError(message);
                return;
            }
            if (!_plan.Days.ContainsKey(_dayKey))
            {
                _plan.Days.Add(_dayKey, _day);
            }
            SortedList<TimeSpan, IntervalData> intervals;
            if (!_editLine.AxisData.TryGetValue(_editAxis, out intervals))
            {
                intervals = new SortedList<TimeSpan, IntervalData>();
                _editLine.AxisData.Add(_editAxis, intervals);
            }
            if (_editOld != null)
            {
                intervals.Remove(_editOld.Begin);
            }
            interval.Begin = begin;
            interval.Comment = _comment.Text;
            interval.UserName = interval.MetaData.UserName;
            intervals[begin] = interval;
            _status.Text = "";
            ShowDay();
            Edit(_editLine, _editAxis, interval, begin);
        }

        private void DeleteInterval()
        {
            _editLine.AxisData[_editAxis].Remove(_editOld.Begin);
            ClearEditor();
            ShowDay();
        }

        private void ChooseColour(Color colour, Action<Color> set)
        {
            using (var dialog = new ColorDialog { Color = colour })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                set(dialog.Color);
            }
            OnSaveColorScheme();
            ApplyColours();
        }

        /// <summary>
        /// The intervals of the open plan take the colours of their sources.
        /// </summary>
        private void ApplyColours()
        {
            foreach (var intervals in _days.Items.Cast<DayItem>().SelectMany(i => i.Day.Lines.Values).SelectMany(l => l.AxisData.Values))
            {
                foreach (IntervalData interval in intervals.Values)
                {
                    var info = (ISourceInfo)interval.MetaData;
                    ISourceInfo source = info.ParentAxis.Sources.FirstOrDefault(s => s.UID == info.UID);
                    if (source != null)
                    {
                        info.BackgroundColor = source.BackgroundColor;
                    }
                }
            }
            _grid.Invalidate();
        }

        /// <summary>
        /// The grid's rows: a line, one of its axes and the row's rectangle right of the names.
        /// </summary>
        private IEnumerable<Tuple<LineData, AxisInfo, Rectangle>> Rows()
        {
            if (_day == null)
            {
                yield break;
            }
            int top = HeaderHeight;
            foreach (LineData line in _day.Lines.Values)
            {
                foreach (AxisInfo axis in PlanInformation.GetAxises())
                {
                    yield return Tuple.Create(line, axis, new Rectangle(NameWidth, top, X(_day.Duration) - NameWidth, _rowHeigth));
                    top += _rowHeigth;
                }
            }
        }

        /// <summary>
        /// Selects the interval under the mouse, or makes a new one where there is none before
        /// it or on a double click, at the step before.
        /// </summary>
        private void GridClick(MouseEventArgs e, bool new_interval)
        {
            var at = new Point(e.X - _grid.AutoScrollPosition.X, e.Y - _grid.AutoScrollPosition.Y);
            var place = Rows().FirstOrDefault(r => r.Item3.Contains(at));
            if (place == null)
            {
                return;
            }
            var time = TimeSpan.FromMinutes((at.X - NameWidth) * 100.0 / _zoomValue);
            SortedList<TimeSpan, IntervalData> intervals;
            IntervalData found = !new_interval && place.Item1.AxisData.TryGetValue(place.Item2.Type, out intervals) ? intervals.Values.LastOrDefault(i => i.Begin <= time) : null;
            Edit(place.Item1, place.Item2.Type, found, found != null ? found.Begin : TimeSpan.FromTicks(time.Ticks / _stepValue.Ticks * _stepValue.Ticks));
        }

        private void PaintGrid(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Point scroll = _grid.AutoScrollPosition;
            var rows = Rows().ToList();
            int bottom = HeaderHeight + rows.Count * _rowHeigth;
            g.TranslateTransform(scroll.X, scroll.Y);
            foreach (var row in rows)
            {
                using (var brush = new SolidBrush(row.Item2.BackgroundColor))
                {
                    g.FillRectangle(brush, row.Item3);
                }
            }
            for (TimeSpan time = TimeSpan.Zero; time < TimeSpan.FromDays(1); time += _stepValue)
            {
                bool hour = time.Minutes == 0 && time.Seconds == 0;
                g.DrawLine(hour ? Pens.DarkGray : Pens.Gainsboro, X(time), hour ? 0 : HeaderHeight / 2, X(time), bottom);
                if (hour)
                {
                    g.DrawString(time.ToString(@"hh\:mm"), Font, Brushes.Black, X(time) + 2, 2);
                }
            }
            foreach (var row in rows)
            {
                SortedList<TimeSpan, IntervalData> intervals;
                if (row.Item1.AxisData.TryGetValue(row.Item2.Type, out intervals))
                {
                    PaintIntervals(g, row.Item3, row.Item2, intervals, NameWidth - scroll.X);
                }
                g.DrawLine(Pens.Gray, row.Item3.Left, row.Item3.Bottom - 1, row.Item3.Right, row.Item3.Bottom - 1);
            }

            // The names of the lines and their axes stay in place when the grid scrolls sideways.
            g.ResetTransform();
            g.TranslateTransform(0, scroll.Y);
            g.FillRectangle(SystemBrushes.Control, 0, -scroll.Y, NameWidth, Math.Max(bottom, _grid.ClientSize.Height - scroll.Y));
            foreach (var row in rows)
            {
                var cell = new Rectangle(0, row.Item3.Top, NameWidth - 2, _rowHeigth);
                if (row.Item2 == PlanInformation.GetAxises()[0])
                {
                    g.DrawString(row.Item1.UserName, _bold, Brushes.Black, 2, cell.Top + 2);
                }
                g.DrawString(row.Item2.UserTypeName, Font, Brushes.DimGray, cell, new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Far });
                g.DrawLine(Pens.Gray, 0, cell.Bottom - 1, NameWidth, cell.Bottom - 1);
            }
            g.DrawLine(Pens.Gray, NameWidth - 1, 0, NameWidth - 1, bottom);
        }

        /// <summary>
        /// Draws an axis' intervals in its row, each clipped to its rectangle, its text kept in
        /// view from visible_left (the grid's left edge beside the names).
        /// </summary>
        private void PaintIntervals(Graphics g, Rectangle row, AxisInfo axis, SortedList<TimeSpan, IntervalData> intervals, int visible_left)
        {
            var grid_axis = new PlanGridLineAxis { Duration = _day.Duration };
            foreach (IntervalData interval in intervals.Values)
            {
                grid_axis.Intervals.Add(interval.Begin, new LineIntervalData(axis.Type, interval.Begin, interval.UserName, interval.Comment,
                    ((ISourceInfo)interval.MetaData).BackgroundColor, interval) { Parent = grid_axis });
            }
            foreach (LineIntervalData line_interval in grid_axis.Intervals.Values)
            {
                var rect = new Rectangle(0, 0, X(line_interval.GetEnd()) - X(line_interval.Begin), row.Height - 1);
                line_interval.ViewLocationX = Math.Max(0, visible_left - X(line_interval.Begin));
                System.Drawing.Drawing2D.GraphicsState state = g.Save();
                g.TranslateTransform(X(line_interval.Begin), row.Top);
                g.SetClip(rect);
                using (var brush = new SolidBrush(line_interval.BackColor))
                {
                    g.FillRectangle(brush, rect);
                }
                if (DrawIntervalObject != null)
                {
                    DrawIntervalObject.Draw(g, rect, new Point(line_interval.ViewLocationX, 0), rect, (IntervalData)line_interval.Tag, line_interval);
                }
                g.DrawRectangle(line_interval.Tag == _editOld ? _selected : Pens.Black, 0, 0, rect.Width - 1, rect.Height - 1);
                g.Restore(state);
            }
        }

        /// <summary>
        /// A day of the plan in the day list, by its key in the plan.
        /// </summary>
        private class DayItem
        {
            public readonly int Key;
            public readonly PlanDayData Day;

            public DayItem(int key, PlanDayData day)
            {
                Key = key;
                Day = day;
            }

            public override string ToString()
            {
                return Day.GetPlanDayName();
            }
        }

        /// <summary>
        /// The grid's panel, drawn without flicker.
        /// </summary>
        private class Grid : Panel
        {
            public Grid()
            {
                DoubleBuffered = true;
                ResizeRedraw = true;
            }
        }
    }
}
