/*
 * Lets the user pick which services to start and edit each one's connection name, host and port,
 * stored under the "ServicesToStart" node of the D3ServicesSettings settings. ObjectToGui reads
 * the saved entries into OldSettings, checks the matching rows and raises Port above every saved
 * port. button1_Click collects dialog edits in NewSettings. GuiToObject moves every checked row's
 * entry into NewSettings, appends the remaining old entries as unchecked and writes NewSettings
 * back. Rows are checked by their saved index, so the Load handler must fill the list before
 * ObjectToGui runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Solrovan.Helpers;
using Solrovan.Plugins;
using Solrovan.Unisex;
using NetHelpers.Localized;
using Solrovan;

namespace WpfHost.Extenders
{
    [LocalizedDisplayName("ComponentName", typeof(Properties.ServicesResource))]
    [LocalizedDescription("txt_D3ServicesSettingDescription", typeof(Properties.ServicesResource))]
    [Extender("ServiceSettings")]
    public partial class D3ServiceSettings : UserControl, IPropertyWnd
    {
        /// <summary>
        /// Lazily created backing store for NewSettings, which starts empty rather than from the
        /// saved settings and gathers only this session's entries.
        /// </summary>
        private D3ServicesSettings _Settings;
        private D3ServicesSettings NewSettings
        {
            get { return _Settings ?? (_Settings = new D3ServicesSettings()); }
        }

        /// <summary>
        /// Default port offered for a service with no entry; ObjectToGui lifts it to one above the
        /// highest saved port. For saved ports 8003 and 8000 it becomes 8004 in either order:
        /// 8000&lt;=8003 gives 8004, then 8004&lt;=8000 fails.
        /// </summary>
        private int Port = 8000;

        public D3ServiceSettings()
        {
            InitializeComponent();
        }

        public void SetSite(IPluginSite environment)
        {
        }

        public void Shutdown()
        {
        } 


        /// <summary>
        /// CreateControl builds the handle before reparenting into the host's window; any exception
        /// is turned into false instead of reaching the host.
        /// </summary>
        public bool CreateChildWnd(object parent_window)
        {
            try
            {
                CreateControl();
                WindowRelator.SetParent(this, parent_window);
            }
            catch (Exception )
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// cx and cy are used as width and height.
        /// </summary>
        public void SetWindowPosSize(int x, int y, int cx, int cy)
        {
            Location = new Point(x, y);
            Size = new Size(cx, cy);
        }

        /// <summary>
        /// Disposes the control, so it can't be shown again after this.
        /// </summary>
        public void DestroyWindow()
        {
            Dispose();
        }

        public string PageId
        {
            get { return "D3ServicePropertyWnd"; }
        }

        public string PageName
        {
            get { return "D3 Service settings"; }
        }

        /// <summary>
        /// Saved entries read by ObjectToGui. AddNewSettings takes checked entries out of it, so by
        /// the time GuiToObject saves, it holds only unchecked services.
        /// </summary>
        private D3ServicesSettings OldSettings;

        /// <summary>
        /// object_to_edit is ignored; the result comes from the checked rows. If any checked row
        /// has no entry in NewSettings or OldSettings, a message names the last such row and
        /// nothing is written.
        /// </summary>
        public bool GuiToObject(object object_to_edit)
        {
            bool AllSet = true;
            string FailedName = String.Empty;

            foreach (object Item in checkedListBox1.CheckedItems)
            {
                LocalNames Local = Item as LocalNames;   
                if (AddNewSettings(Local) == false)
                {
                    AllSet = false;
                    FailedName = Local.ToString();
                }
            }

            if (AllSet == false)
            {
                MessageBox.Show(String.Format(Properties.ServicesResource.txt_MessageFormat, FailedName));
                return false;
            }

            // Unchecked old entries are kept, marked false, so their port, host and connection
            // name survive the save; a name already in NewSettings is skipped to keep one entry
            // per name.
            if (OldSettings != null && OldSettings.D3Parameter != null)
            {
                foreach (var service in OldSettings.D3Parameter)
                {
                    string oldName = service.Name;
                    if (NewSettings.D3Parameter.Exists(delegate(D3ServicesSettings.ServiceN n)
                        {
                            return n.Name == oldName;
                        }))
                        continue;
                    service.CheckState = false;
                    NewSettings.D3Parameter.Add(service);
                }
            }

            // The node is created on the first save, when FindNode finds nothing.
            var Root = SolrovanEnvironment.ConfigurationImpl.GetSettingsNode(typeof(D3ServicesSettings));
            NewSettings.Serialize(Root.FindNode("ServicesToStart") ?? Root.CreateNode("ServicesToStart", String.Empty));

            return true;
        }

        
        /// <summary>
        /// Looks first in NewSettings, which holds dialog edits, then in OldSettings. Returns false
        /// when neither has an entry of that name, e.g. a row checked but never configured and
        /// never saved.
        /// </summary>
        private bool AddNewSettings(LocalNames indic)
        {
           D3ServicesSettings.ServiceN serv = NewSettings.D3Parameter.Find(delegate(D3ServicesSettings.ServiceN n)
           {
                return n.Name == indic.ServiceName.ToString();
           });
           if (serv != null)
           {
               serv.CheckState = true;
               // Prevents GuiToObject from adding it again as unchecked. Entries are matched by
               // name, since ServiceN does not override Equals.
               if (OldSettings != null && OldSettings.D3Parameter != null)
                  OldSettings.D3Parameter.RemoveAll(delegate(D3ServicesSettings.ServiceN n)
                  {
                      return n.Name == serv.Name;
                  });
               return true;
           }

           // Without saved settings, only rows configured in the dialog this session can succeed.
           if (OldSettings == null || OldSettings.D3Parameter == null) return false;

           D3ServicesSettings.ServiceN ServiceOld = OldSettings.D3Parameter.Find(delegate(D3ServicesSettings.ServiceN n)
            {
                return n.Name == indic.ServiceName.ToString();
            });

           // Moved rather than copied, so the loop over OldSettings in GuiToObject does not add it
           // again as unchecked.
           if (ServiceOld != null)
           {
               ServiceOld.CheckState = true;
               NewSettings.D3Parameter.Add(ServiceOld);
               OldSettings.D3Parameter.Remove(ServiceOld);
               return true;
           }
            return false;
        }

        /// <summary>
        /// object_to_edit is ignored. If the node is missing, Deserialize gives null and no row is
        /// checked. SetItemChecked uses the stored index N, so an entry saved with N=2 checks the
        /// third row; the row order in the Load handler must match the order used when saving.
        /// </summary>
        public void ObjectToGui(object object_to_edit)
        {
           var Root = SolrovanEnvironment.ConfigurationImpl.GetSettingsNode(typeof(D3ServicesSettings));
           OldSettings = D3ServicesSettings.Deserialize(Root.FindNode("ServicesToStart"));
           if (OldSettings != null)
           {
               foreach (var service in OldSettings.D3Parameter)
               {
                   if (this.Port <= service.Port)
                       this.Port = service.Port + 1;

                   checkedListBox1.SetItemChecked(service.N, service.CheckState);
               }                             
           }
        }

        public bool ValidateObject(object object_to_edit)
        {
            return true;
        }

        /// <summary>
        /// Does nothing without a selection. The dialog is filled from the entry in NewSettings,
        /// else from OldSettings, else with defaults using the current Port.
        /// </summary>
        void button1_Click(object sender, EventArgs e)
        {
            int Index;
            if ((Index = checkedListBox1.SelectedIndex) == -1) return;
            string ItemText = checkedListBox1.SelectedItem.ToString();
            
            LocalNames Local = checkedListBox1.SelectedItem as LocalNames;
            if (Local == null) return;

            string strName = Local.ServiceName.ToString();
            var Dialog = new SetPropertyToService()
                {
                    Text = ItemText
                };
            D3ServicesSettings.ServiceN SetServiceIn;
            if ((NewSettings != null) && (NewSettings.D3Parameter!=null))
            {               
                if ((SetServiceIn=NewSettings.D3Parameter.Find(delegate(D3ServicesSettings.ServiceN n)
                    {
                        return n.Name == strName;
                    })) != null)
                {
                    Dialog.TextBoxPort = SetServiceIn.Port;
                    Dialog.TextBoxConnName = SetServiceIn.ConName;
                    Dialog.TextBoxHost = SetServiceIn.Host;
                }
                else
                    if ((OldSettings != null) && (OldSettings.D3Parameter != null))
                    {
                        if ((SetServiceIn = OldSettings.D3Parameter.Find(delegate(D3ServicesSettings.ServiceN n)
                        {
                            return n.Name == strName;
                        })) != null)
                        {
                            Dialog.TextBoxPort = SetServiceIn.Port ;
                            Dialog.TextBoxConnName = SetServiceIn.ConName;
                            Dialog.TextBoxHost = SetServiceIn.Host;
                        }
                        else
                        {
                            Dialog.TextBoxPort = this.Port;
                            Dialog.TextBoxConnName = "D3Services";
                            Dialog.TextBoxHost = "localhost";
                        }
                    }
                    else
                    {
                        Dialog.TextBoxPort = this.Port;
                        Dialog.TextBoxConnName = "D3Services";
                        Dialog.TextBoxHost = "localhost";
                    }
            }
            else
                if ((OldSettings != null) && (OldSettings.D3Parameter != null))
                {
                    if ((SetServiceIn = OldSettings.D3Parameter.Find(delegate(D3ServicesSettings.ServiceN n)
                    {
                        return n.Name == strName;
                    })) != null)
                    {
                        Dialog.TextBoxPort = SetServiceIn.Port;
                        Dialog.TextBoxConnName = SetServiceIn.ConName;
                        Dialog.TextBoxHost = SetServiceIn.Host;
                    }
                    else
                    {
                        Dialog.TextBoxPort = this.Port;
                        Dialog.TextBoxConnName = "D3Services";
                        Dialog.TextBoxHost = "localhost";
                    }
                }
                else
                {
                    Dialog.TextBoxPort = this.Port;
                    Dialog.TextBoxConnName = "D3Services";
                    Dialog.TextBoxHost = "localhost";
                }
            

            // Any result other than Cancel is taken as confirmation.
            if (Dialog.ShowDialog() == DialogResult.Cancel) return;
            // CheckState is left false here; GuiToObject sets it to true only if the row is
            // checked when saving.
            D3ServicesSettings.ServiceN NewService = new D3ServicesSettings.ServiceN()
            {

                N = Index,
                Name = strName,
                Port = Dialog.TextBoxPort,
                ConName = Dialog.TextBoxConnName,
                Host = Dialog.TextBoxHost
            };
            
            // Replacing the entry keeps one per name in NewSettings.
            D3ServicesSettings.ServiceN Existing;
            if ((Existing=NewSettings.D3Parameter.Find(delegate(D3ServicesSettings.ServiceN n)
                {
                    return n.Name == strName;
                })) != null)
                   NewSettings.D3Parameter.Remove(Existing);
            NewSettings.D3Parameter.Add(NewService);
        }

        /// <summary>
        /// Fixed row order; each row's index is saved as ServiceN.N, so changing the order makes
        /// saved settings check the wrong rows. The list shows each row's ToString.
        /// </summary>
        private void D3ServiceSettings_Load(object sender, EventArgs e)
        {
            
            List<LocalNames> Names = new List<LocalNames>();
            Names.Add(new LocalNames("AudioMeterService"));
            Names.Add(new LocalNames("DBExplorerService"));
            Names.Add(new LocalNames("PlayerService"));
            Names.Add(new LocalNames("ScheduleService"));
            checkedListBox1.DataSource = Names;
        }
    }
    
    

    /// <summary>
    /// Wraps a ServiceNames value and shows its localized description in the list. The constructor
    /// parses case-insensitively; an unknown name leaves the enum default, DBExplorerService.
    /// </summary>
    internal class LocalNames
    {
        public ServiceNames ServiceName { get; private set; }
        public LocalNames(string name)
        {
            
            ServiceNames Look;
            if (Enum.TryParse<ServiceNames>(name, true, out Look))
                 ServiceName = Look;
        }

        public override string ToString()
        {
            return EnumDescription.GetDescription (ServiceName);
        }
    }

    /// <summary>
    /// Member names are what is stored as ServiceN.Name and passed in the startup argument string.
    /// </summary>
    public enum ServiceNames
    {
        [LocalizedDescription("DBExplorerService_name", typeof(Properties.ServicesResource))]
        DBExplorerService,
        [LocalizedDescription("PlayerService_name", typeof(Properties.ServicesResource))]
        PlayerService,
        [LocalizedDescription("ScheduleService_name", typeof(Properties.ServicesResource))]
        ScheduleService,
        [LocalizedDescription("AudioMeterService_name", typeof(Properties.ServicesResource))]
        AudioMeterService
    }; 
}
