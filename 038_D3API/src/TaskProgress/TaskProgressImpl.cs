/*
 * Holds the state of a running task (status, title, text, range, position and an optional cancel
 * handle) and raises PropertyChanged for each change so a UI can bind to it. Every setter returns
 * early when the value is unchanged, so repeated values fire no event.
 */
using System;
using System.ComponentModel;
using Solrovan.Actions;

namespace TaskProgress
{
    /// <summary>
    /// We provide simple progress-capsule. 
    /// Implements simple notification mechanism
    /// </summary>
    public class TaskProgressImpl : ITaskProgress, IProgressCallback, INotifyPropertyChanged
    {
        private string _status;
        private string _title;
        private string _text;
        private double _progress;
        private double _from;
        private double _to;
        public string Status
        {
            set
            {
                if(_status == value)
                    return;
                _status = value;
                OnPropertyChanged("Status");
            }
            get
            {
                return _status;
            }
        }

        public double From
        {
            set
            {
                // double.Equals treats NaN as equal to NaN and 0.0 as equal to -0.0, so repeating
                // either raises no event.
                if (_from.Equals(value))
                    return ;
                _from = value;
                OnPropertyChanged("From");
            }
            get
            {
                return _from;
            }
        }

        public double To
        {
            set
            {
                if (_to.Equals(value))
                    return;
                _to = value;
                OnPropertyChanged("To");
            }
            get
            {
                return _to;
            }
        }

        public double Position
        {
            set
            {
                if (_progress.Equals(value))
                    return;
                _progress = value;
                // The event is raised under the name Progress, not Position. Bindings to the
                // computed Progress property therefore refresh when the position moves, and no
                // event is raised for Position itself.
                OnPropertyChanged("Progress");
            }
            get
            {
                return _progress;
            }
        }

        /// <summary>
        /// Computed through the IProgressCallback interface on each read and has no field of its
        /// own. Changes to From or To raise only their own names.
        /// </summary>
        public double Progress => ((IProgressCallback)(this)).Percent();

        public string Title
        {
            set
            {
                if(_title == value)
                    return;
                _title = value;
                OnPropertyChanged("Title");
            }
            get
            {
                return _title;
            }
        }

        public string Text
        {
            set
            {
                if (_text == value)
                    return;
                _text = value;
                OnPropertyChanged("Text");
            }
            get
            {
                return _text;
            }
        }


        private Solrovan.Actions.ICancellable _cancellable;
        public Solrovan.Actions.ICancellable Cancellable
        {
            get
            {
                return _cancellable;
            }
            set
            {
                // Compared by reference, so assigning the same object again raises nothing.
                if (_cancellable == value)
                    return;
                _cancellable = value;
                OnPropertyChanged("Cancellable");
            }
        }

        protected void OnPropertyChanged(string p)
        {
            // The handler is copied to a local first, so an unsubscribe on another thread between
            // the null check and the call cannot leave it null.
            PropertyChangedEventHandler h = PropertyChanged;
            if (h != null)
                h(this,new PropertyChangedEventArgs(p));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
