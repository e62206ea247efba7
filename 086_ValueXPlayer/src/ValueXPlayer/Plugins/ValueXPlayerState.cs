using System;
using Solrovan.Practices.Prism.Extender;
using Solrovan.Practices.Prism.Extender.View;
using System.Windows;
using Solrovan.Events;
using Solrovan.Helpers;
using ValueXPlayer.Plugins.Model;

namespace ValueXPlayer.Plugins
{
    /// <summary>
    /// состояние X-плеера
    /// </summary>
    public class ValueXPlayerState : ObservableObject, IEquatable<ValueXPlayerState>
    {
        /// <summary>
        /// проигрывается
        /// </summary>
        public bool IsPlaying;

        /// <summary>
        /// A new state starts as NoConnection, so UnknownState and a default-constructed state look
        /// the same to ShortText and Equals.
        /// </summary>
        XPlayerMode _xplayerMode = XPlayerMode.NoConnection;
        /// <summary>
        /// режим работы sxPlayer
        /// </summary>
        public XPlayerMode XPlayerMode
        {
            get { return _xplayerMode; }
            set { SetProperty(ref _xplayerMode, value, () => XPlayerMode); }
        }

        /// <summary>
        /// создает состояние sxPlayer
        /// </summary>
        public ValueXPlayerState() { }

        /// <summary>
        /// создает состояние sxPlayer
        /// </summary>
        /// <param name="isPlaying">проигрывается</param>
        /// <param name="mode">режим работы sxPlayer</param>
        public ValueXPlayerState(bool isPlaying, XPlayerMode mode)
        {
            IsPlaying = isPlaying;
            XPlayerMode = mode;
        }

        /// <summary>
        /// возвращает строку с текущим состоянием плеера
        /// </summary>
        public string ShortText
        {
            get
            {
                // NoConnection shows only its description. Any other mode appends "(Playing)" when
                // IsPlaying is set, or an empty string otherwise, so a stopped player still gets
                // the separating space.
                return XPlayerMode == XPlayerMode.NoConnection ? XPlayerMode.GetDescription() : string.Format("{0} {1}", XPlayerMode.GetDescription(), IsPlaying ? "(Playing)"
                    : string.Empty);
            }
        }

        /// <summary>
        /// Created lazily on first read and then shared by every caller of UnknownState.
        /// </summary>
        static ValueXPlayerState _unknownState;

        /// <summary>
        /// возвращает экземпляр неизвестного состояния
        /// </summary>
        public static ValueXPlayerState UnknownState
        {
            get { return _unknownState ?? (_unknownState = new ValueXPlayerState(false, XPlayerMode.NoConnection)); }
        }

        /// <summary>
        /// переопределяет ToString()
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Format("{0} {1}", Plugins.Properties.Resources.PlayerState, ShortText);
        }

        /// <summary>
        /// проверяет состояния на равенство
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(ValueXPlayerState other)
        {
            // Equality looks only at IsPlaying and XPlayerMode, so two separate instances with the
            // same values are equal.
            if (ReferenceEquals(other, null)) return false;

            return (IsPlaying == other.IsPlaying && XPlayerMode == other.XPlayerMode);
        }

        
    }
}
