/*
 * Extension methods that read and write the integration properties stored as strings on a media
 * element.
 */
using Solrovan;
using System;

namespace TSRScheduleImportPlugin
{
    /// <summary>
    /// Расширение IMediaElem для работы с ТСР
    /// </summary>
    public static class IMediaElemTsrExtension
    {
        public static bool IsTsrElem(this IMediaElem elem)
        {
            // A missing property yields 0, so the element counts as not imported.
            return (elem.GetTsrId() > 0);
        }

        public static int GetTsrId(this IMediaElem elem)
        {
            var istr = elem.GetProperty("IntegrationPosId");
            if (istr == null)
                return 0;
            // The stored string must parse as an integer, or Convert throws.
            return Convert.ToInt32(istr);
        }

        public static void SetStpotId(this IMediaElem elem, int value)
        {
            elem.SetProperty("IntegrationSpotId", value.ToString());
        }
    }
}
