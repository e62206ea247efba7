/*
 * Draws a two-bar level meter on a linear dB scale that runs from 0 dB near the left edge to minus
 * LevelMargin at the right edge. SetL and SetR store a level and a peak per channel. OnPaint maps
 * them to pixels with getPos, colours each bar from the static sector table and adds a 2-pixel
 * peak marker. When the control is disabled or Error is set, both bars are filled grey or red
 * instead, and the stored levels are set to zero.
 */
using System.Collections.Generic;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Solrovan.Plugins
{
    public partial class LRWaveIndicator : UserControl
    {
        /// <summary>
        /// Boundaries in dB, each paired with the colour used from that boundary toward quieter
        /// levels. The first constructor builds the table once and all instances share it. Both
        /// paint loops depend on the keys being in descending order.
        /// </summary>
        private static List<KeyValuePair<float, SolidBrush>> sectors = null;
        
        private static Pen pen = new Pen(Color.Gray);
        private static Pen pen2 = new Pen(Color.Black, 1);
        private static SolidBrush brush = new SolidBrush(Color.Black);

        private static SolidBrush brushDisabled = new SolidBrush(Color.LightGray);
        private static SolidBrush brushError = new SolidBrush(Color.Red);
        private static SolidBrush brushPeak = new SolidBrush(Color.Gray);

        private float lv = 0, lp = 0;
        private float rv = 0, rp = 0;
        /// <summary>
        /// An empty channel maps to position w, so no bar is filled and its peak marker sits at the
        /// right edge.
        /// </summary>
        private bool _emptyL = true, _emptyR = true;

        private float margin = 60;
        private bool error = false;

        public DateTime UpdateTime = DateTime.MinValue;

        public LRWaveIndicator()
        {
            InitializeComponent();

            if (sectors == null)
            {
                sectors = new List<KeyValuePair<float, SolidBrush>>();
                sectors.Add(new KeyValuePair<float, SolidBrush>(0, new SolidBrush(Color.Red)));
                sectors.Add(new KeyValuePair<float, SolidBrush>(-12, new SolidBrush(Color.Red)));
                sectors.Add(new KeyValuePair<float, SolidBrush>(-20, new SolidBrush(Color.Yellow)));
                sectors.Add(new KeyValuePair<float, SolidBrush>(-60, new SolidBrush(Color.Green)));
            }

            // Starts disabled, so it shows the grey fill until a caller enables it.
            Enabled = false;

            SetEmpty();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            int x = ClientRectangle.X + 2;
            int y = ClientRectangle.Y + 2;
            // Two bars are stacked in the client rectangle, each a little under half its height.
            int h = ClientRectangle.Height / 2 - 4;
            int w = ClientRectangle.Width - 4;

            int x2 = x;
            int y2 = y + h + 2;

            e.Graphics.FillRectangle(brush, x + 2, y + 2, w - 3, h - 3); // L
            e.Graphics.DrawRectangle(pen, x, y, w, h);

            e.Graphics.FillRectangle(brush, x2 + 2, y2 + 2, w - 3, h - 3); // R
            e.Graphics.DrawRectangle(pen, x2, y2, w, h);

            if (Enabled && !Error)
            {
                float _lv = _emptyL ? w : getPos(lv, w);
                float _lp = _emptyL ? w : getPos(lp, w);
                float _rv = _emptyR ? w : getPos(rv, w);
                float _rp = _emptyR ? w : getPos(rp, w);

                float pm = getPos(-margin, w);

                SolidBrush sb, sb2;

                // Runs from the quietest boundary to the loudest, and each sector paints from the
                // level to its own boundary over the one before. With margin 60, w = 300 and a -15
                // dB level, green covers about 79 to 300, then yellow covers 79 to 103. The
                // right-channel values fill the first bar and the left-channel values fill the
                // second.
                for (int i = sectors.Count - 1; i >= 0; i--)
                {
                    var pair = sectors[i];
                    var brush = pair.Value;
                    float max = getPos(pair.Key, w);

                    if (_rv < max)
                        e.Graphics.FillRectangle(brush, _rv, y + 3, max - _rv, h - 5);

                    if (_lv < max)
                        e.Graphics.FillRectangle(brush, _lv, y2 + 3, max - _lv, h - 5);

                    // Boundaries only move left as i falls, so once both levels are at or right of
                    // this one, no later sector could paint.
                    if (_rv >= max && _lv >= max)
                        break;
                }

                sb = brushPeak;
                sb2 = brushPeak;

                // Ends on the sector the peak falls in, which is the nearest boundary at or right
                // of it. A -15 dB peak gets yellow, while a peak quieter than minus margin matches
                // no sector and stays grey.
                for (int i = sectors.Count - 1; i >= 0; i--)
                {
                    var pair = sectors[i];
                    var brush = pair.Value;
                    float max = getPos(pair.Key, w);

                    if (max >= _lp)
                        sb2 = brush;

                    if (max >= _rp)
                        sb = brush;
                }

                e.Graphics.FillRectangle(sb, _rp, y + 3, 2, h - 5);

                e.Graphics.FillRectangle(sb2, _lp, y2 + 3, 2, h - 5);
            }
            else
            {
                lv = 0;
                lp = 0;
                rv = 0;
                rp = 0;
                e.Graphics.FillRectangle(Error ? brushError : brushDisabled, x + 2, y + 2, w - 3, h - 3);
                e.Graphics.FillRectangle(Error ? brushError : brushDisabled, x2 + 2, y2 + 2, w - 3, h - 3);
            }

            foreach (var pair in sectors)
            {
                float p = pair.Key;
                float pos = getPos(p, w);
                e.Graphics.FillRectangle(brushPeak, pos, y + 3, 1, h - 5);
                e.Graphics.FillRectangle(brushPeak, pos, y2 + 3, 1, h - 5);
            }
        }

        /// <summary>
        /// Computes x = w - ((margin + lv) / margin) * (w - 5). With margin 60 and w 300, 0 dB
        /// gives 5, -12 dB gives 64 and -60 dB gives 300.
        /// </summary>
        private float getPos(float lv, float w)
        {
            return w - ((margin + lv) / margin) * (w - 5);
        }

        public void SetEmpty()
        {
            EmptyLeft = true;
            EmptyRight = true;
        }

        /// <summary>
        /// No repaint is requested here; the new values appear on the next paint.
        /// </summary>
        public void SetL(float v, float p)
        {
            _emptyL = false;
            lv = v;
            lp = p;
        }

        public void SetR(float v, float p)
        {
            _emptyR = false;
            rv = v;
            rp = p;
        }

        public float LevelMargin
        {
            get { return margin; }
            set
            {
                if (margin == value)
                    return;

                margin = value;
                Invalidate();
            }
        }

        public bool EmptyLeft
        {
            get { return _emptyL; }
            set
            {
                _emptyL = value;
                Invalidate();
            }
        }

        public bool EmptyRight
        {
            get { return _emptyR; }
            set
            {
                _emptyR = value;
                Invalidate();
            }
        }

        public bool Active { get; set; }

        public bool Error
        {
            get { return error; }
            set
            {
                if (error == value)
                    return;

                error = value;
                Invalidate();
            }
        }

        private void LRWaveIndicator_EnabledChanged(object sender, EventArgs e)
        {
        }
    }
}
