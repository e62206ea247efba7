/*
 * Models a component registered under a profile: its type, module name and a collection of named
 * parameters, each linked back to its component. The Profile reference, ProfileID and the
 * profile's ComponentsCollection are kept in step as in the other entities here, and
 * ComponentParameters fixes up each parameter's Component on add and remove. The WCF constructor
 * stores the port and contract name as two parameters. TrySetValue extends the base copy of
 * settable fields by merging parameters by name, and reports whether anything changed so the
 * caller knows to save.
 */
using System;
using System.Reflection;
using Solrovan.ConfigurationManager.Interfaces;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data.EntityClient;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Xml.Serialization;

namespace Solrovan.ConfigurationManager
{
    public class Component : SetValuesHelper<Component>, Interfaces.IComponent
    {
        private int _profileID;
        private Profile _profile;
        private ICollection<ComponentParameter> _componentParameters;
    
        public virtual int ID { get; private set; }
        public virtual System.DateTime CreatedOn { get; private set; }
        public virtual Nullable<System.DateTime> ModifiedOn { get; private set; }
        public virtual string ComponentType { get; private set; }
        public virtual string Name { get; set; }
        public virtual string Description { get; set; }
        public virtual string Version { get; set; }
        public virtual string HelpUri { get; set; }
        public virtual string ModuleName { get; private set; }

        public virtual int ProfileID
        {
            get { return _profileID; }
            // Changing the key to one the attached Profile does not have drops that Profile first;
            // FixupProfile writes the matching ID, so it keeps the reference.
            internal set
            {
                if (_profileID != value)
                {
                    if (Profile != null && Profile.ID != value)
                    {
                        Profile = null;
                    }
                    _profileID = value;
                }
            }
        }

        public virtual Profile Profile
        {
            get { return _profile; }
            internal set
            {
                if (!ReferenceEquals(_profile, value))
                {
                    var previousValue = _profile;
                    _profile = value;
                    FixupProfile(previousValue);
                }
            }
        }

        public virtual ICollection<ComponentParameter> ComponentParameters
        {
            // Built on first read with FixupComponentParameters attached. Unlike the other
            // collections here it is public with a public setter, yet the base TrySetValue skips
            // it because its type is ICollection<>.
            get
            {
                if (_componentParameters == null)
                {

                   var newCollection = new FixupCollection<ComponentParameter>();
                    newCollection.CollectionChanged += FixupComponentParameters;
                    _componentParameters = newCollection;
                }
                return _componentParameters;
            }
            set
            {
                if (!ReferenceEquals(_componentParameters, value))
                {
                    var previousValue = _componentParameters as FixupCollection<ComponentParameter>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupComponentParameters;
                    }
                    _componentParameters = value;
                    var newValue = value as FixupCollection<ComponentParameter>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupComponentParameters;
                    }
                }
            }
        }
        /// <summary>
        /// Leaves the old profile's collection, joins the new one if missing, and copies its ID.
        /// The add raises the profile's fixup, which finds Profile already set and stops.
        /// </summary>
        private void FixupProfile(Profile previousValue)
        {
            if (previousValue != null && previousValue.ComponentsCollection.Contains(this))
            {
                previousValue.ComponentsCollection.Remove(this);
            }

            if (Profile != null)
            {
                if (!Profile.ComponentsCollection.Contains(this))
                {
                    Profile.ComponentsCollection.Add(this);
                }
                if (ProfileID != Profile.ID)
                {
                    ProfileID = Profile.ID;
                }
            }
        }
    
        private void FixupComponentParameters(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ComponentParameter item in e.NewItems)
                {
                    item.Component = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (ComponentParameter item in e.OldItems)
                {
                    if (ReferenceEquals(item.Component, this))
                    {
                        item.Component = null;
                    }
                }
            }
        }

        #region Properties
        /// <summary>
        /// Names of the two parameters the WCF constructor writes, and the ComponentType value that
        /// marks a WCF component; RegisterComponent compares against WCFComTypeProperty.
        /// </summary>
        public static readonly string PortProperty = "Port";
        public static readonly string WCFComTypeProperty = "wcfservice";
        public static readonly string ContractNameProperty = "ContractName";
        #endregion

        #region Constructors
        internal Component()
        {
        }

        /// <summary>
        /// Конструктор дефолтовый
        /// </summary>
        /// <param name="name">Имя компонента</param>
        /// <param name="moduleName">Имя модуля</param>
        /// <param name="comType">Тип компонента</param>
        public Component(string name, string moduleName, string comType)
        {
            Name = name;
            if (String.IsNullOrEmpty(comType))
            {
                DigiException.AssertAndLog("Component type can not be a null");
            }
            ComponentType = comType;
            if (String.IsNullOrEmpty(moduleName))
            {
                DigiException.AssertAndLog("Module Name can not be a null");
            }
            ModuleName = moduleName;
        }
        #region Wcf constructors

        /// <summary>
        /// Конструктор WCF-component
        /// </summary>
        /// <param name="moduleName">Имя модуля</param>
        /// <param name="operationContract">Name оперейшн контракта</param>
        /// <param name="port">Порт wcf сервера</param>
        public Component(string name, string moduleName, string operationContract, int port)
            : this(name, moduleName, WCFComTypeProperty)
        {
            if (String.IsNullOrEmpty(operationContract))
            {
                DigiException.AssertAndLog("Operation Contract can not be a null!");
            }
            // Each Add goes through FixupComponentParameters, so both parameters point back to
            // this component at once. Example: port 8080 and contract "X" give Port with ValAsInt
            // 8080 and ContractName with ValAsString "X".
            ComponentParameters.Add(new ComponentParameter(PortProperty, port));
            ComponentParameters.Add(new ComponentParameter(ContractNameProperty, operationContract));
        }

        #endregion
        #endregion

        #region Public methods
        /// <summary>
        /// Returns true when any value changed. The base copies the settable fields; parameters
        /// with matching names are then updated in place, and if the counts differ or any incoming
        /// name is absent here, the whole set is replaced. Example: existing Port=8000,
        /// ContractName=X against incoming Port=8001, ContractName=X keeps both objects, sets
        /// ValAsInt to 8001 and returns true.
        /// </summary>
        internal override bool TrySetValue(Component setted)
        {
            var ret = base.TrySetValue(setted);
            //Проверяем Параметры
            //если кол-во не сопадает - элементарно присваемваем
            bool assignNewCollection = true;
            if (ComponentParameters.Count == setted.ComponentParameters.Count)
            {
                assignNewCollection = false;
                foreach (var oneSetted in setted.ComponentParameters)
                {
                    // SingleOrDefault throws if two existing parameters share a name.
                    var find = ComponentParameters.SingleOrDefault(o => o.Name == oneSetted.Name);
                    if (find != null)
                    {
                        //Если один из параметров хотябы иземился, может понадобиться перерегистрация
                        if (find.TrySetValue(oneSetted))
                        {
                            ret = true;
                        }
                    }
                    else
                    {
                        assignNewCollection = true;
                        // Updates already applied to earlier parameters do not matter, since the
                        // whole collection is replaced below.
                        break;
                    }
                }
            }
            if (assignNewCollection)
            {
                ret = true;
                // FixupCollection clears item by item, so each removed parameter gets its
                // Component set to null.
                ComponentParameters.Clear();
                // ToArray is needed because adding a parameter here sets its Component to this.
                // Its fixup then removes it from setted's collection, which would change the
                // sequence being enumerated.
                foreach (var op in setted.ComponentParameters.ToArray())
                {
                    ComponentParameters.Add(op);
                }
            }
            return ret;
        }
        #endregion


    }
}
