using System.Runtime.Serialization;
using System.Windows;

namespace Solrovan.Practices.Prism.Extender.View
{
    /// <summary>
    /// Класс Позиции окна с координатами окна
    /// </summary>
    [DataContract(Namespace = "solrovan.example/prism/extender")]
    public class WindowPosition
    {
        /// <summary>
        /// Координаты окна сверху
        /// </summary>
        [DataMember]
        public double Top;

        /// <summary>
        /// Координаты окна слева
        /// </summary>
        [DataMember]
        public double Left;

        /// <summary>
        /// Ширина окна
        /// </summary>
        [DataMember]
        public double Width;

        /// <summary>
        /// Высота окна
        /// </summary>
        [DataMember]
        public double Height;

        /// <summary>
        /// Minimum size and margin kept from screen edges, in device-independent units.
        /// </summary>
        private const double _offset = 100;

        /// <summary>
        /// Позиция окна по умолчанию
        /// </summary>
        public WindowPosition()
        {
        }

        /// <summary>
        /// Позиция окна с инициализацией параметров с копированием значения
        /// </summary>
        /// <param name="wnd"> Диалоговое окно</param>
        public WindowPosition(Window wnd)
        {
            // Copies the current bounds so they can be serialized when the dialog closes.
            Top = wnd.Top;
            Left = wnd.Left;
            Width = wnd.Width;
            Height = wnd.Height;
        }

        /// <summary>
        /// Метод устанавливающий координаты для переданного диалогового окна
        /// </summary>
        /// <param name="wnd"> Диалоговое окно</param>
        public void SetValues(Window wnd)
        {
            // Restores saved bounds; must run before the window is shown so the startup location
            // check sees a set Top and Left.
            if (wnd == null)
            {
                throw new System.ArgumentNullException();
            }

            wnd.Top = Top;
            wnd.Left = Left;
            wnd.Width = Width;
            wnd.Height = Height;
        }

        /// <summary>
        /// Метод корректирующий позицию окна
        /// </summary>
        /// <param name="current"> Текущая позиция</param>
        /// <param name="min"> Минимальная позиция</param>
        /// <param name="max"> Макимальная позиция</param>
        /// <param name="offsetMin"> Смешение минимальной позиции</param>
        /// <param name="offsetMax"> Смещение максимальной позиции</param>
        private void CorrectPosition(ref double current, double min, double max, double offsetMin, double offsetMax)
        {
            // Out-of-range values are pulled inside by the offset rather than clamped to the edge:
            // Width 50 becomes 200, Width 3000 on a 1920 work area becomes 1820.
            if (current < min)
            {
                current = min + offsetMin;
            }
            else if (current > max)
            {
                current = max - offsetMax;
            }
        }

        /// <summary>
        /// Метод десериализации, вызывается после десериализации
        /// </summary>
        [OnDeserialized]
        internal void OnDeserializedMethod(StreamingContext context)
        {
            // Size is corrected before position, because the Top and Left limits subtract the
            // already corrected Height and Width.
            Rect wa = SystemParameters.WorkArea;
            CorrectPosition(ref Width, _offset, wa.Width, _offset, _offset);
            CorrectPosition(ref Height, _offset, wa.Height, _offset, _offset);
            // Example: work area bottom 1040, Height 400, Top 1200 gives Top = 1040 - 500 = 540.
            CorrectPosition(ref Top, wa.Top, wa.Bottom, _offset, _offset + Height);
            // Uses the virtual screen so windows on a secondary monitor to the left are kept.
            CorrectPosition(ref Left, SystemParameters.VirtualScreenLeft, SystemParameters.VirtualScreenLeft + SystemParameters.VirtualScreenWidth, _offset, _offset + Width);
        }
    }
}
