namespace Solrovan
{
    /// <summary>
    /// Kind of phonogram of a media item (IMediaElem.PhonoType). 056 uses the value 10 for
    /// announcements; the value of PHONO_TYPE_PAUSE is not known from the tree.
    /// </summary>
    public enum PhonoTypes
    {
        PHONO_TYPE_PAUSE = 1,
    }
}
