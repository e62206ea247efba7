/*
 * Holds the identifier, title and long text that describe an action, as an IActionDescription. The
 * constructor sets all three, and afterwards only UID can be changed.
 */
using Solrovan.Actions;

namespace ImportFromSynadyn.Extenders
{
    class ActDescr : IActionDescription
    {
        protected string _UID = "";
        public virtual string UID
        {
            get { return _UID; }
            set { _UID = value; }
        }

        protected string _Title = "";
        public virtual string Title
        {
            get { return _Title; }
        }

        protected string _LongText = "";
        public virtual string LongText
        {
            get { return _LongText; }
        }

        public ActDescr(string uid, string title, string long_text)
        {
            _UID = uid;
            _Title = title;
            _LongText = long_text;
        }

        /// <summary>
        /// Reads the resource on every call instead of returning the long_text given to the
        /// constructor.
        /// </summary>
        public string Description { get { return global::ImportFromSynadyn.Properties.Resources.ActionDescription; } }
    }
}
