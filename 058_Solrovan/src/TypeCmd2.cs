using System;

namespace Solrovan
{
    /// <summary>
    /// Second set of command bits of a media item (IMediaElem.Cmd2), stored as int in the native
    /// element. The bit value is not known from the tree.
    /// </summary>
    [Flags]
    public enum TypeCmd2
    {
        CONTAINER_SONG = 0x00000001,
    }
}
