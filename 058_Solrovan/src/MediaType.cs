using System.ComponentModel;

namespace Solrovan
{
    /// <summary>
    /// Media library item type, stored as its int value (044 MediaPElem.Type, the ELEM_TYPE event
    /// value, the attribs.type column). Parts spell the members differently, so each value carries
    /// every spelling in use: 0 undefined, 1 commercials, 2 jingles, 3 music, 4 program, 5 news
    /// (the order of 059's metadata_elems names and 082's own MediaType; 015 keeps one slot per
    /// type as Type - 1 for five types; 056 uses 4 for announcements). The first spelling of each
    /// value carries the description that is shown for it.
    /// </summary>
    public enum MediaType
    {
        [Description("Undefined")]
        eUndefined = 0,
        UNDEFINED = eUndefined,
        Undefined = eUndefined,
        TYPE_NONE = eUndefined,
        No = eUndefined,
        Unknown = eUndefined,
        MediaTypeUnknown = eUndefined,
        mt_unknown = eUndefined,
        MUndefined = eUndefined,
        mtEmpty = eUndefined,
        /// <summary>
        /// 040 passes it as the default type of the category browser: no type preselected.
        /// </summary>
        mtAnySpot = eUndefined,

        [Description("Commercials")]
        eCommercials = 1,
        COMMERCIALS = eCommercials,
        Commercials = eCommercials,
        Commercial = eCommercials,
        TYPE_COMMERCIAL = eCommercials,
        MCommercial = eCommercials,
        /// <summary>
        /// 075 keeps the commercials category of an API user in its single phCategoryId column
        /// under this name.
        /// </summary>
        Location = eCommercials,
        /// <summary>
        /// 045 (media planner) uses Radio/RADIO/Television for the type of its trailers and of
        /// their attributes; the planner deals with commercials.
        /// </summary>
        Radio = eCommercials,
        RADIO = eCommercials,
        Television = eCommercials,

        [Description("Jingles")]
        eJingles = 2,
        JINGLES = eJingles,
        Jingles = eJingles,
        Jingle = eJingles,
        TYPE_JINGLE = eJingles,
        MJingle = eJingles,

        [Description("Music")]
        eMusic = 3,
        MUSIC = eMusic,
        Music = eMusic,
        TYPE_MUSIC = eMusic,
        MMusic = eMusic,

        [Description("Program")]
        eProgram = 4,
        Program = eProgram,
        BROADCASTS = eProgram,
        TYPE_PROGRAM = eProgram,
        MProgram = eProgram,

        [Description("News")]
        eNews = 5,
        NEWS = eNews,
        News = eNews,
        TYPE_TELENEWS = eNews,
        MNews = eNews,
    }
}
