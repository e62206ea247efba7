// Stand-in for the native host's plug-in manager: reads the host config, loads the named
// assemblies, creates each plug-in with its site and config lines, creates the [Extender]
// classes of each extension point, serves the event bus and sets the host facades.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Solrovan;
using Solrovan.Actions;
using Solrovan.DbImport;
using Solrovan.Events;
using Solrovan.Plugins;
using Solrovan.Sys;
using StateTree.WMISpace;

namespace Host
{
    public class PluginHost : IPluginManager, IApplicationLifetimeEvents, IServiceProvider, IDisposable
    {
        private readonly List<Assembly> _assemblies = new List<Assembly>();
        private readonly List<PluginSite> _plugins = new List<PluginSite>();
        private readonly List<ExtenderSet> _extenderSets = new List<ExtenderSet>();
        private readonly CompositionManager _composition = new CompositionManager();
        private string _settingsFile;

        public PluginHost()
        {
            Settings = new ValueNode("settings");
            Bus = new EventBus();
            D23Environment.EventManagerImpl = Bus;
            D23Environment.DebugLogImpl = new ConsoleDebugLog();
            D23Environment.Init();
            // D23Environment.Init sets the facades once per process; a later host sets them again.
            EventManager.Implementation = Bus;
            DebugLog.Implementation = D23Environment.DebugLogImpl;
            MainThreadContext = SynchronizationContext.Current ?? new SynchronizationContext();
            HostFacades.Install(this);
        }

        public ValueNode Settings { get; private set; }
        public HostMdbEngine MdbEngine { get; } = new HostMdbEngine();
        public EventBus Bus { get; private set; }
        public HostStateTree StateTree { get; } = new HostStateTree();
        public string RootPath { get; private set; } = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Config lines and plug-ins that failed, one message each.
        /// </summary>
        public List<string> Errors { get; } = new List<string>();

        public IEnumerable<PluginSite> Plugins => _plugins;

        /// <summary>
        /// Settings pages (IPropertyWnd classes that are no plug-ins) and the objects they edit.
        /// </summary>
        public List<HostPropertyPage> Pages { get; } = new List<HostPropertyPage>();

        /// <summary>
        /// Actions offered at each extension point, by point name.
        /// </summary>
        public Dictionary<string, List<IAction>> Actions { get; } = new Dictionary<string, List<IAction>>();

        /// <summary>
        /// The menus of the main window and their actions, by title: each extension point's, and
        /// the main menu's sub-menus ("Service", "Extenders").
        /// </summary>
        public Dictionary<string, List<IAction>> Menus { get; } = new Dictionary<string, List<IAction>>();

        /// <summary>
        /// The extenders created for each extension point, by point name.
        /// </summary>
        public Dictionary<string, IExtenderSet> ExtenderSets { get; } = new Dictionary<string, IExtenderSet>();

        public SynchronizationContext MainThreadContext { get; set; }
        public IServiceProvider ServiceProviderInstance => this;

        public event Action ApplicationShutdownBegins;

        /// <summary>
        /// Reads a config file and starts what it names. Settings are kept in a file beside it
        /// (host.cfg: host.settings.xml) unless a "settings" line names another.
        /// </summary>
        public void Load(string config_path)
        {
            config_path = Path.GetFullPath(config_path);
            RootPath = Path.GetDirectoryName(config_path);
            _settingsFile = Path.ChangeExtension(config_path, ".settings.xml");
            Start(File.ReadAllLines(config_path));
        }

