/*
 * Provides one lazily created, shared process instance; every ServiceProcessProxy.Start takes this
 * same object.
 */
namespace WpfHost.Extenders
{
    using Core;
   
    class ProccesServiceInstance :ProccesInstance
    {
        #region singleton
        private ProccesServiceInstance()
        {
        }

        private static ProccesServiceInstance _VarInstance;
        public static ProccesServiceInstance VarInstance
        {
            get { return _VarInstance ?? (_VarInstance = new ProccesServiceInstance()); }
        }
        #endregion
    }
}
