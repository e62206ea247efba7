/*
 * Declares converting an element into a destination file with progress callbacks, and stretching
 * by parameters.
 */
using System;

namespace Solrovan.Sys
{
	public interface IMediaProcessor
	{
		bool DownmixToPcm(Solrovan.IMediaElem elem, string dst_file, CopyDelegate prog_delegate, System.IntPtr delegate_data, ref System.Exception error);
		Solrovan.IMediaElem DoStretch(Solrovan.Sys.D2MediaStretchParams stretch_params);
	}
}
