/*
 * Holds one components record with id, name, vers and a nullable veri.
 */
using System;

namespace MdbHistoryBrowser.Models
{   
    public class components
    {
        public virtual int id
        {
            get;
            set;
        }
    
        public virtual string name
        {
            get;
            set;
        }
    
        public virtual string vers
        {
            get;
            set;
        }
    
        public virtual Nullable<int> veri
        {
            get;
            set;
        }
    }
}
