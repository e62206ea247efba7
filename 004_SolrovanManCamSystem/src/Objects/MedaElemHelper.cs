using System.Linq;

namespace Solrovan.ManCamSystem.Objects
{
    /// <summary>
    /// Reads the caption values of a schedule element.
    /// </summary>
    public class MedaElemHelper
    {
        private readonly IMediaElem elem;

        public MedaElemHelper(IMediaElem elem)
        {
            this.elem = elem;
        }

        /// <summary>
        /// The element's artists, separated by "; " ("" when it has none).
        /// </summary>
        public string GetArtist()
        {
            if (elem == null || elem.Artist == null)
                return string.Empty;

            return string.Join("; ", elem.Artist.Where(a => a != null).Select(a => a.Name));
        }
    }
}
