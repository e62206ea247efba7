/*
 * Keeps a sortable binding list in step with a ReferenceSet. Each item inserted through the list
 * gets a ReferenceItem at the same index, numbered by GetNewNumber. Each removal drops the
 * matching reference before the item itself.
 */
using System.Data.SqlClient;
using Microsoft.Win32;
using System.Windows.Forms;
using D3API;
using System.Collections.Generic;
using MediaPlanner.ObjectModel;
namespace MediaPlanner
{
  class BindingSet<T> : D3API.SortableBindingList<T>
    where T : class
  {
    private ReferenceSet<T> referenceSet;
    public BindingSet(IEnumerable<T> collection)
    {
      referenceSet = new ReferenceSet<T>();
      // Add runs through InsertItem, so every item added here also gets its reference.
      foreach(var item in collection)
      {
        Add(item);
      }
    }
    public BindingSet(ReferenceSet<T> referenceSet)
    {
      this.referenceSet = referenceSet;
      AllowNew = false;
      foreach(T item in referenceSet.Items)
      {
        Add(item);
      }
    }    
    protected override void InsertItem(int index, T item)
    {
      base.InsertItem(index, item);
      var reference = new ReferenceSet<T>.ReferenceItem(item, null, null, referenceSet.GetNewNumber());
      referenceSet.Insert(index, reference);
    }
    protected override void RemoveItem(int index)
    {
      // The lookup reads this[index], so it has to run before base.RemoveItem shifts the list.
      var reference = referenceSet.FindReference(item => Equals(item.Value, this[index]));
      referenceSet.Remove(reference);
      base.RemoveItem(index);
    }
    public ReferenceSet<T> ReferenceSet
    {
      get { return referenceSet; }
    }    
  }
}
