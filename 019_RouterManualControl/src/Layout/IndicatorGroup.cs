/*
 * Builds one group panel of a router control layout: a split container whose upper panel holds
 * indicator controls and whose lower panel holds action buttons, both created from the group's
 * data. The constructor picks the splitter position, creates both sets of controls, then lays them
 * out and widens the control to the wider of the two rows. The layout is recomputed whenever the
 * container resizes or the splitter moves. Button clicks send the button data's action
 * (commutation, preset or macros) to the matrix control. Commutation events from button data
 * recolour the matching button.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Solrovan;

namespace RouterManualControl.Layout
{
    public partial class IndicatorGroup : UserControl
    {
        private IGroup ctrlsGroup;
        /// <summary>
        /// May be null; OnButtonClick checks it before dispatching any action.
        /// </summary>
        private IMatrixControl matrixCtrl;

        /// <summary>
        /// Cloned once in the constructor; indicators and buttons are styled from these fields
        /// rather than from the group's settings properties.
        /// </summary>
        private IIndicatorGroupSettings groupIndicatorSettings;
        private IButtonGroupSettings groupButtonSettings;

        /// <summary>
        /// Passed unchanged to every indicator created in CreateIndicators.
        /// </summary>
        private int maxTitleHeight;


        public IndicatorGroup(IMatrixControl matrix, IGroup group, ICommonIndicatorSettings settings, System.Drawing.Rectangle rect, int titleHeight)
        {
			InitializeComponent();

            this.Dock = DockStyle.Fill;

            matrixCtrl = matrix;
            ctrlsGroup = group;

            groupIndicatorSettings = (IIndicatorGroupSettings)group.IndicatorSettings.Clone();
            groupButtonSettings = (IButtonGroupSettings)group.ButtonSettings.Clone();

            // Draw group and its indicators.
            Location = rect.Location;
            Height = rect.Height;

            // Must be stored before CreateIndicators runs, since each indicator is built with it.
            maxTitleHeight = titleHeight;

            // By default each panel gets half the height. A group with only buttons or only
            // indicators gives the whole height to that panel: height 200 with 3 indicators and no
            // buttons puts the splitter at 200. With neither, the split stays at half.
            int splitterDist = Size.Height / 2;
            if ( (ctrlsGroup.Indicators.Count == 0) && (ctrlsGroup.Buttons.Count != 0) )
            {
                splitterDist = 0;
            }
            if ( (ctrlsGroup.Indicators.Count != 0) && (ctrlsGroup.Buttons.Count == 0) )
            {
                splitterDist = Size.Height;
            }
            // Set before the controls are created, because ResizeIndicatorsPanel derives the
            // indicator height from this distance.
            IndicatorSplitContainer.SplitterDistance = splitterDist;

            CreateIndicators(ctrlsGroup.Indicators, settings);
            CreateButtons(ctrlsGroup.Buttons);
            // Layout runs only after both panels are populated. Each call returns the width its
            // row needs, and the control takes the larger while keeping the given height:
            // indicators needing 595 and buttons needing 307 give width 595.
            System.Drawing.Size ind = ResizeIndicatorsPanel();
            System.Drawing.Size btn = ResizeButtonsPanel();
            Size = (ind.Width > btn.Width) ? new System.Drawing.Size(ind.Width, Size.Height)
                    : new System.Drawing.Size(btn.Width, Size.Height);
        }

        /// <summary>
        /// Lets an owner read or move the split between this group's indicators and buttons.
        /// </summary>
        public int SplitterDistance
        {
            get { return IndicatorSplitContainer.SplitterDistance; }
            set { IndicatorSplitContainer.SplitterDistance = value; }
        }

        //Добавляет индикаторы на верхнюю панель.
        private void CreateIndicators(List<IIndicatorData> indicators, ICommonIndicatorSettings settings)
        {
            // Every indicator gets the same cloned group settings object and, through ITunable,
            // the common settings. Positions and sizes are left to ResizeIndicatorsPanel.
            foreach(IIndicatorData data in indicators)
            {
                IndicatorlViewCtrl ind = new IndicatorlViewCtrl(maxTitleHeight, data, groupIndicatorSettings);
                ((ITunable)ind).TunableSettings = settings;
                IndicatorSplitContainer.Panel1.Controls.Add(ind);
            }
        }

        //Двойной проход. Первый проход определяет размеры индикаторов и их вертикального размещения в панели
        //Второй проход определяет горизонтальное размещения в панели.
        private System.Drawing.Size ResizeIndicatorsPanel()
        {
            // Counts every control in the upper panel, though only IndicatorlViewCtrl instances
            // are placed below; an empty panel needs no width.
            int ctrlsCount = IndicatorSplitContainer.Panel1.Controls.Count;
            if (ctrlsCount == 0)
            { //В панели нет индикаторов.
                return new System.Drawing.Size(0, 0);
            }

            //Константы
            const int intervalBetweenIndic = 15;    //Интервал между индикаторами (горизонтальный).
            const int verticalIndent = 15;          //Отступ индикатора сверху и снизу панели.
            const int minHorizontalIndent = 30;     //Минимальный отступ по бокам первого и крайнего индикатора,
                                                    //т.е. промежуток левого края панели и первым индикатором
                                                    //должен быть не меньше указанного.

            const int MinIndicatorHeight = 100;
            const int minIndicatorWidth = 35;
            const int maxIndicatorWidth = 110;
 
            //Первый размещения индикаторов. Определение размеров и вертикалього размещения индикаторов.
            int displayWidth = IndicatorSplitContainer.Panel1.Width;
            int displayHeight = IndicatorSplitContainer.Panel1.Height;

            // The panel width, less the gaps and the minimum side margins, is shared equally and
            // clamped to 35..110. For example, width 500 with 4 indicators gives (500 - 45 - 30) /
            // 4 = 106.
            int currentIndicatorWidth = (displayWidth - (ctrlsCount - 1) * intervalBetweenIndic - minHorizontalIndent) / ctrlsCount;
            int indicatorWidth = (currentIndicatorWidth > maxIndicatorWidth) ? maxIndicatorWidth : currentIndicatorWidth;
            indicatorWidth = (indicatorWidth < minIndicatorWidth) ? minIndicatorWidth : indicatorWidth;

            // This is the total row width at that indicator size. A wider panel splits the
            // leftover space evenly to centre the row: width 800 with 3 indicators of 110 gives a
            // row of 390 and a left indent of (800 - 390 + 30) / 2 = 220.
            int groupWidthPixels = indicatorWidth * ctrlsCount + minHorizontalIndent + intervalBetweenIndic * (ctrlsCount - 1);
            int minIndent = minHorizontalIndent / 2;

            int horizontalIndent = ((displayWidth > groupWidthPixels)
                                ? (displayWidth - groupWidthPixels + minHorizontalIndent) / 2
                                : minIndent);
            horizontalIndent = (horizontalIndent < minIndent) ? minIndent : horizontalIndent;

            // Height follows the splitter position rather than the panel height, less the top and
            // bottom indent, and never drops below 100. A splitter at 0 still yields 100-pixel
            // indicators.
            int heigth = IndicatorSplitContainer.SplitterDistance - verticalIndent * 2;
            heigth = (heigth > MinIndicatorHeight) ? heigth : MinIndicatorHeight;
            heigth = (heigth < MinIndicatorHeight) ? MinIndicatorHeight : heigth;


            //Второй проход. Разместить индикаторы.
            System.Drawing.Point indicatorLoc = new System.Drawing.Point(horizontalIndent, verticalIndent);

            // Places indicators left to right, in the panel's control order, at the same top
            // indent.
            foreach (System.Windows.Forms.Control ctrl in IndicatorSplitContainer.Panel1.Controls)
            {
                IndicatorlViewCtrl ind = ctrl as IndicatorlViewCtrl;
                if (ind != null)
                {
                    ind.Location = indicatorLoc;
                    System.Drawing.Size size = new System.Drawing.Size(indicatorWidth, heigth);
                    ind.Size = size;
                    indicatorLoc.X += intervalBetweenIndic + indicatorWidth;
                }
            }
            // The returned width is the X after the last indicator, trailing gap included. An
            // indent of 220 and three indicators of 110 give 220 + 3 * 125 = 595.
            return new System.Drawing.Size(indicatorLoc.X, displayHeight);
        }

        /// <summary>
        /// Each button's Tag holds its IButtonData; OnButtonClick and OnCommutationEvent find the
        /// data or the button through it.
        /// </summary>
        private void CreateButtons(List<IButtonData> buttons)
        {
            foreach (IButtonData buttData in buttons)
            {
                Button newButton = new Button();

                newButton.Text = buttData.UserName;
                newButton.Tag = buttData;

                newButton.MinimumSize = new System.Drawing.Size(35, 35);
                newButton.MaximumSize = new System.Drawing.Size(250, 55);

				// Only default-type buttons react to clicks. Other types are drawn flat and
				// disabled, so they show state only through their colours.
				if (buttData.ButtonSettings.ButtonType == ButtonType.Default)
				{
					newButton.Click += OnButtonClick;
				}
				else
				{
					newButton.FlatStyle = FlatStyle.Flat;
					newButton.Enabled = false;
				}

				// A button whose own settings override the common ones takes its font and colours
				// from them; otherwise the group copy supplies them.
				if (buttData.ButtonSettings.OverrideCmnSettings)
                {
					newButton.Font = buttData.ButtonSettings.TextFont;
					newButton.ForeColor = buttData.ButtonSettings.TextColor;
					newButton.BackColor = buttData.ButtonSettings.ButtonColor;
				}
                else
                {
					newButton.Font = groupButtonSettings.TextFont;
					newButton.ForeColor = groupButtonSettings.TextColor;
					newButton.BackColor = groupButtonSettings.ButtonColor;
				}
                // Subscribes to the data's commutation event so OnCommutationEvent can recolour
                // this button.
                buttData.OnCommutationEvent += new CommutationEvent(OnCommutationEvent);

                IndicatorSplitContainer.Panel2.Controls.Add(newButton);
            }
        }

        // собитие изменения состояния кнопки.
        private void OnCommutationEvent(IButtonData item, bool stateEquals)
        {
            // Finds the button whose Tag is this exact data object (reference comparison) and
            // stops at the first match; data without a button here is ignored. A true stateEquals
            // shows the highlight colour, and false restores the normal colour from the button's
            // own or the group's settings.
            foreach (System.Windows.Forms.Control ctrl in IndicatorSplitContainer.Panel2.Controls)
            {
                // Найти компонент ассоциированный с необходимым IButtonData
                Button button = ctrl as Button;
                if (button == null)
                {
                    continue;
                }
                if (button.Tag != item)
                {
                    continue;
                }

                // Установить цвет кнопки либо общие настройки группы, либо из настроек кнопки.
                button.BackColor = (stateEquals == false)
                    ? ((item.ButtonSettings.OverrideCmnSettings == false) ? groupButtonSettings.ButtonColor : item.ButtonSettings.ButtonColor)
                    : item.ButtonSettings.HighlightColor;
                break;
            }
        }

        private System.Drawing.Size ResizeButtonsPanel()
        {
            int numOfButtons = IndicatorSplitContainer.Panel2.Controls.Count;

            // кол-во кнопок в строке
            int numInRow = ((groupButtonSettings != null) && (groupButtonSettings.Columns > 0))
                                ? groupButtonSettings.Columns : 1;

            // Константы
            const int minBtnHeight = 35;      // минимальная высота кнопки
            const int maxBtnWidth = 250;      //Максимальная ширина кнопки.
            const int minHorizontalOffste = 20;   //Минимальное смещение кнопок с права и слева одной строки.
            const int gapMinHorizontal = 15; // Минимальное растояние между кнопками по горизонтали.
            const int gapVertical = 15;      // расстояние между кнопками по вертикали
            const int defaultYOffset = 35;

            // Caps the columns at the button count, so 2 buttons with 4 columns form one row of 2.
            // numInRow starts at 1 or more, so it falls to 0 only when there are no buttons.
            if (numOfButtons < numInRow)
            {
                numInRow = numOfButtons;
            }
            if (numInRow <= 0)
            {
                return new System.Drawing.Size(0, 0);
            }

            // Получить высоту окна.
            int panelHeight = IndicatorSplitContainer.Panel2.Height;

            // Находим координаты начала окна вывода кнопок. Чтобы было красиво.
            int xOffsetBList = 0;                       //Смещение строки кнопок. Список слева.
            // This is the width of a row of maximum-width buttons with gaps and side margins. Two
            // columns give 250 * 2 + 20 + 15 = 535, and with a control width of 600 the row starts
            // at (600 - 535 + 20) / 2 = 42.
            int rowWidth = maxBtnWidth * numInRow
                                    + minHorizontalOffste
                                    + gapMinHorizontal * (numInRow - 1);


            int horizontalOffsetBList = minHorizontalOffste / 2;
            // This holds the horizontal start of each row. It centres a row of
            // maximum-width buttons, or falls back to half the minimum offset.
            xOffsetBList = (this.Size.Width > rowWidth) ? (this.Size.Width - rowWidth + minHorizontalOffste) / 2
                                                    : horizontalOffsetBList;
            xOffsetBList = (xOffsetBList < horizontalOffsetBList) ? horizontalOffsetBList
                                                    : xOffsetBList;

            //Вычислить ширину всех кнопок, чтобы кнопки были как можно шире.
            int buttonsWidth = (this.Size.Width - (numInRow - 1) * gapMinHorizontal
                                - minHorizontalOffste)
                                / numInRow;
            // Button width shares the whole control's width, not the panel's, among the columns
            // and is clamped to 35..250. For example, (600 - 15 - 20) / 2 = 282 becomes 250.
            buttonsWidth = (buttonsWidth > maxBtnWidth) ? maxBtnWidth
                            : buttonsWidth;
            buttonsWidth = (buttonsWidth < minBtnHeight) ? minBtnHeight
                            : buttonsWidth;

            int numInRowCounter = 0;

            // расположить кнопки
            System.Drawing.Point buttonLocation = new System.Drawing.Point(xOffsetBList, 10);
            foreach (System.Windows.Forms.Control ctrl in IndicatorSplitContainer.Panel2.Controls)
            {
                Button button = ctrl as Button;
                if (button != null)
                {
                    // Wraps to a new row after numInRow buttons. Each row is 35 high plus a 15
                    // gap, so rows start at Y 10, 60, 110.
                    if (numInRowCounter >= numInRow)
                    { //Достигнут конец строки.
                        numInRowCounter = 0;
                        buttonLocation = new System.Drawing.Point(xOffsetBList,
                                                buttonLocation.Y + defaultYOffset + gapVertical);
                    }
                    // разместить кнопку
                    button.Location = buttonLocation;

                    // установить размер кнопки и выровнять по ширине(вроде)
                    System.Drawing.Size buttonSize = new System.Drawing.Size(buttonsWidth, defaultYOffset);
                    // Every button gets the same width and a fixed height of 35, within the 35x35
                    // to 250x55 limits set in CreateButtons.
                    button.Size = buttonSize;

                    // переместить положение следующей кнопки
                    buttonLocation.X += gapMinHorizontal + buttonsWidth;
                    numInRowCounter++;
                }
            }
            // The returned width is the X after the last button placed, trailing gap included, so
            // it measures the last row. Five buttons in 2 columns from the example above give 42 +
            // 265 = 307.
            return new System.Drawing.Size(buttonLocation.X, panelHeight);
        }

        /// <summary>
        /// Handles clicks of default-type buttons. It checks that a matrix is present and that the
        /// sender carries button data, and asks for confirmation when the button requires approval.
        /// It then dispatches by action type; an action of any other type does nothing.
        /// </summary>
        private void OnButtonClick(Object sender, EventArgs e)
        {
            if (matrixCtrl == null)
            {
                MessageBox.Show(Properties.Resources.NoActiveMatrix,
                    Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Button button = sender as Button;
            if (button == null)
            {
                return;
            }
            IButtonData buttonData = button.Tag as IButtonData;
            if (buttonData == null)
            {
                return;
            }
            if ((buttonData.ButtonSettings.ApproveAction == true) &&
                (MessageBox.Show(Properties.Resources.ExecuteCommutationQuest,
                    Properties.Resources.Warning,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel))
            {
                return;
            }
            // Определяем тип действия.

            //Comutaion Action
            if (buttonData.Action is ICommutationAction)
            {
                ICommutationAction action = buttonData.Action as ICommutationAction;
                // When the checker reports the target output pin, the user is asked, with that
                // pin's name, whether to continue. Cancel aborts before any connect request is
                // sent.
                if (ProtectedPinChecker.CheckProtectedPin(matrixCtrl, action.OutputPin.Id))
                {
                    if (DialogResult.Cancel == MessageBox.Show(string.Format(
                        Properties.Resources.BlockedPinExists,
                        "\r\n\r\n" + action.OutputPin.UserName + "\r\n\r\n"),
                        Properties.Resources.QuestionStr, MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Question))
                    {
                        return;
                    }
                }
                matrixCtrl.SetConnectRequest(action);
            }
            //Preset Action
            else if (buttonData.Action is IPresetAction)
            {
                PresetAction action = buttonData.Action as PresetAction;
                // The preset is looked up by Id in the matrix's preset manager; if the Id is not
                // found there, only a warning is shown.
                PresetItem preset = matrixCtrl.PresetManager.Find(action.Preset.Id) as PresetItem;
                if (preset == null)
                {   // We can`t find the preset with such Id
                    MessageBox.Show(Properties.Resources.CantFindPreset,
                        Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // show Warning Dialog if query remains some protected output
                if (!ProtectedPinChecker.CheckProtectedPinInPreset(matrixCtrl, preset))
                {
                    return;
                }

                matrixCtrl.PresetManager.ExecuteItem(preset);
            }
            //Macros Action.
            else if (buttonData.Action is IMacrosAction)
            {
                MacrosAction action = buttonData.Action as MacrosAction;
                // Uses the same lookup and protected-pin check as presets, but against the macros
                // manager.
                MacrosItem macros = matrixCtrl.MacrosManager.Find(action.Macros.Id) as MacrosItem;
                if (macros == null)
                {   // We can`t find the macros with such Id
                    MessageBox.Show(Properties.Resources.CantFindMacros,
                        Properties.Resources.Warning, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }
                // show Warning Dialog if query remains some protected output
                if (!ProtectedPinChecker.CheckProtectedPinInMacros(matrixCtrl, macros))
                {
                    return;
                }

                matrixCtrl.MacrosManager.ExecuteItem(macros);
            }
        }

        /// <summary>
        /// Both handlers re-run the layout of both panels. Their returned sizes are dropped, so the
        /// width set in the constructor is not changed here.
        /// </summary>
        private void OnContainerResize(object sender, EventArgs e)
        {
            ResizeIndicatorsPanel();
            ResizeButtonsPanel();
        }

        private void OnSplitterMoved(object sender, SplitterEventArgs e)
        {
            ResizeIndicatorsPanel();
            ResizeButtonsPanel();
        }
    }
}