        /// <summary>
        /// Config: "load &lt;assembly&gt;" loads an assembly for its extenders; "settings &lt;file&gt;"
        /// names the settings file; "[&lt;unique id&gt;] &lt;type&gt;, &lt;assembly&gt;" starts a plug-in
        /// section, and the lines under it are its config lines: a key, then values ("..." keeps
        /// spaces). '#' starts a comment line.
        /// </summary>
        public void Start(IEnumerable<string> config_lines)
        {
            var sections = new List<Section>();
            Section current = null;
            int number = 0;
            foreach (var raw in config_lines)
            {
                number++;
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                if (line.StartsWith("["))
                {
                    int close = line.IndexOf(']');
                    var type = line.Substring(close + 1).Split(',');
                    if (close < 0 || type.Length != 2)
                    {
                        Errors.Add($"line {number}: expected [id] type, assembly");
                        current = null;
                        continue;
                    }
                    current = new Section { Id = line.Substring(1, close - 1).Trim(), Type = type[0].Trim(), Assembly = type[1].Trim() };
                    sections.Add(current);
                    continue;
                }
                var words = SplitLine(line);
                if (current != null)
                    current.Lines.Add(words);
                else if (words[0] == "load" && words.Length == 2)
                    LoadAssembly(words[1]);
                else if (words[0] == "settings" && words.Length == 2)
                    _settingsFile = Path.Combine(RootPath, words[1]);
                else if (words[0] == "database" && words.Length == 3 && Enum.TryParse(words[1], out DB_STR_TYPE db))
                    MdbEngine.ConnectionStrings[db] = words[2];
                else if (words[0] == "schedules" && words.Length == 2)
                    ((HostScheduleManager)SolrovanEnvironment.ScheduleManagerImpl).Open(words[1]);
                else
                    Errors.Add($"line {number}: unknown host line '{line}'");
            }

            if (_settingsFile != null && File.Exists(_settingsFile))
                Settings.LoadFromXmlStr(File.ReadAllText(_settingsFile));

            foreach (var s in sections)
                StartPlugin(s);
            CreateExtenders();
            // The WMI settings that the Extenders menu shows and edits.
            StateTree.AttachWmi(Menus.Values.SelectMany(m => m).OfType<WmiSettingsAction>().FirstOrDefault());
            HostBlockHandlers.AddPages(this);
            HostServiceSettings.AddPages(this);
        }

        private void StartPlugin(Section section)
        {
            var assembly = LoadAssembly(section.Assembly);
            var type = assembly?.GetType(section.Type);
            if (type == null)
            {
                Errors.Add($"{section.Id}: type {section.Type} not found in {section.Assembly}");
                return;
            }
            IBasePlugin plugin;
            try
            {
                var created = Activator.CreateInstance(type);
                if (!(created is IBasePlugin) && created is IPropertyWnd)
                {
                    StartPage(section, (IPropertyWnd)created);
                    return;
                }
                plugin = (IBasePlugin)created;
            }
            catch (Exception ex)
            {
                Errors.Add($"{section.Id}: {type.FullName} can't be created: {ex.GetBaseException().Message}");
                return;
            }
            var site = new PluginSite(this, section.Id, type.FullName);
            site.OnCreatePlugin(plugin);
            _plugins.Add(site);
            try
            {
                plugin.SetSite(site);
                var member = plugin as IConfigMember;
                foreach (var words in section.Lines)
                {
                    if (member == null || !member.ProcessConfig(words))
                        Errors.Add($"{section.Id}: config line rejected: {string.Join(" ", words)}");
                }
                (plugin as IConfigPart)?.ConfigFinished();
            }
            catch (Exception ex)
            {
                Errors.Add($"{section.Id}: {ex.GetBaseException().Message}");
            }
        }

        /// <summary>
        /// A settings page's lines: "object &lt;type&gt;, &lt;assembly&gt;" (quoted) names the type of the
        /// object it edits, "file &lt;name&gt;" the XML file that keeps that object.
        /// </summary>
        private void StartPage(Section section, IPropertyWnd page)
        {
            Type type = null;
            string file = null;
            foreach (var words in section.Lines)
            {
                if (words.Length == 2 && words[0] == "object")
                    type = Type.GetType(words[1]);
                else if (words.Length == 2 && words[0] == "file")
                    file = Path.Combine(RootPath, words[1]);
                else
                    Errors.Add($"{section.Id}: config line rejected: {string.Join(" ", words)}");
            }
            if (type == null)
            {
                Errors.Add($"{section.Id}: a settings page needs an object type it can find");
                return;
            }
            var host_page = new HostPropertyPage(section.Id, page);
            host_page.SetObject(type, file);
            Pages.Add(host_page);
        }

        public Assembly LoadAssembly(string name)
        {
            try
            {
                var assembly = Assembly.Load(name);
                if (!_assemblies.Contains(assembly))
                {
                    _assemblies.Add(assembly);
                    AddExports(assembly);
                }
                return assembly;
            }
            catch (Exception ex)
            {
                Errors.Add($"assembly {name} not loaded: {ex.Message}");
                return null;
            }
        }

