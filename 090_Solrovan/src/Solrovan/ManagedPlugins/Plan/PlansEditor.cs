/*
 * Hosts the switching-plan grid editor as a window plugin. SetSite applies view settings saved in
 * the user settings node and connects to the event server, and DestroyWindow writes the same keys
 * back before disposing the control. A commutator configuration event makes OnEvent rebuild the
 * plan description, overlay colors from a "plansettings" XML file in the plan store folder, and
 * install the plan's drawing and editing objects. Saving the color scheme merges the current axis
 * and source colors into that file and rewrites it only when a value differs. The color methods
 * work on the plan description kept from the last configuration event.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml;
using System.IO;

using NetHelpers.Localized;

using Solrovan.Sys;
using Solrovan.Events;
using Solrovan.Plugins;
using Solrovan.Unisex;

using Solrovan.PlanGrid.RetranslationPlanGrid;

namespace Solrovan.ManagedPlugins.Plan
{
	[LocalizedDisplayName("txt_PlansEditor", typeof(PlansEditor))]
	[Solrovan.Helpers.LocalizedDescription("txt_PlansEditor_descr", typeof(PlansEditor))]
	[Solrovan.Helpers.LocalizedCategory("txt_Axia_commutation", typeof(PlansEditor))]
	public partial class PlansEditor : RetranslationPlan, IBasePlugin, IWindowPlugin, IConfigMember, IEventEndPoint
	{
		/// <summary>
		/// Set in SetSite and cleared in Shutdown; EventEndPointName reads its UniqueId.
		/// </summary>
		IPluginSite PluginSite = null;
		IEventServerConnection EventSubscription = null;
		/// <summary>
		/// User-scope settings node taken in SetSite; read at startup and written back by
		/// DestroyWindow.
		/// </summary>
		IValueContainer valueContainer = null;

		/// <summary>
		/// Plan description from the latest configuration event; the color methods take the store
		/// folder and the axes from it.
		/// </summary>
		SwitchPlanInfo pi = null;

		public PlansEditor() : base(Configuration.GetCurrentCulture())
		{
			InitializeComponent();
		}

		#region IBasePlugin

		public void SetSite(IPluginSite site)
		{
			PluginSite = site;

			// The site is cast to IPluginSitePersist, so the host's site must implement it.
			IPluginSitePersist persist = (IPluginSitePersist)PluginSite;
			valueContainer = persist.GetSettingsNode(SettingsScope.User);

			// Each setting is applied only when a value is stored, so a first run keeps the grid's
			// defaults. Step is kept as total milliseconds and unboxed as a double, e.g. 900000
			// becomes 15 minutes.
			object step = valueContainer.GetValue("step");
			if (step != null)
			{
				Step = TimeSpan.FromMilliseconds((double)step);
			}

			object zoom = valueContainer.GetValue("zoom");
			if (zoom != null)
			{
				Zoom = Convert.ToInt32(zoom);
			}

			object row_heigth = valueContainer.GetValue("rowheight");
			if (row_heigth != null)
			{
				RowHeigth = Convert.ToInt32(row_heigth);
			}

			object splitter = valueContainer.GetValue("spliter");
			if (splitter != null)
			{
				Splitter = Convert.ToInt32(splitter);
			}

			object edit_splitter = valueContainer.GetValue("editors_spliter");
			if (edit_splitter != null)
			{
				EditorsSplitter = Convert.ToInt32(edit_splitter);
			}

			object view_tree_editor = valueContainer.GetValue("view_tree_editor");
			if (view_tree_editor != null)
			{
				// The view flags are saved as "True"/"False" strings and parsed back with
				// Convert.ToBoolean.
				ViewTreeEditor = Convert.ToBoolean(view_tree_editor);
			}

			object view_visual_editor = valueContainer.GetValue("view_visual_editor");
			if (view_visual_editor != null)
			{
				ViewVisualEditor = Convert.ToBoolean(view_visual_editor);
			}

			// Registers this endpoint on the "MAIN_THREAD" connection; Shutdown disconnects it.
			EventSubscription = EventManager.Connect(this, "MAIN_THREAD");
		}

		public void Shutdown()
		{
			EventSubscription.Disconnect();
			EventSubscription = null;

			PluginSite = null;
		}
		#endregion

		#region IEventEndPoint

		public string EventEndPointName
		{
			get
			{
				return PluginSite.UniqueId;
			}
		}

		public bool OnAcceptEvent(IEvent evt)
		{
			// The commutator's configuration, which OnEvent handles, is accepted beside the
			// "Chronos:" events.
			return evt.Type.StartsWith("Chronos:") || evt.Type.StartsWith("AXIA_COMM_CONFIG_CHANGED");
		}

		public IEvent OnEvent(IEvent evt)
		{
			if (evt.Type.StartsWith("AXIA_COMM_CONFIG_CHANGED"))
			{
				// Saved colors are overlaid on the new plan before Set, so the grid receives the
				// plan already recolored.
				pi = SwitchPlanInfo.CreateFromEvent(evt);
				GetColorsSettings(pi);

				Set(pi);

				SetDrawIntervalObject(pi.DrawInterval);
				SetEditionDataObject(pi.EditionData);
			}

			// No reply event is ever produced.
			return null;
		}

		#endregion
		#region IWindowPlugin

		public bool CreateChildWnd(object parent_window)
		{
			try
			{
				// Any failure while creating or reparenting the control is reported to the host as
				// false instead of an exception.
				this.CreateControl();
				WindowRelator.SetParent(this, parent_window);
			}
			catch (Exception)
			{
				return false;
			}

			return true;
		}

		public void SetWindowPosSize(int x, int y, int cx, int cy)
		{
			this.Location = new Point(x, y);
			this.Size = new Size(cx, cy);
			this.Invalidate(true);
		}

		public bool CanDestroyWindow()
		{
			// Destruction is allowed only if ClosePlan leaves the by-ref flag false.
			bool x = false;
			ClosePlan(true, ref x);

			return !x;
		}

		#endregion

		#region Colors

		protected override void OnSaveColorScheme()
		{
			base.OnSaveColorScheme();

			UpdateColorsSettings();
		}

		/// <summary>
		/// After the base loads a scheme, the per-plan colors from the settings file are applied
		/// over it.
		/// </summary>
		protected override void OnUploadColorScheme()
		{
			base.OnUploadColorScheme();

			GetColorsSettings(pi);
		}

		/// <summary>
		/// Reads &lt;Settings&gt;&lt;Colors&gt; with one "axis_" + Type element per axis and nested
		/// "source" elements matched by id to each source's UID. Colors are "R,G,B" strings, so
		/// backcolor="10,20,30" becomes an opaque Color.FromArgb(10,20,30). A missing file,
		/// unreadable XML or a missing Colors node leaves all colors unchanged.
		/// </summary>
		void GetColorsSettings(SwitchPlanInfo pi)
		{
			string config_filepath = Path.Combine(pi.PlanStoreFolder, "plansettings");
			if (!File.Exists(config_filepath))
			{
				return;
			}

			XDocument doc = null;
			try
			{
				doc = XDocument.Load(config_filepath);
			}
			catch
			{
				doc = null;
			}
		
			if (doc == null)
			{
				return;
			}

			XElement colors_node = doc.Root.Element("Colors");
			if (colors_node == null)
			{
				return;
			}

			foreach (AxisInfo axis_info in pi.GetAxises())
			{
				string axis_name = "axis_" + axis_info.Type;
				XElement axis_node = colors_node.Element(axis_name);
				if (axis_node != null)
				{
					XAttribute backAttr = axis_node.Attribute("backcolor");
					if (backAttr != null)
					{
						string backcolor = backAttr.Value;
						if (backcolor != null)
						{
							string[] tokens = backcolor.Split(',');
							axis_info.BackgroundColor = Color.FromArgb(Int32.Parse(tokens[0]), Int32.Parse(tokens[1]), Int32.Parse(tokens[2]));
						}

						// Source colors are read only when the axis element itself has a backcolor
						// attribute.
						foreach (SwitchInterval si in axis_info.Sources)
						{
							string source_id = si.UID;
							XElement switch_node = axis_node.Elements("source").Where(e => e.Attribute("id").Value == source_id).FirstOrDefault();
							if (switch_node != null)
							{
								XAttribute backAttr_ = switch_node.Attribute("backcolor");
								if (backAttr_ != null)
								{
									string backcolor_ = backAttr_.Value;
									if (backcolor_ != null)
									{
										string[] tokens = backcolor_.Split(',');
										si.BackgroundColor = Color.FromArgb(Int32.Parse(tokens[0]), Int32.Parse(tokens[1]), Int32.Parse(tokens[2]));
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Merges the current colors into the settings file, creating the document, the Colors
		/// node, axis elements and source elements as needed. The file is rewritten only when
		/// something was added or a stored value differs.
		/// </summary>
		void UpdateColorsSettings()
		{
			string config_filepath = Path.Combine(pi.PlanStoreFolder, "plansettings");
			
			XDocument doc = null;
			if (File.Exists(config_filepath))
			{
				try
				{
					doc = XDocument.Load(config_filepath);
				}
				catch
				{
					// An existing file that cannot be parsed is left untouched and nothing is
					// saved.
					return;
				}
			}

			XElement colors_node = null;
			if (doc == null)
			{
				colors_node = new XElement("Colors");
				doc = new XDocument(new XElement("Settings", colors_node));
			}

			XElement root = doc.Root;
			if (colors_node == null)
			{
				colors_node = root.Element("Colors");
			}

			if (colors_node == null)
			{
				colors_node = new XElement("Colors");
				root.Add(colors_node);
			}

			bool changed = false;

			foreach (AxisInfo axis_info in pi.GetAxises())
			{
				string axis_name = "axis_" + axis_info.Type;
				// Stored as "R,G,B" with alpha dropped, the format GetColorsSettings parses.
				string backcolorvalue_ = string.Format("{0},{1},{2}", axis_info.BackgroundColor.R, axis_info.BackgroundColor.G, axis_info.BackgroundColor.B);
				XElement axis_node = colors_node.Element(axis_name);
				if (axis_node == null)
				{
					axis_node = new XElement(axis_name);
					colors_node.Add(axis_node);
					changed = true;
				}
				else
				{
					XAttribute backAttr = axis_node.Attribute("backcolor");
					if (backAttr == null || backAttr.Value != backcolorvalue_)
					{
						changed = true;
					}
				}
				// The value is set whether or not it changed, so the in-memory document always
				// holds the current color.
				axis_node.SetAttributeValue("backcolor", backcolorvalue_);

				foreach (SwitchInterval si in axis_info.Sources)
				{
					string source_id = si.UID;
					string backcolorvalue = string.Format("{0},{1},{2}", si.BackgroundColor.R, si.BackgroundColor.G, si.BackgroundColor.B);
					XElement switch_node = axis_node.Elements("source").Where(e => e.Attribute("id").Value == source_id).FirstOrDefault();
					if (switch_node == null)
					{
						switch_node = new XElement("source");
						switch_node.SetAttributeValue("id", source_id);
						axis_node.Add(switch_node);

						changed = true;
					}
					else
					{
						XAttribute backAttr = switch_node.Attribute("backcolor");
						if (backAttr == null || backAttr.Value != backcolorvalue)
						{
							changed = true;
						}
					}
					switch_node.SetAttributeValue("backcolor", backcolorvalue);
				}
			}

			// The file is left alone when it already matches every color.
			if (!changed)
			{
				return;
			}

			// Each failed write asks the user; Retry repeats the whole write and Cancel abandons
			// it.
			while (true)
			{
				try
				{
					XmlWriterSettings ws = new XmlWriterSettings();
					ws.Indent = true;
					ws.NewLineChars = "\n";

					if (File.Exists(config_filepath))
					{
						// The old file is deleted first because FileMode.CreateNew fails when the
						// file exists.
						File.Delete(config_filepath);
					}

					using (FileStream fs = File.Open(config_filepath, FileMode.CreateNew, FileAccess.Write, FileShare.Read))
					{
						using (XmlWriter xw = XmlWriter.Create(fs, ws))
						{
							doc.Save(xw);
						}
					}
				}
				catch
				{
					if (
						MessageBox.Show(Localization.Getting.EO("Could not save the color scheme of switching plans, try again?",
							"Не удалось сохранить цветовую схему планов коммутации, повторить попытку?"),
							Localization.Getting.EO("Warning", "Внимание"), MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning) == DialogResult.Cancel
						)
					{
						break;
					}

					continue;
				}
				
				break;
			}
		}

		#endregion
		#region IWindow

		public void DestroyWindow()
		{
			// Writes back the same keys SetSite reads, with step stored as total milliseconds.
			valueContainer.SetValue("step", Step.TotalMilliseconds);
			valueContainer.SetValue("zoom", Zoom);
			valueContainer.SetValue("rowheight", RowHeigth);
			valueContainer.SetValue("spliter", Splitter);
			valueContainer.SetValue("editors_spliter", EditorsSplitter);
			valueContainer.SetValue("view_tree_editor", ViewTreeEditor.ToString());
			valueContainer.SetValue("view_visual_editor", ViewVisualEditor.ToString());
			
			this.Dispose();
		}

		#endregion
		#region IConfigPart

		public void ConfigFinished()
		{
		}

		/// <summary>
		/// Accepts any configuration lines without reading them.
		/// </summary>
		public bool ProcessConfig(string[] strings)
		{
			return true;
		}

		#endregion

		private void PlansEditor_Error(string message)
		{
			// Error messages raised by the grid go to the debug log as errors; null messages are
			// ignored.
			if (message != null)
			{
				DebugLog.DoDbgLog("ERR_MSG", "Switch plan", message, EVT_LOG_TYPE.ELT_ERROR);
			}
		}
	}
}
