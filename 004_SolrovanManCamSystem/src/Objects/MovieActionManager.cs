/*
 * Keeps an ordered list of MovieActionPlay entries and saves it through an IValueContainer, or
 * loads it back. The keys are a count under movieActionPlayList\ActionsCount and, for each index
 * i, three values under movieActionPlayList\movieActionPlay_i. Load appends to the current list
 * without clearing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using System.Windows.Forms;


using Solrovan.Actions;
using Solrovan.ManCamSystem;


using Solrovan.ManCamSystem.Objects;


namespace Solrovan.ManCamSystem.Objects
{
    public class MovieActionManager
    {
        private string rootNodeName = "movieActionPlayList";
        private string actionNodeName = "movieActionPlay";

        List<MovieActionPlay> movieActionPlayList = new List<MovieActionPlay>();

        public MovieActionManager()
        { 
        }      

        public List<MovieActionPlay> MovieActionPlayList
        {
            get { return movieActionPlayList; }
            set { movieActionPlayList = value; }
        }

        public void AddAction(MovieActionPlay actionPlay)
        {
            movieActionPlayList.Add(actionPlay);
        }

        public void RemoveAction(MovieActionPlay actionPlay)
        {
            movieActionPlayList.Remove(actionPlay);
        }

        public void Clear()
        {
            movieActionPlayList.Clear();
        }

        public void Load(IValueContainer container)
        {
            if (container == null)
            {
                return;
            }

            // A missing count converts to 0, so no items are added; missing text values become
            // empty strings.
            int ActionsCount = Convert.ToInt32(container.GetValue(string.Format("{0}\\{1}", rootNodeName, "ActionsCount")));         
            for (int i = 0; i < ActionsCount; i++)
            {
                string actionItemNodeName = string.Format("{0}_{1}", actionNodeName, i);

                MovieActionPlay actionPlay = new MovieActionPlay();
                actionPlay.UserName = Convert.ToString(container.GetValue(string.Format("{0}\\{1}\\{2}", rootNodeName, actionItemNodeName, "UserName")));
                actionPlay.TitrationActionName = Convert.ToString(container.GetValue(string.Format("{0}\\{1}\\{2}", rootNodeName, actionItemNodeName, "TitrationActionName")));
                // UseAction is read as an integer, and any nonzero value means true.
                actionPlay.UseAction = Convert.ToBoolean(Convert.ToInt32(container.GetValue(string.Format("{0}\\{1}\\{2}", rootNodeName, actionItemNodeName, "UseAction"))));
                AddAction(actionPlay);
            }
        }

        public void Save(IValueContainer container)
        {
            if (container == null)
            {
                return;
            }

            // Items are written with consecutive indices from 0, so Load can rebuild the node
            // names from the count alone.
            container.SetValue(string.Format("{0}\\{1}", rootNodeName, "ActionsCount"), movieActionPlayList.Count);

            //Save items
            for (int i = 0; i < movieActionPlayList.Count; i++)
            {
                MovieActionPlay actionPlay = movieActionPlayList[i];

                string actionItemNodeName = string.Format("{0}_{1}", actionNodeName, i);

                container.SetValue(string.Format("{0}\\{1}\\{2}", rootNodeName, actionItemNodeName, "UserName"), actionPlay.UserName);
                container.SetValue(string.Format("{0}\\{1}\\{2}", rootNodeName, actionItemNodeName, "TitrationActionName"), actionPlay.TitrationActionName);
                container.SetValue(string.Format("{0}\\{1}\\{2}", rootNodeName, actionItemNodeName, "UseAction"), actionPlay.UseAction);
            }
        }
    }

    public class MovieActionPlay
    {
        public string UserName = string.Empty;
        public string TitrationActionName = string.Empty;
        public bool UseAction = true;
        public MovieActionPlay()
        {         
        }

        /// <summary>
        /// An entry is empty only when both names are null or empty; UseAction plays no part.
        /// </summary>
        public bool IsEmpty()
        {
            return (string.IsNullOrEmpty(UserName) && string.IsNullOrEmpty(TitrationActionName));
        }
    }
}
