/*
 * Data item for a macro: an id, a display name, deleted and state flags, and an ordered list of
 * presets referenced by Id. Save writes a "macro" child with Id, UserName and one "preset" child
 * per preset, while Load reads those values from the container it is given, so Load expects the
 * macro node itself. Execute and Remove both add a "macro" node carrying only the Id to the event.
 */
using Solrovan.Events;
using System.Collections.Generic;
using MatrixTypes;
using System;

namespace RouterManualControl
{
  public class MacrosItem : ICustomItem, IItemEvent, ISpecifyItemEvent, IDefaultItemEvent, IDefaultItemLoadEvent, IDefaultItemRemoveEvent, IDefaultItemSaveEvent, ICustomItemState, ICustomItemDeleted, ICloneable
  {
    private bool deleted;
    private ItemState state;
    private string id = string.Empty;
    private string userName = string.Empty;
    private List<PresetItem> presets = new List<PresetItem>();

    public string Id
    {
      get
      {
        return this.id;
      }
      set
      {
        this.id = value;
      }
    }

    public string UserName
    {
      get
      {
        return this.userName;
      }
      set
      {
        this.userName = value;
      }
    }

    public bool Deleted
    {
      get
      {
        return this.deleted;
      }
      set
      {
        this.deleted = value;
      }
    }

    public List<PresetItem> Presets
    {
      get
      {
        return this.presets;
      }
      set
      {
        this.presets = value;
      }
    }

    /// <summary>
    /// Builds a new preset list from each preset's Clone(), so adding or removing presets on the
    /// copy leaves this item's list unchanged.
    /// </summary>
    public object Clone()
    {
      MacrosItem macrosItem = new MacrosItem();
      macrosItem.Id = this.id;
      macrosItem.UserName = this.userName;
      macrosItem.State = this.state;
      macrosItem.Deleted = this.deleted;
      foreach (PresetItem preset in this.presets)
        macrosItem.Presets.Add((PresetItem) preset.Clone());
      return macrosItem;
    }

    /// <summary>
    /// Presets rebuilt here carry only their Id, with other preset fields left at their defaults.
    /// Missing values fall back to empty strings and false.
    /// </summary>
    public void Load(Solrovan.IValueContainer container)
    {
      this.presets.Clear();
      this.id = D3API.Common.ValueContainer.VCLoader.Load(container, "Id", "");
      this.userName = D3API.Common.ValueContainer.VCLoader.Load(container, "UserName", "");
      this.deleted = D3API.Common.ValueContainer.VCLoader.Load(container, "Deleted", false);
      foreach (Solrovan.IValueContainer valueContainer in container)
      {
        if (valueContainer.ContainerName == "preset")
        {
          PresetItem presetItem = new PresetItem();
          presetItem.Id = D3API.Common.ValueContainer.VCLoader.Load(valueContainer, "Id", "");
          this.presets.Add(presetItem);
        }
      }
    }

    public void Execute(Solrovan.Events.IEvent evt)
    {
      evt.CreateNode("macro", "").SetValue("Id", this.id);
    }

    public void Remove(Solrovan.Events.IEvent evt)
    {
      evt.CreateNode("macro", "").SetValue("Id", this.id);
    }

    /// <summary>
    /// Deleted and State are not written, and a null container writes nothing.
    /// </summary>
    public void Save(Solrovan.IValueContainer container)
    {
      if (container == null)
        return;
      Solrovan.IValueContainer valueContainer = container.CreateNode("macro", "");
      valueContainer.SetValue("Id", this.id);
      valueContainer.SetValue("UserName", this.userName);
      foreach (PresetItem preset in this.presets)
        valueContainer.CreateNode("preset", "").SetValue("Id", preset.Id);
    }

    public ItemState State
    {
      get
      {
        return this.state;
      }
      set
      {
        this.state = value;
      }
    }
  }
}
