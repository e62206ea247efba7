/*
 * Holds a named, optionally enabled setting value of type T and raises Changed when Enabled or
 * Value is set to something different. Name is fixed at construction and is set only by the (id,
 * name) constructor.
 */
using System;

namespace MediaPlanner.ObjectModel
{
    public class Setting<T> : BusinessEntity
    {
        private readonly string name;
        private bool enabled;
        private T value;

        public Setting() : this(false, default(T))
        {
        }

        public Setting(bool enabled) : this(enabled, default(T))
        {  }

        public Setting(bool enabled, T value)
        {
            this.enabled = enabled;
            this.value = value;
        }

        /// <summary>
        /// Enabled stays false and Value stays default(T) here; the other constructors leave Name
        /// null.
        /// </summary>
        public Setting(int id, string name)
            : base(id)
        {
            this.name = name;
        }

        public string Name
        {
            get
            {
                return name;
            }
        }

        public bool Enabled
        {
            get
            {
                return enabled;
            }

            set
            {
                // Setting the same flag again raises no event.
                if (enabled == value)
                {
                    return;
                }

                enabled = value;
                OnChange(EventArgs.Empty);
            }
        }

        public T Value
        {
            get
            {
                return value;
            }

            set
            {
                // Equal non-null values are ignored. A null value always raises Changed, even when
                // the stored value is already null.
                if (value != null && value.Equals(this.value))
                {
                    return;
                }

                this.value = value;
                OnChange(EventArgs.Empty);
            }
        }

        public event EventHandler Changed;

        protected virtual void OnChange(EventArgs e)
        {
            if (Changed != null)
            {
                Changed(this, EventArgs.Empty);
            }
        }
    }
}
