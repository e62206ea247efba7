/*
 * Wraps a broadcast from the D23API model and adds filter data: a list of broadcast positions and
 * an activity date. Name and NetworkId are read from the wrapped object, and Color is both read
 * from and written to it. Description, Date and the model state are kept only on the wrapper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using D23API.Base;
using D23API.Broadcasts.Models;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Фильтр для 3-м. канала трансляций
    /// </summary>
    public class BroadcastFilter : IBroadcast
    {
        private readonly IBroadcast _broadcast;

        public BroadcastFilter(IBroadcast b)
        {
            _broadcast = b;
            // Description starts empty; callers add the positions themselves.
            Description = new List<IBroadcastPosition>();
        }

        public int Id
        {
            // The wrapped broadcast must also be an IBaseModel, or this cast throws
            // InvalidCastException.
            get { return ((IBaseModel)_broadcast).Id; }
        }

        public string Name
        {
            get
            {
                return _broadcast.Name;
            }
            set
            {
                // Renaming is refused with an exception; the name always comes from the wrapped
                // broadcast.
                throw new Exception("Can`t set broadcast name");
            }
        }

        public IBroadcast Broadcast
        {
            get { return _broadcast; }
        }

        public int? Color
        {
            get
            {
                return _broadcast.Color;
            }
            set
            {
                // Writes straight through to the wrapped broadcast, so every holder of that object
                // sees the new color.
                _broadcast.Color = value;
            }
        }

        public List<IBroadcastPosition> Description { get; set; }
        /// <summary>
        /// Дата активности
        /// </summary>
        public DateTime Date { get; set; }
        public int? NetworkId { get { return _broadcast.NetworkId; } }
        public ModelStateEnum ModelState { get; private set; }

        public void SetModelState(ModelStateEnum state, bool forced = false)
        {
            ModelState = state;
        }

        /// <summary>
        /// Событие на изменение состояния модели
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
