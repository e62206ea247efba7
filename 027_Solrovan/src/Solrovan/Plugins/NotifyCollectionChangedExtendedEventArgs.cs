/*
 * Event-argument types that add an instance id and a property name to the standard collection and
 * property change arguments, so EvtMethodCaller can address the remote object and member that
 * changed. Each constructor passes the action, items and indexes to the matching base constructor
 * and stores only the two extra values.
 */
using System.Collections.Specialized;
using System.ComponentModel;


namespace  Solrovan.Plugins
{
public class NotifyCollectionChangedExtendedEventArgs : System.Collections.Specialized.NotifyCollectionChangedEventArgs
{
         public string PropertyName;
        public string InstanceID;
        public NotifyCollectionChangedExtendedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction action,string instance_id,string property_name):base(action)
        {
            InstanceID = instance_id;
            PropertyName = property_name;
        }
        public NotifyCollectionChangedExtendedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction action,  System.Collections.IList changedItems
            , int startingIndex, string instance_id, string property_name):base(action,changedItems,startingIndex)
        {
            InstanceID = instance_id;
            PropertyName = property_name;
        }
        /// <summary>
        /// Move form: one item list with its new index and its former index.
        /// </summary>
        public NotifyCollectionChangedExtendedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction action,
            System.Collections.IList item, int index, int oldIndex, string instance_id, string property_name):base(action,item,index,oldIndex)
        {
            InstanceID = instance_id;
            PropertyName = property_name;
        }
        /// <summary>
        /// Takes the old items before the new ones but hands them to the base Replace constructor
        /// in its new-then-old order, so OldItems and NewItems come out as passed.
        /// </summary>
        public NotifyCollectionChangedExtendedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction action,
             System.Collections.IList oldItem, System.Collections.IList newItem, int index, string instance_id, string property_name)
                :base(action,newItem,oldItem,index)
        {
            InstanceID = instance_id;
            PropertyName = property_name;
        }
    }

    /// <summary>
    /// NewValue carries the changed value, so OnPropertyChanged does not read it back from the
    /// sender by reflection.
    /// </summary>
    public class PropertyChangedExtendedEventArgs:System.ComponentModel.PropertyChangedEventArgs
    {
        public string InstanceID { get; private set; }
        public object NewValue { get; private set; }
        public PropertyChangedExtendedEventArgs(string property_name, string instance_id,object new_value)
            : base(property_name)
        {
            InstanceID = instance_id;
            NewValue = new_value;
        }
    }
    
}
