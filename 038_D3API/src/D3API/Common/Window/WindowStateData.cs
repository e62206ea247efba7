using System.Drawing;
using System.Windows.Forms;
using Solrovan;
using D3API.Common.Forms;
using D3API.Common.ValueContainer;

namespace D3API.Common.Window
{
    /// <summary>
    /// Структура описывает состояние окна
    /// </summary>
    public class WindowStateData 
    {
        /// <summary>
        /// Координата X
        /// </summary>
        public int X;

        /// <summary>
        /// Координата Y
        /// </summary>
        public int Y;

        /// <summary>
        /// Ширина
        /// </summary>
        public int Width;

        /// <summary>
        /// Высота
        /// </summary>
        public int Height;

        /// <summary>
        /// Окно развернуто на весь экран
        /// </summary>
        public bool Maximazed;

        /// <summary>
        /// Сбрасывает значения на умолчальные
        /// </summary>
        public void Reset()
        {
            // Maximazed is left unchanged, so a reset state can still count as valid when it was
            // maximized.
            X = 0;
            Y = 0;
            Width = 0;
            Height = 0;
        }

        /// <summary>
        /// Проверяет данные на валидность
        /// </summary>
        public bool IsValid
        {
            get
            {
                // A maximized window is valid even with zero size; otherwise both sides must be
                // positive.
                return (Width > 0 && Height > 0) || Maximazed;
            }
        }

        /// <summary>
        /// Загружает данные из контейнера
        /// </summary>
        public void Load(IValueContainer cont)
        {
            // A missing node resets the position fields instead of loading anything.
            if (cont == null)
            {
                Reset();
                return;
            }

            // The current field values serve as fallbacks for any key the container lacks.
            Width = VCLoader.Load(cont, "width", Width);
            Height = VCLoader.Load(cont, "height", Height);
            X = VCLoader.Load(cont, "x", X);
            Y = VCLoader.Load(cont, "y", Y);
            Maximazed = VCLoader.Load(cont, "maximazed", Maximazed);
        }

        /// <summary>
        /// Сохраняет данные в контейнер
        /// </summary>
        public void Save(IValueContainer cont)
        {
            cont.SetValue("width", Width);
            cont.SetValue("height", Height);
            cont.SetValue("x", X);
            cont.SetValue("y", Y);
            cont.SetValue("maximazed", Maximazed);
        }

        /// <summary>
        /// Записывает в структуру данные из формы
        /// </summary>
        /// <param name="wnd">Окно которое готово записать свое состояние</param>
        public void GetFrom(Form wnd)
        {
            // Minimized windows also take this branch, so their restore bounds are saved rather
            // than the iconic position.
            if (wnd.WindowState != FormWindowState.Normal)
            {
                // restore bounds - мы же сохраняем позицию именно не максимизированного окна
                X = wnd.RestoreBounds.Left;
                Y = wnd.RestoreBounds.Top;
                Width = wnd.RestoreBounds.Width;
                Height = wnd.RestoreBounds.Height;
            }
            else
            {
                X = wnd.Location.X;
                Y = wnd.Location.Y;
                Width = wnd.Width;
                Height = wnd.Height;
            }
            // A minimized window saves as not maximized.
            Maximazed = (wnd.WindowState == FormWindowState.Maximized);
        }

        /// <summary>
        /// Заполняет внешнюю форму из структуры
        /// </summary>
        /// <param name="wnd">Форма в которую будет записано состояние</param>
        public void SetTo(Form wnd)
        {
            if (IsValid == false)
                return;

            // Manual start position is required, or the form ignores the Location set below.
            wnd.StartPosition = FormStartPosition.Manual;

            // The copy is clamped to the desktop so that this object keeps the stored values
            // unchanged.
            WindowStateData res = (WindowStateData)MemberwiseClone();
            // Keeps the rectangle on the visible desktop, using 16 as the margin argument.
            DesktopHelper.Bound(ref res.X, ref res.Y, ref res.Width, ref res.Height, 16);

            wnd.Location = new Point(res.X, res.Y);
            wnd.Size = new Size(res.Width, res.Height);
            // Maximized is applied after size and location, so restoring the window goes back to
            // the stored normal bounds.
            if (Maximazed)
                wnd.WindowState = FormWindowState.Maximized;
        }

        #region statics

        /// <summary>
        /// Статический метод выполняет сохранение состояния окна
        /// </summary>
        /// <param name="form">Форма</param>
        /// <param name="root">Контейнер объекта, с которым выполняется чтение и запись состояния из объекта</param>
        /// <param name="node_name">Узел контейнера в котором будут сохраняться данные</param>
        public static void SaveWndState(Form form, IValueContainer root, string node_name)
        {
            // Does nothing when the form, container or node name is missing.
            if (root == null || form == null || string.IsNullOrEmpty(node_name))
                return;

            WindowStateData state = new WindowStateData();
            state.GetFrom(form);
            // CreateNode is called with an empty user-visible name.
            state.Save(root.CreateNode(node_name, ""));
        }

        /// <summary>
        /// Статический метод выполняет чтение состояния из контейнера и запись в объект
        /// </summary>
        /// <param name="form">Форма в которую будет записано состояние</param>
        /// <param name="root">Контейнер объекта, с которым выполняется чтение и запись состояния из объекта</param>
        /// <param name="node_name">Узел контейнера которая содержит данные о состоянии</param>
        public static void LoadWndState(Form form, IValueContainer root, string node_name)
        {
            if (root == null || form == null || string.IsNullOrEmpty(node_name))
                return;

            WindowStateData state = new WindowStateData();
            // FindNode may return null, in which case Load resets the state and it stays invalid.
            state.Load(root.FindNode(node_name));

            if (state.IsValid)
            {
                state.SetTo(form);
            }
            else
            {
                // When there is no usable saved state, the form is centered on its parent.
                form.StartPosition = FormStartPosition.CenterParent;
            }
        }
        #endregion
    }
}
