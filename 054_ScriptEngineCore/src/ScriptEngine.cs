/*
 * Holds a script expression, its input objects and extra assembly references, and compiles them
 * into DynComp.DynCalc.Do through DynamicCompiler. Changes to the expression, either collection,
 * or an input's Type or Name clear IsCompiled; Value changes do not, since values are passed only
 * at run time. Run compiles on demand, calls Do with each input's Value in collection order, then
 * raises AfterRun.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace ScriptEngineCore
{
    public class ScriptEngine: INotifyPropertyChanged
    {
        const string TemplateTypeName = "DynComp.DynCalc";
        const string TemplateMethodName = "Do";

        public event EventHandler AfterCompiled;
        public event EventHandler AfterRun;

        public ScriptEngine()
        {
            GlobalObjects = new GlobalObjectCollection();
            GlobalObjects.CollectionChanged += NeedCompileAfterCollectionChanged;
            ((INotifyPropertyChanged)GlobalObjects).PropertyChanged += ScriptEngine_PropertyChanged;
            AssemblyNames = new ObservableCollection<string>();
            AssemblyNames.CollectionChanged += NeedCompileAfterCollectionChanged;
        }

        public GlobalObjectCollection GlobalObjects { get; protected set; }
        public ObservableCollection<string> AssemblyNames { get; protected set; }
        bool _IsCompiled;
        public bool IsCompiled
        {
            get => _IsCompiled;
            protected set
            {
                if (_IsCompiled == value) return;
                _IsCompiled = value;
                RaisePropertyChanged(nameof(IsCompiled));
            }
        }
        protected CalcMethod Calc { get; set; }

        string _Expression;
        public string Expression
        {
            get => _Expression;
            set
            {
                if (_Expression == value) return;
                _Expression = value;
                ResetCompile();
                RaisePropertyChanged(nameof(Expression));
            }
        }

        /// <summary>
        /// Returns null until compiled; otherwise builds a fresh instance of the compiled type, so
        /// the RunObject shares no instance state with Calc.
        /// </summary>
        public RunObject GetRunObject()
        {
            if (!IsCompiled) return null;

            Type tInst = Calc.Instance.GetType();

            return new RunObject(
                new CalcMethod() { Instance = Activator.CreateInstance(tInst), 
                    MInfo = tInst.GetMethod(TemplateMethodName) });
        }

        /// <summary>
        /// Only clears the flag; Calc stays until Compile or CompileCore replaces it.
        /// </summary>
        public void ResetCompile()
        {
            IsCompiled = false;
        }

        void NeedCompileAfterCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A changed Type or Name of an input changes the signature too, so each input is watched.
            foreach (var o in (e.OldItems ?? new object[0]).OfType<ObjectInfo>()) o.PropertyChanged -= ScriptEngine_PropertyChanged;
            foreach (var o in (e.NewItems ?? new object[0]).OfType<ObjectInfo>()) o.PropertyChanged += ScriptEngine_PropertyChanged;
            ResetCompile();
        }

        void ScriptEngine_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Value is read at each Run, so it needs no recompile; every other name, including the
            // collection's Count and indexer notifications, resets.
            if (String.Compare(e.PropertyName, nameof(ObjectInfo.Value), true) == 0) return;
            ResetCompile();
        }

        protected virtual string GetTemplate()
        {
            return Properties.Resources.CompileFile;
        }   

        protected void Clear()
        {
            Calc = null;
            IsCompiled = false;
        }
        public void Compile()
        {
            // Clearing first means a failed compile leaves Calc null and IsCompiled false;
            // AfterCompiled is raised only if CompileCore returns.
            Clear();
            CompileCore();

            RaiseAfterEvent(AfterCompiled);
        }

        public void Compile(string expression)
        {
            // The setter resets only when the text differs, but Compile runs either way.
            Expression = expression;
            Compile();
        }

        protected virtual void CompileCore()
        {
            string templ = GetTemplate();

            DynamicCompiler dc = new DynamicCompiler();
            // Both calls must share this DynamicCompiler, since BuildClass stores the offset for
            // renumbering error lines.
            string classSource = dc.BuildClass(templ, Expression, GlobalObjects);
            Calc = dc.GetCompileMethod(classSource, TemplateTypeName, TemplateMethodName, AssemblyNames);
            // Set only after Calc is assigned, so IsCompiled true implies a usable Calc.
            IsCompiled = true;
        }

        public virtual void Run()
        {
            // Compiling here does not raise AfterCompiled; compile errors propagate as exceptions.
            if (!IsCompiled) CompileCore();
            if (!IsCompiled) return;

            // Reading Value may create default instances; order matches the parameter list built
            // from this collection.
            var values = GlobalObjects.Select(o => o.Value);
            DynamicCompiler.Run(Calc, values.ToArray());

            RaiseAfterEvent(AfterRun);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        void RaisePropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// The event's delegate is copied into the parameter, so the null check and call see the
        /// same list.
        /// </summary>
        void RaiseAfterEvent(EventHandler handler)
        {
            if (handler != null)
                handler.Invoke(this, EventArgs.Empty);
        }
    }
}
