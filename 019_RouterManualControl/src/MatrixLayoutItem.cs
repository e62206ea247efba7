/*
 * Matrix layout item that adds an active flag and a list of visible pins to the CustomValue base
 * and stores them in the settings tree. Save writes Id as LocationPath, then adds Active and a
 * VisiblePins node, with one "pin" child per pin, to the container returned by base.Save. Load
 * reads these back from a "Data" child when one is present. Clone goes through the copy
 * constructor.
 */
using Solrovan;
using System;
using System.Collections.Generic;
using D3API.Common.ValueContainer;
using MatrixTypes;

namespace RouterManualControl
{
  public class MatrixLayoutItem : CustomValue, IMatrixLayoutItem, ICustomItem, ICustomItemState, IDefaultItemLoadEvent, IDefaultItemSaveEvent2, ICloneable, ICommonValueLocationPath, ICommonValueLocation
  {
    private bool active;
    private List<VisibleMatrixPin> visiblePins = new List<VisibleMatrixPin>();
    private string visiblePinsNodeName = "VisiblePins";

    public MatrixLayoutItem()
    {
    }

    /// <summary>
    /// Copies Id, UserName, State and Active, and fills visiblePins with each source pin's Clone()
    /// result, cast back to VisibleMatrixPin. Clone uses this constructor.
    /// </summary>
    public MatrixLayoutItem(IMatrixLayoutItem item)
    {
      Id = item.Id;
      UserName = item.UserName;
      State = item.State;
      Active = item.Active;

      foreach (VisibleMatrixPin matrixPin in item.VisiblePins)
        visiblePins.Add((VisibleMatrixPin)((MatrixPin) matrixPin).Clone());
    }

    public string LocationId
    {
      get { return CustomValueTypeName.MatrixLayout; }
    }

    public string LocationPath
    {
      get { return string.Format("{0}\\{1}", CustomValueTypeName.MatrixLayout, Id); }
    }

    public List<VisibleMatrixPin> VisiblePins
    {
      get
      {
        return this.visiblePins;
      }
      set
      {
        this.visiblePins = value;
      }
    }

    public bool Active
    {
      get
      {
        return this.active;
      }
      set
      {
        this.active = value;
      }
    }

    public override void Load(IValueContainer container)
    {
      IValueContainer dataNode = container.FindNode("Data");
      // Without a Data child, only base fields are read. For a deleted item, the LocationId prefix
      // and its backslash are cut from id, so with LocationId L the stored "L\42" becomes "42".
      if (dataNode == null)
      {
        base.Load(container);
        if (deleted)
          id = id.Replace(string.Format("{0}\\", LocationId), "");

        return;
      }

      base.Load(dataNode);
      this.active = VCLoader.Load(dataNode, "Active", false);
      IValueContainer visiblePinsNode = dataNode.FindNode(this.visiblePinsNodeName);
      // Pins are appended to the current list, which Load does not clear, and only children named
      // "pin" are read.
      if (visiblePinsNode == null)
        return;
      foreach (IValueContainer pinNode in visiblePinsNode)
      {
        if (pinNode.ContainerName == "pin")
        {
          VisibleMatrixPin visibleMatrixPin = new VisibleMatrixPin();
          visibleMatrixPin.Id = VCLoader.Load(pinNode, "Id", "");
          visibleMatrixPin.InputType = (InputType) VCLoader.Load(pinNode, "InputType", 0);
          visibleMatrixPin.Visible = VCLoader.Load(pinNode, "Visible", false);
          this.visiblePins.Add(visibleMatrixPin);
        }
      }
    }

    public override IValueContainer Save(IValueContainer cont)
    {
      // Id is written as the full LocationPath (LocationId, a backslash, then the item Id) before
      // base.Save runs.
      cont.SetValue("Id", LocationPath);
      IValueContainer valueContainer = base.Save(cont);
      valueContainer.SetValue("Active", this.active);
      IValueContainer container = valueContainer.CreateNode(this.visiblePinsNodeName, "");
      foreach (VisibleMatrixPin visiblePin in this.visiblePins)
      {
        IValueContainer pinNode = container.CreateNode("pin", "");
        pinNode.SetValue("Id", visiblePin.Id);
        pinNode.SetValue("InputType", Convert.ToInt32(visiblePin.InputType));
        // Visible is stored as 1 or 0 through Convert.ToInt32 rather than as a bool.
        pinNode.SetValue("Visible", Convert.ToInt32(visiblePin.Visible));
      }

      return valueContainer;
    }

    public object Clone()
    {
      return new MatrixLayoutItem(this);
    }
  }
}
