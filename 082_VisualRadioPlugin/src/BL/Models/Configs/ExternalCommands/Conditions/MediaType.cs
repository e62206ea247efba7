/*
 * Media categories that an external-command condition can test, each tied through
 * LocalizedDescription to a key in Properties.Resources. The explicit values fix each member's
 * number whatever order the members are in.
 */
using Solrovan.Helpers;

namespace VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Conditions
{
    public enum MediaType
    {
        /// <summary>
        /// Undefined is 0, so an unset MediaType field reads as Undefined.
        /// </summary>
        [LocalizedDescription("Undefined", typeof(Properties.Resources))]
        Undefined = 0,

        [LocalizedDescription("Commercials", typeof(Properties.Resources))]
        Commercials = 1,

        [LocalizedDescription("Jingles", typeof(Properties.Resources))]
        Jingles = 2,

        [LocalizedDescription("Music", typeof(Properties.Resources))]
        Music = 3,

        [LocalizedDescription("Program", typeof(Properties.Resources))]
        Program = 4,

        [LocalizedDescription("News", typeof(Properties.Resources))]
        News = 5
    }
}