        private void AddExports(Assembly assembly)
        {
            foreach (var type in LoadableTypes(assembly))
                foreach (Exporting export in type.GetCustomAttributes(typeof(Exporting), false))
                    _composition.AddExport(export, type);
        }

        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null);
            }
        }

        /// <summary>
        /// Creates the extenders of every extension point named in the loaded assemblies and
        /// gathers the actions of those that offer actions.
        /// </summary>
        private void CreateExtenders()
        {
            var points = _assemblies.SelectMany(LoadableTypes)
                .SelectMany(t => t.GetCustomAttributes(typeof(Extender), false).Cast<Extender>())
                .Select(e => e.ExtensionPointName).Distinct().ToList();
            foreach (var name in points)
            {
                // A point whose extenders a plug-in has created (FactoryFarm) keeps them: none is made twice.
                var set = _extenderSets.FirstOrDefault(s => s.Point == name) ?? (ExtenderSet)DefineExtensionPoint(name, typeof(object)).CreateExtenders(name);
                ExtenderSets[name] = set;
                var actions = new List<IAction>();
                foreach (var extender in set.OfType<IActionExtender>())
                {
                    try
                    {
                        var menus = HostMenus.ActionsOf(extender, name);
                        actions.AddRange(menus.Select(m => m.Value).GroupBy(a => a.Info.UID).Select(g => g.First()));
                        foreach (var menu in menus)
                        {
                            if (!Menus.ContainsKey(menu.Key))
                                Menus[menu.Key] = new List<IAction>();
                            Menus[menu.Key].Add(menu.Value);
                        }
                    }
                    catch (Exception ex)
                    {
                        Errors.Add($"{name}: {extender.GetType().FullName}.GetActionsFor failed: {ex.GetBaseException().Message}");
                    }
                }
                if (actions.Count > 0)
                    Actions[name] = actions;
            }
        }

        /// <summary>
        /// The host's media database import: an imported item goes through the
        /// IDbImportPreprocessor extenders of its import's point ("DbImportFilePreprocessors",
        /// "DbImportPOP3Preprocessors") in turn before it is stored.
        /// </summary>
        public DbImportItem Preprocess(string point, DbImportItem item, string source_name)
        {
            IExtenderSet set;
            if (ExtenderSets.TryGetValue(point, out set))
                foreach (var preprocessor in set.OfType<IDbImportPreprocessor>())
                    item = preprocessor.Process(item, source_name);
            return item;
        }

        public IExtensionPoint DefineExtensionPoint(string name, Type extender_type)
        {
            return new ExtensionPoint(this, name, extender_type);
        }

        /// <summary>
        /// The [Extender(point)] classes that can be created: those without [DependsFrom], or
        /// whose required types are ExternalPlugin, a started plug-in's class, another creatable
        /// extender or an extender of another point. Those that depend on another come after it.
        /// </summary>
        internal List<Type> ExtenderTypes(string point, Type extender_type)
        {
            var candidates = _assemblies.SelectMany(LoadableTypes)
                .Where(t => !t.IsAbstract && t.GetCustomAttributes(typeof(Extender), false).Cast<Extender>().Any(e => e.ExtensionPointName == point))
                .Where(t => Fits(t, extender_type)).ToList();
            var available = new HashSet<Type>(_plugins.Where(p => p.Plugin != null).Select(p => p.Plugin.GetType())) { typeof(ExternalPlugin) };
            var ordered = new List<Type>();
            bool added = true;
            while (added)
            {
                added = false;
                foreach (var t in candidates.Except(ordered).ToList())
                {
                    var needs = t.GetCustomAttributes(typeof(DependsFrom), true).Cast<DependsFrom>().Select(d => d.RequiredType);
                    if (needs.All(n => available.Any(a => n.IsAssignableFrom(a)) || candidates.Contains(n) && ordered.Contains(n) || !candidates.Contains(n) && n.IsDefined(typeof(Extender), false) || HostComponents.IsMarker(n)))
                    {
                        ordered.Add(t);
                        available.Add(t);
                        added = true;
                    }
                }
            }
            foreach (var t in candidates.Except(ordered))
                Errors.Add($"{point}: {t.FullName} not created, a [DependsFrom] type is missing");
            return ordered;
        }

        private static bool Fits(Type type, Type extender_type)
        {
            if (!extender_type.IsGenericTypeDefinition)
                return extender_type.IsAssignableFrom(type);
            return type.GetInterfaces().Concat(new[] { type }).Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == extender_type);
        }

        public object CompositeImport(Type importing)
        {
            return _composition.Import(importing);
        }

        public object GetService(Type service_type)
        {
            if (service_type == typeof(StateTree.StateTreeSpace.IStateTreeSpace))
                return StateTree.Root;
            return CompositeImport(service_type);
        }

        /// <summary>
        /// Writes the settings file now.
        /// </summary>
        public void SaveSettings()
        {
            if (_settingsFile != null)
                File.WriteAllText(_settingsFile, Settings.SaveToXmlStr(), Encoding.UTF8);
        }

        /// <summary>
        /// Tells the plug-ins that the application closes, shuts down the extenders and then the
        /// plug-ins in reverse order, stops the bus and saves the settings.
        /// </summary>
        public void Shutdown()
        {
            ApplicationShutdownBegins?.Invoke();
            foreach (var set in _extenderSets.ToArray().Reverse())
                set.Shutdown();
            foreach (var site in _plugins.ToArray().Reverse())
            {
                try
                {
                    site.Plugin?.Shutdown();
                }
                catch (Exception ex)
                {
                    Errors.Add($"{site.UniqueId}: shutdown failed: {ex.GetBaseException().Message}");
                }
                site.OnShutdownPlugin();
            }
            _plugins.Clear();
            StateTree.Close();
            Bus.Shutdown();
            try
            {
                _composition.Dispose();
            }
            catch (Exception ex)
            {
                Errors.Add($"exports: dispose failed: {ex.GetBaseException().Message}");
            }
            SaveSettings();
        }

        public void Dispose()
        {
            Shutdown();
        }

        /// <summary>
        /// Splits a config line on blanks; double quotes keep blanks inside a value.
        /// </summary>
        public static string[] SplitLine(string line)
        {
            var words = new List<string>();
            var word = new StringBuilder();
            bool quoted = false, any = false;
            foreach (var ch in line)
            {
                if (ch == '"')
                {
                    quoted = !quoted;
                    any = true;
                }
                else if (char.IsWhiteSpace(ch) && !quoted)
                {
                    if (any)
                        words.Add(word.ToString());
                    word.Clear();
                    any = false;
                }
                else
                {
                    word.Append(ch);
                    any = true;
                }
            }
            if (any)
                words.Add(word.ToString());
            return words.ToArray();
        }

        private class Section
        {
            public string Id, Type, Assembly;
            public List<string[]> Lines = new List<string[]>();
        }

        private class ExtensionPoint : IExtensionPoint
        {
            private readonly PluginHost _host;
            private readonly string _name;
            private readonly Type _extenderType;
            private readonly List<ExtenderSet> _sets = new List<ExtenderSet>();

            public ExtensionPoint(PluginHost host, string name, Type extender_type)
            {
                _host = host;
                _name = name;
                _extenderType = extender_type;
            }

            /// <summary>
            /// Creates each extender; one that is a plug-in gets a site named uid.TypeName.
            /// </summary>
            public IExtenderSet CreateExtenders(string uid)
            {
                var set = new ExtenderSet { Point = _name };
                foreach (var type in _host.ExtenderTypes(_name, _extenderType))
                {
                    try
                    {
                        var extender = Activator.CreateInstance(type);
                        var plugin = extender as IBasePlugin;
                        if (plugin != null)
                        {
                            var site = new PluginSite(_host, uid + "." + type.Name, type.FullName);
                            site.OnCreatePlugin(plugin);
                            plugin.SetSite(site);
                        }
                        set.Items.Add(extender);
                    }
                    catch (Exception ex)
                    {
                        _host.Errors.Add($"{_name}: {type.FullName} can't be created: {ex.GetBaseException().Message}");
                    }
                }
                _sets.Add(set);
                _host._extenderSets.Add(set);
                return set;
            }

            public void Shutdown()
            {
                foreach (var set in _sets)
                    set.Shutdown();
                _sets.Clear();
            }
        }

        private class ExtenderSet : IExtenderSet
        {
            public readonly List<object> Items = new List<object>();
            public string Point;

            public IEnumerator GetEnumerator()
            {
                return Items.GetEnumerator();
            }

            public void Shutdown()
            {
                foreach (var plugin in Items.OfType<IBasePlugin>().Reverse())
                    try { plugin.Shutdown(); } catch (Exception ex) { Console.Error.WriteLine("{0}: shutdown failed: {1}", plugin.GetType().FullName, ex.GetBaseException().Message); }
                Items.Clear();
            }
        }
    }
}
