/*
 * Stores one named value of a component in up to three forms (an int, a string or bytes) and keeps
 * its Component reference, ComponentID and the component's ComponentParameters list in step. Name
 * is fixed at construction. TrySetValue from SetValuesHelper copies the three value fields, the
 * only ones with public setters.
 */
using System;
using Solrovan.ConfigurationManager.Interfaces;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.EntityClient;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Xml.Serialization;

namespace Solrovan.ConfigurationManager
{
    public class ComponentParameter : SetValuesHelper<ComponentParameter>, IComponentParameter
    {
        private int _componentID;
        private Component _component;
    
        public virtual int ID { get; private set; }
        public virtual System.DateTime CreatedOn { get; private set; }
        public virtual Nullable<System.DateTime> ModifiedOn { get; private set; }
        public virtual string Name { get; private set; }
        public virtual Nullable<int> ValAsInt { get; set; }
        public virtual string ValAsString { get; set; }
        public virtual byte[] ValAsByte { get; set; }

        public virtual int ComponentID
        {
            get { return _componentID; }
            // A key that differs from the attached Component's ID detaches it first; the ID
            // written by FixupComponent matches, so the reference stays.
            internal set
            {
                if (_componentID != value)
                {
                    if (Component != null && Component.ID != value)
                    {
                        Component = null;
                    }
                    _componentID = value;
                }
            }
        }

        public virtual Component Component
        {
            get { return _component; }
            internal set
            {
                if (!ReferenceEquals(_component, value))
                {
                    var previousValue = _component;
                    _component = value;
                    FixupComponent(previousValue);
                }
            }
        }
    
        /// <summary>
        /// Moves this parameter from the old component's list to the new one and copies the new ID.
        /// The list add calls back into the Component setter, which sees the same reference and
        /// stops.
        /// </summary>
        private void FixupComponent(Component previousValue)
        {
            if (previousValue != null && previousValue.ComponentParameters.Contains(this))
            {
                previousValue.ComponentParameters.Remove(this);
            }

            if (Component != null)
            {
                if (!Component.ComponentParameters.Contains(this))
                {
                    Component.ComponentParameters.Add(this);
                }
                if (ComponentID != Component.ID)
                {
                    ComponentID = Component.ID;
                }
            }
        }


        #region Constructors

        internal ComponentParameter()
        {
        }

        public ComponentParameter(string name)
            : this(name, null, null, null)
        {
        }

        public ComponentParameter(string name, string valAsString)
            : this(name, valAsString, null, null)
        {
        }

        public ComponentParameter(string name, int valAsInt)
            : this(name, null, valAsInt, null)
        {
        }

        /// <summary>
        /// The shorter constructors fill the unused forms with null, so a parameter made with an
        /// int has null ValAsString and ValAsByte. ValAsByte is compared by reference in
        /// TrySetValue, so a new array with the same bytes still counts as a change.
        /// </summary>
        public ComponentParameter(string name, string valAsString, int? valAsInt, byte[] valAsByte)
        {
            Name = name;
            ValAsInt = valAsInt;
            ValAsString = valAsString;
            ValAsByte = valAsByte;
        }
        #endregion


    }
}
