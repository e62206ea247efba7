/*
 * Saves and restores a window's Top, Left, Width and Height in a configuration tree, under a
 * WindowsPositions node with one child per window class name. LoadPosition finds that child,
 * deserializes it into a WindowPosition and applies it to the window. SavePosition creates any
 * missing nodes, then serializes the window's current values into them.
 */
using System;
using System.Windows;
using Solrovan.Serialization;

namespace Solrovan.Practices.Prism.Extender.View
{
    /// <summary>
    /// Клас позиции вида
    /// </summary>
    public class WindowPositionHelper
    {
        /// <summary>
        /// Свойство позиции окна
        /// </summary>
        private const string _windowPositionProperty = "WindowsPositions";

        /// <summary>
        /// Метод загрузки позиции окна
        /// </summary>
        /// <param name="view"> Вид</param>
        /// <param name="rootNode"> Корневая нода</param>
        public static void LoadPosition(IDialogWindow view, IValueContainer rootNode)
        {
            Window wnd;
            // The view must also be a Window; a null or non-Window view throws ArgumentException,
            // not ArgumentNullException.
            if ((view == null) || ((wnd = view as Window) == null))
            {
                throw new ArgumentException();
            }

            if (rootNode == null)
            {
                throw new ArgumentNullException();
            }

            IValueContainer pos;
            // With no WindowsPositions node or no node for this window, nothing was saved yet, so
            // the window keeps its own position.
            if ((pos = rootNode.FindNode(_windowPositionProperty)) == null)
            {
                return;
            }

            // Keyed by runtime type name, so every window of one class shares one saved position.
            string wndName = wnd.GetType().Name;
            IValueContainer node;
            if ((node = pos.FindNode(wndName)) == null)
            {
                return;
            }

            WindowPosition wndPos;
            if ((wndPos = new VCSerializer().Deserialize<WindowPosition>(node)) == null)
            {
                return;
            }

            wndPos.SetValues(wnd);
        }

        /// <summary>
        /// Метод сохранения позиции окна 
        /// </summary>
        /// <param name="view"> Вид</param>
        /// <param name="rootNode"> Корневая точка</param>
        public static void SavePosition(IDialogWindow view, IValueContainer rootNode)
        {
            Window wnd;
            if ((view == null) || ((wnd = view as Window) == null))
            {
                throw new ArgumentException();
            }

            if (rootNode == null)
            {
                throw new ArgumentNullException();
            }

            IValueContainer pos;
            // Missing nodes are created with an empty value, so the first save builds the path and
            // later saves reuse it.
            if ((pos = rootNode.FindNode(_windowPositionProperty)) == null)
            {
                pos = rootNode.CreateNode(_windowPositionProperty, string.Empty);
            }

            string wndName = wnd.GetType().Name;
            IValueContainer node;
            if ((node = pos.FindNode(wndName)) == null)
            {
                node = pos.CreateNode(wndName, string.Empty);
            }

            WindowPosition wndPos = new WindowPosition(wnd);
            new VCSerializer().Serialize(wndPos, node);
        }
    }
}
