/*
 * Describes one resize handle of a design object: the edge or corner it drags, its type, whether
 * it is enabled, and its rectangle. Design hit-tests Rect against the raw pixel cursor and picks
 * the cursor shape and moving edges from Direction. It treats disabled side handles next to a
 * corner as the sign to resize that corner by equal steps on both axes.
 */
namespace Solrovan.VisualDesign.ControlModel
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class ResizePoints : IPoint
    {
        private EResizePointDirections _Direction;
        private EResizePointType _Type;
        private bool _Enabled;
        /// <summary>
        /// A default handle has dirNone and rpNone, is enabled and has an empty rectangle; dirNone
        /// leaves the cursor unchanged in Design's hover pass.
        /// </summary>
        public ResizePoints()
        {
            _Direction = EResizePointDirections.dirNone;
            _Type = EResizePointType.rpNone;
            _Enabled = true;
            _Rect = new Rectangle();
        }
        public ResizePoints(EResizePointDirections Direction, EResizePointType Type, bool Enabled)
        {
            _Direction = Direction;
            _Type = Type;
            _Enabled = Enabled;
            _Rect = new Rectangle();
        }

        /// <summary>
        /// Направление указателя
        /// </summary>
        public EResizePointDirections Direction
        {
            get
            {
                return _Direction;
            }
            set
            {
                // Setters return early when the value is unchanged and raise no change
                // notification.
                if (_Direction == value) return;
                _Direction = value;
            }
        }

        /// <summary>
        /// Тип указателя
        /// </summary>
        public EResizePointType Type
        {
            get
            {
                return _Type;
            }
            set
            {
                if (_Type == value) return;
                _Type = value;
            }
        }

        /// <summary>
        /// Указатель включен
        /// </summary>
        public bool Enabled
        {
            get
            {
                return _Enabled;
            }
            // Disabled handles are skipped by Design's hit tests and cursor choice.
            set
            {
                if (_Enabled == value) return;
                _Enabled = value;
            }
        }

        /// <summary>
        /// Прямоугольник указателя
        /// </summary>
        private Rectangle _Rect;
        public Rectangle Rect
        {
            get
            {
                return _Rect;
            }
            set
            {
                if (_Rect == value) return;
                _Rect = value;
            }
        }
    }
}
