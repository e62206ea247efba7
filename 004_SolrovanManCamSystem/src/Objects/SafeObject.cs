/*
 * Holds one value behind a private lock. Every get and set of Item takes the same lock, so reads
 * and writes of the stored value do not overlap. Members of the held object itself are not
 * covered.
 */
namespace Solrovan.ManCamSystem.Objects
{
    public class SafeObject<T>
    { 
        T safeObject;
        object locker = new object();
        public SafeObject()
        {
        }

        public SafeObject(T val)
        {
            safeObject = val; 
        }        

        public T Item
        {
            get
            {
                T obj;
                lock (locker)
                {
                    obj = this.safeObject;
                }                
                return obj;
            }
            set
            {               
                lock (locker)
                {
                    this.safeObject = value;
                }               
            }
        }
    }
}
